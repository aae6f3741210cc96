/*
 * What an update filter sees of a package: the filter is an
 * Expression<Predicate<SoftwareComponentFilter>> built by the client and evaluated by the service
 * on one of these per package.
 */
namespace Torritix.Obviria.Update
{
    /// <summary>
    /// The properties of a package that update filters test.
    /// </summary>
    public class SoftwareComponentFilter
    {
        /// <summary>
        /// How urgent the update is.
        /// </summary>
        public Criticality Criticality { get; protected set; }

        /// <summary>
        /// Type of the package.
        /// </summary>
        public ComponentType ComponentType { get; protected set; }

        /// <summary>
        /// Device category the package is for.
        /// </summary>
        public Category Category { get; protected set; }

        public SoftwareComponentFilter(Criticality criticality, ComponentType componentType, Category category)
        {
            Criticality = criticality;
            ComponentType = componentType;
            Category = category;
        }
    }
}
