/*
 * Graph change listing consumer ids of one consumer type together with the control unit device
 * they belong to.
 */
using System.Collections.Generic;
using Cyravex.Plugin;
using Shared.CE.DomainModel.ControlElectronics24V;
using Shared.Plugin.Mediator;

namespace Shared.Plugin.GraphChanges;

public sealed record Ce24VConsumerCreated(IGraph Graph, IDevice ControlUnitDevice, IList<string> ConsumerIds, ConsumerType ConsumerType) : GraphChangeBase(Graph);
