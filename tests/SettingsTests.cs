/*
 * Runs the settings code in a new application domain whose configuration file maps
 * Storage.Principal to StandInServiceFactory, and hands the result back as a string through the
 * domain's data slots. Inside the domain, the write-through cache provider is configured first,
 * three filter choices are cleared, and the compiled filter is applied to four components. The
 * static constructor sets MONO_REGISTRY_PATH before any test in the class runs.
 */
using System;
using System.IO;
using Torritix.App.Core.UpdateFilters;
using Torritix.Obviria.Update;
using Torritix.Obviria.UserSettings.Configuration;
using Xunit;

namespace Torritix.Tests
{
    /// <summary>
    /// Settings stored through the stand-in service's registry, each test in an application
    /// domain of its own whose configuration file names the stand-in for "Storage.Principal".
    /// </summary>
    public class SettingsTests
    {
        private const string CONFIG = "<configuration><appSettings><add key=\"Storage.Principal\" value=\"Torritix.Obviria.ServiceStandIn.StandInServiceFactory, Torritix.Obviria.ServiceStandIn\" /></appSettings></configuration>";

        /// <summary>
        /// Runs once, before the first test of the class; a new GUID folder under the temp path is
        /// one that no earlier run has used.
        /// </summary>
        static SettingsTests()
        {
            // Mono reads it at the first registry use of the process.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
        }

        [Fact]
        public void StoredFilterOrsWithinAGroupAndAndsAcrossGroups()
        {
            // Each word is the result of one filter call in FilterInDomain, in call order.
            Assert.Equal("True True False False", RunInDomain(FilterInDomain));
        }

        private static void FilterInDomain()
        {
            // Called before Settings is read or written in this domain.
            SettingsConfiguration.ConfigureSettingsWriteThroughCacheProvider();
            Settings.UpdateFilter.RecommendedLevel.IsOptionalUpdatesSelected = false;
            Settings.UpdateFilter.RecommendedLevel.IsRecommendedUpdatesSelected = false;
            Settings.UpdateFilter.UpdateType.IsBiosSelected = false;
            // The filter is compiled after the three selections are cleared, so it reflects them.
            Predicate<SoftwareComponentFilter> filter = UpdateFilters.GetFilterExpression().Compile();
            // Trace: the Urgent audio driver passes, and the Security video driver passes.
            // Optional is cleared, so the third call fails on severity. The fourth passes severity
            // as Urgent but fails because Bios is cleared, which shows the groups combine with
            // AND. SetData carries the result out, because DoCallBack returns nothing.
            AppDomain.CurrentDomain.SetData("outcome", string.Join(" ",
                filter(new SoftwareComponentFilter(Criticality.Urgent, ComponentType.Driver, Category.Audio)),
                filter(new SoftwareComponentFilter(Criticality.Security, ComponentType.Driver, Category.Video)),
                filter(new SoftwareComponentFilter(Criticality.Optional, ComponentType.Driver, Category.Audio)),
                filter(new SoftwareComponentFilter(Criticality.Urgent, ComponentType.Bios, Category.Audio))));
        }

        private static string RunInDomain(CrossAppDomainDelegate callBack)
        {
            string config = Path.GetTempFileName();
            File.WriteAllText(config, CONFIG);
            // The same base directory lets the test assemblies load in the new domain; only the
            // configuration file differs.
            AppDomain domain = AppDomain.CreateDomain("SettingsTests", null,
                new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            try
            {
                domain.DoCallBack(callBack);
                return (string)domain.GetData("outcome");
            }
            finally
            {
                // Reached even when the callback throws, so the domain is always unloaded and the
                // temp file deleted.
                AppDomain.Unload(domain);
                File.Delete(config);
            }
        }
    }
}
