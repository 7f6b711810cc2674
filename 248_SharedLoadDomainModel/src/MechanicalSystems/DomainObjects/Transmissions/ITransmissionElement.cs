/*
 * Describes a transmission element by its name, gear type, index and a settable list of parameter
 * entries. TransmissionTypes offers either None or SimpleGear. The element also takes on the
 * ICloneable<ITransmissionElement> contract.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.Constants;

namespace Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;

public enum TransmissionTypes
{
    None,
    SimpleGear
}

public interface ITransmissionElement : ICloneable<ITransmissionElement>
{
    string Name { get; set; }
    TransmissionTypes GearType { get; set; }
    int Index { get; set; }
    IList<TransmissionElementParameterValue> ParameterEntries { get; set; }
}
