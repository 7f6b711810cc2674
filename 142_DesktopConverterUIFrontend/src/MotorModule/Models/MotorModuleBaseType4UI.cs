/*
 * Wraps one motor-module base-type data record as a display model. The constructor turns pulse
 * frequency, DC-link capacity and width into NumericOutputValue objects tagged with their unit
 * groups, and translates construction type and load type into the given culture. It copies the
 * double-motor-module flags and the assigned device id unchanged. Setting AxisName rebuilds
 * AxisNameTooltip from a translated template. Two static factories build instances: one from a
 * details result, filling in defaults for absent fields, and one from a ready-made record.
 */
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Converter.Infrastructure.Globalization;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.DomainModel.MotorModule;
using System.Globalization;
using Desktop.Converter.UI.Frontend.Common.Models;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Converter.UI.Frontend.MotorModule.Models
{
    public class MotorModuleBaseType4UI : ConverterBasetype4UI
    {
        #region Private conversions

        /// <summary>
        /// Kept together with _currentCulture because BuildTooltip4AxisName runs after
        /// construction, each time AxisName is set, and needs both.
        /// </summary>
        private readonly ISizerGlobalization _sizerGlobalization;
        private readonly CultureInfo _currentCulture;

        #endregion Private conversions

        #region Private datafields

        private string axisName;
        private string axisNameTooltip;

        #endregion Private datafields
        
        #region Public eigenschaften

        public NumericOutputValue PulseFrequency { get; }
        public NumericOutputValue DCLinkCapacity { get; }
        public NumericOutputValue Width { get; }
        public string LoadType { get; }
        
        /// <summary>
        /// These three values come from the record unchanged. The selected-base-type view model
        /// finds the entry whose AssignedDeviceId equals an event's motor module id and sets its
        /// AxisName.
        /// </summary>
        public bool IsDoubleMotorModule { get; }
        public bool IsAssignedDoubleMotorModule { get; }
        public string AssignedDeviceId { get; }

        public string AxisName
        {
            get => axisName; 
            set
            {
                // The tooltip is rebuilt on every set, because the result of SetProperty is not
                // checked. It is built after the field is stored, so it uses the new value.
                SetProperty(ref axisName, value);
                BuildTooltip4AxisName(axisName);
            }
        }

        public string AxisNameTooltip
        {
            get => axisNameTooltip; 
            set => SetProperty(ref axisNameTooltip, value);
        }

        /// <summary>
        /// Returns the text id itself; this class does not translate it.
        /// </summary>
        public string DoubleMotorModuleSuitabilityIconTooltip => "ID_DoubleMotorModule_SuitabilityIconTooltip";

        #endregion Public eigenschaften

        #region Public konstruktoren

        public MotorModuleBaseType4UI(
            MotorModuleBaseTypeData baseTypeSolution,
            string formattedOrderNumber,
            ISizerGlobalization globalization,
            CultureInfo currentCulture)
            : base(baseTypeSolution, formattedOrderNumber, globalization, currentCulture)
        {
            _sizerGlobalization = globalization;
            _currentCulture = currentCulture;
            PulseFrequency = new NumericOutputValue(baseTypeSolution.MaxPulseFrequency, UnitGroupId.Frequency, null);
            DCLinkCapacity = new NumericOutputValue(baseTypeSolution.DcLinkCapacity, UnitGroupId.Capacitance, null);

            Width = new NumericOutputValue(baseTypeSolution.Width, UnitGroupId.Length, null);
            Configuration = baseTypeSolution.SeriesDescription;
            // If TypeOfConstruction or LoadType is null, the ?. operator passes a null text id to
            // GetTranslatedText.
            TypeOfConstruction = globalization.GetTranslatedText(baseTypeSolution.TypeOfConstruction?.GetTextId(), currentCulture);
            LoadType = globalization.GetTranslatedText(baseTypeSolution.LoadType?.GetTextId(), currentCulture);

            IsDoubleMotorModule = baseTypeSolution.IsDoubleMotorModule;
            IsAssignedDoubleMotorModule = baseTypeSolution.IsAssignedDoubleMotorModule;
            AssignedDeviceId = baseTypeSolution.AssignedDeviceId;
        }

        #endregion Public konstruktoren

        #region Public methods

        /// <summary>
        /// When converterDetails.BaseTypeData is null, every field falls back: SeriesId and
        /// CoolingMethod become 0, the numeric values become default(SZDouble), the flags become
        /// false, and reference fields become null. The record always takes
        /// converterDetails.OrderNumber. The displayed order number is orderNumber, or
        /// converterDetails.OrderNumber when orderNumber is null. ProductAvailableInDatabase
        /// becomes false when it has no value.
        /// </summary>
        public static MotorModuleBaseType4UI GetSelectedBasetype4UI(GetMotorModuleDetailsResult converterDetails, string orderNumber,
                                                                            ISizerGlobalization globalization,
                                                                            CultureInfo cultureInfo)
        {
            // Missing BaseTypeData falls back to zero or default values for the fields.
            return new MotorModuleBaseType4UI(new MotorModuleBaseTypeData(converterDetails.BaseTypeData?.Series,
                    converterDetails.BaseTypeData?.SeriesId ?? 0,
                    converterDetails.BaseTypeData?.SeriesDescription,
                    converterDetails.OrderNumber,
                    converterDetails.BaseTypeData?.TypeOfConstruction,
                    converterDetails.BaseTypeData?.LoadType,
                    converterDetails.BaseTypeData?.FrameSize,
                    converterDetails.BaseTypeData?.CoolingMethod ?? 0,
                    converterDetails.BaseTypeData?.RatedCurrent ?? default(SZDouble),
                    converterDetails.BaseTypeData?.RatedPower ?? default(SZDouble),
                    converterDetails.BaseTypeData?.MaxCurrent ?? default(SZDouble),
                    converterDetails.BaseTypeData?.MaxPulseFrequency ?? default(SZDouble),
                    converterDetails.BaseTypeData?.DcLinkCapacity ?? default(SZDouble),
                    converterDetails.BaseTypeData?.CurrentCheckForMotor,
                    converterDetails.ProductAvailableInDatabase ?? false,
                    converterDetails.BaseTypeData?.DimensioningStatus,
                    converterDetails.BaseTypeData?.DimensioningResults,
                    converterDetails.BaseTypeData?.DeratingFactors,
                    converterDetails.BaseTypeData?.Width,
                    converterDetails.BaseTypeData?.IsDoubleMotorModule ?? false,
                    converterDetails.BaseTypeData?.IsAssignedDoubleMotorModule ?? false,
                    converterDetails.BaseTypeData?.AssignedDeviceId,
                    converterDetails.BaseTypeData?.SeriesNameShort
                ),
                orderNumber ?? converterDetails.OrderNumber,
                globalization,
                cultureInfo);
        }

        /// <summary>
        /// Wraps an existing record without changes. The view model uses this path when the product
        /// is not in the database.
        /// </summary>
        internal static MotorModuleBaseType4UI GetSelectedBasetype4UI(
           MotorModuleBaseTypeData baseTypeData,
           string orderNumber,
           ISizerGlobalization globalization,
           CultureInfo cultureInfo)
        {
            return new MotorModuleBaseType4UI(baseTypeData, orderNumber, globalization, cultureInfo);
        }

        private void BuildTooltip4AxisName(string axisName)
        {
            var msgTemplate = _sizerGlobalization.GetTranslatedText("ID_NavigatingToMotorModulOfAxis", _currentCulture, true);
            // The translated template is formatted with the axis name as its only argument. A
            // template without a placeholder is returned unchanged.
            AxisNameTooltip = string.Format(CultureInfo.InvariantCulture, msgTemplate, axisName);
        }

        internal override void SetCurrentCheckIconToolTip(bool isStallCheck, ISizerGlobalization globalization, CultureInfo currentCulture)
        {
            // Picks the stall-current text id when isStallCheck is true, and the rated-current
            // text id otherwise.
            CurrentCheckIconToolTip = isStallCheck ? globalization.GetTranslatedText("ID_MotorModule_MotorStallCurrentCheckTooltip", currentCulture, true) :
                                                     globalization.GetTranslatedText("ID_MotorModule_MotorRatedCurrentCheckTooltip", currentCulture, true);
        }

        #endregion Public methods
    }
}
