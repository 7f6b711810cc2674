/*
 * Selects IEC devices for a feeder, load and infeed, returning a covariant TResult plus a
 * DeviceFilterLog through an out parameter.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.DeviceSelectionHelpers;

public interface IIecDeviceSelectionHelper<out TResult>
{
	TResult SelectDevices(IFeederIec feeder, IElectricalLoadIec load, IInfeedIec infeed, out DeviceFilterLog filterLog);
}
