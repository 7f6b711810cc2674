using Cyravex.Plugin;

using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.DeviceSelection;

using System.Windows.Input;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadGroupCb;

/// <summary>
/// ViewModel for LoadGroupCb 3RV based circuit breaker configuration
/// </summary>
public class LoadGroupCb3RvViewModel : PropertyChangedBase
{
    private readonly IPluginPopupService m_PopupService;

    /// <summary>
    /// Starts as valid until a caller reports an out-of-range selection.
    /// </summary>
    private bool m_IsValid = true;
    public ITextProvider CpdTextProvider { get; set; }

    /// <summary>
    /// Gets the electrical net (products & protection coordination context).
    /// </summary>
    public ICpdElectricalNetProperties NetProperties { get; }

    /// <summary>
    /// Gets/sets the ordering number.
    /// </summary>
    public Mlfb OrderNumber { get; set; }

    /// <summary>
    /// Gets/sets the rated current.
    /// </summary>
    public double RatedCurrent { get; set; }

    /// <summary>
    /// Gets/sets the number of poles.
    /// </summary>
    public int NumberOfPoles { get; set; }

    /// <summary>
    /// Gets/sets whether the selected value is valid or out of range.
    /// </summary>
    public bool IsValid
    {
        get { return m_IsValid; }
        // Only IsValid raises change notification; the other properties are set once by Init
        // before display.
        set { SetAndNotify(ref m_IsValid, value); }
    }

    /// <summary>
    /// Gets/sets the breaking capacity.
    /// </summary>
    public double BreakingCapacity { get; set; }

    /// <summary>
    /// Gets/sets the Voltage.
    /// </summary>
    public int Voltage { get; set; }

    /// <summary>
    /// Gets/sets the wiring option.
    /// </summary>
    public ConnectionTypeMainCircuit3VA ConnectionType3Rv { get; set; }

    /// <summary>
    /// Gets/sets the size.
    /// </summary>
    public DalrilinDeviceSize Size { get; set; }

    /// <summary>
    /// Gets/sets the minimum value of the overload release current setting range.
    /// </summary>
    public double OverloadCurrentMin { get; set; }

    /// <summary>
    /// Gets/sets the maximum value of the overload release current setting range.
    /// </summary>
    public double OverloadCurrentMax { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="LoadGroupCb3RvViewModel"/> class.
    /// Used for Mainswitch.
    /// </summary>
    /// <param name="cpdServiceTextProvider">Internationalization provider for Cpd</param>
    /// <param name="popupService">Service to show popup windows.</param>
    /// <param name="electricalNet">electrical net (products & protection coordination context).</param>
    public LoadGroupCb3RvViewModel(ITextProvider cpdServiceTextProvider, IPluginPopupService popupService, ICpdElectricalNetProperties electricalNet)
    {
        CpdTextProvider = cpdServiceTextProvider;
        m_PopupService = popupService;
        NetProperties = electricalNet;
    }

    /// <summary>
    /// Initialize properties by found data match.
    /// </summary>
    /// <param name="baseResult">Found device data result</param>
    public void Init(IDeviceFilterResult baseResult)
    {
        // A null result leaves every property at its default and does not throw.
        if (baseResult == null)
            return;
        // The order number is set before the type check, so it is kept even when an unknown result
        // type throws below.
        OrderNumber = (Mlfb) baseResult.Mlfb;
        if (baseResult is Base3RVFilterResult match)
        {
            NumberOfPoles = match.NumberOfPoles;
            RatedCurrent = match.RatedCurrent;
            // min(Umax) as start value also in case of a voltage range
            Voltage = NetProperties.NominalVoltage.Minimum.GetInt(Cyravex.Shared.Units.Unit.Volt);
            BreakingCapacity = match.BreakingCapacityIcu;
            Size = match.Size;
            OverloadCurrentMax = match.OverloadCurrentMax;
            OverloadCurrentMin = match.OverloadCurrentMin;
            ConnectionType3Rv = match.ConnectionTypeMainCircuit;
        }
        else
        {
            // Only 3RV filter results carry the ratings this viewmodel needs.
            throw new InvalidOperationException(@"unknown FilterResult Type");
        }
    }

    /// <summary>
    /// Gets command to show Product details dialog.
    /// </summary>
    public ICommand OpenPopupCommand
    {
        get
        {
            // A new command is created on every read of the property.
            return new DelegateCommand(() =>
            {
                m_PopupService.ShowArticleDetails((string)OrderNumber, ArticleDetailsFooterButton.Select);
            });
        }
    }

    /// <summary>
    /// Create a LoadGroupCb device properties data object for use by MainSwitchProductAdapter class.
    /// </summary>
    /// <returns>MainSwitch electrical attributes</returns>
    public LoadGroupCbDeviceProperties CreateMainSwitchDeviceProperties()
    {
        // Size and overload range are not copied; only the electrical attributes the adapter uses
        // are passed on.
        return new LoadGroupCbDeviceProperties()
        {
            OrderNumber = (string)OrderNumber,
            RatedCurrent = RatedCurrent,
            Voltage = Voltage,
            ShortCircuitOrBreakingCapacity = BreakingCapacity,
            ConnectionType3Rv = ConnectionType3Rv
        };
    }

    /// <summary>
    /// Computed on each read and not notified, so bindings see changes only when they re-read the
    /// property.
    /// </summary>
    public string DisplayValue => GetDisplayValue();

    private string GetDisplayValue()
    {
        var culture = CpdTextProvider.GetCurrentCulture();
        // Breaking capacity is held in amperes; for example 50000 becomes 50 kA.
        var breakingCapacity = BreakingCapacity / 1000; //Convert to kA
        var overloadRange = CpdTextProvider.GetText("OverloadRange");

        // Numbers are formatted with the provider's current culture, so decimal separators follow
        // the UI language.
        var rated = string.Create(culture, $"{OrderNumber} (In = {RatedCurrent} A, Icu = {breakingCapacity} kA, {Size})");
        var overload = string.Create(culture, $"{overloadRange} {OverloadCurrentMin} .. {OverloadCurrentMax} A");

        // Two lines, e.g. "order (In = 16 A, Icu = 50 kA, size)" followed by "range 11 .. 16 A",
        // joined by a Windows line break.
        return string.Join("\r\n", rated, overload);
    }
}
