/*
 * Binds four required load inputs (RMS current, mean power, maximum current and maximum power) and
 * an overload flag to a CommonDefineSimpleLoadController built for one converter id. User edits go
 * through the property setters. When a value actually changes, its domain value is pushed to the
 * controller and a range tooltip is rebuilt. Updates from the controller arrive through
 * SimpleLoadRequirementsChanged, which writes the backing fields directly so nothing is pushed
 * back, then raises one notification for all properties. Every input allows 0.01 to 99999.99, with
 * current in amperes and power in watts; Initialize must run before controller updates are
 * received, and Deinitialize detaches again.
 */
using System;
using System.Globalization;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Frontend;
using Desktop.Converter.UI.Backend.Common.Controllers;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Ids;
using Siemens.Sizer.UnitHandling.Interfaces;

namespace Desktop.Converter.UI.Frontend.Common.ViewModels;

public class CommonDefineSimpleLoadViewModel : BindableBase, IViewModel
{
    private NumericInputValue _requiredRMSCurrent;
    private NumericInputValue _requiredMeanPower;
    private NumericInputValue _requiredMaxCurrent;
    private NumericInputValue _requiredMaxPower;
    private bool _isOverloadValuesChecked;
    private readonly ISizerGlobalization _globalization;
    private readonly IUnitGlobalization _unitGlobalization;
    private readonly IUnitConverter _unitConverter;
    private readonly IUnitGroupInfo _unitGroupInfo;
    private readonly CommonDefineSimpleLoadController _controller;
    private string _requiredRMSCurrentTooltip;
    private string _requiredMeanPowerTooltip;
    private string _requiredMaxCurrentTooltip;
    private string _requiredMaxPowerTooltip;

    public string RequiredRMSCurrentTooltip
    {
        get => _requiredRMSCurrentTooltip;
        set => SetProperty(ref _requiredRMSCurrentTooltip, value);
    }

    public string RequiredMeanPowerTooltip
    {
        get => _requiredMeanPowerTooltip;
        set => SetProperty(ref _requiredMeanPowerTooltip, value);
    }

    public string RequiredMaxCurrentTooltip
    {
        get => _requiredMaxCurrentTooltip;
        set => SetProperty(ref _requiredMaxCurrentTooltip, value);
    }

    public string RequiredMaxPowerTooltip
    {
        get => _requiredMaxPowerTooltip;
        set => SetProperty(ref _requiredMaxPowerTooltip, value);
    }

    public NumericInputValue RequiredRMSCurrent
    {
        get => _requiredRMSCurrent;
        set
        {
            // SetProperty returns true only when the value differs, so assigning the same instance
            // neither calls the controller nor rebuilds the tooltip; a null input is passed on as
            // a null domain value.
            if (SetProperty(ref _requiredRMSCurrent, value))
            {
                _controller.SetRequiredRMSCurrent(value?.DomainValue);
                RequiredRMSCurrentTooltip = BuildToolTip(_requiredRMSCurrent, "Sizer_ID_Required_RMS_Current_FieldTooltip");
            }
        }
    }

    public NumericInputValue RequiredMeanPower
    {
        get => _requiredMeanPower;
        set
        {
            if (SetProperty(ref _requiredMeanPower, value))
            {
                _controller.SetRequiredMeanPower(value?.DomainValue);
                RequiredMeanPowerTooltip = BuildToolTip(_requiredMeanPower, "Sizer_ID_Required_Mean_Power_FieldTooltip");
            }
        }
    }

    public NumericInputValue RequiredMaxCurrent
    {
        get => _requiredMaxCurrent;
        set
        {
            if (SetProperty(ref _requiredMaxCurrent, value))
            {
                _controller.SetRequiredMaxCurrent(value?.DomainValue);
                RequiredMaxCurrentTooltip = BuildToolTip(_requiredMaxCurrent, "Sizer_ID_Required_Max_Current_FieldTooltip");
            }
        }
    }

    public NumericInputValue RequiredMaxPower
    {
        get => _requiredMaxPower;
        set
        {
            if (SetProperty(ref _requiredMaxPower, value))
            {
                _controller.SetRequiredMaxPower(value?.DomainValue);
                RequiredMaxPowerTooltip = BuildToolTip(_requiredMaxPower, "Sizer_ID_Required_Max_Power_FieldTooltip");
            }
        }
    }

    public bool IsOverloadValuesChecked
    {
        get => _isOverloadValuesChecked;
        set
        {
            if (SetProperty(ref _isOverloadValuesChecked, value))
            {
                _controller.SetIsOverloadValuesChecked(value);
            }
        }
    }

    /// <summary>
    /// The globalization and unit helpers and the controller are set before any input is assigned,
    /// because each input setter calls the controller and BuildToolTip, which uses those helpers.
    /// </summary>
    public CommonDefineSimpleLoadViewModel(string converterId, IConverterSimpleLoadSettings simpleLoadSettings, IChangeObserver changeObserver, ISizerGlobalization sizerGlobalization)
    {
        _globalization = sizerGlobalization;
        _unitGlobalization = UnitGlobalizationFactory.MakeUnitGlobalization();
        _unitConverter = UnitConverterFactory.MakeUnitConverter();
        _unitGroupInfo = UnitGroupInfoFactory.MakeUnitGroupInfo();

        _controller = new CommonDefineSimpleLoadController(converterId, simpleLoadSettings, changeObserver);
        // Assigning through the setters sends a null requirement for each value to the controller
        // and fills each tooltip.
        RequiredRMSCurrent = new NumericInputValue(null, UnitId.Ampere, UnitGroupId.Current, 0.01, 99999.99);
        RequiredMeanPower = new NumericInputValue(null, UnitId.Watt, UnitGroupId.Power, 0.01, 99999.99);
        RequiredMaxCurrent = new NumericInputValue(null, UnitId.Ampere, UnitGroupId.Current, 0.01, 99999.99);
        RequiredMaxPower = new NumericInputValue(null, UnitId.Watt, UnitGroupId.Power, 0.01, 99999.99);
        // The field is already false here, so SetProperty reports no change and nothing is sent to
        // the controller.
        IsOverloadValuesChecked = false;
    }

    public void Initialize()
    {
        _controller.SimpleLoadRequirementsChanged += OnSimpleLoadRequirementsChanged;
        _controller.Initialize();
    }

    public void Deinitialize()
    {
        _controller.SimpleLoadRequirementsChanged -= OnSimpleLoadRequirementsChanged;
        _controller.Deinitialize();
    }

    private void OnSimpleLoadRequirementsChanged(object sender, EventArgs e)
    {
        // Backing fields are written directly, bypassing the setters, so values read from the
        // controller are not sent back to it and the tooltips are not rebuilt.
        _isOverloadValuesChecked = _controller.IsOverloadValuesChecked;

        _requiredRMSCurrent = new NumericInputValue(_controller.RequiredRMSCurrent, UnitId.Ampere,
            UnitGroupId.Current, 0.01, 99999.99);

        _requiredMeanPower = new NumericInputValue(_controller.RequiredMeanPower, UnitId.Watt,
            UnitGroupId.Power, 0.01, 99999.99);

        _requiredMaxCurrent = new NumericInputValue(_controller.RequiredMaxCurrent, UnitId.Ampere,
            UnitGroupId.Current, 0.01, 99999.99);

        _requiredMaxPower = new NumericInputValue(_controller.RequiredMaxPower, UnitId.Watt,
            UnitGroupId.Power, 0.01, 99999.99);

        // An empty property name tells WPF bindings that every property changed, so all four
        // inputs and the overload flag are re-read at once.
        OnPropertyChanged(string.Empty);
    }


    /// <summary>
    /// Builds a localized range hint by filling a translated template with, in this order, the
    /// translated field name, the minimum, the maximum and the unit text.
    /// </summary>
    private string BuildToolTip(NumericInputValue inputValue, string name)
    {
        // The minimum and maximum are treated as values in the default UI unit of the value's unit
        // group, which is looked up here after converting the group id to UnitGroupId.
        var defaultprefUnit = _unitGroupInfo.GetDefaultUnit4Ui((UnitGroupId)Enum.ToObject(typeof(UnitGroupId), inputValue.UnitGroupId));
        // The unit name is translated with the thread's current culture, while the template and
        // the field name use the globalization's current culture.
        var unitString = _globalization.GetTranslatedText(_unitGlobalization.GetUnitText(inputValue.UserUnitId), System.Threading.Thread.CurrentThread.CurrentCulture, true);

        // Each limit is converted from the default unit into the user's unit, or kept in the
        // default unit when the user unit is NotAvailable; a missing limit is treated as 0 before
        // conversion, and the placeholders are filled using the invariant culture.
        var tooltip = string.Format(CultureInfo.InvariantCulture, _globalization.GetTranslatedText("ID_Tooltip_Range_Template", _globalization.GetCurrentCulture(), true),
            _globalization.GetTranslatedText(name, _globalization.GetCurrentCulture(), true),
            _unitConverter.Convert(inputValue.MinValue ?? 0, defaultprefUnit, inputValue.UserUnitId == UnitId.NotAvailable ? defaultprefUnit : inputValue.UserUnitId),
            _unitConverter.Convert(inputValue.MaxValue ?? 0, defaultprefUnit, inputValue.UserUnitId == UnitId.NotAvailable ? defaultprefUnit : inputValue.UserUnitId),
            unitString);

        return tooltip;
    }
}
