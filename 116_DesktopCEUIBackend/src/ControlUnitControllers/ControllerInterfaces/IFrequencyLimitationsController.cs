/*
 * Controller contract exposing frequency limitation details for the axis chosen through
 * SetSelectedAxisId, with an event raised on update.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.UI.Backend.Suitability;

namespace Desktop.CE.UI.Backend.ControlUnitControllers.ControllerInterfaces;

public interface IFrequencyLimitationsController:IController
{
    IList<SuitabilityDetail> FrequencyLimitations { get; }
    event EventHandler SuitabilityUpdated;
    void SetSelectedAxisId(string selectedAxisId);
}
