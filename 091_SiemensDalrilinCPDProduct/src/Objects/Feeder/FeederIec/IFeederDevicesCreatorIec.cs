/*
 * Turns IEC device selection results into devices on a feeder in the graph, and deletes them
 * again. There is one creation method per result kind: the standard selector result, a
 * user-defined load filter result, a soft starter result, and a hybrid ET200SP result. The hybrid
 * method also takes the slot chosen for the starter.
 */
using Cyravex.Plugin;
using Cyravex.Shared.Units;

using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.DeviceSelectionHelpers;
using Siemens.Dalrilin.CPD.Product.SoftStarterSimulation.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec;

public interface IFeederDevicesCreatorIec
{
	void CreateDevices(IFeederIec feeder, IInfeedIec infeed, IecDeviceSelectorResult iecDeviceSelectorResult, IGraph graph);

	void CreateDevicesForUserDefinedLoadResult(IFeederIec feeder, IInfeedIec infeed, IDeviceFilterResult deviceFilterResult, IGraph graph);

	void CreateDevices(IFeederIec feeder, IInfeedIec infeed, SoftStarterDeviceSelectionResult softStarterResults, IGraph graph);

	void CreateDevicesForHybridResult(IFeederIec feeder, IInfeedIec infeed, BaseET200SPStarterFilterResult hybridResult, IReadOnlySlot selectedSlot, IGraph graph);

	void DeleteDevices(IFeederIec feeder, IGraph graph);
}
