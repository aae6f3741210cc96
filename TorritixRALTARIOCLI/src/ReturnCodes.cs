using System.Linq;
namespace Torritix.RALTARIO.CLI{
    /// <summary>
    /// Error codes that are returned from the RALTARIO-cli application.
    /// </summary>
    public enum ReturnCodes
    {
        /// <summary>
        /// No error occurred.
        /// </summary>
        Normal                                                  = 0,

        /// <summary>
        /// No error occurred, but a machine reboot is required.
        /// </summary>
        RebootRequired                                          = 1,

        /// <summary>
        /// A fatal RALTARIO-cli error has occurred.
        /// </summary>
        FatalError                                              = 2,

        /// <summary>
        /// A non-Torritix system exception error occurred.
        /// </summary>
        NonTorritixSystemError                                      = 3,

        /// <summary>
        /// An error occurred due to non-administrative privileges.
        /// </summary>
        NoAdminPrivilegesError                                  = 4,

        /// <summary>
        /// An error occurred due to a pending machine reboot issue.
        /// </summary>
        RebootPendingError                                      = 5,

        /// <summary>
        /// An error occurred due to an attempt to run a second instance of RALTARIO-cli while one is already running.
        /// </summary>
        AnotherClientInstanceRunningError                       = 6,

        /// <summary>
        /// There is an unsupported system model for RALTARIO installation.
        /// </summary>
        UnsupportedModelError                                   = 7,

        /// <summary>
        /// There are no updates filters applied in the cli command.
        /// </summary>
        NoFiltersAppliedError                                   = 8,

        /// <summary>
        /// Unable to set local admx setting.
        /// </summary>
        LocalAdmxSettingError                                   = 9,

        //Input Parsing Errors
        /// <summary>
        /// No input arguments identified on the command-line.
        /// </summary>
        ParseNoInputArgumentsError                              = 100,

        /// <summary>
        /// An error occurred due to no commands provided.
        /// </summary>
        ParseNoCommandsProvidedError                            = 101,

        /// <summary>
        /// An error occurred due to one or more invalid cli commands.
        /// </summary>
        ParseInvalidCommandsProvidedError                       = 102,

        /// <summary>
        /// An error occurred due to more than a single instance of the same command.
        /// </summary>
        ParseInvalidDuplicateCommandError                       = 103,

        /// <summary>
        /// An error occurred due to invalid cli command syntax breakdown.
        /// </summary>
        ParseInvalidCommandSyntaxError                          = 104,

        /// <summary>
        /// An error occurred due to invalid command option syntax breakdown.
        /// </summary>
        ParseInvalidOptionSyntaxError                           = 105,

        /// <summary>
        /// An error occurred due to invalid command options provided.
        /// </summary>
        ParseInvalidOptionsError                                = 106,

        /// <summary>
        /// An error occurred due to invalid command option data provided.
        /// </summary>
        ParseInvalidOptionDataError                             = 107,

        /// <summary>
        /// An error occurred due to a required option not provided for a command.
        /// </summary>
        ParseRequiredOptionsNotProvidedError                    = 108,

        /// <summary>
        /// An error occurred due to an invalid combination of command-line options for a command.
        /// </summary>
        ParseInvalidOptionCombinationError                      = 109,

        /// <summary>
        /// An error occurred due to more than one command provided; only one supported at a time.
        /// </summary>
        ParseMultipleCommandsError                              = 110,

        /// <summary>
        /// An error occurred due to more than a single instance of the same option.
        /// </summary>
        ParseInvalidDuplicateOptionError                        = 111,

        /// <summary>
        /// An error occurred due to invalid Catalog file path. 
        /// </summary>
        ParseInvalidCatalogError                                = 112,
        /// <summary>
        /// An error occurred due to toast message excess character length.
        /// </summary>
        ParseExcessToastCharacterLengthError                            = 113,
        //Scan
        /// <summary>
        /// An error occurred due to no available updates present.
        /// </summary>
        ScanNoAvailableUpdatesError                             = 500,

        /// <summary>
        /// An error occurred while determining available updates.
        /// </summary>
        ScanUnableToDetermineUpdatesError                       = 501,

        /// <summary>
        /// An error occurred due to user request to cancel Check for Updates operation. 
        /// </summary>
        ScanCheckForUpdatesCancelledError                       = 502,

        /// <summary>
        /// An error occurred while downloading updates.
        /// </summary>
        ScanDownloadError                                       = 503,

        /// <summary>
        /// An error occurred while applying updates.
        /// </summary>
        ApplyUpdatesRetrieveInstallationResultsError            = 1000,

        /// <summary>
        /// An error occurred due to user request.
        /// </summary>
        ApplyUpdatesCancelledError                              = 1001,

        /// <summary>
        /// An error occurred while downloading updates.
        /// </summary>
        ApplyDownloadError                                      = 1002,

        /// <summary>
        /// An error occurred while applying export settings.
        /// </summary>
        ConfigureExportSettingsError                            = 1505,

        /// <summary>
        /// An error occurred while applying import settings.
        /// </summary>
        ConfigureImportSettingsError                            = 1506,

        //Driver Install
        /// <summary>
        /// An error occurred while applying updates.
        /// </summary>
        DriverInstallRetrieveInstallationResultsError           = 2000,

        /// <summary>
        /// An error occurred due to resource not found while applying forced updates.
        /// </summary>
        DriverInstallFailInstallationError                      = 2001,

        /// <summary>
        /// An error occurred as there are multiple catalog paths found.
        /// </summary>
        DriverInstallMultipleCatalogPathError                   = 2002,

        /// <summary>
        /// An error occurred while validating the local driver cab path.
        /// </summary>
        DriverInstallDriverCabPathValidationError               = 2003,

        /// <summary>
        /// An error occurred due to user request.
        /// </summary>
        DriverInstallCancelledError                             = 2004,

        /// <summary>
        /// An error occurred while downloading updates.
        /// </summary>
        DriverInstallDownloadError                              = 2005,

        /// <summary>
        /// An error occurred while performing driver installation, feature switch disabled.
        /// </summary>
        DriverInstallFeatureDisabled                            = 2006,

        /// <summary>
        /// An error occurred while performing driver installation, feature not supported.
        /// </summary>
        DriverInstallFeatureNotSupported                        = 2007,

        //Encryption
        /// <summary>
        /// An error occurred during encryption and decryption.
        /// </summary>
        EncryptionError                                         = 2500,

        /// <summary>
        /// An error occurred cryptographic exception. The possibility of removing the encryption keys may occur.
        /// </summary>
        EncryptionCryptographicException                        = 2501,

        /// <summary>
        /// An error occurred encrypted data is empty as it has been tampered with or deleted.
        /// </summary>
        EncryptionDataMisMatchError                             = 2502,

        /// <summary>
        /// An error occurred encrypted data has expired and will be deleted.
        /// </summary>
        EncryptionDateExpiredError                              = 2503,

        // Service
        /// <summary>
        /// An error occurred is stopped
        /// </summary>
        ServiceIsStopped                                        = 3000,
        /// <summary>
        /// An error occurred is unavailable
        /// </summary>
        ServiceIsUnavailableError                               = 3001,
        /// <summary>
        /// An error occurred is disabled
        /// </summary>
        ServiceIsDisabledError                                  = 3002,
        /// <summary>
        /// An error occurred is Busy
        /// </summary>
        ServiceIsBusy                                           = 3003,

        /// <summary>
        /// An error occurred as the self update process is already running in background
        /// </summary>
        ServiceInSelfUpdateProcess                              = 3004,

        /// <summary>
        /// An error occurred as Updates are getting installed initiated by service
        /// </summary>
        ServicePendingUpdatesProcess                            = 3005,

        //OOBE
        /// <summary>
        /// An error occurs when OOBE in progress
        /// </summary>
        ServiceOOBEInProgress                                   = 3006,
    }
}
