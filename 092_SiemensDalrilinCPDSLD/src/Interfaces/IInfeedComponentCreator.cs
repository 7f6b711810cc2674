/*
 * Lists the infeed factory methods that the IEC and UL creator interfaces both inherit, each
 * building a diagram view model at given coordinates.
 */
using System.Collections.Generic;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.Interfaces;

public interface IInfeedComponentCreator
{
    SldViewModelBase GetInfeedSourceViewModel(double left, double top, bool isFromMainCircuitModule);

    SldViewModelBase GetMainSwitchCircuitBreaker(double left, double top, IReadOnlyDevice device, bool isFromMcv = false);

    SldViewModelBase GetInfeedDataTableViewModel(double left, double top, IList<IFeederGroup> loadFeederModels);
}
