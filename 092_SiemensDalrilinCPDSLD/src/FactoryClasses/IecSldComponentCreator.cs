using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Common.Enums;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.ControlPanelDesignerIcons;
using Siemens.Dalrilin.CPD.Product;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.Enums;
using Siemens.Dalrilin.CPD.SLD.Interfaces;
using Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.PowerSupplyLoad.ViewModel;
using Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.SoftStarterLoad.ViewModels;
using Siemens.Dalrilin.CPD.SLD.UserDefinedLoad.ViewModels;
using Siemens.Dalrilin.CPD.SLD.ViewModels;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Siemens.Dalrilin.CPD.SLD.FactoryClasses;

/// <summary>
/// Builds IEC view models for one load feeder; the feeder is taken from the load feeder model once,
/// at construction.
/// </summary>
internal class IecSldComponentCreator : ISldComponentCreator
{
    private readonly IInfeedIec m_Infeed;
    private readonly IReadOnlyGroup m_LoadFeederGroup;
    private readonly ICpdService m_CpdService;
    private readonly bool m_ReportingActive;
    private readonly double m_SldWidth;
    private readonly IFeederIec m_FeederIec;
    private readonly LoadFeederIecModel m_LoadFeederIecModel;

    internal IecSldComponentCreator(
        ICpdService cpdService,
        LoadFeederIecModel loadFeeder,
        IInfeedIec infeed,
        IReadOnlyGroup loadFeederGroup,
        double sldWidth,
        bool reportingActive)
    {
        m_CpdService = cpdService;
        m_LoadFeederIecModel = loadFeeder;
        // Cached so that a null load feeder model gives a null feeder instead of throwing in each
        // getter.
        m_FeederIec = m_LoadFeederIecModel?.Feeder;
        m_Infeed = infeed;
        m_LoadFeederGroup = loadFeederGroup;
        m_ReportingActive = reportingActive;
        m_SldWidth = sldWidth;
    }

    /// <summary>
    /// Returns null for component types not listed, and for listed ones whose builders find nothing
    /// to draw.
    /// </summary>
    public SldViewModelBase GetFeederComponent(FeederComponentType type, double left, double top, bool showProperties = false)
    {
        switch (type)
        {
            case FeederComponentType.InfeedLine:
                return new InfeedLineViewModel(left, top, m_CpdService?.CpdDataProvider, m_CpdService, m_Infeed);
            case FeederComponentType.ShortCircuitProtection:
                return GetShortCircuitProtection(left, top, showProperties);
            case FeederComponentType.Starter:
                return StarterFactory.GetStarter(left, top, m_FeederIec, m_CpdService, showProperties);
            case FeederComponentType.OverloadRelay:
                return GetOverloadRelay(left, top, showProperties);
            case FeederComponentType.CableLengthIndicator:
                // The cable length is null when the feeder or its load is missing.
                return new CableLengthIndicatorViewModel(left, top, m_FeederIec?.AssociatedLoad?.GetCompleteCableLength());
        }

        return null;
    }

    public SldViewModelBase GetCable(double left, double top, string crossSection = null, bool showProperties = false, Poles numberOfPoles = Poles.One)
    {
        return new CableViewModel(left, top, crossSection, showProperties, numberOfPoles);
    }

    public LoadFeederNameViewModel GetLoadFeederName(double left, double top)
    {
        return new LoadFeederNameViewModel(left, top, m_LoadFeederGroup, m_CpdService);
    }

    public SldViewModelBase GetWarningView(double left, double top, string message, string title, IconType iconType = IconType.WarningIcon)
    {
        return new WarningViewModel(m_CpdService?.PopupService, message, title, m_ReportingActive, iconType)
        {
            Left = left,
            Top = top
        };
    }

    /// <summary>
    /// Gets the UserDefinedLoadVieModel.
    /// </summary>
    /// <param name="left">left coordinate.</param>
    /// <returns>UserDefinedLoadViewModel.</returns>
    public UserDefinedLoadBaseViewModel GetUserDefinedLoad(double left)
    {
        // No load feeder model means no load view; callers must handle null.
        if (m_LoadFeederIecModel is null)
        {
            return null;
        }

        return new UserDefinedLoadIecViewModel(
            m_LoadFeederIecModel.ElectricalLoad,
            m_CpdService,
            m_LoadFeederIecModel.LoadFeederName,
            m_ReportingActive)
        {
            Left = left,
            Top = m_LoadFeederIecModel.ElectricalLoad.GetLoadTopForUseDefinedLoad()
        };
    }

    public PowerSupplyLoadBaseViewModel GetPowerSupplyLoad(double left, CableDimensioningSavingResult cableDimensioningSavingResult)
    {
        if (m_LoadFeederIecModel is null)
        {
            return null;
        }

        return new PowerSupplyLoadIecViewModel(
            m_LoadFeederIecModel.ElectricalLoad,
            m_CpdService,
            m_LoadFeederIecModel.LoadFeederName,
            m_ReportingActive,
            cableDimensioningSavingResult)
        {
            Left = left,
            Top = m_LoadFeederIecModel.ElectricalLoad.GetLoadTopForPowerSupplyLoad()
        };
    }

    /// <inheritdoc />
    public SldViewModelBase GetLoadFeederShortCircuitCurrent(double left, double top, bool showProperties)
    {
        // A missing rating counts as zero, and zero shows nothing, so an unset rating and a zero
        // rating look the same.
        double loadFeederShortCircuitCurrentRating = m_FeederIec?.LoadFeederShortCircuitCurrentRating?.AsDouble() ?? 0.0;
        if (showProperties && !loadFeederShortCircuitCurrentRating.IsZero())
        {
            // Shown in kiloampere in the current culture; an empty string appears when text cannot
            // be produced.
            return new ContentViewModel(m_FeederIec?.LoadFeederShortCircuitCurrentRating?.AsUnit(Unit.KiloAmpere).AsString(m_CpdService?.TextProvider?.GetCurrentCulture(), true) ?? "")
            {
                Left = left,
                Top = top,
                AutomationIdProperties = "IqProperty",
                CanCopy = true
            };
        }

        return null;
    }

    private SldComponentViewModel GetShortCircuitProtection(double left, double top, bool showProperties)
    {
        // Semiconductor switching gets no short-circuit device in this slot.
        if (m_FeederIec == null || m_FeederIec.SwitchingTechnology == FeederSwitchingTechnology.Semiconductor)
        {
            return null;
        }

        // Any protection type other than the circuit breaker choices is drawn as a fuse.
        if (m_FeederIec.ProtectionType is not (ProtectionType.Fuseless or ProtectionType.MotorProtectiveCircuitBreaker or ProtectionType.CircuitBreakerAndOverloadRelay))
        {
            return new FuseIecViewModel(left, top, m_FeederIec, m_CpdService, showProperties);
        }

        return GetCircuitBreaker(left, top, showProperties);
    }

    private SldComponentViewModel GetOverloadRelay(double left, double top, bool showProperties)
    {
        // This assumes m_FeederIec is set; unlike the other getters it has no null check. The
        // relay also shows when properties are shown and a device exists, even with overload
        // protection off.
        if (m_FeederIec.OverloadProtection != CpdOverloadProtection.NoOverLoadProtection ||
        //Even though Overload protection is not set, we should display Electronic overload since it was added as naturally a submodule for starter.
        showProperties && m_FeederIec.OverloadProtectionDevice != null)
        {
            return new OverloadRelayIecViewModel(
                left,
                top,
                m_FeederIec.OverloadProtectionDevice,
                m_CpdService,
                showProperties,
                m_FeederIec.StartType == StartType.StarDelta);
        }

        return null;
    }

    private SldComponentViewModel GetCircuitBreaker(double cbLeft, double cbTop, bool showProperties)
    {
        if (m_FeederIec == null || m_CpdService == null)
        {
            return null;
        }

        var breakerProperties = new CircuitBreakerProperties(
            m_FeederIec,
            m_FeederIec.ShortCircuitProtectionDevice,
            m_FeederIec.AssociatedLoad?.ElectricalNet,
            m_CpdService.CpdDataProvider,
            m_FeederIec.ShortCircuitLimiterDevice,
            m_FeederIec.AssociatedLoad?.LoadType == CpdElectricalLoadType.AutomaticTransferSwitch ? m_FeederIec.AdditionalInfo : null);

        CircuitBreakerViewModelBase circuitBreakerVm;
        // Without separate overload protection the breaker covers overload, so the combined
        // breaker view is used.
        if (m_FeederIec.OverloadProtection == CpdOverloadProtection.NoOverLoadProtection)
        {
            circuitBreakerVm = new CircuitBreakerWithOverloadProtectionIecViewModel(
                cbLeft,
                cbTop,
                breakerProperties,
                m_CpdService.Navigator,
                m_CpdService.TextProvider,
                showProperties);
        }
        else
        {
            circuitBreakerVm = new CircuitBreakerIecViewModel(
                cbLeft,
                cbTop,
                breakerProperties,
                m_CpdService.Navigator,
                m_CpdService.TextProvider,
                showProperties);
        }

        // Override default width caused by the default length of {placeholder} measure for textblock.
        circuitBreakerVm.PropertyTextBoxWidth = m_SldWidth - circuitBreakerVm.Left - circuitBreakerVm.Width - 45d;
        return circuitBreakerVm;
    }

    /// <summary>
    /// Gets the view for IEC starter.
    /// </summary>
    /// <param name="left">left coordinate.</param>
    /// <param name="top">top coordinate.</param>
    /// <param name="startType">Start type.</param>
    /// <param name="showProperties">indicates to display properties.</param>
    /// <returns>View represent the IEC starter.</returns>
    public SldViewModelBase GetStarter(double left, double top, StartType startType, bool showProperties = false)
    {
        return StarterFactory.GetStarter(left, top, startType, m_FeederIec, m_CpdService, showProperties);
    }

    /// <summary>
    /// Gets a view for series contactor.
    /// </summary>
    /// <param name="left">left coordinate.</param>
    /// <param name="top">top coordinate.</param>
    /// <param name="cpdService">The cpd service.</param>
    /// <param name="showProperties">Flag which indicates to show properties.</param>
    /// <param name="deviceProperties">feeder device properties.</param>
    /// <returns>Returns a view for series contactor.</returns>
    public SldViewModelBase GetSeriesContactor(double left, double top, ICpdService cpdService, bool showProperties, IEnumerable<ICpdFeederDeviceProperties> deviceProperties)
    {
        // The cpdService argument is ignored; the stored service is used.
        return new SeriesContactorViewModel(left, top, deviceProperties, m_CpdService, showProperties, ElectricalStandard.Iec);
    }

    /// <summary>
    /// Gets a view for single contactor.
    /// </summary>
    /// <param name="left">left coordinate.</param>
    /// <param name="top">top coordinate.</param>
    /// <param name="cpdService">The cpd service.</param>
    /// <param name="showProperties">Flag which indicates to show properties.</param>
    /// <param name="deviceProperties">feeder device properties.</param>
    /// <returns>Returns a view for single contactor.</returns>
    public SldViewModelBase GetSingleContactor(double left, double top, ICpdService cpdService, bool showProperties, ICpdFeederDeviceProperties deviceProperties)
    {
        // The cpdService argument is ignored here as well.
        return new SingleContactorViewModel(left, top, deviceProperties, m_CpdService, showProperties, new ContactorIcon());
    }

    /// <summary>
    /// Gets a view for the semi conductor fuse.
    /// </summary>
    /// <param name="left">left coordinate of the view.</param>
    /// <param name="top">top coordinate of the view.</param>
    /// <param name="cpdService">The cpd service.</param>
    /// <param name="showProperties">Flag which indicates to show the properties.</param>
    /// <param name="fuseProperties">fuse properties.</param>
    /// <returns>Returns a view for the semi conductor fuse.</returns>
    public SldViewModelBase GetSemiConductorFuse(double left, double top, ICpdService cpdService, bool showProperties, IFeederFuseDeviceProperties fuseProperties)
    {
        // The cpdService argument is ignored here as well.
        return new FuseIecViewModel(left, top, fuseProperties, m_CpdService, showProperties);
    }

    /// <summary>
    /// Gets the second Connection point of the two input load.
    /// </summary>
    /// <param name="loadViewModel">load View Model.</param>
    /// <returns>second connection point.</returns>
    public Point GetSecondConnectionPointForLoad(SldViewModelBase loadViewModel)
    {
        // Throws InvalidCastException unless the view model is a LoadDualConnectViewModel.
        return ((LoadDualConnectViewModel)loadViewModel).ConnectionPointInput2;
    }
}
