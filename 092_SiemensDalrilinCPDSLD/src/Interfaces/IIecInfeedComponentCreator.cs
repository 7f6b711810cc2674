/*
 * Declares the IEC-specific factory contract for single-line-diagram infeed parts. Because it
 * extends IInfeedComponentCreator, an implementer must also supply the infeed source, main switch
 * and data table view models. Each method takes the left and top coordinates where the returned
 * view model is to be placed.
 */
using System;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Common.Enums;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.SLD.Reporting.ViewModels.Common;
using Siemens.Dalrilin.CPD.SLD.Reporting.ViewModels.IEC;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.Interfaces;

public interface IIecInfeedComponentCreator : IInfeedComponentCreator
{
    /// <summary>
    /// The supplied action is handed to the created view model rather than run here, so invoking it
    /// is left to that view model.
    /// </summary>
    SldViewModelBase GetAddViewModel(double left, double top, Action showAddFeederDialogAction);

    SingleLineDiagramBaseViewModel GetSingleLineDiagramIecViewModel(double left, double top, LoadFeederIecModel loadFeederIecModel,
        ISldVisibilityInputs sldVisibilityInputs, ICpdAssistant cpdAssistant, InfeedIecViewModel parentInfeed);

    SingleLineDiagramBaseViewModel GetSingleLineDiagramUserLoadIecViewModel(
        double left, double top, LoadFeederIecModel loadFeederModel, bool showProperties, bool showInsideOutsideText, InfeedIecViewModel parentInfeed
    );

    /// <summary>
    /// Both overloads share a name and return type, so the static type of the third argument
    /// decides which one a call binds to.
    /// </summary>
    CompactSldBaseViewModel GetCompactSingleLineDiagramIecViewModel(
        double left, double top, LoadFeederIecModel loadFeederModel,
        bool showProperties, CompactInfeedIecViewModel parentInfeed, bool isFirstRow
    );

    /// <summary>
    /// Unlike the overload above, this one takes a LoadGroupIecModel and an IInfeedIecHelper in
    /// place of a parent compact infeed view model.
    /// </summary>
    CompactSldBaseViewModel GetCompactSingleLineDiagramIecViewModel(
        double left, double top, LoadGroupIecModel loadFeederModel, bool showProperties,
        bool isFirstRow, IInfeedIecHelper infeedIecHelper
    );
}
