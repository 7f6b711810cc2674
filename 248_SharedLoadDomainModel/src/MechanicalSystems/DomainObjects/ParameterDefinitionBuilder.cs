using Siemens.Sizer.UnitHandling.Ids;
using System.Collections.Generic;

namespace Shared.Load.DomainModel.MechanicalSystems.DomainObjects
{
    /// <summary>
    /// Fluent builder for ParameterDefinition. Every setter returns the same instance, so calls
    /// chain in any order and a later call for the same field overwrites an earlier one. Fields
    /// never set reach the constructor as their defaults below.
    /// </summary>
    public class ParameterDefinitionBuilder
    {
        private string _name;
        private string _group;
        private string _displayName;
        private string _infoTooltip;
        private string _unitSymbol;
        private string _unitSymbolScripted;
        /// <summary>
        /// Applies unless WithDisplayFormat is called. Passing null there replaces this default
        /// with null rather than restoring it.
        /// </summary>
        private string _displayFormat = "F2";
        private Siemens.Sizer.UnitHandling.Ids.UnitGroupId _unitGroupId;
        private bool _isInteger = false;
        private double? _minValue;
        private double? _maxValue;
        private double? _defaultValue;
        private bool _isOptional = false;
        /// <summary>
        /// Default precision of three significant digits, used when WithSignificantDigits is never
        /// called.
        /// </summary>
        private byte _significantDigits = 3;
        private UnitId _defaultUnitId;
        /// <summary>
        /// Without WithReadOnlyValue the parameter is built with read-only set to False and an
        /// empty dependency.
        /// </summary>
        private ReadOnlyValue _readOnlyValue = new ReadOnlyValue(HiddenReadOnlyType.False, new DependencyValue());
        /// <summary>
        /// Without WithHiddenValue the parameter is built with hidden set to False and an empty
        /// dependency.
        /// </summary>
        private HiddenValue _hiddenValue = new HiddenValue(HiddenReadOnlyType.False, new DependencyValue());
        /// <summary>
        /// Both dependency names start as empty strings, not null.
        /// </summary>
        private MinMaxDependencyValue _minMaxDependencyValue = new MinMaxDependencyValue(string.Empty, string.Empty);
        /// <summary>
        /// The possible and selector lists stay null unless set. The caller's list reference is
        /// stored as is, so later changes to that list are visible through this builder.
        /// </summary>
        private IList<PossibleParameterValue> _possibleValues;
        private IList<SelectorValue> _selectorValues;
        private bool _isGeneralInertiaCalculationEnabled = false;

        /// <summary>
        /// Build method to construct the ParameterDefinition
        /// </summary>
        /// <returns> Build Parameter definition</returns>
        public ParameterDefinition Build()
        {
            // Build reads the current fields each time and does no validation here: min above max,
            // or a default outside the range, reaches the constructor unchanged. The same builder
            // can be reused, and later setter calls affect only later builds.
            return new ParameterDefinition(_name,
                        _group,
                        _displayName,
                        _infoTooltip,
                        _unitSymbol,
                        _unitSymbolScripted,
                        _displayFormat,
                        _unitGroupId,
                        _isInteger,
                        _minValue,
                        _maxValue,
                        _defaultValue,
                        _isOptional,
                        _significantDigits,
                        _defaultUnitId,
                        _readOnlyValue,
                        _hiddenValue,
                        _minMaxDependencyValue,
                        _possibleValues,
                        _selectorValues,
                        _isGeneralInertiaCalculationEnabled);
        }

        /// <summary>
        /// Set Parameter Name
        /// </summary>
        /// <param name="name"> Name of the Parameter </param>
        /// <returns> Parameter Definition Builder </returns>
        public ParameterDefinitionBuilder WithName(string name)
        {
            _name = name;
            return this;
        }

        /// <summary>
        /// Set Parameter Group
        /// </summary>
        /// <param name="group"> Parameter Group </param>
        /// <returns> Parameter Definition Builder </returns>
        public ParameterDefinitionBuilder WithGroup(string group)
        {
            _group = group;
            return this;
        }

        /// <summary>
        /// Set Parameter Display Name
        /// </summary>
        /// <param name="displayName"> Display Name of the Parameter </param>
        /// <returns> Parameter Definition Builder </returns>
        public ParameterDefinitionBuilder WithDisplayName(string displayName)
        {
            _displayName = displayName;
            return this;
        }

        /// <summary>
        /// Set Info Tooltip of Parameter
        /// </summary>
        /// <param name="infoTooltip"> Info Tooltip of Parameter </param>
        /// <returns> Parameter Definition Builder </returns>
        public ParameterDefinitionBuilder WithInfoTooltip(string infoTooltip)
        {
            _infoTooltip = infoTooltip;
            return this;
        }

        /// <summary>
        /// Set Unit Symbol of the Parameter
        /// </summary>
        /// <param name="unitSymbol"> Unit Symbol of the Parameter </param>
        /// <returns> Parameter Definition Builder </returns>
        public ParameterDefinitionBuilder WithUnitSymbol(string unitSymbol)
        {
            _unitSymbol = unitSymbol;
            return this;
        }

        /// <summary>
        /// Set Unit Symbol Scripted of the Parameter
        /// </summary>
        /// <param name="unitSymbolScripted"> Unit Symbol Scripted of the Parameter </param>
        /// <returns> Parameter Definition Builder </returns>
        public ParameterDefinitionBuilder WithUnitSymbolScripted(string unitSymbolScripted)
        {
            _unitSymbolScripted = unitSymbolScripted;
            return this;
        }

        /// <summary>
        /// Set Display Format of the Parameter
        /// </summary>
        /// <param name="displayFormat"> Display Format of the Parameter </param>
        /// <returns> Parameter Definition Builder </returns>
        public ParameterDefinitionBuilder WithDisplayFormat(string displayFormat)
        {
            _displayFormat = displayFormat;
            return this;
        }

        /// <summary>
        /// Set Unit Group ID of the Parameter
        /// </summary>
        /// <param name="unitGroupId"> Unit Group ID of the Parameter </param>
        /// <returns> Parameter Definition Builder </returns>
        public ParameterDefinitionBuilder WithUnitGroupId(Siemens.Sizer.UnitHandling.Ids.UnitGroupId unitGroupId)
        {
            _unitGroupId = unitGroupId;
            return this;
        }

        /// <summary>
        /// Set Whether Parameter is Integer
        /// </summary>
        /// <param name="isInteger"> Whether Parameter is Integer </param>
        /// <returns> Parameter Definition Builder </returns>
        public ParameterDefinitionBuilder WithIsInteger(bool isInteger)
        {
            _isInteger = isInteger;
            return this;
        }

        /// <summary>
        /// Set Minimum Value of the Parameter
        /// </summary>
        /// <param name="minValue"> Minimum Value of the Parameter </param>
        /// <returns> Parameter Definition Builder </returns>
        public ParameterDefinitionBuilder WithMinValue(double? minValue)
        {
            // Null means no lower limit is passed on. A previously set value can be cleared this
            // way.
            _minValue = minValue;
            return this;
        }

        /// <summary>
        /// Set Maximum Value of the Parameter
        /// </summary>
        /// <param name="maxValue"> Maximum Value of the Parameter </param>
        /// <returns> Parameter Definition Builder </returns>
        public ParameterDefinitionBuilder WithMaxValue(double? maxValue)
        {
            _maxValue = maxValue;
            return this;
        }

        /// <summary>
        /// Set Default Value of the Parameter
        /// </summary>
        /// <param name="defaultValue"> Default Value of the Parameter </param>
        /// <returns> Parameter Definition Builder </returns>
        public ParameterDefinitionBuilder WithDefaultValue(double? defaultValue)
        {
            _defaultValue = defaultValue;
            return this;
        }

        /// <summary>
        /// Set Whether Parameter is Optional
        /// </summary>
        /// <param name="isOptional"> Whether Parameter is Optional </param>
        /// <returns> Parameter Definition Builder </returns>
        public ParameterDefinitionBuilder WithIsOptional(bool isOptional)
        {
            _isOptional = isOptional;
            return this;
        }

        /// <summary>
        /// Set Significant Digits of the Parameter
        /// </summary>
        /// <param name="significantDigits"> Significant Digits of the Parameter </param>
        /// <returns> Parameter Definition Builder </returns>
        public ParameterDefinitionBuilder WithSignificantDigits(byte significantDigits)
        {
            // Stored as a byte, so callers can only pass 0 to 255.
            _significantDigits = significantDigits;
            return this;
        }

        /// <summary>
        /// Set Default Unit ID of the Parameter
        /// </summary>
        /// <param name="defaultUnitId"> Default Unit ID of the Parameter </param>
        /// <returns> Parameter Definition Builder </returns>
        public ParameterDefinitionBuilder WithDefaultUnitId(UnitId defaultUnitId)
        {
            _defaultUnitId = defaultUnitId;
            return this;
        }

        /// <summary>
        /// Set Read-Only value of the Parameter
        /// </summary>
        /// <param name="readOnlyValue"> Read-Only Value of the Parameter </param>
        /// <returns> Parameter Definition Builder </returns>
        public ParameterDefinitionBuilder WithReadOnlyValue(ReadOnlyValue readOnlyValue)
        {
            _readOnlyValue = readOnlyValue;
            return this;
        }

        /// <summary>
        /// Set Hidden Value of the Parameter
        /// </summary>
        /// <param name="hiddenValue"> Hidden Value of the Parameter </param>
        /// <returns> Parameter Definition Builder </returns>
        public ParameterDefinitionBuilder WithHiddenValue(HiddenValue hiddenValue)
        {
            _hiddenValue = hiddenValue;
            return this;
        }

        /// <summary>
        /// Set Min Max Dependency Value of the Parameter
        /// </summary>
        /// <param name="minMaxDependencyValue"> Min Max Dependency Value of the Parameter </param>
        /// <returns> Parameter Definition Builder </returns>
        public ParameterDefinitionBuilder WithMinMaxDependencyValue(MinMaxDependencyValue minMaxDependencyValue)
        {
            _minMaxDependencyValue = minMaxDependencyValue;
            return this;
        }

        /// <summary>
        /// Set Possible Values of the Parameter
        /// </summary>
        /// <param name="possibleValues"> Possible Values of the Parameter </param>
        /// <returns> Parameter Definition Builder </returns>
        public ParameterDefinitionBuilder WithPossibleValues(IList<PossibleParameterValue> possibleValues)
        {
            // The list is stored by reference, not copied.
            _possibleValues = possibleValues;
            return this;
        }

        /// <summary>
        /// Set Selector Values of the Parameter
        /// </summary>
        /// <param name="selectorValues"> Selector Values of the Parameter </param>
        /// <returns> Parameter Definition Builder </returns>
        public ParameterDefinitionBuilder WithSelectorValues(IList<SelectorValue> selectorValues)
        {
            // The list is stored by reference, not copied.
            _selectorValues = selectorValues;
            return this;
        }

        /// <summary>
        /// Set General Inertia Calculation Enabled of the Parameter
        /// </summary>
        /// <param name="isGeneralInertiaCalculationEnabled"> General Inertia Calculation Enabled of the Parameter </param>
        /// <returns> Parameter Definition Builder </returns>
        public ParameterDefinitionBuilder WithIsGeneralInertiaCalculationEnabledValue(bool isGeneralInertiaCalculationEnabled)
        {
            _isGeneralInertiaCalculationEnabled = isGeneralInertiaCalculationEnabled;
            return this;
        }
    }
}
