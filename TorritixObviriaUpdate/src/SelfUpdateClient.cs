/*
 * Plain settings for a client taking part in self update, with no serialization attributes.
 */
namespace Torritix.Obviria.Update
{
    public class SelfUpdateClient
    {
        public string AppName { get; set; }
        public string ComponentID { get; set; }        
        public UpdateAction UpdateAction { get; set; }
        public string Callback { get; set; }
    }
}
