// Added: picks the larger of two available values (e.g. load and braking) with its status, as the motor screens and printing call it.
using Desktop.Common.Infrastructure.Globalization;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Common.UI.Helpers
{
    public static class ValueExaminationHelper
    {
        /// <summary>
        /// Of two values that may be missing, the larger available one is shown with its own status.
        /// When neither is available nothing is shown.
        /// </summary>
        public static (bool showValue, double value, ValidationResult status) ExamineAvailableMaxOfTwoValues2Show(
            double? valueOne, ValidationResult? okValueOne, double? valueTwo, ValidationResult? okValueTwo)
        {
            if (valueOne.HasValue && (!valueTwo.HasValue || valueOne.Value >= valueTwo.Value))
            {
                return (true, valueOne.Value, okValueOne ?? ValidationResult.Unknown);
            }

            if (valueTwo.HasValue)
            {
                return (true, valueTwo.Value, okValueTwo ?? ValidationResult.Unknown);
            }

            return (false, 0.0, ValidationResult.Unknown);
        }

        /// <summary>
        /// As <see cref="ExamineAvailableMaxOfTwoValues2Show"/>, with the shown value and the limit as text in the
        /// unit that suits both; a missing value or limit gives an empty text.
        /// </summary>
        public static (string ActualValue, string LimitValue, string Unit, ValidationResult Result) ExamineAvailableMaxOfTwoValues2ShowAsString(
            double? valueOne, ValidationResult? okValueOne, double? valueTwo, ValidationResult? okValueTwo, double? limitValue, UnitGroupId unitGroup)
        {
            var (showValue, value, status) = ExamineAvailableMaxOfTwoValues2Show(valueOne, okValueOne, valueTwo, okValueTwo);
            if (!showValue && !limitValue.HasValue)
            {
                return (string.Empty, string.Empty, UnitGlobalizationFactory.MakeUnitGlobalization().GetDefaultUnit4GuiText(unitGroup), status);
            }

            var unitGlobalization = UnitGlobalizationFactory.MakeUnitGlobalization();
            var (valueText, limitText, unitText) = unitGlobalization.ConvertValuesToOptimalUnit(
                new SZDouble(showValue ? value : limitValue!.Value), new SZDouble(limitValue ?? value), unitGroup);
            return (showValue ? valueText : string.Empty, limitValue.HasValue ? limitText : string.Empty, unitText, status);
        }
    }
}
