/*
 * The building blocks of update filters: one predicate per criticality, component type and device
 * category. Callers join them with ExpressionOperator.Or within a group and And across groups, and
 * the service evaluates the result on each package's SoftwareComponentFilter.
 */
using System;
using System.Linq.Expressions;
using Torritix.Obviria.Update;

namespace Torritix.Obviria.UpdateClient
{
    /// <summary>
    /// Predicates over SoftwareComponentFilter for building update filters.
    /// </summary>
    public static class Filters
    {
        #region criticality

        /// <summary>
        /// Urgent (critical) updates.
        /// </summary>
        public static readonly Expression<Predicate<SoftwareComponentFilter>> CriticalCriticality = filter => filter.Criticality == Criticality.Urgent;

        /// <summary>
        /// Optional updates.
        /// </summary>
        public static readonly Expression<Predicate<SoftwareComponentFilter>> OptionalCriticality = filter => filter.Criticality == Criticality.Optional;

        /// <summary>
        /// Recommended updates.
        /// </summary>
        public static readonly Expression<Predicate<SoftwareComponentFilter>> RecommendedCriticality = filter => filter.Criticality == Criticality.Recommended;

        /// <summary>
        /// Security updates.
        /// </summary>
        public static readonly Expression<Predicate<SoftwareComponentFilter>> SecurityCriticality = filter => filter.Criticality == Criticality.Security;

        #endregion criticality

        #region component type

        /// <summary>
        /// Application updates.
        /// </summary>
        public static readonly Expression<Predicate<SoftwareComponentFilter>> AppComponentType = filter => filter.ComponentType == ComponentType.Application;

        /// <summary>
        /// BIOS updates.
        /// </summary>
        public static readonly Expression<Predicate<SoftwareComponentFilter>> BiosComponentType = filter => filter.ComponentType == ComponentType.Bios;

        /// <summary>
        /// Driver updates.
        /// </summary>
        public static readonly Expression<Predicate<SoftwareComponentFilter>> DriverComponentType = filter => filter.ComponentType == ComponentType.Driver;

        /// <summary>
        /// Firmware updates.
        /// </summary>
        public static readonly Expression<Predicate<SoftwareComponentFilter>> FirmwareComponentType = filter => filter.ComponentType == ComponentType.Firmware;

        /// <summary>
        /// Utility updates.
        /// </summary>
        public static readonly Expression<Predicate<SoftwareComponentFilter>> UtilityComponentType = filter => filter.ComponentType == ComponentType.Utility;

        /// <summary>
        /// Any type that none of the other type predicates names.
        /// </summary>
        public static readonly Expression<Predicate<SoftwareComponentFilter>> OtherComponentTypes = filter =>
            filter.ComponentType != ComponentType.Application && filter.ComponentType != ComponentType.Bios &&
            filter.ComponentType != ComponentType.Driver && filter.ComponentType != ComponentType.Firmware &&
            filter.ComponentType != ComponentType.Utility;

        #endregion component type

        #region category

        /// <summary>
        /// Audio devices.
        /// </summary>
        public static readonly Expression<Predicate<SoftwareComponentFilter>> AudioCategory = filter => filter.Category == Category.Audio;

        /// <summary>
        /// Chipset devices.
        /// </summary>
        public static readonly Expression<Predicate<SoftwareComponentFilter>> ChipSetCategory = filter => filter.Category == Category.Chipset;

        /// <summary>
        /// Input devices.
        /// </summary>
        public static readonly Expression<Predicate<SoftwareComponentFilter>> InputCategory = filter => filter.Category == Category.Input;

        /// <summary>
        /// Network devices.
        /// </summary>
        public static readonly Expression<Predicate<SoftwareComponentFilter>> NetworkCategory = filter => filter.Category == Category.Network;

        /// <summary>
        /// Storage devices.
        /// </summary>
        public static readonly Expression<Predicate<SoftwareComponentFilter>> StorageCategory = filter => filter.Category == Category.Storage;

        /// <summary>
        /// Video devices.
        /// </summary>
        public static readonly Expression<Predicate<SoftwareComponentFilter>> VideoCategory = filter => filter.Category == Category.Video;

        /// <summary>
        /// Any category that none of the other category predicates names.
        /// </summary>
        public static readonly Expression<Predicate<SoftwareComponentFilter>> OtherCategories = filter =>
            filter.Category != Category.Audio && filter.Category != Category.Chipset && filter.Category != Category.Input &&
            filter.Category != Category.Network && filter.Category != Category.Storage && filter.Category != Category.Video;

        #endregion category
    }
}
