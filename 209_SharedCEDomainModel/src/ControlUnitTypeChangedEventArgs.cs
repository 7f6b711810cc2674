/*
 * Event arguments that carry the control unit type passed in when the event is raised.
 */
using Shared.Common.DomainModel.Commons.Enums;
using System;

namespace Shared.CE.DomainModel;

public class ControlUnitTypeChangedEventArgs(ControlUnitType controlUnitType) : EventArgs
{
    public ControlUnitType ControlUnitType { get; } = controlUnitType;
}
