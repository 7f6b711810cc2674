/*
 * Picks an endpoint arranger for a control unit, one kind for topology generation and one for
 * visualization. The constructor fills two lookup tables keyed by EndpointDevice: one holds
 * parameterless creators for single-axis devices, the other holds creators that take a
 * MultiAxisArrangementInfoProvider. Each Create method reads the control unit's device, uses
 * IsSingleAxisControlUnit to choose a table and calls the matching creator, so every call builds a
 * new arranger.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainServices.Interfaces;
using Shared.DQ.DomainServices.Providers;
using System;
using System.Collections.Generic;

using Shared.DQ.DomainServices.EndpointArrangement.SingleAxis;
using Shared.DQ.DomainServices.EndpointArrangement.SinamicsS120;
using static Shared.Common.DomainModel.Commons.Enums.EndpointDevice;

namespace Shared.DQ.DomainServices.EndpointArrangement;

public sealed class EndpointArrangerFactory : IEndpointArrangerFactory {
    /// <summary>
    /// Pairs the generation and visualization creators for one device family; the multi-axis form
    /// also passes the info provider into the arranger's constructor.
    /// </summary>
    private sealed record SingleAxisCreators(Func<IEndpointArranger> Generation, Func<IEndpointArranger> Visualization);
    private sealed record MultiAxisCreators(Func<MultiAxisArrangementInfoProvider, IEndpointArranger> Generation, Func<MultiAxisArrangementInfoProvider, IEndpointArranger> Visualization);

    private readonly Dictionary<EndpointDevice, SingleAxisCreators> _singleAxisMapping;
    private readonly Dictionary<EndpointDevice, MultiAxisCreators> _multiAxisMapping;

    public EndpointArrangerFactory() {
        //
        // Single axis
        //
        var singleAxisCreators = new SingleAxisCreators(
            Generation: () => new SingleAxisGeneratorArranger(),
            Visualization: () => new SingleAxisVisualizatorArranger());
        //
        // SINAMICS S120 - Multi axis
        //
        var multiAxisCreators = new MultiAxisCreators(
            Generation: provider => new GeneratorArranger(provider),
            Visualization: provider => new VisualizatorArranger(provider));

        // A device is looked up only in the table that IsSingleAxisControlUnit selects, so a key
        // placed in the other table is never reached.
        _singleAxisMapping = new Dictionary<EndpointDevice, SingleAxisCreators> {
            { G220, singleAxisCreators },
            { S210, singleAxisCreators },
            { CU305, singleAxisCreators },
            { S120_CU310_2, singleAxisCreators },
            { CU250S_2, singleAxisCreators },
            { S120_CU320_2_CM, singleAxisCreators }
        };

        _multiAxisMapping = new Dictionary<EndpointDevice, MultiAxisCreators> {
            { S120_CU320_2, multiAxisCreators },
            { Integrated, multiAxisCreators },
            { NX, multiAxisCreators }
        };
    }

    public IEndpointArranger? CreateForTopologyGeneration(DriveCliqEndpoint? controlUnit, IDQArrangementInfoProvider arrangementInfoProvider) {
        // A null control unit becomes EndpointDevice.None, which is in neither table, so the
        // method returns null.
        var endpointDevice = controlUnit?.EndpointDevice ?? EndpointDevice.None;

        if (endpointDevice.IsSingleAxisControlUnit()) {
            return _singleAxisMapping.GetValueOrDefault(endpointDevice)?.Generation?.Invoke();
        }

        // A device missing from the table gives null instead of throwing. The provider is cast
        // with as, so a provider of another type reaches the constructor as null.
        return _multiAxisMapping.GetValueOrDefault(endpointDevice)?.Generation?.Invoke(arrangementInfoProvider as MultiAxisArrangementInfoProvider);
    }

    public IEndpointArranger? CreateForVisualization(DriveCliqEndpoint? controlUnit, IDQArrangementInfoProvider arrangementInfoProvider) {
        var endpointDevice = controlUnit?.EndpointDevice ?? EndpointDevice.None;

        if (endpointDevice.IsSingleAxisControlUnit()) {
            return _singleAxisMapping.GetValueOrDefault(endpointDevice)?.Visualization?.Invoke();
        }

        return _multiAxisMapping.GetValueOrDefault(endpointDevice)?.Visualization?.Invoke(arrangementInfoProvider as MultiAxisArrangementInfoProvider);
    }
}
