/*
 * Strategy behind the order-number search: it maps FindLinearMotorByOrderNumberInput to
 * FindLinearMotorByOrderNumberResult and exposes Result, State and their change events.
 * SetOrderNumberAndShortOptionsToSearch supplies the values to look up.
 */
using System.Collections.Generic;
using Desktop.Common.UI.Backend.Controller;
using Shared.Motor.ApplicationServices.LinearMotor.SS_FindLinearMotorByOrderNumber;

namespace Desktop.Motor.UI.Backend.Interfaces.LinearMotor;

public interface ISearchLinearMotorOrderNumberDialogControllerStrategy
    : IControllerStrategy<FindLinearMotorByOrderNumberInput, FindLinearMotorByOrderNumberResult>
{
    event EventHandler StateChanged;
    event EventHandler ResultChanged;
    FindLinearMotorByOrderNumberResult Result { get; }
    SearchServiceState State { get; }

    void SetOrderNumberAndShortOptionsToSearch(string orderNumber, IList<string> shortOptions);
}
