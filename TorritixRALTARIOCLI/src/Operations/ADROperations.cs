using Torritix.Obviria.Configuration;
using Torritix.Obviria.Update;
using System;
using static System.Net.Mime.MediaTypeNames;
using System.Resources;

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
