using System.Collections.Generic;
using System.Windows;
using Cyravex.Plugin;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Enums;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.ControlPanelDesignerIcons;
using Siemens.Dalrilin.CPD.Product.Objects.Load;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadBase;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.Enums;
using Siemens.Dalrilin.CPD.SLD.Interfaces;
using Siemens.Dalrilin.CPD.SLD.SLD.ViewModels;
using Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.SoftStarterLoad.ViewModels;
using Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.UL;
using Siemens.Dalrilin.CPD.SLD.UserDefinedLoad.ViewModels;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.FactoryClasses;

/// <summary>
/// Creates the SLD UL components
/// </summary>
internal class UlSldComponentCreator : ISldComponentCreator
{
    /// <summary>
    /// The infeed, feeder and load may each be null; every factory method below tolerates that by
    /// returning null or passing null on, except the overload current lookup.
    /// </summary>
    private readonly IInfeedUl m_Infeed;
    private readonly IReadOnlyGroup m_LoadFeederGroup;
    private readonly ICpdService m_CpdService;
    private readonly IFeederUl m_Feeder;
    private readonly IElectricalLoadUl m_ElectricalLoadUl;
    private readonly bool m_ReportingActive;
    private readonly double m_SldWidth;
    private readonly LoadFeederUlModel m_LoadFeederUlModel;

    /// <summary>
    /// Initializes a new instance of the <see cref="UlSldComponentCreator" /> class.
    /// </summary>
    /// <param name="cpdService">The cpd service.</param>
    /// <param name="loadFeederUlModel">The LoadFeeder UL model.</param>
    /// <param name="electricalLoadUl">The electrical load UL.</param>
    /// <param name="infeed">The infeed UL.</param>
    /// <param name="loadFeederGroup">The LoadFeeder group.</param>
    /// <param name="sldWidth">The SLD Viewmodel width</param>
    /// <param name="reportingActive">The report is currently generated.</param>
    internal UlSldComponentCreator(ICpdService cpdService,
        LoadFeederUlModel loadFeederUlModel, IElectricalLoadUl electricalLoadUl,
        IInfeedUl infeed, IReadOnlyGroup loadFeederGroup, double sldWidth, bool reportingActive)
    {
        m_CpdService = cpdService;
        m_LoadFeederUlModel = loadFeederUlModel;
        // The feeder is taken once from the model, so a feeder replaced on the model later is not
        // seen by this creator.
        m_Feeder = m_LoadFeederUlModel?.Feeder;
        m_ElectricalLoadUl = electricalLoadUl;
        m_Infeed = infeed;
        m_LoadFeederGroup = loadFeederGroup;
        m_ReportingActive = reportingActive;
        m_SldWidth = sldWidth;
    }

    /// <summary>
    /// Gets the feeder SLD component.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <param name="left">The left.</param>
    /// <param name="top">The top.</param>
    /// <param name="showProperties">if set to <c>true</c> [show properties].</param>
    /// <returns>SLD component view.</returns>
    public SldViewModelBase GetFeederComponent(FeederComponentType type, double left, double top, bool showProperties = false)
    {
        // Unknown component types yield null, so callers must skip a null view model rather than
        // place it.
        switch (type)
        {
            case FeederComponentType.InfeedLine:
                return new InfeedLineViewModel(left, top, m_CpdService?.CpdDataProvider, m_CpdService, m_Infeed);

            case FeederComponentType.ShortCircuitProtection:
                return GetCircuitBreaker(left, top, showProperties);

            case FeederComponentType.Starter:
                return StarterFactory.GetStarterUl(left, top, m_Feeder, m_CpdService, showProperties);

            case FeederComponentType.OverloadRelay:
                return GetOverloadRelay(left, top, showProperties);

            case FeederComponentType.CableLengthIndicator:
                // A null load passes a null length to the indicator instead of failing here.
                return new CableLengthIndicatorViewModel(left, top, m_ElectricalLoadUl?.GetCompleteCableLength());

            default:
                return null;
        }
    }

    /// <summary>
    /// Gets the cable SLD component.
    /// </summary>
    /// <param name="left">The left.</param>
    /// <param name="top">The top.</param>
    /// <param name="crossSection">The cross section.</param>
    /// <param name="showProperties">Show Properties.</param>
    /// <param name="numberOfPoles">Number Of Poles.</param>
    /// <returns>Cable SLD component view.</returns>
    public SldViewModelBase GetCable(double left, double top, string crossSection = null, bool showProperties = false,
        Poles numberOfPoles = Poles.None)
    {
        return new CableViewModel(left, top, crossSection, showProperties, numberOfPoles);
    }

    /// <summary>
    /// Gets the load feeder name SLD component.
    /// </summary>
    /// <param name="left">The left.</param>
    /// <param name="top">The top.</param>
    /// <returns>Load feeder name SLD component view.</returns>
    public LoadFeederNameViewModel GetLoadFeederName(double left, double top)
    {
        return new LoadFeederNameViewModel(left, top, m_LoadFeederGroup, m_CpdService);
    }

    /// <summary>
    /// Gets the warning SLD component.
    /// </summary>
    /// <param name="left">The left.</param>
    /// <param name="top">The top.</param>
    /// <param name="message">The message.</param>
    /// <param name="title">The title.</param>
    /// <param name="iconType">Type of the icon.</param>
    /// <returns>Warning  SLD component view.</returns>
    public SldViewModelBase GetWarningView(double left, double top, string message, string title,
        IconType iconType = IconType.WarningIcon)
    {
        // Position is set after construction because the warning view model takes no coordinates
        // in its constructor.
        return new WarningViewModel(m_CpdService?.PopupService, message, title, m_ReportingActive, iconType)
        {
            Left = left,
            Top = top
        };
    }

    /// <summary>
    /// Gets the user defined load component.
    /// </summary>
    /// <param name="left">The left.</param>
    /// <returns>User Defined Load  SLD component view.</returns>
    public UserDefinedLoadBaseViewModel GetUserDefinedLoad(double left)
    {
        // Without a load feeder model there is no load to draw, so null is returned; the top comes
        // from the load itself rather than the caller.
        return m_LoadFeederUlModel == null ? null : new UserDefinedLoadUlViewModel(m_LoadFeederUlModel.ElectricalLoad,
            m_CpdService, m_LoadFeederUlModel.LoadFeederName, m_ReportingActive)
        {
            Left = left,
            Top = SldUtility.GetLoadTopForUseDefinedLoad(m_LoadFeederUlModel.ElectricalLoad)
        };
    }

    /// <summary>
    /// Gets the motor starter.
    /// </summary>
    /// <param name="left">The left.</param>
    /// <param name="top">The top.</param>
    /// <param name="startType">Type of the start.</param>
    /// <param name="showProperties">if set to <c>true</c> [show properties].</param>
    /// <returns>Starter  SLD component view.</returns>
    public SldViewModelBase GetStarter(double left, double top, Cyravex.Plugin.Product.LoadFeeder.StartType startType, bool showProperties = false)
    {
        return StarterFactory.GetStarterUl(left, top, startType, m_Feeder, m_CpdService, showProperties);
    }

    /// <summary>
    /// Gets the series contactor SLD component.
    /// </summary>
    /// <param name="left">The left.</param>
    /// <param name="top">The top.</param>
    /// <param name="cpdService">The cpd service.</param>
    /// <param name="showProperties">If true, the properties will also visible.</param>
    /// <param name="deviceProperties">The device properties.</param>
    /// <returns>Series contactor  SLD component view.</returns>
    public SldViewModelBase GetSeriesContactor(double left, double top, ICpdService cpdService,
        bool showProperties, IEnumerable<ICpdFeederDeviceProperties> deviceProperties)
    {
        // The cpdService parameter is not used; the service given to the constructor is passed on
        // instead.
        return new SeriesContactorViewModel(left, top, deviceProperties, m_CpdService, showProperties, Cyravex.Plugin.Product.LoadFeeder.ElectricalStandard.UL);
    }

    /// <summary>
    /// Gets the single contactor SLD component.
    /// </summary>
    /// <param name="left">The left.</param>
    /// <param name="top">The top.</param>
    /// <param name="cpdService">The cpd service.</param>
    /// <param name="showProperties">If true, the properties will also visible.</param>
    /// <param name="deviceProperties">The device properties.</param>
    /// <returns>Single contactor  SLD component view.</returns>
    public SldViewModelBase GetSingleContactor(double left, double top, ICpdService cpdService, bool showProperties,
        ICpdFeederDeviceProperties deviceProperties)
    {
        return new SingleContactorViewModel(left, top, deviceProperties, m_CpdService, showProperties, new ContactorUlIcon());
    }

    /// <summary>
    /// Gets the semi conductor fuse SLD component.
    /// </summary>
    /// <param name="left">The left.</param>
    /// <param name="top">The top.</param>
    /// <param name="cpdService">The cpd service.</param>
    /// <param name="showProperties">If true, the properties will also visible.</param>
    /// <param name="fuseProperties">The fuse properties.</param>
    /// <returns>Fuse SLD Component.</returns>
    public SldViewModelBase GetSemiConductorFuse(double left, double top, ICpdService cpdService, bool showProperties,
        IFeederFuseDeviceProperties fuseProperties)
    {
        return new FuseUlViewModel(left, top, fuseProperties, m_CpdService, showProperties);
    }

    /// <summary>
    /// Gets the second connection point for load.
    /// </summary>
    /// <param name="loadViewModel">The load view model.</param>
    /// <returns>Ouput result.</returns>
    public Point GetSecondConnectionPointForLoad(SldViewModelBase loadViewModel)
    {
        // The cast throws if the load view model is not a dual connect view model, so callers must
        // only pass loads with two inputs.
        return ((LoadDualConnectViewModel)loadViewModel).ConnectionPointInput2;
    }

    private SldComponentViewModel GetOverloadRelay(double left, double top, bool showProperties)
    {
        // No relay is drawn when there is no feeder or the feeder has no overload protection.
        if (m_Feeder == null || m_Feeder.OverloadProtection == CpdOverloadProtection.None)
        {
            return null;
        }

        var current = GetOverloadProtectionCurrent();
        // The last flag tells the relay view whether the feeder is a duo direct-on-line starter.
        return new OverloadRelayUlViewModel(left, top, m_Feeder.OverloadProtectionDevice,
            current, m_CpdService, showProperties, m_Feeder.StartType == Cyravex.Plugin.Product.LoadFeeder.StartType.StarDelta,
            Cyravex.Plugin.Product.LoadFeeder.ElectricalStandard.UL)
        {
            OverloadProtection = current,
            PropertyTextBoxWidth = m_LoadFeederGroup != null ? 140 : 220
        };
    }

    private SldComponentViewModel GetCircuitBreaker(double cbLeft, double cbTop, bool showProperties)
    {
        // A short circuit device cannot be described without a feeder.
        if (m_Feeder == null)
        {
            return null;
        }

        var circuitBreakerProperties = new CircuitBreakerProperties(m_Feeder.ShortCircuitProtectionDevice,
            m_Infeed?.ElectricalNet, m_CpdService?.CpdDataProvider, m_Feeder.ShortCircuitLimiterDevice);

        CircuitBreakerViewModelBase circuitBreakerViewModel;
        // A starter construction draws a breaker with built-in overload protection, a combination
        // draws a plain breaker, and any other construction draws a fuse.
        if (m_Feeder.ConstructionType == UlConstructionType.Starter)
        {
            circuitBreakerViewModel = new CircuitBreakerWithOverloadProtectionUlViewModel(cbLeft, cbTop,
                circuitBreakerProperties, GetOverloadProtectionCurrent(), m_CpdService?.Navigator, 
                m_CpdService?.TextProvider, showProperties);
        }
        else if (m_Feeder.ConstructionType == UlConstructionType.Combination)
        {
            circuitBreakerViewModel = new CircuitBreakerUlViewModel(cbLeft, cbTop, circuitBreakerProperties,
                m_CpdService?.Navigator, m_CpdService?.TextProvider, showProperties);
        }
        else
        {
            // Fuse
            return new FuseUlViewModel(cbLeft, cbTop, m_Feeder, m_CpdService, showProperties);
        }

        // The property box fills the space to the right edge of the diagram less a 20 margin; for
        // example width 600, left 100 and breaker width 60 give 420.
        circuitBreakerViewModel.PropertyTextBoxWidth = m_SldWidth - circuitBreakerViewModel.Left -
                                                       circuitBreakerViewModel.Width - 20;
        return circuitBreakerViewModel;
    }

    private double GetOverloadProtectionCurrent()
    {
        // Unlike the other members this dereferences the service and its data provider without a
        // null check, so both must be set when a relay or starter breaker is built.
        return m_CpdService.CpdDataProvider.GetUlOverloadProtectionCurrent(m_Feeder);
    }

    /// <summary>
    /// creates the load feeder short circuit current in SLD.
    /// </summary>
    /// <param name="left">The left.</param>
    /// <param name="top">The top.</param>
    /// <param name="showProperties">show properties.</param>
    /// <returns>SccrSldViewModel.</returns>
    public SldViewModelBase GetLoadFeederShortCircuitCurrent(double left, double top, bool showProperties)
    {
        // A missing rating counts as zero, and a zero rating hides the SCCR line entirely.
        double loadFeederShortCircuitCurrentRatingAsDouble = m_Feeder?.LoadFeederShortCircuitCurrentRating?.AsDouble() ?? 0;
        return (showProperties && !loadFeederShortCircuitCurrentRatingAsDouble.IsZero()) ?
            new ContentViewModel($"{m_CpdService?.TextProvider?.GetText("SCCR")} = {GetSccrValue()}")
            {
                Left = left,
                Top = top,
                AutomationIdProperties = "IqProperty",
                CanCopy = true
            }
            : null;
    }

    private string GetSccrValue()
    {
        // The rating is shown in kiloamperes, formatted with the current culture of the text
        // provider.
        return m_Feeder?.LoadFeederShortCircuitCurrentRating?.
        AsUnit(Cyravex.Shared.Units.Unit.KiloAmpere).
        AsString(m_CpdService?.TextProvider?.GetCurrentCulture(), true);
    }
}
