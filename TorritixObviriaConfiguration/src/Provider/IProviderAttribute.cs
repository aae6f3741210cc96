namespace Torritix.Obviria.Configuration.Provider
{
    /// <summary>
    /// Marks an attribute that routes the property it is put on to an extended provider.
    /// </summary>
    public interface IProviderAttribute
    {
    }
}
