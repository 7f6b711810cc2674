/*
 * Controller contract listing control unit suitability details and signalling when the suitability
 * state changes.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.UI.Backend.Suitability;

namespace Desktop.CE.UI.Backend.ControlUnitControllers.ControllerInterfaces;

public interface IControlUnitSuitabilityController : IController
{
    IList<SuitabilityDetail> SuitabiltyCollection { get; }

    event EventHandler SuitabilityStateChanged;
}
