namespace Torritix.Obviria.Logger.Appender
{
    /// <summary>
    /// Writes events to the attached debugger's output.
    /// </summary>
    public class DebugAppender : LogAppender
    {
        protected override void Append(string text)
        {
            System.Diagnostics.Debug.WriteLine(text);
        }
    }
}
