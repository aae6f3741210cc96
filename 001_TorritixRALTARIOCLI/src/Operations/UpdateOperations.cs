using System;
using System.Collections.Generic;
using Torritix.Obviria.Common;
using Torritix.Obviria.Common.Entities;
using Torritix.Obviria.Configuration;
using Torritix.Obviria.GUI.ControlModel;
using Torritix.Obviria.GUI.Model.Metering;
using Torritix.Obviria.GUI.Utility;
using Torritix.Obviria.Logging;
using Torritix.Obviria.Update;
using Torritix.Obviria.UserSettings.Configuration;
using Torritix.Obviria.UserSettings.Configuration.UserSettings;
using Torritix.RALTARIO.CLI.Common;
using Torritix.RALTARIO.CLI.Common.CustomEventArgs;
using Torritix.RALTARIO.CLI.Common.ProxyHandle;
using Torritix.RALTARIO.CLI.Configuration;
using Torritix.Obviria.Common.Common.Timers;
using Torritix.Obviria.Common.Entities.DownloadInstall;
using Torritix.Obviria.Common.Entities.DownloadInstall.EventArgs;
using Torritix.Obviria.Common.Update;
using System.Resources;
using Torritix.Obviria.Common.Update.Events;
using Torritix.RALTARIO.Cli.Common;
using Torritix.Obviria.UserSettings.Configuration.Utility;
using Torritix.Obviria.Common.Utility;
using Torritix.Obviria.Common.Entities.Reboot;
using Torritix.RALTARIO.CLI.Common.FileLogging;
using ServiceDTO = Torritix.Obviria.Service.DTO;
using ServiceReboot = Torritix.Obviria.Service.DTO.Reboot;
using Torritix.Obviria.Service.Common;

namespace Torritix.RALTARIO.CLI.Operations
{
    /// <summary>
    /// Delegate method used to complete activities following a get updates request.
    /// </summary>
    /// <param name="updates">List of updates available for the device.</param>
    public delegate void GetUpdatesComplete(List<Torritix.Obviria.Update.TorritixUpdatePackageInfo> updates);

    /// <summary>
    /// Delegate method used to complete activities in case there is an issue while processing a get updates request.
    /// </summary>
    /// <param name="getUpdatesCancel"><see cref="Exception"/> response catching the original exception following cancelling of the get updates operations.</param>
    public delegate void GetUpdatesCancellation(Exception getUpdatesCancel);

    /// <summary>
    /// Delegate method used to handle a fatal error.
    /// </summary>
    /// <param name="error"><see cref="Exception"/> that caused the fatal error.</param>
    public delegate void FatalError(Exception error);
}
