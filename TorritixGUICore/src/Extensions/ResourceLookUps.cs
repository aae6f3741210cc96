/*
 * Merges localized string and style resource dictionaries into a WPF resource dictionary and wraps
 * resource lookups. SetupLocalization merges the English strings first and then the strings for
 * the current UI culture. Keys found in both therefore take the later, localized value, and
 * missing keys fall back to English. LoadResources builds pack URIs from the application type, the
 * manufacturer and the operating mode; a missing dictionary file is only logged.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using Torritix.Obviria.Logger;
using Torritix.Obviria.UserSettings.Configuration;
using Torritix.GUI.Core.Constants;

namespace Torritix.GUI.Core.Extensions
{
    public static class ResourceLookUps
    {
        private const string DEFAULT_ENGLISH_LANGUAGE_CODE = "en";
        public static string LanguageName { get; set; }
        /// <summary>
        /// For these languages the two-letter code is not specific enough, so the full culture
        /// name, such as pt-BR, is used as the file name.
        /// </summary>
        private static readonly string[] LANGUAGES_WITH_SUB_LANGUAGES = { "pt", "zh" };
        private static readonly ILog _Logger = LogManager.GetLogger(typeof(ResourceLookUps));

        /// <summary>
        /// Returns null when the key is missing or the resource is not a T.
        /// </summary>
        public static T TryLoadResource<T>(string resourceId, Application application) where T : class
        {
            return application.TryFindResource(resourceId) as T;
        }

        /// <summary>
        /// Unlike TryLoadResource, this throws from FindResource when the key is missing and throws
        /// on the cast when the type is wrong.
        /// </summary>
        public static T LoadResource<T>(string resourceId, Application application)
        {
            return (T)application.FindResource(resourceId);
        }

        /// <summary>
        /// Errors, including an unsupported application type or manufacturer thrown by
        /// LoadResources, are logged and swallowed, leaving any dictionaries already merged in
        /// place.
        /// </summary>
        public static void SetupLocalization(ResourceDictionary resourceDictionary, Application application, bool isServiceWarnings)
        {
            try {
                LoadResources(DEFAULT_ENGLISH_LANGUAGE_CODE, resourceDictionary, application, isServiceWarnings);
                LanguageName = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;

                if (!DEFAULT_ENGLISH_LANGUAGE_CODE.Equals(LanguageName)) {
                    // Example: culture pt-BR has the two-letter name pt, so LanguageName becomes
                    // pt-BR and pt-br.xaml is loaded, while fr-FR stays fr.
                    if (LANGUAGES_WITH_SUB_LANGUAGES.Where(lang => LanguageName.Contains(lang)).Any()) {
                        LanguageName = Thread.CurrentThread.CurrentUICulture.ToString();
                    }
                    LoadResources(LanguageName, resourceDictionary, application, isServiceWarnings);
                }
            }
            catch (Exception ex) {
                _Logger.Error("SetupLocalization Error", ex);
            }
        }

        public static void LoadResources(string languageName, ResourceDictionary resourceDictionary, Application application, bool isServiceWarnings)
        {
            // Based on application type (ex: `Torritix.RALTARIO.App`, `Torritix.DU.App`), determine which assembly to use
            var applicationName = application.ToString().ToLower(); 
            ApplicationEdition applicationEdition;
            switch (applicationName) {
                case "torritix.raltario.app":
                    applicationEdition = ApplicationEdition.TorritixCommandUpdate;
                    break;
                case "torritix.du.app":
                    applicationEdition = ApplicationEdition.TorritixUpdate;
                    break;
                default:
                    // Only these two application types are handled; callers other than
                    // SetupLocalization receive this exception.
                    throw new InvalidOperationException("Unexpected application type name '" + applicationName + "'");
            }
            string defaultXAML;
            if (isServiceWarnings) {
                // Service warnings skip the manufacturer lookup and load no style dictionary;
                // ShowGUI being set only selects the DCDM folder.
                if (MVVOperatingMode.ShowGUI != null) {
                    // Xaml resource for service warnings
                    defaultXAML = string.Format("/{0};component/Resources/Strings/ServiceWarningsDCDM/{1}.xaml", applicationEdition, languageName.ToLower());
                }
                else {
                    // Xaml resource for service warnings
                    defaultXAML = string.Format("/{0};component/Resources/Strings/ServiceWarnings/{1}.xaml", applicationEdition, languageName.ToLower());
                }
            }
            else {
                //Determine the Manufacturer to determine the correct .xaml
                Torritix.Obviria.UserSettings.Configuration.Constants.Manufacturer manufacturer = SystemManufacturer.GetSystemManufacturerViaService();
                // Alienware hardware gets the Alienware brand only in the Update edition; Command
                // Update always uses the Torritix resources.
                string oem;
                // Any manufacturer other than the three listed throws, so neither strings nor
                // styles are loaded for it.
                switch (manufacturer) {
                    case Torritix.Obviria.UserSettings.Configuration.Constants.Manufacturer.TORRITIX:
                        oem = "Torritix";
                        break;
                    case Torritix.Obviria.UserSettings.Configuration.Constants.Manufacturer.TORRITIX_EMC:
                        oem = "Torritix";
                        break;
                    case Torritix.Obviria.UserSettings.Configuration.Constants.Manufacturer.Alienware:
                        switch (applicationEdition) {
                            case ApplicationEdition.TorritixCommandUpdate:
                                oem = "Torritix";
                                break;
                            case ApplicationEdition.TorritixUpdate:
                                oem = "Alienware";
                                break;
                            default:
                                throw new ArgumentOutOfRangeException("applicationEdition");
                        }
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("manufacturer");
                }

                // Example: Torritix.DU.App on Alienware hardware, with ShowGUI null and language
                // pt-BR, loads /TorritixUpdate;component/Resources/Strings/Alienware/pt-br.xaml.
                if (MVVOperatingMode.ShowGUI != null) {
                    // Xaml resource for GUI strings
                    defaultXAML = string.Format("/{0};component/Resources/Strings/DCDM/{1}.xaml", applicationEdition, languageName.ToLower());
                }
                else {
                    // Xaml resource for GUI strings
                    defaultXAML = string.Format("/{0};component/Resources/Strings/{1}/{2}.xaml", applicationEdition, oem, languageName.ToLower());
                }

                // Default resource colors for the right OEM
                var colorResourceXAML = string.Format("/{0};component/Resources/Styles/{1}.xaml", applicationEdition, oem);
                // The style dictionary is merged before the language strings. Only IOException,
                // such as a missing resource file, is caught here; other errors propagate to the
                // caller.
                try {
                    var colorDictionary = new Uri(colorResourceXAML, UriKind.Relative);
                    resourceDictionary.MergedDictionaries.Add(new ResourceDictionary() { Source = colorDictionary });
                } catch (IOException ex) {
                    _Logger.Debug("Load resource for '" + colorResourceXAML + "' failed", ex);
                }
            }

            // A missing language file is logged and skipped, leaving earlier merged dictionaries,
            // such as the English one, in effect.
            try {
                var languageDictionary = new Uri(defaultXAML, UriKind.Relative);
                resourceDictionary.MergedDictionaries.Add(new ResourceDictionary() { Source = languageDictionary });
            } catch (IOException ex) {
                _Logger.Debug("Load resource for '" + defaultXAML + "' failed", ex);
            }
        }
    }
}
