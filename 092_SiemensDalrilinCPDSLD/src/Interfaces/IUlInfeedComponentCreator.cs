/*
 * Declares the UL-specific counterpart of the IEC infeed creator, extending
 * IInfeedComponentCreator with add, full, user-load and compact diagram view models. Each method
 * takes the left and top coordinates for the created view model.
 */
using System;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.SLD.Reporting.ViewModels.UL;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.Interfaces;

public interface IUlInfeedComponentCreator : IInfeedComponentCreator
{
    SldViewModelBase GetAddViewModel(double left, double top, Action showAddFeederDialogAction);
    
    SldViewModelBase GetSingleLineDiagramUserLoadUlViewModel(double left, double top, LoadFeederUlModel loadFeederModel,
        bool showProperties, bool showInsideOutsideText, InfeedUlViewModel parentInfeed);

    SingleLineDiagramBaseViewModel GetSingleLineDiagramUlViewModel(double left, double top, LoadFeederUlModel loadFeederUlModel,
        ISldVisibilityInputs sldVisibilityInputs, ICpdAssistant cpdAssistant, InfeedUlViewModel parentInfeed);
    
    /// <summary>
    /// Unlike the IEC contract, this returns the concrete compact UL type and has no isFirstRow
    /// parameter.
    /// </summary>
    CompactSingleLineDiagramUlViewModel GetCompactSingleLineDiagramUlViewModel(double left, double top, LoadFeederUlModel loadFeederModel,
        bool showProperties, CompactInfeedUlViewModel parentInfeed);
    
    /// <summary>
    /// Takes only a position, with no model or visibility inputs.
    /// </summary>
    SldComponentViewModel GetConductorMinimumAmpacity(double left, double top);
}
