/*
 * Tests a settings library in which static classes expose ConfigValue<T> properties whose getters
 * pass a default to a ConfigHandler and whose setters pass the new value on. Each test first calls
 * ConfigManager.Configure for a settings class of its own, with a provider wrapped around a
 * storage that is either an XML file or a registry path. It then writes values and checks them in
 * one of four ways: through a second reader, in the registry itself, by export and import, or
 * through a writable view that is persisted. Each settings class fetches its handler in a static
 * field initializer, which runs no later than its first property access. The static constructor
 * points the registry at a fresh folder before any test runs.
 */
using System;
using System.IO;
using System.Text;
using Torritix.Obviria.Configuration;
using Torritix.Obviria.Configuration.Provider;
using Torritix.Obviria.Configuration.Storage;
using Torritix.Obviria.Configuration.Transform;
using Xunit;

namespace Torritix.Tests
{
    public class ConfigurationTests
    {
        /// <summary>
        /// A new GUID folder under the temp path gives each test process an empty registry, so
        /// values such as the Edit test's Flag hold only what a test writes. The constructor runs
        /// before the first test instance is created, which is before any registry call here.
        /// </summary>
        static ConfigurationTests()
        {
            // Mono reads it at the first registry use of the process.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
        }

        [Fact]
        public void XmlFileStorageValuesAreReadBackFromTheSavedFile()
        {
            // A new GUID file name means the file does not exist yet, so the first read below must
            // yield the getter's default of 7.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".cfg");
            ConfigManager.Configure(typeof(XmlCfg), new FirstReadLastWriteSelector(new XmlFileStorage(path)));
            Assert.Equal(7, (int)XmlCfg.Group.Number);
            XmlCfg.Group.Number = 5;
            XmlCfg.Group.Day = DayOfWeek.Friday;
            XmlCfg.Group.Delay = TimeSpan.FromMinutes(-90);
            XmlCfg.Group.Paths = new[] { "a", "b" };
            // The file is saved in the background; a copy of its final content is read by a second settings class.
            var copy = path + ".copy";
            // Polls every 100 ms for at most 50 tries, about five seconds, and stops as soon as
            // the copy exists. Paths is set last, so finding its last item in the saved text is
            // taken as the sign that the save holds all four changes.
            for (var tries = 0; !File.Exists(copy) && tries < 50; tries++)
            {
                // The sleep comes before the read, so the background save gets a head start on
                // every pass.
                System.Threading.Thread.Sleep(100);
                // An IOException, for instance while the file is not there yet, is swallowed so
                // the next pass retries.
                try
                {
                    var text = File.ReadAllText(path);
                    if (text.Contains("<Value>b</Value>"))
                        File.WriteAllText(copy, text);
                }
                catch (IOException)
                {
                }
            }
            // XmlCfgNextRun declares the same items as XmlCfg, so its own handler reads the saved
            // names from the copy as a later run would. If no copy was made within the tries, this
            // storage points at a missing file, the reads below see defaults and the asserts fail
            // rather than hang.
            ConfigManager.Configure(typeof(XmlCfgNextRun), new FirstReadLastWriteSelector(new XmlFileStorage(copy)));
            Assert.Equal(5, (int)XmlCfgNextRun.Group.Number);
            Assert.Equal(DayOfWeek.Friday, (DayOfWeek)XmlCfgNextRun.Group.Day);
            // A negative span of 90 minutes must keep its sign through the file.
            Assert.Equal(TimeSpan.FromMinutes(-90), (TimeSpan)XmlCfgNextRun.Group.Delay);
            // The casts turn each ConfigValue<T> into its T, and Assert.Equal compares the arrays
            // item by item.
            Assert.Equal(new[] { "a", "b" }, (string[])XmlCfgNextRun.Group.Paths);
        }

        [Fact]
        public void RegistryStorageWritesUnderTheShortHiveNameAndDeletesDefaults()
        {
            // The storage is given the short HKLM hive name with a trailing backslash, yet the
            // values are looked up below under the full hive name with a single separator before
            // Group.
            ConfigManager.Configure(typeof(RegCfg), new WriteThroughCacheProvider(new RegistryStorage(@"HKLM\SOFTWARE\TorritixTests\Reg\")));
            RegCfg.Group.Number = 5;
            RegCfg.Group.Day = DayOfWeek.Friday;
            RegCfg.Group.Paths = new[] { "a", "b" };
            RegCfg.Group.Days = new[] { DayOfWeek.Friday, DayOfWeek.Monday };
            RegCfg.Group.Delay = TimeSpan.FromMinutes(-90);
            // Items of the nested Group class land in a subkey named after that class, under the
            // configured path.
            const string key = @"HKEY_LOCAL_MACHINE\SOFTWARE\TorritixTests\Reg\Group";
            // Assert.Equal on the boxed result passes only for a 32-bit int 5, so the number is
            // stored as a number, while the enum on the next line is stored by its name.
            Assert.Equal(5, Microsoft.Win32.Registry.GetValue(key, "Number", null));
            Assert.Equal("Friday", Microsoft.Win32.Registry.GetValue(key, "Day", null));
            // Read back through the handler, arrays of strings and of enums and a negative
            // TimeSpan must come back as written, in their written order.
            Assert.Equal(DayOfWeek.Friday, (DayOfWeek)RegCfg.Group.Day);
            Assert.Equal(new[] { "a", "b" }, (string[])RegCfg.Group.Paths);
            Assert.Equal(new[] { DayOfWeek.Friday, DayOfWeek.Monday }, (DayOfWeek[])RegCfg.Group.Days);
            Assert.Equal(TimeSpan.FromMinutes(-90), (TimeSpan)RegCfg.Group.Delay);
            // Assigning Default removes the stored value rather than writing 7. It is done twice,
            // so the second assignment runs when there is nothing left to delete and must not
            // fail.
            RegCfg.Group.Number = ConfigValue<int>.Default;
            RegCfg.Group.Number = ConfigValue<int>.Default;
            // Registry.GetValue with a null default yields null whether the value or the whole key
            // is missing, so this shows only that Number is no longer stored.
            Assert.Null(Microsoft.Win32.Registry.GetValue(key, "Number", null));
            // With nothing stored, the getter falls back to the 7 it passes as its default.
            Assert.Equal(7, (int)RegCfg.Group.Number);
        }

        [Fact]
        public void ExportedSettingsAreRestoredByImport()
        {
            ConfigManager.Configure(typeof(ViewCfg), new WriteThroughCacheViewProvider(new RegistryStorage(@"HKLM\SOFTWARE\TorritixTests\View")));
            var time = new DateTime(2026, 12, 18, 23, 45, 0);
            ViewCfg.Number = 5;
            ViewCfg.Group.Day = DayOfWeek.Friday;
            ViewCfg.Group.Time = time;
            ViewCfg.Group.Delay = TimeSpan.FromMinutes(-90);
            ViewCfg.Group.Paths = new[] { "a", "b" };
            var stream = new MemoryStream();
            // The exporter is disposed before the bytes are taken; MemoryStream.ToArray still
            // works if disposal closed the stream.
            using (var exporter = new XmlExporter(stream))
            {
                Assert.True(ConfigManager.Export(typeof(ViewCfg), exporter, "1.0"));
            }
            var xml = stream.ToArray();
            Assert.DoesNotContain("UTC -0:00", Encoding.UTF8.GetString(xml));
            // ResetAll covers both the top-level Number and the nested Group's items, as the next
            // checks show for one item of each.
            Assert.True(ConfigManager.ResetAll(typeof(ViewCfg)));
            Assert.Equal(7, (int)ViewCfg.Number);
            Assert.Null((string[])ViewCfg.Group.Paths);
            // A ConfigValue holding a null array prints as an empty string rather than throwing.
            Assert.Equal("", ViewCfg.Group.Paths.ToString());
            // Import gets only the exported bytes and a null last argument, and each value written
            // above must come back from them.
            Assert.True(ConfigManager.Import(typeof(ViewCfg), new XmlImporter(new MemoryStream(xml)), null));
            Assert.Equal(5, (int)ViewCfg.Number);
            Assert.Equal(DayOfWeek.Friday, (DayOfWeek)ViewCfg.Group.Day);
            // DateTime equality compares ticks only, so date and time must survive to the minute,
            // while the Kind is not checked.
            Assert.Equal(time, (DateTime)ViewCfg.Group.Time);
            Assert.Equal(new[] { "a", "b" }, (string[])ViewCfg.Group.Paths);
            Assert.Equal(TimeSpan.FromMinutes(-90), (TimeSpan)ViewCfg.Group.Delay);
            // An empty settings group reads as one with nothing in it: the values go back to their defaults.
            Assert.True(ConfigManager.Import(typeof(ViewCfg), new XmlImporter(new MemoryStream(Encoding.UTF8.GetBytes("<Configuration><Group Name=\"ViewCfg\" /></Configuration>"))), null));
            Assert.Null((string[])ViewCfg.Group.Paths);
        }

        [Fact]
        public void WritableViewWritesEveryChangeWhenPersisted()
        {
            // The full hive name is used here because the test writes and reads the registry
            // itself, outside the settings library.
            const string key = @"HKEY_LOCAL_MACHINE\SOFTWARE\TorritixTests\Edit";
            // Flag is stored as 1 in the Group subkey before Configure, so the first read of
            // Group.Flag can only come from storage.
            Microsoft.Win32.Registry.SetValue(key + @"\Group", "Flag", 1);
            ConfigManager.Configure(typeof(EditCfg), new WriteThroughCacheViewProvider(new RegistryStorage(@"HKLM\SOFTWARE\TorritixTests\Edit")));
            // Right after Configure, DeleteCache is expected to return false.
            Assert.False(ConfigManager.DeleteCache(typeof(EditCfg)));
            EditCfg.Sizes = new[] { 1, 2 };
            EditCfg.Paths = new[] { "a" };
            // Group is internal, so its handler is made at this first use, after the cache was filled.
            Assert.True((bool)EditCfg.Group.Flag);
            // From here on, writes are expected to gather in the view until PersistDirtyViewItems
            // is called.
            Assert.True(ConfigManager.CreateWritableView(typeof(EditCfg)));
            // The view must carry three kinds of change: a replaced array, a null and an item of a
            // nested class.
            EditCfg.Sizes = new[] { 3 };
            EditCfg.Paths = null;
            EditCfg.Group.Flag = new ConfigValue<bool>(false, false);
            ConfigManager.PersistDirtyViewItems(typeof(EditCfg));
            // After persisting, the array has gone from two items to one, Paths is null and Flag
            // has turned from the stored 1 to false.
            Assert.Equal(new[] { 3 }, (int[])EditCfg.Sizes);
            Assert.Null((string[])EditCfg.Paths);
            Assert.False((bool)EditCfg.Group.Flag);
            // Importing what is stored changes nothing and leaves no view open, so a write reaches storage at once.
            var stream = new MemoryStream();
            using (var exporter = new XmlExporter(stream))
            {
                Assert.True(ConfigManager.Export(typeof(EditCfg), exporter, "1.0"));
            }
            Assert.True(ConfigManager.Import(typeof(EditCfg), new XmlImporter(new MemoryStream(stream.ToArray())), null));
            // Number belongs to the top-level class, so it is read from the configured key itself
            // rather than its Group subkey. Finding 5 there right after the set shows that no view
            // held the write back.
            EditCfg.Number = 5;
            Assert.Equal(5, Microsoft.Win32.Registry.GetValue(key, "Number", null));
        }

        [Fact]
        public void XmlFileStorageUnderAWritableViewReadsBackWhatItStores()
        {
            // The XML file is fresh, so the first value is written before any view exists.
            ConfigManager.Configure(typeof(XmlViewCfg), new WriteThroughCacheViewProvider(new XmlFileStorage(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".cfg"))));
            XmlViewCfg.Number = 5;
            Assert.Equal(5, (int)XmlViewCfg.Number);
            Assert.True(ConfigManager.CreateWritableView(typeof(XmlViewCfg)));
            XmlViewCfg.Paths = new[] { "a", "b" };
            ConfigManager.PersistDirtyViewItems(typeof(XmlViewCfg));
            // The array written inside the view must be readable after persisting when the storage
            // is a file rather than the registry.
            Assert.Equal(new[] { "a", "b" }, (string[])XmlViewCfg.Paths);
        }
    }

    /// <summary>
    /// Each getter hands its default to Get and each setter hands the new ConfigValue to Set. The
    /// nested Group fetches its own handler with typeof(Group), so its items are kept apart from
    /// the outer class's.
    /// </summary>
    public static class XmlCfg
    {
        private static readonly ConfigHandler _ConfigHandler = ConfigManager.GetHandler(typeof(XmlCfg));

        public static class Group
        {
            private static readonly ConfigHandler _ConfigHandler = ConfigManager.GetHandler(typeof(Group));
            public static ConfigValue<int> Number { get => _ConfigHandler.Get(7); set => _ConfigHandler.Set(value); }
            public static ConfigValue<DayOfWeek> Day { get => _ConfigHandler.Get(DayOfWeek.Monday); set => _ConfigHandler.Set(value); }
            public static ConfigValue<TimeSpan> Delay { get => _ConfigHandler.Get(TimeSpan.Zero); set => _ConfigHandler.Set(value); }
            /// <summary>
            /// The null default is cast to string[] so Get can infer its type argument; a bare null
            /// gives no type.
            /// </summary>
            public static ConfigValue<string[]> Paths { get => _ConfigHandler.Get((string[])null); set => _ConfigHandler.Set(value); }
        }
    }

    /// <summary>
    /// Declares the same items and defaults as XmlCfg, so a separate handler can read what XmlCfg
    /// saved from another file.
    /// </summary>
    public static class XmlCfgNextRun
    {
        private static readonly ConfigHandler _ConfigHandler = ConfigManager.GetHandler(typeof(XmlCfgNextRun));

        public static class Group
        {
            private static readonly ConfigHandler _ConfigHandler = ConfigManager.GetHandler(typeof(Group));
            public static ConfigValue<int> Number { get => _ConfigHandler.Get(7); set => _ConfigHandler.Set(value); }
            public static ConfigValue<DayOfWeek> Day { get => _ConfigHandler.Get(DayOfWeek.Monday); set => _ConfigHandler.Set(value); }
            public static ConfigValue<TimeSpan> Delay { get => _ConfigHandler.Get(TimeSpan.Zero); set => _ConfigHandler.Set(value); }
            public static ConfigValue<string[]> Paths { get => _ConfigHandler.Get((string[])null); set => _ConfigHandler.Set(value); }
        }
    }

    /// <summary>
    /// Like XmlCfg but with an enum array, Days, whose order the registry test checks.
    /// </summary>
    public static class RegCfg
    {
        private static readonly ConfigHandler _ConfigHandler = ConfigManager.GetHandler(typeof(RegCfg));

        public static class Group
        {
            private static readonly ConfigHandler _ConfigHandler = ConfigManager.GetHandler(typeof(Group));
            public static ConfigValue<int> Number { get => _ConfigHandler.Get(7); set => _ConfigHandler.Set(value); }
            public static ConfigValue<DayOfWeek> Day { get => _ConfigHandler.Get(DayOfWeek.Monday); set => _ConfigHandler.Set(value); }
            public static ConfigValue<DayOfWeek[]> Days { get => _ConfigHandler.Get((DayOfWeek[])null); set => _ConfigHandler.Set(value); }
            public static ConfigValue<TimeSpan> Delay { get => _ConfigHandler.Get(TimeSpan.Zero); set => _ConfigHandler.Set(value); }
            public static ConfigValue<string[]> Paths { get => _ConfigHandler.Get((string[])null); set => _ConfigHandler.Set(value); }
        }
    }

    /// <summary>
    /// Holds Number on the class itself and the rest in Group, so an export and import must cover
    /// both levels; Group adds a DateTime item.
    /// </summary>
    public static class ViewCfg
    {
        private static readonly ConfigHandler _ConfigHandler = ConfigManager.GetHandler(typeof(ViewCfg));
        public static ConfigValue<int> Number { get => _ConfigHandler.Get(7); set => _ConfigHandler.Set(value); }

        public static class Group
        {
            private static readonly ConfigHandler _ConfigHandler = ConfigManager.GetHandler(typeof(Group));
            public static ConfigValue<DayOfWeek> Day { get => _ConfigHandler.Get(DayOfWeek.Monday); set => _ConfigHandler.Set(value); }
            public static ConfigValue<DateTime> Time { get => _ConfigHandler.Get(DateTime.MinValue); set => _ConfigHandler.Set(value); }
            public static ConfigValue<TimeSpan> Delay { get => _ConfigHandler.Get(TimeSpan.Zero); set => _ConfigHandler.Set(value); }
            public static ConfigValue<string[]> Paths { get => _ConfigHandler.Get((string[])null); set => _ConfigHandler.Set(value); }
        }
    }

    /// <summary>
    /// Provides a top-level int, an int array and a string array for the view test, plus an
    /// internal nested Group with one bool.
    /// </summary>
    public static class EditCfg
    {
        private static readonly ConfigHandler _ConfigHandler = ConfigManager.GetHandler(typeof(EditCfg));
        public static ConfigValue<int> Number { get => _ConfigHandler.Get(7); set => _ConfigHandler.Set(value); }
        public static ConfigValue<int[]> Sizes { get => _ConfigHandler.Get((int[])null); set => _ConfigHandler.Set(value); }
        public static ConfigValue<string[]> Paths { get => _ConfigHandler.Get((string[])null); set => _ConfigHandler.Set(value); }

        internal static class Group
        {
            private static readonly ConfigHandler _ConfigHandler = ConfigManager.GetHandler(typeof(Group));
            public static ConfigValue<bool> Flag { get => _ConfigHandler.Get(false); set => _ConfigHandler.Set(value); }
        }
    }

    /// <summary>
    /// A flat class with no nested group, used to check a writable view over an XML file.
    /// </summary>
    public static class XmlViewCfg
    {
        private static readonly ConfigHandler _ConfigHandler = ConfigManager.GetHandler(typeof(XmlViewCfg));
        public static ConfigValue<int> Number { get => _ConfigHandler.Get(7); set => _ConfigHandler.Set(value); }
        public static ConfigValue<string[]> Paths { get => _ConfigHandler.Get((string[])null); set => _ConfigHandler.Set(value); }
    }
}
