using System;
using Torritix.Obviria.Configuration;
using Torritix.Obviria.Update;
using System.Resources;
using Torritix.Obviria.UserSettings.Configuration;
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
