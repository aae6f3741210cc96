/*
 * Holds fixed user-facing message texts for the command-line tool, covering a network connection
 * failure and the states in which the management service cannot take a new operation, such as
 * busy, updating, awaiting reboot, in OOBE, stopped, restarting or starting.
 */
namespace Torritix.RALTARIO.CLI
{
    public static class Constants
    {
        public const string MSG_APP_NW_ERROR = "A problem occurred attempting to connect to your network. Please check your network settings and try again.";
        public const string MSG_SERVICE_BUSY_ERROR = "An operation is in progress.";
        public const string MSG_SERVICE_IN_SELFUPDATE_STATE = "The program is currently performing a self update.";
        public const string MSG_SERVICE_APPLYING_UPDATES = "Continuing with the installation of update(s).";
        public const string MSG_SERVICE_IN_REBOOTREQUIRED_STATE = "A previous operation requires a system reboot to complete. You may execute this command after the system has restarted.";
        public const string MSG_SERVICE_OOBE_IN_PROGRESS = "Currently the system is in Windows Out of Box Experience (OOBE) State. Please try again after sometime.";
        /// <summary>
        /// These last three are static readonly rather than const, so other assemblies read them at
        /// run time instead of embedding the value when compiled.
        /// </summary>
        public static readonly string MSG_SERVICE_STOPPED_ERROR = "The Torritix Client Management Service stopped.";
        public static readonly string MSG_SERVICE_RESTARTING = "The Torritix Client Management Service must restart before any more operations may proceed.";
        public static readonly string MSG_SERVICE_STARTING = "The Torritix Client Management Service is starting.";
    }
}
