namespace Torritix.App.Core.Configuration
{
    /// <summary>
    /// Configuration of the client kept in Client.cfg. It has no settings of its own yet.
    /// </summary>
    public static class ClientCfg
    {
    }
}
