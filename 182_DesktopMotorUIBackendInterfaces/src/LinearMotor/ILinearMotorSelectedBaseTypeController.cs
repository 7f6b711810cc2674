/*
 * Reports the linear-motor base type selected on an axis: whether one is selected, its
 * GetLinearMotorDetailsResult, pending and error flags, and MotorSelectionChanged. It also hands
 * out the matching factors controller, and DeleteSelectedBaseType removes the selection.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDetails;

namespace Desktop.Motor.UI.Backend.Interfaces.LinearMotor;

public interface ILinearMotorSelectedBaseTypeController : IController
{
    ISelectedLinearMotorFactorsController GetSelectedMotorFactorsController();
    event EventHandler MotorSelectionChanged;
    bool IsPending { get; }
    bool ErrorOccurred { get; }
    bool IsMotorSimpleSelection { get; }
    IAxis Axis { get; }
    bool IsMotorBaseTypeSelected { get; }
    GetLinearMotorDetailsResult GetLinearMotorDetailsResult { get; }

    void DeleteSelectedBaseType();
}
