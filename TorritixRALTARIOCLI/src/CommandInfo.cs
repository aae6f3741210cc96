/*
 * Holds one parsed command name with its options keyed by option name.
 */
using System.Collections.Generic;

namespace Torritix.RALTARIO.CLI
{
    public class CommandInfo
    {
        public string Command { get; set; }
        public Dictionary<string, string> CommandOption { get; set; }
    }
}
