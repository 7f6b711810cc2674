using Cyravex.Plugin;
using Cyravex.Shared.Units;

using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederUl;
using Siemens.Dalrilin.CPD.Product.SoftStarterSimulation.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadFeeder;

/// <summary>
/// Creates groups in the graph for a new infeed, a new load feeder, or both, all from one info
/// object.
/// </summary>
public interface ILoadFeederGroupCreator
{
	IReadOnlyGroup CreateNewInfeed(CreateLoadFeederGroupInfo info, IGraph graph);

	/// <summary>
	/// Creates the infeed and its first load feeder in a single call.
	/// </summary>
	IReadOnlyGroup CreateNewInfeedWithLoadFeeder(CreateLoadFeederGroupInfo info, IGraph graph);

	IReadOnlyGroup CreateNewLoadFeeder(CreateLoadFeederGroupInfo info, IGraph graph);
}

/// <summary>
/// The group creator of one electrical standard (IEC or UL), as the infeed helpers and the plug-in resolve it.
/// </summary>
public interface ILoadFeederGroupCreator<TStandard> : ILoadFeederGroupCreator
	where TStandard : IStandard
{
}
