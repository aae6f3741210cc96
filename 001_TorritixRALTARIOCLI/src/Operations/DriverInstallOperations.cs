using System;
using Torritix.Obviria.Common;
using Torritix.Obviria.Common.Common.Timers;
using Torritix.Obviria.Common.Entities;
using Torritix.Obviria.Common.Entities.DownloadInstall;
using Torritix.Obviria.Configuration;
using Torritix.Obviria.Logging;
using Torritix.Obviria.Telemetry;
using Torritix.Obviria.Update;
using Torritix.RALTARIO.CLI.DriverInstall;
using Torritix.RALTARIO.CLI.Common;
using System.Resources;
using Torritix.Obviria.UserSettings.Configuration;
using Torritix.Obviria.UserSettings.Configuration.UserSettings;
using Torritix.Obviria.Service.DTO;
using Torritix.Obviria.Service.DTO.Base;
using Torritix.RALTARIO.Cli.Common;
using Torritix.RALTARIO.CLI.Common.CustomEventArgs;
using Torritix.RALTARIO.CLI.Common.ProxyHandle;
using Torritix.Obviria.Common.Entities.DownloadInstall.EventArgs;
using Torritix.Obviria.Common.Utility;
using Torritix.Obviria.Service.Common.Entities;
using Torritix.Obviria.Service.Common;
using Torritix.RALTARIO.CLI.Common.FileLogging;
using Microsoft.Win32;

namespace Torritix.RALTARIO.CLI.Operations
{
    /// <summary>
    /// Delegate method used to complete activities following an apply updates request. 
    /// </summary>
    /// <param name="applyResult"><see cref="Torritix.Obviria.Update.ExtendedUpdatesApplyResult"/> response containing overall result of the applied updates operation.</param>
    public delegate void ApplyUpdatesComplete(Torritix.Obviria.Update.ExtendedUpdatesApplyResult applyResult);

    /// <summary>
    /// Delegate method used to complete activities in case there is an issue while processing request.
    /// </summary>
    /// <param name="applyUpdatesCancel"><see cref="Exception"/> response catching the original exception following cancelling of the updates install.</param>
    public delegate void ApplyUpdatesCancellation(Exception applyUpdatesCancel);
}
