using Cyravex.Plugin;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Common.Enums;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.SLD.Interfaces;
using Siemens.Dalrilin.CPD.SLD.MainCircuit.ViewModels;
using Siemens.Dalrilin.CPD.SLD.Reporting.ViewModels.UL;
using Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.UL;
using Siemens.Dalrilin.CPD.SLD.UserDefinedLoad.ViewModels;
using Siemens.Dalrilin.CPD.SLD.ViewModels;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Siemens.Dalrilin.CPD.SLD.FactoryClasses;

/// <summary>
/// Builds the UL supply-section view models for one infeed model; every created view model shares
/// the same service and infeed model passed in here.
/// </summary>
public class UlInfeedComponentCreator : IUlInfeedComponentCreator
{
    private readonly ICpdService m_CpdService;
    private readonly InfeedUlModel m_InfeedModel;

    /// <summary>
    /// Both arguments are stored as given; null is tolerated by the null-conditional accesses
    /// below, so a null service yields view models without navigation.
    /// </summary>
    internal UlInfeedComponentCreator(ICpdService cpdService, InfeedUlModel infeedModel)
    {
        m_CpdService = cpdService;
        m_InfeedModel = infeedModel;
    }

    /// <summary>
    /// Get infeed source ViewModel.
    /// </summary>
    /// <param name="left">Left of the view model.</param>
    /// <param name="top">Top of the view model.</param>
    /// <param name="isFromMainCircuitModule">Is the call from MainCircuitModule to avoid navigation.</param>
    /// <returns>ViewModel which represent the infeed source.</returns>
    public SldViewModelBase GetInfeedSourceViewModel(double left, double top, bool isFromMainCircuitModule)
    {
        return new InfeedSourceUlViewModel(m_InfeedModel, m_CpdService, isFromMainCircuitModule) { Left = left, Top = top };
    }

    /// <summary>
    /// Get main switch circuit breaker ViewModel.
    /// </summary>
    /// <param name="left">Left of the view model.</param>
    /// <param name="top">Top of the view model.</param>
    /// <param name="device">Feeder main switch device.</param>
    /// <param name="isFromMcv">Bool to check whether Main switch is clicked from MCV.</param>
    /// <returns>ViewModel which represent the UL main switch circuit breaker.</returns>
    public SldViewModelBase GetMainSwitchCircuitBreaker(double left, double top, IReadOnlyDevice device, bool isFromMcv = false)
    {
        // Only the infeed's own main switch is drawn, whatever device is passed; the device
        // matters only for navigation.
        return new MainSwitchUlCircuitBreakerViewModel(left, top, m_InfeedModel?.MainSwitch, m_CpdService)
        {
            NavigateCommand = new DelegateCommand(() =>
        {
            // From the main circuit view the navigation target is the infeed's main switch;
            // otherwise it is the device id, and a click does nothing when the device or its id is
            // null.
            if (isFromMcv)
                m_CpdService?.Navigator?.Navigate(m_InfeedModel?.MainSwitch);
                else if (device is not null && device.Id is not null)
                m_CpdService?.Navigator?.Navigate(device.Id);
        }), PropertyDeviceConfigured = true
        };
    }

    /// <summary>
    /// Get add ViewModel.
    /// </summary>
    /// <param name="left">Left of the view model.</param>
    /// <param name="top">Top of the view model.</param>
    /// <param name="showAddFeederDialogAction">Show add feeder dialog action.</param>
    /// <returns>ViewModel which represent the add.</returns>
    public SldViewModelBase GetAddViewModel(double left, double top, Action showAddFeederDialogAction)
    {
        return new AddViewModel(left, top, showAddFeederDialogAction);
    }

    /// <summary>
    /// Get single line diagram user defined load ViewModel.
    /// </summary>
    /// <param name="left">Left of the view model.</param>
    /// <param name="top">Top of the view model.</param>
    /// <param name="loadFeederModel">Load feeder model object.</param>
    /// <param name="showProperties">Indicates to show feeder properties or not.</param>
    /// <param name="showInsideOutsideText">Indicates to show inside or outside text or not.</param>
    /// <param name="parentInfeed">Parent infeed view model.</param>
    /// <returns>ViewModel which represent the user defined load.</returns>
    public SldViewModelBase GetSingleLineDiagramUserLoadUlViewModel(
        double left,
        double top,
        LoadFeederUlModel loadFeederModel,
        bool showProperties,
        bool showInsideOutsideText,
        InfeedUlViewModel parentInfeed)
    {
        // Left and Top are set after construction, so the constructor cannot use the position; the
        // parent infeed is attached the same way.
        return new SingleLineDiagramUserLoadUlViewModel(
            loadFeederModel,
            m_CpdService,
            showProperties,
            showInsideOutsideText)
        {
            ParentInfeedViewModel = parentInfeed,
            Left = left,
            Top = top
        };
    }

    /// <summary>
    /// Get single line diagram UL ViewModel.
    /// </summary>
    /// <param name="left">Left of the view model.</param>
    /// <param name="top">Top of the view model.</param>
    /// <param name="loadFeederUlModel">Load feeder UL model object.</param>
    /// <param name="sldVisibilityInputs">Sld visibility inputs.</param>
    /// <param name="cpdAssistant">Instance of the CpdAssistant.</param>
    /// <param name="parentInfeed">Parent infeed view model.</param>
    /// <returns>ViewModel which represent the single line diagram UL.</returns>
    public SingleLineDiagramBaseViewModel GetSingleLineDiagramUlViewModel(
        double left,
        double top,
        LoadFeederUlModel loadFeederUlModel,
        ISldVisibilityInputs sldVisibilityInputs,
        ICpdAssistant cpdAssistant,
        InfeedUlViewModel parentInfeed)
    {
        // Same pattern as the user load: placement and parent infeed are assigned after
        // construction.
        return new SingleLineDiagramUlViewModel(
            loadFeederUlModel,
            m_CpdService,
            sldVisibilityInputs,
            cpdAssistant)
        {
            ParentInfeedViewModel = parentInfeed,
            Left = left,
            Top = top
        };
    }

    /// <summary>
    /// Get reporting compact single line diagram ViewModel.
    /// </summary>
    /// <param name="left">Left of the view model.</param>
    /// <param name="top">Top of the view model.</param>
    /// <param name="loadFeederModel">Load feeder model object.</param>
    /// <param name="showProperties">Indicates to show feeder properties or not.</param>
    /// <param name="parentInfeed">Parent infeed view model.</param>
    /// <returns>ViewModel which represent the compact single line diagram UL.</returns>
    public CompactSingleLineDiagramUlViewModel GetCompactSingleLineDiagramUlViewModel(
        double left,
        double top,
        LoadFeederUlModel loadFeederModel,
        bool showProperties,
        CompactInfeedUlViewModel parentInfeed)
    {
        // Reporting variant: the parent is set through ParentInfeedVm, not ParentInfeedViewModel
        // as in the display view models.
        return new CompactSingleLineDiagramUlViewModel(loadFeederModel, m_CpdService, showProperties)
        {
            Left = left,
            Top = top,
            ParentInfeedVm = parentInfeed
        };
    }

    /// <summary>
    /// Get the infeed data table UL ViewModel.
    /// </summary>
    /// <param name="left">Left of the view model.</param>
    /// <param name="top">Top of the view model.</param>
    /// <param name="loadFeederModels">List of the feeder groups.</param>
    /// <returns>ViewModel which represent the infeed table.</returns>
    public SldViewModelBase GetInfeedDataTableViewModel(double left, double top, IList<IFeederGroup> loadFeederModels)
    {
        // Only Top is applied; the left argument is ignored, so the table keeps the view model's
        // own horizontal position.
        return new InfeedTableUlViewModel(loadFeederModels, m_CpdService) { Top = top };
    }

    /// <summary>
    /// Gets the UL Conductor Minimum Ampacity view model.
    /// </summary>
    /// <param name="left">Left of the view model.</param>
    /// <param name="top">Top of the view model.</param>
    /// <returns>Returns UL Conductor Minimum Ampacity view model</returns>
    public SldComponentViewModel GetConductorMinimumAmpacity(double left, double top)
    {
        // Unlike most creators here, the position goes into the constructor rather than the
        // initializer.
        return new ConductorMinimumAmpacityUlViewModel(left, top, m_InfeedModel, m_CpdService);
    }
}
