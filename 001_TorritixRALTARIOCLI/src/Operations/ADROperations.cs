using Torritix.Obviria.Common.Common.Timers;
using Torritix.Obviria.Common.Entities;
using Torritix.Obviria.Common.Entities.DownloadInstall;
using Torritix.Obviria.Configuration;
using Torritix.Obviria.TorritixApplications;
using Torritix.Obviria.TorritixApplications.Entities.DriverRestore;
using Torritix.Obviria.TorritixApplications.Entities;
using Torritix.Obviria.GUI.ViewModel.DriverRestore;
using Torritix.Obviria.Logging;
using Torritix.Obviria.Update;
using Torritix.RALTARIO.CLI.Common;
using Torritix.RALTARIO.CLI.Common.FileLogging;
using System;
using static System.Net.Mime.MediaTypeNames;
using Torritix.RALTARIO.CLI.DriverInstall;
using Torritix.RALTARIO.CLI.Common.CustomEventArgs;
using Torritix.Obviria.GUI.Model.BIOSPassword;
using Torritix.Obviria.Common.Utility;
using Torritix.RALTARIO.CLI.Common.ProxyHandle;
using System.Resources;
using Torritix.Obviria.Common;

namespace Torritix.RALTARIO.CLI.Operations
{
    /// <summary>
    /// Delegate method used to complete activities following an auto driver restore request.
    /// </summary>
    /// <param name="adrResult"><see cref="Torritix.Obviria.Update.DriverRestoreApplyResult"/> auto driver restore result.</param>
    public delegate void ADRComplete(Torritix.Obviria.Update.DriverRestoreApplyResult adrResult);

    /// <summary>
    /// Delegate method used to complete activities in case there is an issue while processing an auto driver restore request.
    /// </summary>
    /// <param name="adrCancel"><see cref="Exception"/> response catching the original exception following cancelling of the auto driver restore operations.</param>
    public delegate void ADRCancellation(Exception adrCancel);
}
