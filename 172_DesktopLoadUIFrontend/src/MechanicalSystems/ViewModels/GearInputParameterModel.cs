/*
 * Models one gear parameter cell for binding: value, validity, limits, significant digits and
 * units, filled from a ParameterDefinition and an optional stored
 * TransmissionElementParameterValue. The definition's unit group picks the default UI unit.
 * BuildToolTip renders the definition's range in the selected display unit through a translated
 * template, and it runs in the constructor and on every SelectedUnitId assignment.
 * GetParameterValue turns the current state back into a new stored value.
 */
using System;
using System.Globalization;

using Microsoft.Practices.Prism.Mvvm;

using Shared.Common.Infrastructure.Globalization;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;

using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Ids;
using Siemens.Sizer.UnitHandling.Interfaces;

using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Mvvm;

namespace Desktop.Load.UI.Frontend.MechanicalSystems.ViewModels
{
    public class GearInputParameterModel : BindableBase, IValidatable
    {
        public ParameterDefinition ParameterDefinition { get; }

        private double? _value;

        private double? _defaultValue;

        private UnitId _unitId;

        private byte _sigDigits;

        private UnitId _selectedUnitId;

        private bool _isOptional;

        private string _toolTipDescription;

        private bool _isValid;

        private readonly ISizerGlobalization _sizerGlobalization;

        private readonly IUnitConverter _unitConverter = UnitConverterFactory.MakeUnitConverter();

        private readonly IUnitGroupInfo _unitGroupInfo = UnitGroupInfoFactory.MakeUnitGroupInfo();

        private readonly IUnitGlobalization _unitGlobalization = UnitGlobalizationFactory.MakeUnitGlobalization();

        private TransmissionElementParameterValue _parameterValue;

        /// <summary>
        /// This property raises no change notification of its own; assigning it only rebuilds the
        /// tooltip, which updates ToolTipDescription.
        /// </summary>
        public UnitId SelectedUnitId
        {
            get => _selectedUnitId;
            set
            {
                _selectedUnitId = value;
                BuildToolTip();
            }
        }

        public int ColumnIndex { get; private set; }

        public int RowIndex { get; private set; }

        public double? Value
        {
            get => _value;
            set => SetProperty(ref _value, value);
        }

        public double? DefaultValue
        {
            get => _defaultValue;
            set => SetProperty(ref _defaultValue, value);
        }

        public UnitId UnitId
        {
            get { return _unitId; }
            set { SetProperty(ref _unitId, value); }
        }

        public byte SigDigits
        {
            get => _sigDigits;
            set => SetProperty(ref _sigDigits, value);
        }

        /// <summary>
        /// These limits are plain properties without notification, and the tooltip reads the
        /// definition's limits, not these.
        /// </summary>
        public double? MinValue { get; set; }

        public double? MaxValue { get; set; }

        public bool IsOptional
        {
            get => _isOptional;
            set => SetProperty(ref _isOptional, value);
        }

        public string ToolTipDescription
        {
            get => _toolTipDescription;
            set => SetProperty(ref _toolTipDescription, value);
        }

        public bool IsValid
        {
            get => _isValid;
            set => SetProperty(ref _isValid, value);
        }

        public GearInputParameterModel(
            ParameterDefinition definition, TransmissionElementParameterValue parameterValue,
            int index, int rowIndex, ISizerGlobalization globalization)
        {
            ParameterDefinition = definition;
            _parameterValue = parameterValue;
            _sizerGlobalization = globalization;

            // With no stored entry the value starts empty.
            Value = parameterValue?.Value;
            DefaultValue = definition.DefaultValue;

            // The definition stores the unit group as a number, which is turned into UnitGroupId.
            // The group's default UI unit becomes UnitId, and BuildToolTip treats the limits as
            // expressed in that unit.
            UnitId = _unitGroupInfo.GetDefaultUnit4Ui((UnitGroupId) Enum.ToObject(typeof(UnitGroupId), definition.UnitGroupId));
            MinValue = definition.MinValue;
            MaxValue = definition.MaxValue;

            SigDigits = definition.SignificantDigits;
            IsOptional = definition.IsOptional;

            ColumnIndex = index;
            RowIndex = rowIndex;

            BuildToolTip();

            // A missing stored entry counts as invalid.
            IsValid = parameterValue?.IsValid ?? false;
        }

        /// <summary>
        /// Fills the translated range template with four arguments in order: translated display
        /// name, minimum, maximum and translated unit text. Limits missing from the definition show
        /// as 0. Formatting uses the invariant culture, so numbers use a period as the decimal
        /// separator whatever the user's culture.
        /// </summary>
        private void BuildToolTip()
        {
            var unitText = _sizerGlobalization.GetTranslatedText(
                    _unitGlobalization.GetUnitText(SelectedUnitId),
                    _sizerGlobalization.GetCurrentCulture(),
                    true);
        
            var format = _sizerGlobalization.GetTranslatedText(
                "ID_Tooltip_Range_Template",
                _sizerGlobalization.GetCurrentCulture(),
                true);

            ToolTipDescription = string.Format(
                CultureInfo.InvariantCulture,
                format,
                _sizerGlobalization.GetTranslatedText(
                    ParameterDefinition.DisplayName ?? "",
                    _sizerGlobalization.GetCurrentCulture(),
                    true),
                _unitConverter.Convert(
                    ParameterDefinition.MinValue.GetValueOrDefault(),
                    UnitId,
                    UnitId == UnitId.UnitLess
                        ? UnitId.UnitLess
                        : SelectedUnitId == UnitId.UnitLess
                            ? UnitId
                            : SelectedUnitId),
                _unitConverter.Convert(
                    ParameterDefinition.MaxValue.GetValueOrDefault(),
                    UnitId,
                    UnitId == UnitId.UnitLess
                        ? UnitId.UnitLess
                        : SelectedUnitId == UnitId.UnitLess
                            ? UnitId
                            : SelectedUnitId),
                unitText);
        }

        /// <summary>
        /// Builds a new object on each call. The name comes from the stored entry if there was one,
        /// otherwise from the definition. Value is copied as held, with no unit conversion.
        /// </summary>
        public TransmissionElementParameterValue GetParameterValue()
        {
            return new TransmissionElementParameterValue
            {
                IsValid = IsValid,
                SigDigit = SigDigits,
                Name = _parameterValue?.Name ?? ParameterDefinition.Name,
                Value = Value
            };
        }
    }
}
