/*
 * Abstract UI model for a converter base type, extending BaseBasetype4UI with current values, a
 * current-check icon and derating display. The constructor fills these from one
 * ConverterBaseTypeData. The runtime type of CurrentCheckForMotor picks the icon branch: a stall
 * or rated check, or an overload check. The icon appears only when max utilization is at most 100.
 * Subclasses supply the stall or rated tooltip through the virtual SetCurrentCheckIconToolTip
 * hook.
 */
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.ProductData;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Ids;
using System.Globalization;
using System.Windows;
using StallCurrentCheck=Shared.Converter.DomainModel.Common.StallCurrentCheck;

namespace Desktop.Converter.UI.Frontend.Common.Models
{
    public abstract class ConverterBasetype4UI: BaseBasetype4UI
    {
        public NumericOutputValue MaxCurrent { get; private set; }
        public NumericOutputValue RatedCurrent { get; private set; }
        public NumericOutputValue HighOverload { get; private set; }
        public NumericOutputValue LowOverload { get; private set; }

        public string CurrentCheckIcon { get; private set; }
        public Visibility CurrentCheckIconVisibility { get; private set; }
        public string CurrentCheckIconToolTip { get; protected set; }

        protected ConverterBasetype4UI(ConverterBaseTypeData baseTypeData, string formattedOrderNumber, ISizerGlobalization globalization, CultureInfo cultureInfo) :
            base(baseTypeData, formattedOrderNumber, globalization)
        {
            SetCurrentValues(baseTypeData, globalization, cultureInfo);
            SetDeratingIconVisibility(baseTypeData);
            SetDeratingIconTooltip4Converters(baseTypeData?.DeratingFactors, globalization, cultureInfo);
        }

        /// <summary>
        /// Shows the derating icon when the base type is derated for any reason (missing from the first commit; the
        /// line module does the same in LineModuleBaseType4UI).
        /// </summary>
        private void SetDeratingIconVisibility(ConverterBaseTypeData baseTypeData)
        {
            // If the data or its derating factors are null, the icon collapses as well.
            DeratingIconVisibility = baseTypeData?.DeratingFactors is { } factors && factors.Reason != DeratingReason.None
                ? Visibility.Visible
                : Visibility.Collapsed;
        }

        internal void SetCurrentValues(ConverterBaseTypeData baseTypeData, ISizerGlobalization globalization, CultureInfo currentCulture)
        {

            MaxCurrent = new NumericOutputValue(baseTypeData.MaxCurrent, UnitGroupId.CURRENT);
            RatedCurrent = new NumericOutputValue(baseTypeData.RatedCurrent, UnitGroupId.CURRENT);
            // Hidden rather than Collapsed, so the icon keeps its layout space. Only a matching
            // check branch below makes it visible.
            CurrentCheckIconVisibility = Visibility.Hidden;
            // If the check is of neither type, the icon stays hidden. HighOverload and LowOverload
            // also stay unset, because only the overload branch assigns them.
            if (baseTypeData.CurrentCheckForMotor != null)
            {
                if(baseTypeData.CurrentCheckForMotor is StallCurrentCheck stallCurrentCheck)
                {
                    SetStallCurrentState(stallCurrentCheck, globalization, currentCulture);
                };
                if(baseTypeData.CurrentCheckForMotor is OverloadCurrentCheck overloadCurrentCheck)
                {
                    SetOverloadCurrentState(overloadCurrentCheck, globalization, currentCulture);
                }
            }
        }
        private void SetStallCurrentState(StallCurrentCheck stallCurrentCheck, ISizerGlobalization globalization, CultureInfo currentCulture)
        {
            // A missing utilization falls back to the default value. For example, 100 passes the
            // test and shows the icon, while 100.5 leaves it hidden.
            if (MaxUtilization.DomainValue.GetValueOrDefault().Value <= 100 && (stallCurrentCheck.IsRatedCheck || stallCurrentCheck.IsStallCheck))
            {
                // A stall check takes precedence: when both flags are set, the stall icon is
                // chosen.
                CurrentCheckIcon = stallCurrentCheck.IsStallCheck ? "ID_StallCurrent" : "ID_RatedCurrent";
                // This class leaves the hook empty, so this tooltip stays unset unless a subclass
                // overrides the hook.
                SetCurrentCheckIconToolTip(stallCurrentCheck.IsStallCheck, globalization, currentCulture);
                CurrentCheckIconVisibility = Visibility.Visible;
            }
        }
        private void SetOverloadCurrentState(OverloadCurrentCheck overloadCurrentCheck, ISizerGlobalization globalization, CultureInfo currentCulture)
        {
            if (MaxUtilization.DomainValue.GetValueOrDefault().Value <= 100 && (overloadCurrentCheck.IsHighOverload || overloadCurrentCheck.IsLowOverload))
            {
                // When both overload flags are set, the high overload icon and tooltip win.
                CurrentCheckIcon = overloadCurrentCheck.IsHighOverload ? "ID_HighOverload" : "ID_LowOverload";
                CurrentCheckIconToolTip = overloadCurrentCheck.IsHighOverload ? globalization.GetTranslatedText("ID_FrequencyConverter_HighOverloadTooltip",
                                                                                                                 currentCulture, true) :
                                                                                 globalization.GetTranslatedText("ID_FrequencyConverter_LowOverloadTooltip",
                                                                                                                 currentCulture, true);
                CurrentCheckIconVisibility = Visibility.Visible;
            }
            // Both overload currents are assigned even when the utilization test fails. They are
            // therefore shown whenever an overload check exists.
            HighOverload = new NumericOutputValue(overloadCurrentCheck.HighOverLoadCurrent, UnitGroupId.CURRENT, "ID_NotAvailable");
            LowOverload = new NumericOutputValue(overloadCurrentCheck.LowOverLoadCurrent, UnitGroupId.CURRENT, "ID_NotAvailable");
        }

        /// <summary>
        /// The base implementation does nothing. Overrides receive whether the stall flag was set,
        /// so they can choose the stall or rated tooltip.
        /// </summary>
        internal virtual void SetCurrentCheckIconToolTip(bool isStallCheck, ISizerGlobalization globalization, CultureInfo currentCulture)
        {
        }
    }
}
