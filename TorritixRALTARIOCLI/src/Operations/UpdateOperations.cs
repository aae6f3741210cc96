using System;
using System.Collections.Generic;
using Torritix.Obviria.Configuration;
using Torritix.Obviria.Update;
using Torritix.Obviria.UserSettings.Configuration;
using Torritix.RALTARIO.CLI.Configuration;
using System.Resources;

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
