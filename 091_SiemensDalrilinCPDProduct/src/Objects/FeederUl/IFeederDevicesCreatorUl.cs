/*
 * Creates and deletes the devices of a UL feeder in the graph, from either a UL device selector
 * result or a soft starter result.
 */
using Cyravex.Plugin;

using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection.Ul;
using Siemens.Dalrilin.CPD.Product.SoftStarterSimulation.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.FeederUl;

public interface IFeederDevicesCreatorUl
{
	void CreateDevices(IFeederUl feeder, IInfeedUl infeed, UlDeviceSelectorResult ulDeviceSelectorResult, IGraph graph);

	void CreateDevices(IFeederUl feederUl, IInfeedUl infeed, SoftStarterDeviceSelectionResult results, IGraph graph);

	void DeleteDevices(IFeederUl feeder, IGraph graph);
}
