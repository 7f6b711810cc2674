/*
 * Orders DRIVE-CLiQ endpoints like its base arranger, with two differences. Its dc-link arranger
 * is built with line-module priority. Hubs are placed before the dc-link terminal modules that
 * satisfy IsDms, not after them. The base constructor first creates its own dc-link arranger, and
 * this constructor then replaces it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.DriveCliq.Dto;
using Shared.Common.DomainServices.Commons.Extensions;
using Shared.DQ.DomainServices.EndpointArrangement.SinamicsS120.SubArrangers;
using Shared.DQ.DomainServices.Providers;

namespace Shared.DQ.DomainServices.EndpointArrangement.SinamicsS120
{
    public sealed class GeneratorArranger : VisualizatorArranger
    {
        public GeneratorArranger(MultiAxisArrangementInfoProvider arrangementInfoProvider)
            : base(arrangementInfoProvider)
        {
            // Overwrites the arranger the base constructor set; a null provider yields an empty
            // dc-link list.
            _dcLinkArranger = new DcLinkArranger(arrangementInfoProvider?.DcLinkInfos ?? Array.Empty<DcLinkForDQ>(), hasLineModulePriority: true);
        }

        public override IReadOnlyList<DriveCliqEndpoint> Arrange(IEnumerable<DriveCliqEndpoint> endpoints)
        {
            if (endpoints == null)
            {
                return Array.Empty<DriveCliqEndpoint>();
            }

            var controlUnits = ArrangeControlUnits(endpoints);
            var dcLinkTerminalModules = _dcLinkArranger.ArrangeDcLinks(endpoints);
            var cuRelatedTerminalModules = ArrangeCURelatedTerminalModules(endpoints);
            var dcLinkTerminalModulesPostAxisDecoupling = dcLinkTerminalModules.Where(x => x.IsDms());
            var hubs = ArrangeHubs(endpoints);

            // Resulting order: control units, other dc-link modules, ungrouped terminal modules,
            // hubs, and last the IsDms modules.
            var arrangedEndpoints = controlUnits
                .Concat(dcLinkTerminalModules.Except(dcLinkTerminalModulesPostAxisDecoupling).Except(controlUnits))
                .Concat(cuRelatedTerminalModules)
                .Concat(hubs)
                .Concat(dcLinkTerminalModulesPostAxisDecoupling);

            var remainingEndpoints = endpoints.Except(arrangedEndpoints);

            return arrangedEndpoints.Concat(remainingEndpoints).ToArray();
        }
    }
}
