/*
 * Lists the DRIVE-CLiQ endpoints of a line module and enriches the endpoints that represent the
 * line module itself. The module is found by scanning every DC link in the project for a matching
 * id, and the endpoint adapter then supplies its endpoints. Each line-module endpoint gets new
 * properties built from its own, extended with the internal axes, the module id, the sampling time
 * from the control-unit connection and a maximum internal axis count of zero. Other endpoints keep
 * their properties unchanged.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.DriveCliq.Dto;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.DriveCliq;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DQ.Infrastructure.Factories.Interfaces.EndpointFactories;
using Shared.DQ.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using System.Collections.Generic;

namespace Desktop.Converter.Infrastructure.Factories.LineModule
{
    public sealed class LineModuleEndpointFactory : ILineModuleEndpointFactory
    {
        private readonly ILineModuleEndpointAdapter _endpointAdapter;
        private readonly IReadOnlyProject _project;
        private readonly ICuDataForLineModuleFactory _cuDataForLMFactory;
        private readonly IAxisDataForEndpointFactory _axisDataFactory;

        public LineModuleEndpointFactory(
            ILineModuleEndpointAdapter endpointAdapter,
            IReadOnlyProject project,
            ICuDataForLineModuleFactory cuDataForLMFactory,
            IAxisDataForEndpointFactory axisDataFactory)
        {
            _endpointAdapter = endpointAdapter;
            _project = project;
            _cuDataForLMFactory = cuDataForLMFactory;
            _axisDataFactory = axisDataFactory;
        }

        public IEnumerable<DriveCliqEndpoint> Create(string accessorId)
        {
            var lineModule = GetLineModule(accessorId);
            // An id that matches no line module in any DC link yields an empty sequence.
            if (lineModule is null) return new DriveCliqEndpoint[] { };

            var endpoints = _endpointAdapter.GetEndpoints(lineModule.Id);
            // The with expression creates a new record for each endpoint, so the adapter's records
            // are not modified. The Select is lazy and recomputes the properties on each
            // enumeration.
            return endpoints.Select(e => e with { AdditionalProps = GetAdditionalProps(e, lineModule) });
        }

        private IReadOnlyPropertyStorage GetAdditionalProps(DriveCliqEndpoint endpoint, IReadOnlyLineModule lineModule)
        {
            return endpoint.EndpointDevice.IsLineModule()
                ? GetLineModuleAdditionalProps(endpoint, lineModule)
                : endpoint.AdditionalProps;
        }

        private PropertyStorage GetLineModuleAdditionalProps(DriveCliqEndpoint endpoint, IReadOnlyLineModule lineModule)
        {
            var controlUnitId = lineModule.GetAssignedControlUnitId();
            var cuLMConnectionProps = this._cuDataForLMFactory.GetPropertiesFromLineModuleConnection(
                controlUnitId, lineModule.Id);

            // Only axes in internal slots are kept, keyed by slot type, and two assigned axes in
            // the same slot would make ToDictionary throw.
            var internalAxes = lineModule.GetAssignedAxes()
                .Where(x => x.Value.IsInternal())
                .ToDictionary(x => x.Value, x =>
                {
                    return this._axisDataFactory.GetAxisDataForEndpoint(x.Key);
                });

            var newEndpointProps = new PropertyStorage(endpoint.AdditionalProps);
            newEndpointProps.Add<IReadOnlyDictionary<CombiSlotType, AxisForDriveCliq>>(
                EndpointProperties.InternalAxes, internalAxes);
            newEndpointProps.Add(EndpointProperties.LineModuleId, lineModule.Id);
            // When the control-unit connection yields no properties, NaN is stored as the sampling
            // time.
            newEndpointProps.Add(EndpointProperties.LineModuleSamplingTime, cuLMConnectionProps?.SamplingTime ?? double.NaN);
            newEndpointProps.Add(EndpointProperties.MaxInternalAxisCount, 0);

            return newEndpointProps;
        }
        private IReadOnlyLineModule? GetLineModule(string accessorId)
        {
            // The first match across all DC links wins, so a repeated id in a later DC link is
            // never reached.
            return _project.GetDCLinksInProject()
                .SelectMany(x => x.GetLineModules())
                .FirstOrDefault(x => x.Id == accessorId);
        }
    }
}
