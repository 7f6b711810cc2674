/*
 * Orders DRIVE-CLiQ endpoints into a fixed sequence of device groups, sorting some groups with
 * their own comparers. Arrange filters the input once per group. The protected helpers sort the
 * direct measuring systems, terminal modules, line modules, motor modules and hubs. The groups are
 * then joined in a set order, and any endpoints that matched no group are added at the end.
 * SingleAxisGeneratorArranger returns the same result by calling this method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Extensions;
using Shared.DQ.DomainServices.EndpointArrangement.SingleAxis.Comparers;
using Shared.DQ.DomainServices.EndpointArrangement.Common.Comparers;
using Shared.DQ.DomainServices.Interfaces;


namespace Shared.DQ.DomainServices.EndpointArrangement.SingleAxis;

/// <summary>
/// This class is for the single axis visualizer arranger.
/// </summary>
public class SingleAxisVisualizatorArranger : IEndpointArranger {
    /// <summary>
    /// Each arranger builds its comparers once, and every Arrange call reuses them.
    /// </summary>
    private readonly SingleAxisTerminalModuleComparer _terminalModuleComparer;
    private readonly SingleAxisDefaultComparer _defaultComparer;
    private readonly SingleAxisDirectMeasuringSystemComparer _directMeasuringSystemComparer;
    private readonly HubComparer _hubComparer;

    public SingleAxisVisualizatorArranger() {
        _directMeasuringSystemComparer = new SingleAxisDirectMeasuringSystemComparer();
        _terminalModuleComparer = new SingleAxisTerminalModuleComparer();
        _hubComparer = new HubComparer();
        _defaultComparer = new SingleAxisDefaultComparer();
    }

    /// <summary>
    /// A null input gives an empty array rather than null.
    /// </summary>
    public virtual IReadOnlyList<DriveCliqEndpoint> Arrange(IEnumerable<DriveCliqEndpoint>? endpoints) {

        if (endpoints == null) {
            return Array.Empty<DriveCliqEndpoint>();
        }

        // These queries are lazy, so the input is enumerated again for each group and for Except;
        // ToArray at the end materializes the result.
        var controlUnits = endpoints.Where(x => x.EndpointDevice.IsControlUnit());
        var encoderInterface = endpoints.Where(x => x.EndpointDevice == EndpointDevice.CIM);
        var motorEncoders = endpoints.Where(x => x.IsMotorEncoder());

        // Direct measuring systems
        var directMeasuringSystems = ArrangeDirectMeasuringSystems(endpoints);

        // Terminal modules
        var terminalModules = ArrangeTerminalModules(endpoints);

        // Line modules
        var lineModules = ArrangeLineModules(endpoints);

        // Motor modules
        var motorModules = ArrangeMotorModules(endpoints);

        // Booksizes
        var booksizeMotorModules = endpoints.Where(x => x.EndpointDevice == EndpointDevice.CUA31);

        // Hubs
        var hubs = ArrangeHubs(endpoints);

        // Example: the input [hub, motor module, control unit, unmatched] gives [control unit,
        // motor module, hub, unmatched]. Groups with no comparer keep their input order. An
        // endpoint that matches two filters is added once for each group.
        var arranged = controlUnits
            .Concat(encoderInterface)
            .Concat(lineModules)
            .Concat(motorModules)
            .Concat(terminalModules)
            .Concat(booksizeMotorModules)
            .Concat(motorEncoders)
            .Concat(directMeasuringSystems)
            .Concat(hubs);

        // Except returns distinct items by default equality, so among equal unmatched endpoints
        // only the first is kept.
        var notArranged = endpoints.Except(arranged);

        return arranged.Concat(notArranged).ToArray();
    }

    /// <summary>
    /// OrderBy is a stable sort, so endpoints that the comparer ranks equal keep their input order.
    /// </summary>
    protected IEnumerable<DriveCliqEndpoint> ArrangeDirectMeasuringSystems(IEnumerable<DriveCliqEndpoint> endpoints) {
        return endpoints
            .Where(x => x.IsDms())
            .OrderBy(x => x, _directMeasuringSystemComparer);
    }

    protected IEnumerable<DriveCliqEndpoint> ArrangeTerminalModules(IEnumerable<DriveCliqEndpoint> endpoints) {
        return endpoints
            .Where(x => x.EndpointDevice.IsTerminalModule())
            .OrderBy(x => x, _terminalModuleComparer);
    }

    protected IEnumerable<DriveCliqEndpoint> ArrangeLineModules(IEnumerable<DriveCliqEndpoint> endpoints) {
        return endpoints
            .Where(x => x.EndpointDevice.IsLineModule())
            .OrderBy(x => x, _defaultComparer);
    }

    protected IEnumerable<DriveCliqEndpoint> ArrangeMotorModules(IEnumerable<DriveCliqEndpoint> endpoints) {
        return endpoints
            .Where(x => x.EndpointDevice.IsMotorModule())
            .OrderBy(x => x, _defaultComparer);
    }

    protected IEnumerable<DriveCliqEndpoint> ArrangeHubs(IEnumerable<DriveCliqEndpoint> endpoints) {
        return endpoints
            .Where(x => x.EndpointDevice.IsHub())
            .OrderBy(x => x, _hubComparer);
    }
}
