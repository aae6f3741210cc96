using System.Windows.Controls;

namespace Torritix.Clarity.Controls
{
    /// <summary>
    /// The button of the Torritix applications.
    /// </summary>
    public class Torritix_Button : Button
    {
    }
}
