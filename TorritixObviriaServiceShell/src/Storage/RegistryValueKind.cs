namespace Torritix.Obviria.Storage
{
    /// <summary>
    /// The kind of a registry value, with the numbers of Microsoft.Win32.RegistryValueKind.
    /// </summary>
    public enum RegistryValueKind
    {
        None = -1,
        Unknown = 0,
        String = 1,
        ExpandString = 2,
        Binary = 3,
        DWord = 4,
        MultiString = 7,
        QWord = 11
    }
}
