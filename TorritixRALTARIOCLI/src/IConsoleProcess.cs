/*
 * Contract for a runnable console process that reports whether it is running.
 */
namespace Torritix.RALTARIO.CLI
{
    public interface IConsoleProcess
	{
        bool IsRunning { get; }

        void Run();
	}
}
