/*
 * Prepares combi line module base type data for display. The constructor turns the combi data into
 * unit-tagged output values for width, power, and the rated and maximum currents of four combi
 * motor modules and two expansion modules. It derives the derating icon, its tooltip and the
 * dimensioning state icon from both the base type status and the per-axis results. The static
 * factory first rebuilds a CombiBaseTypeData from a line module details result and then calls the
 * constructor.
 */
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Converter.UI.Frontend.Common.Models;
using Shared.Converter.ApplicationServices.LineModule.SS_GetLineModuleDetails;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.LineModule.Combi;
using Shared.Converter.DomainModel.LineModule.ProductData.Combi;
using Shared.Converter.DomainModel.LineModule.Validation;
using Siemens.Sizer.Significance;
using System.Linq;
using System.Text;
using System.Windows;
using Siemens.Sizer.Significance.Compare;
using Siemens.Sizer.UnitHandling.Ids;
using Shared.Converter.DomainModel.LineModule;
using Desktop.Converter.UI.Frontend.Common;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Common.DomainModel.Commons.Enums;
using System.Collections.Generic;

namespace Desktop.Converter.UI.Frontend.LineModule.Models
{
    public class CombiBaseType4UI : BaseBasetype4UI
    {
        public string Axes { get; }
        public string FrameType { get; }
        public NumericOutputValue Width { get; }
        public NumericOutputValue MaxPower { get; }

        public CombiMotorModule4UI CombiMotorModule1 { get; }
        public CombiMotorModule4UI CombiMotorModule2 { get; }
        public CombiMotorModule4UI CombiMotorModule3 { get; }
        public CombiMotorModule4UI CombiMotorModule4 { get; }

        public CombiMotorModule4UI ExpansionCombiMotorModule1 { get; }
        public CombiMotorModule4UI ExpansionCombiMotorModule2 { get; }

        public CombiBaseType4UI(Shared.Converter.DomainModel.Common.BaseBaseTypeData baseTypeData, string series, string formattedOrderNumber, ISizerGlobalization globalization) : base(baseTypeData, formattedOrderNumber, globalization)
        {
            // The placeholder survives only when the data is not combi data. In that case the
            // constructor returns at once, and Axes, Width, MaxPower and every motor module
            // property stay null.
            FrameType = "<FrameType info>";
            Series = series;
            if (baseTypeData is not CombiBaseTypeData combiBasetype)
            {
                return;
            }

            // The count is "3" when the fourth combi motor module is missing, and also when
            // CombinationsData itself is null. With four modules and an expansion maximum of 2,
            // Axes reads "4 + 2"; with no CombinationsData it reads "3 + ".
            var motorModuleCount = combiBasetype.CombinationsData?.CombiMotorModule4 == null ? "3" : "4";

            Axes = $"{motorModuleCount} + {combiBasetype.CombinationsData?.ExpansionMotorModuleMaxAxesCount}";
            FrameType = combiBasetype.FrameType;
            Width = new NumericOutputValue(combiBasetype.Width, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Length);
            MaxPower = new NumericOutputValue(combiBasetype.MaxPower, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Power);

            CombiMotorModule1 = new CombiMotorModule4UI(
                new NumericOutputValue(combiBasetype.CombinationsData?.CombiMotorModule1?.RatedCurrent, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Current)
                , new NumericOutputValue(combiBasetype.CombinationsData?.CombiMotorModule1?.MaxCurrent, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Current));

            CombiMotorModule2 = new CombiMotorModule4UI(
                new NumericOutputValue(combiBasetype.CombinationsData?.CombiMotorModule2?.RatedCurrent, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Current)
                , new NumericOutputValue(combiBasetype.CombinationsData?.CombiMotorModule2?.MaxCurrent, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Current));

            CombiMotorModule3 = new CombiMotorModule4UI(
                new NumericOutputValue(combiBasetype.CombinationsData?.CombiMotorModule3?.RatedCurrent, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Current)
                , new NumericOutputValue(combiBasetype.CombinationsData?.CombiMotorModule3?.MaxCurrent, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Current));

            CombiMotorModule4 = new CombiMotorModule4UI(
                new NumericOutputValue(combiBasetype.CombinationsData?.CombiMotorModule4?.RatedCurrent, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Current)
                , new NumericOutputValue(combiBasetype.CombinationsData?.CombiMotorModule4?.MaxCurrent, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Current));

            // Each expansion module's displayed rated current is capped at the expansion maximum
            // current by CalculateExpansionRatedCurrent.
            var expansion1RatedCurrent = CalculateExpansionRatedCurrent(combiBasetype.CombinationsData?.ExpansionMotorModuleMaxCurrent, combiBasetype.ExpansionCombiMotorModule1?.RatedCurrent);
            var expansion2RatedCurrent = CalculateExpansionRatedCurrent(combiBasetype.CombinationsData?.ExpansionMotorModuleMaxCurrent, combiBasetype.ExpansionCombiMotorModule2?.RatedCurrent);

            ExpansionCombiMotorModule1 = new CombiMotorModule4UI(
                new NumericOutputValue(expansion1RatedCurrent, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Current)
                , new NumericOutputValue(combiBasetype.ExpansionCombiMotorModule1?.MaxCurrent, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Current));

            ExpansionCombiMotorModule2 = new CombiMotorModule4UI(
                new NumericOutputValue(expansion2RatedCurrent, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Current)
                , new NumericOutputValue(combiBasetype.ExpansionCombiMotorModule2?.MaxCurrent, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Current));

            // Derating factors are read only when the status is a LineModuleDimensioningStatus;
            // otherwise only the per-axis factors can make the icon visible.
            var deratingFactors = (combiBasetype.DimensioningStatus as LineModuleDimensioningStatus)?.DeratingFactors;
            DeratingIconVisibility = IsDeratingIconVisible(deratingFactors, combiBasetype.AxisValidationResult) ? Visibility.Visible : Visibility.Collapsed;
            // Order matters here. The line module tooltip must be set first, because the combi
            // method reads DeratingIconTooltip and then either replaces or extends it.
            SetDeratingIconTooltip4LineModule(deratingFactors, globalization, globalization.GetCurrentCulture());
            SetCombiMomoDeratingIconTooltip(combiBasetype.AxisValidationResult?.ToList(), globalization);

            // The per-axis results must not be null here: Select on a null array would throw, and
            // IsDeratingIconVisible above already calls Any on the same sequence. The overall
            // state combines the base type's applicability with the sum of all axis sum states.
            var dimMoMoStati = combiBasetype.AxisValidationResult?.ToArray();
            var dimSumState = SumStateCalculator.GetSumState(
                baseTypeData!.DimensioningStatus.Ok_Applicability,
                SumStateCalculator.GetSumState(dimMoMoStati!.Select(x => x.SumState).ToArray()));

            DimensioningStateIcon = new LineModuleImageProvider().GetDimensioningIcon(baseTypeData?.DimensioningStatus, dimMoMoStati);
            // The dimensioning icon is hidden only when the combined state is Ok; any other
            // result, such as a warning on a single axis, shows it.
            DimensioningStateIconVisibility = dimSumState == ValidationResult.Ok ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// Returns true when the base type's factors or any axis's factors carry a reason other
        /// than None. Null factors count as no derating, but the sequence of axis results itself
        /// must not be null.
        /// </summary>
        private bool IsDeratingIconVisible(DeratingFactors? factors, IEnumerable<CombiMotorModuleDimensioningStatus> combiAxisValidationResult)
        {
            if ((factors is not null && factors.Reason != DeratingReason.None) || combiAxisValidationResult.Any(x => x.DeratingFactors is not null && x.DeratingFactors.Reason != DeratingReason.None))
            {
                return true;
            }

            return false;
        }

        public static CombiBaseType4UI GetSelectedBasetype4UI(GetLineModuleDetailsResult? converterDetails, string orderNumber, ISizerGlobalization globalization)
        {
            // Both casts read the same object. The combi cast supplies frame type, width,
            // combinations and expansion modules, and the line module cast supplies the common
            // base data. For non-combi data these become null, and width becomes 0.
            var combiBase = converterDetails?.BaseTypeData as Shared.Converter.DomainModel.LineModule.Combi.CombiBaseTypeData;
            var baseTypeData = converterDetails?.BaseTypeData as Shared.Converter.DomainModel.LineModule.LineModuleBaseTypeData;

            var frameType = combiBase?.FrameType;
            var width = combiBase?.Width;

            var lineModuleBaseTypeData = new Shared.Converter.DomainModel.LineModule.Combi.CombiBaseTypeData(baseTypeData, frameType, width ?? 0d,
                combiBase?.CombinationsData, combiBase?.ExpansionCombiMotorModule1, combiBase?.ExpansionCombiMotorModule2,
                converterDetails?.AxisValidationResult?.GetValidationResults());                             

            // A given order number wins over the one in the details. The per-axis results come
            // from the details' axis validation result, not from the base type data.
            return new CombiBaseType4UI(lineModuleBaseTypeData, converterDetails?.Series, orderNumber ?? converterDetails?.OrderNumber, globalization);
        }

        /// <summary>
        /// Returns the smaller of the expansion maximum current and the module's rated current, or
        /// null when either is missing. With a maximum of 18 and a rated current of 24, the
        /// comparison fails and 18 is used; with a rated current of 9 the result is 9. Ties keep
        /// the rated current.
        /// </summary>
        private SZDouble? CalculateExpansionRatedCurrent(double? extMoMoMaxCurrent, SZDouble? expansionMoMoRatedCurrent)
        {
            if(extMoMoMaxCurrent == null || expansionMoMoRatedCurrent == null)
            {
                return null;
            }

            return new SZDouble(Siemens.Sizer.Significance.Compare.Double.IsGreaterOrEqual(extMoMoMaxCurrent.Value, expansionMoMoRatedCurrent.Value.Value) ? expansionMoMoRatedCurrent.Value.Value : extMoMoMaxCurrent.Value);  
        }

        private void SetCombiMomoDeratingIconTooltip(
           List<CombiMotorModuleDimensioningStatus>? axisValidationResult,
           ISizerGlobalization globalization)
        {
            // When no axis is derated, or there are no axis results, the tooltip set for the line
            // module is kept unchanged.
            if (axisValidationResult is null || axisValidationResult.All(x => x.DeratingFactors is null || x.DeratingFactors.Reason == DeratingReason.None))
            {
                return;
            }

            var sb = new StringBuilder();
            // If the tooltip still equals the ID_BasetypeDeratedTooltip text ID, it is replaced by
            // the spindle header. Otherwise the existing text is kept and the header follows after
            // a blank line.
            if (DeratingIconTooltip.Equals("ID_BasetypeDeratedTooltip"))
            {
                sb.Append(globalization.GetTranslatedText("Sizer_ID_Converter_Combi_Derating_Tooltip_Spindle_Header", globalization.GetCurrentCulture()));
            }
            else
            {
                sb.Append(DeratingIconTooltip);
                sb.Append($"\n\n{globalization.GetTranslatedText("Sizer_ID_Converter_Combi_Derating_Tooltip_Spindle_Header", globalization.GetCurrentCulture())}");
            }

            // Each reason is added once when any axis carries that flag, in a fixed order. Entries
            // with null factors carry no flag.
            if (axisValidationResult.Any(x => x.DeratingFactors?.Reason.HasFlag(DeratingReason.OutputFrequency) == true))
            {
                sb.Append($"\n{globalization.GetTranslatedText("Sizer_ID_Converter_Derating_Tooltip_LowOutputFrequencies", globalization.GetCurrentCulture())}");
            }

            if (axisValidationResult.Any(x => x.DeratingFactors?.Reason.HasFlag(DeratingReason.PulseFrequency) == true))
            {
                sb.Append($"\n{globalization.GetTranslatedText("Sizer_ID_Converter_Derating_Tooltip_PulseFrequency", globalization.GetCurrentCulture())}");
            }

            if (axisValidationResult.Any(x => x.DeratingFactors?.Reason.HasFlag(DeratingReason.AmbientCondition) == true))
            {
                sb.Append($"\n{globalization.GetTranslatedText("Sizer_ID_Converter_Derating_Tooltip_AmbientConditions", globalization.GetCurrentCulture())}");
            }

            // For example, when only pulse frequency is flagged on any axis, the tooltip becomes
            // the header followed by the single pulse frequency line.
            DeratingIconTooltip = sb.ToString();
        }
    }

    /// <summary>
    /// Holds the rated and maximum current of one motor module as output values; either may be
    /// built from a null value when the source module is missing.
    /// </summary>
    public class CombiMotorModule4UI
    {
        public NumericOutputValue RatedCurrent { get; }
        public NumericOutputValue MaxCurrent { get; }

        public CombiMotorModule4UI(NumericOutputValue ratedCurrent, NumericOutputValue maxCurrent)
        {
            RatedCurrent = ratedCurrent;
            MaxCurrent = maxCurrent;
        }
    }
}
