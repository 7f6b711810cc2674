/*
 * Puts DRIVE-CLiQ endpoints into a fixed order by filtering out groups, sorting each group and
 * joining the groups. Control units come first. Next come the dc-link terminal modules from
 * DcLinkArranger, except those satisfying IsDms. Then come terminal modules without grouping info,
 * then the IsDms modules, then hubs. Any endpoint that no group picked is appended last, in its
 * input order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.DQ.DomainServices.EndpointArrangement.SinamicsS120.Comparers;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.DriveCliq.Dto;
using Shared.DQ.DomainServices.Interfaces;
using Shared.DQ.DomainServices.EndpointArrangement.Common.Comparers;
using Shared.DQ.DomainServices.EndpointArrangement.SingleAxis.Comparers;
using Shared.DQ.DomainServices.EndpointArrangement.SinamicsS120.SubArrangers;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Extensions;
using Shared.DQ.DomainServices.Providers;

namespace Shared.DQ.DomainServices.EndpointArrangement.SinamicsS120
{
    public class VisualizatorArranger : IEndpointArranger
    {
        private readonly SingleAxisTerminalModuleComparer _terminalModuleComparer;
        private readonly HubComparer _hubComparer;

        /// <summary>
        /// Left protected and writable so a derived constructor can swap it, as GeneratorArranger
        /// does.
        /// </summary>
        protected DcLinkArranger _dcLinkArranger;

        public VisualizatorArranger(MultiAxisArrangementInfoProvider arrangementInfoProvider)
        {
            _terminalModuleComparer = new SingleAxisTerminalModuleComparer();
            _hubComparer = new HubComparer();
            _dcLinkArranger = new DcLinkArranger(arrangementInfoProvider?.DcLinkInfos ?? Array.Empty<DcLinkForDQ>());
        }

        public virtual IReadOnlyList<DriveCliqEndpoint> Arrange(IEnumerable<DriveCliqEndpoint> endpoints)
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
            // Except also removes duplicates, and here it keeps control units from appearing
            // twice: once at the front and again among the dc-link modules.
            var arrangedEndpoints =
                controlUnits
                .Concat(dcLinkTerminalModules.Except(dcLinkTerminalModulesPostAxisDecoupling).Except(controlUnits))
                .Concat(cuRelatedTerminalModules)
                .Concat(dcLinkTerminalModulesPostAxisDecoupling)
                .Concat(hubs);

            // Except keeps the source order, so leftover endpoints stay in their input order;
            // nothing is evaluated until ToArray runs.
            var remainingEndpoints = endpoints.Except(arrangedEndpoints);

            return arrangedEndpoints.Concat(remainingEndpoints).ToArray();
        }

        protected static IEnumerable<DriveCliqEndpoint> ArrangeControlUnits(IEnumerable<DriveCliqEndpoint> endpoints)
        {
            // OrderBy on a bool sorts false before true, so non-NX control units come first: an NX
            // unit created earlier still follows a non-NX unit created later.
            return endpoints.Where(x => x.EndpointDevice.IsControlUnit()).OrderBy(x => x.EndpointDevice == EndpointDevice.NX).ThenBy(x => x.CreationTime);
        }

        protected IEnumerable<DriveCliqEndpoint> ArrangeCURelatedTerminalModules(IEnumerable<DriveCliqEndpoint> endpoints)
        {
            // Terminal modules that carry grouping info are not picked here; if no other group
            // takes them, they land among the trailing leftovers.
            return endpoints.Where(x => x.EndpointDevice.IsTerminalModule() && x.GroupingInfo == null).OrderBy(x => x, _terminalModuleComparer);
        }

        protected IEnumerable<DriveCliqEndpoint> ArrangeHubs(IEnumerable<DriveCliqEndpoint> endpoints)
        {
            return endpoints.Where(x => x.EndpointDevice.IsHub()).OrderBy(x => x, _hubComparer);
        }
    }
}
