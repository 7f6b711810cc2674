/*
 * Strategy turning AssignmentInput into AssignmentResult, exposing a nullable latest result and
 * raising result and search-service state changes.
 */
using System;
using Desktop.Common.UI.Backend.Controller;
using Shared.CE.ApplicationServices.SS_Assignment;

namespace Desktop.CE.UI.Backend.ControlUnitControllers;

public interface IAssignmentControllerStrategy : IControllerStrategy<AssignmentInput, AssignmentResult>
{
    event EventHandler? ResultChanged;

    event EventHandler<SearchServiceState>? ServiceStateChanged;

    AssignmentResult? Result { get; }
}
