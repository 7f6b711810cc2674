using Shared.Motor.DomainModel;
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

using Shared.Common.DomainModel.Commons;
using static Shared.Common.DomainModel.Commons.Formatting;
namespace Desktop.Motor.UI.Frontend.Common.Models
{
    /// <summary>
    /// Helper for the tool tips for values modified by configurations
    /// </summary>
    public static class ModifiedByConfigTooltipHelper
    {
        /// <summary>
        /// Returns the modified by config information with the unit of the output used for the original values
        /// </summary>
        /// <param name="configChange">The change configuration</param>
        /// <param name="unitId">The output unit id</param>
        /// <param name="globalization">ISizerGlobalization</param>
        /// <param name="unitGlobalization">IUnitGlobalization</param>
        /// <returns>A tuple with values</returns>
        public static (bool changedByConfig, string tooltip) GetChangedByConfigInformation(MotorChangeByConfigInfo configChange, UnitId unitId, ISizerGlobalization globalization, IUnitGlobalization unitGlobalization)
        {
            string tooltip = null;

            // A missing change info means the value counts as unchanged and no tooltip is shown.
            if (configChange == null)
            {
                return (false, tooltip);
            }

            var changedByConfig = configChange.IsValueChangedByConfig;

            // BaseValue and ChangedValue are read with .Value, so both must be set whenever
            // IsValueChangedByConfig is true.
            if (changedByConfig)
            {
                // The values are formatted without unit conversion, so they must already be in the
                // unit named by unitId.
                var baseVal = GuiRelevant.Double2String(new SZDouble(configChange.BaseValue.Value), globalization.GetCurrentCulture());
                var changedVal = GuiRelevant.Double2String(new SZDouble(configChange.ChangedValue.Value), globalization.GetCurrentCulture());
                string unit = globalization.GetTranslatedText(unitGlobalization.GetUnitText(unitId), true);
                tooltip = string.Format(globalization.GetTranslatedText("ID_MotorDetail_ModifiedByConfigTooltipFormat", true), baseVal, changedVal, unit);
            }

            return (changedByConfig, tooltip);
        }

        /// <summary>
        /// Returns the modified by config information with the unit of the output shown
        /// </summary>
        /// <param name="configChange">The change configuration</param>
        /// <param name="unitId">The output unit id</param>
        /// <param name="unitGroupId">The unit group used for the values in the configuration</param>
        /// <param name="globalization">ISizerGlobalization</param>
        /// <param name="unitGlobalization">IUnitGlobalization</param>
        /// <returns>A tuple with values</returns>
        public static (bool changedByConfig, string tooltip) GetChangedByConfigInformationWithUnitConversion(MotorChangeByConfigInfo configChange, UnitId unitId, UnitGroupId unitGroupId, ISizerGlobalization globalization, IUnitGlobalization unitGlobalization)
        {
            string tooltip = null;

            // A missing change info returns unchanged and no tooltip, as in the method above.
            if (configChange == null)
            {
                return (false, tooltip);
            }

            var changedByConfig = configChange.IsValueChangedByConfig;

            if (changedByConfig)
            {
                // Both values are converted from the configuration's unit group into unitId; the
                // unit text comes from the base conversion and is used for both.
                var (baseVal, baseUnit) = unitGlobalization.ConvertValueToUnit(new SZDouble(configChange.BaseValue.Value), unitGroupId, unitId);
                var changedVal = unitGlobalization.ConvertValueToUnit(new SZDouble(configChange.ChangedValue.Value), unitGroupId, unitId).value;

                string unit = globalization.GetTranslatedText(baseUnit, true);
                tooltip = string.Format(globalization.GetTranslatedText("ID_MotorDetail_ModifiedByConfigTooltipFormat", true), baseVal, changedVal, unit);
            }

            return (changedByConfig, tooltip);
        }
    }
}
