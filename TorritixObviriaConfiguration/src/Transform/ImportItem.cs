using Torritix.Obviria.FrameworkCore;
/*
 * Base for items produced during import, where IsValid says whether an item carries usable
 * content.
 */

namespace Torritix.Obviria.Configuration.Transform
{
    abstract class ImportItem
    {
        public abstract bool IsValid { get; }
    }

}
