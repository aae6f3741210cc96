/*
 * Builds one predicate expression over SoftwareComponentFilter from the user's update-filter
 * settings. Selections within each of three groups (recommendation level, update type and device
 * category) are joined with Or, and the group results are then joined with And. A group with
 * nothing selected adds no condition, and if nothing is selected anywhere the result is null. Both
 * helpers treat a null expression as no filter yet and return the other operand unchanged.
 */
using System;
using System.Linq.Expressions;
using Torritix.Obviria.UserSettings.Configuration;
using Torritix.Obviria.Update;
using Torritix.Obviria.FrameworkCore;
using Torritix.Obviria.UpdateClient;
using Torritix.Obviria;

namespace Torritix.App.Core.UpdateFilters
{
    public static class UpdateFilters
    {
        /// <summary>
        /// Example: with Critical and Security levels, only the BIOS type and no device category
        /// selected, recLevelFilter becomes Or(Critical, Security), updTypeFilter becomes Bios, and
        /// devCategoryFilter stays null. The result is And(Or(Critical, Security), Bios). Callers
        /// must accept a null return when every setting is cleared.
        /// </summary>
        public static Expression<Predicate<SoftwareComponentFilter>> GetFilterExpression()
        {
            // Starting each group at null lets the first selected filter become the group
            // expression as it is, rather than being Or-ed with an empty one.
            Expression<Predicate<SoftwareComponentFilter>> recLevelFilter = null;
            Expression<Predicate<SoftwareComponentFilter>> updTypeFilter = null;
            Expression<Predicate<SoftwareComponentFilter>> devCategoryFilter = null;

            // The order of these calls fixes the nesting. Each new selection is Or-ed onto the
            // right of what has been built so far, which gives left-nested trees.
            recLevelFilter = GetExpressionWithOrOperation(recLevelFilter, Settings.UpdateFilter.RecommendedLevel.IsCriticalUpdatesSelected, Torritix.Obviria.UpdateClient.Filters.CriticalCriticality);
            recLevelFilter = GetExpressionWithOrOperation(recLevelFilter, Settings.UpdateFilter.RecommendedLevel.IsOptionalUpdatesSelected, Torritix.Obviria.UpdateClient.Filters.OptionalCriticality);
            recLevelFilter = GetExpressionWithOrOperation(recLevelFilter, Settings.UpdateFilter.RecommendedLevel.IsRecommendedUpdatesSelected, Torritix.Obviria.UpdateClient.Filters.RecommendedCriticality);
            recLevelFilter = GetExpressionWithOrOperation(recLevelFilter, Settings.UpdateFilter.RecommendedLevel.IsSecurityUpdatesSelected, Torritix.Obviria.UpdateClient.Filters.SecurityCriticality);

            updTypeFilter = GetExpressionWithOrOperation(updTypeFilter, Settings.UpdateFilter.UpdateType.IsApplicationSelected, Torritix.Obviria.UpdateClient.Filters.AppComponentType);
            updTypeFilter = GetExpressionWithOrOperation(updTypeFilter, Settings.UpdateFilter.UpdateType.IsBiosSelected, Torritix.Obviria.UpdateClient.Filters.BiosComponentType);
            updTypeFilter = GetExpressionWithOrOperation(updTypeFilter, Settings.UpdateFilter.UpdateType.IsDriverSelected, Torritix.Obviria.UpdateClient.Filters.DriverComponentType);
            updTypeFilter = GetExpressionWithOrOperation(updTypeFilter, Settings.UpdateFilter.UpdateType.IsFirmwareSelected, Torritix.Obviria.UpdateClient.Filters.FirmwareComponentType);
            updTypeFilter = GetExpressionWithOrOperation(updTypeFilter, Settings.UpdateFilter.UpdateType.IsUpdateTypeOtherSelected, Torritix.Obviria.UpdateClient.Filters.OtherComponentTypes);
            updTypeFilter = GetExpressionWithOrOperation(updTypeFilter, Settings.UpdateFilter.UpdateType.IsUtilitySelected, Torritix.Obviria.UpdateClient.Filters.UtilityComponentType);

            devCategoryFilter = GetExpressionWithOrOperation(devCategoryFilter, Settings.UpdateFilter.DeviceCategory.IsAudioSelected, Torritix.Obviria.UpdateClient.Filters.AudioCategory);
            devCategoryFilter = GetExpressionWithOrOperation(devCategoryFilter, Settings.UpdateFilter.DeviceCategory.IsChipsetSelected, Torritix.Obviria.UpdateClient.Filters.ChipSetCategory);
            devCategoryFilter = GetExpressionWithOrOperation(devCategoryFilter, Settings.UpdateFilter.DeviceCategory.IsDeviceCategoryOtherSelected, Torritix.Obviria.UpdateClient.Filters.OtherCategories);
            devCategoryFilter = GetExpressionWithOrOperation(devCategoryFilter, Settings.UpdateFilter.DeviceCategory.IsInputSelected, Torritix.Obviria.UpdateClient.Filters.InputCategory);
            devCategoryFilter = GetExpressionWithOrOperation(devCategoryFilter, Settings.UpdateFilter.DeviceCategory.IsNetworkSelected, Torritix.Obviria.UpdateClient.Filters.NetworkCategory);
            devCategoryFilter = GetExpressionWithOrOperation(devCategoryFilter, Settings.UpdateFilter.DeviceCategory.IsStorageSelected, Torritix.Obviria.UpdateClient.Filters.StorageCategory);
            devCategoryFilter = GetExpressionWithOrOperation(devCategoryFilter, Settings.UpdateFilter.DeviceCategory.IsVideoSelected, Torritix.Obviria.UpdateClient.Filters.VideoCategory);

            // Seeding with null makes the first non-null group the base. Null groups are skipped,
            // so an empty group widens the result rather than excluding everything.
            return GetExpressionWithAndOperation(GetExpressionWithAndOperation(GetExpressionWithAndOperation(null, recLevelFilter), updTypeFilter), devCategoryFilter);
        }

        /// <summary>
        /// Returns the other operand when either one is null, and null when both are, so And is
        /// applied only to two real expressions.
        /// </summary>
        private static Expression<Predicate<SoftwareComponentFilter>> GetExpressionWithAndOperation(Expression<Predicate<SoftwareComponentFilter>> firstExpression, Expression<Predicate<SoftwareComponentFilter>> secondExpression)
        {
            if (firstExpression == null)
                return secondExpression;

            if (secondExpression == null)
                return firstExpression;

            return Torritix.Obviria.FrameworkCore.ObjectExtension.ExpressionOperator.And(firstExpression, secondExpression);
        }

        /// <summary>
        /// Three cases: a null input with isSelected true gives the new filter alone; a non-null
        /// input with isSelected true gives Or(input, new); isSelected false returns the input
        /// unchanged, which may still be null.
        /// </summary>
        private static Expression<Predicate<SoftwareComponentFilter>> GetExpressionWithOrOperation(Expression<Predicate<SoftwareComponentFilter>> firstExpression, bool isSelected, Expression<Predicate<SoftwareComponentFilter>> secondExpression)
        {
            // The non-short-circuit & evaluates both operands, but with no side effects it gives
            // the same result as &&.
            if (firstExpression == null & isSelected)
                return secondExpression;

            if (isSelected)
                return Torritix.Obviria.FrameworkCore.ObjectExtension.ExpressionOperator.Or(firstExpression, secondExpression);

            // When the option is not selected, the accumulated expression passes through
            // untouched, so unselected options never narrow the filter.
            return firstExpression;
        }
    }
}
