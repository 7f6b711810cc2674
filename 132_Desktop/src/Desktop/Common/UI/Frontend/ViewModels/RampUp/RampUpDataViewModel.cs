/*
 * Holds the numeric ramp-up results shown in the dialog, such as times, top speed, inertias and
 * peak powers, as bindable properties. All values are copied from IRampUpDataProvider. Initialize
 * and Update both refresh every property from the provider in the same way. Because the setters go
 * through SetProperty, a bound view is notified whenever the new value differs by Equals from the
 * one already held.
 */
using Shared.Common.Infrastructure.Globalization;
using Microsoft.Practices.Prism.Mvvm;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.UI.Backend.Controller.RampUp;
using Desktop.Common.UI.Controls.SizerTable;

namespace Desktop.Common.UI.Frontend.ViewModels.RampUp;

public class RampUpDataViewModel : BindableBase, ISizerIndexableComposition
{
    /// <summary>
    /// This field is set to an empty string in the constructor, so bindings see a non-null text
    /// before the first refresh.
    /// </summary>
    private string _loadInertiaAtMotorShaftDescription;

    public IRampUpDataProvider DataProvider { get; }
    public ISizerGlobalization Globalization { get; }

    #region Viewmodel properties.
    /// <summary>
    /// Each output value starts as a new, default NumericOutputValue, so bindings never read null
    /// before Initialize runs.
    /// </summary>
    private NumericOutputValue _rampUpTime = new NumericOutputValue();
    public NumericOutputValue RampUpTime
    {
        get => _rampUpTime;
        private set => SetProperty(ref _rampUpTime, value);
    }

    private NumericOutputValue _rampDownTime = new NumericOutputValue();
    public NumericOutputValue RampDownTime
    {
        get => _rampDownTime;
        private set => SetProperty(ref _rampDownTime, value);
    }

    private NumericOutputValue _maxMotorSpeed = new NumericOutputValue();
    public NumericOutputValue MaxMotorSpeed
    {
        get => _maxMotorSpeed;
        private set => SetProperty(ref _maxMotorSpeed, value);
    }

    private NumericOutputValue _motorInertia = new NumericOutputValue();
    public NumericOutputValue MotorInertia
    {
        get => _motorInertia;
        private set => SetProperty(ref _motorInertia, value);
    }

    public string LoadInertiaAtMotorShaftDescription
    {
        get => _loadInertiaAtMotorShaftDescription;
        private set => SetProperty(ref _loadInertiaAtMotorShaftDescription, value);
    }

    private NumericOutputValue _loadInertiaAtMotorShaft = new NumericOutputValue();
    public NumericOutputValue LoadInertiaAtMotorShaft
    {
        get => _loadInertiaAtMotorShaft;
        private set => SetProperty(ref _loadInertiaAtMotorShaft, value);
    }

    private NumericOutputValue _maxPowerRampUp = new NumericOutputValue();
    public NumericOutputValue MaxPowerRampUp
    {
        get => _maxPowerRampUp;
        private set => SetProperty(ref _maxPowerRampUp, value);
    }

    private NumericOutputValue _maxPowerRampDown = new NumericOutputValue();
    public NumericOutputValue MaxPowerRampDown
    {
        get => _maxPowerRampDown;
        private set => SetProperty(ref _maxPowerRampDown, value);
    }

    private NumericOutputValue _maxInfeedPowerRampUp = new NumericOutputValue();
    public NumericOutputValue MaxInfeedPowerRampUp
    {
        get => _maxInfeedPowerRampUp;
        private set => SetProperty(ref _maxInfeedPowerRampUp, value);
    }

    private NumericOutputValue _maxInfeedPowerRampDown = new NumericOutputValue();
    public NumericOutputValue MaxInfeedPowerRampDown
    {
        get => _maxInfeedPowerRampDown;
        private set => SetProperty(ref _maxInfeedPowerRampDown, value);
    }
    #endregion

    public RampUpDataViewModel(IRampUpDataProvider dataProvider, ISizerGlobalization globalization)
    {
        DataProvider = dataProvider;
        Globalization = globalization;
        _loadInertiaAtMotorShaftDescription = string.Empty;
    }

    /// <summary>
    /// Update and Initialize both refresh everything from the provider. Neither one depends on the
    /// other having run first.
    /// </summary>
    public void Update()
    {
        UpdateResultValues();
    }

    private void UpdateResultValues()
    {
        RampUpTime = DataProvider.RampUpTime;
        RampDownTime = DataProvider.RampDownTime;
        MaxMotorSpeed = DataProvider.MaxMotorSpeed;

        MotorInertia = DataProvider.MotorInertia;
        LoadInertiaAtMotorShaft = DataProvider.LoadInertiaAtMotorShaft;
        // The inertia caption is a text id, not a number. The provider's non-geared flag picks the
        // external-inertia text, and the geared flag picks the geared variant.
        LoadInertiaAtMotorShaftDescription = DataProvider.MotorIsNonGeared
            ? "Sizer_ID_Descr_Inertia_External"
            : "Sizer_ID_Descr_Inertia_External_geared";

        MaxPowerRampUp = DataProvider.MaxPowerRampUp;
        MaxPowerRampDown = DataProvider.MaxPowerRampDown;
        MaxInfeedPowerRampUp = DataProvider.MaxInfeedPowerRampUp;
        MaxInfeedPowerRampDown = DataProvider.MaxInfeedPowerRampDown;
    }

    public void Initialize()
    {
        UpdateResultValues();
    }

    /// <summary>
    /// Index has no logic here. It is a plain settable value for ISizerIndexableComposition.
    /// </summary>
    public int Index { get; set; }
}
