/*
 * Assembles the input for the line-module details use case for printing, starting from a
 * line-module id and a culture. It resolves the DC link that holds the device and takes that
 * link's first line module. It then gathers the module's base-type order number and product
 * family, generic line-module data, a config input builder, the DC-link data input and
 * motor-module data for the assigned axes. A missing DC link or module flows through as null
 * values instead of stopping the method early.
 */
using System.Globalization;
using Shared.Converter.ApplicationServices.LineModule.SS_GetLineModuleDetails;
using Shared.Converter.DomainServices.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.Infrastructure.Factories.LineModule
{
    public class LineModuleDetailsInputFactoryForPrint : ILineModuleDetailsInputFactoryForPrint
    {
        private readonly IReadOnlyProject _project;
        private readonly ILineModuleDataFactory _lineModuleDataFactory;
        private readonly ILineModuleConfigInputBuilderFactory _lineModuleConfigInputBuilderFactory;
        private readonly IDCLinkForLineModuleFactory _dcLinkForLineModuleFactory;
        private readonly IMotorModuleDataForLineModuleCombiFactory _motorModuleDataForLineModuleCombiFactory;

        public LineModuleDetailsInputFactoryForPrint(IReadOnlyProject project,
            ILineModuleDataFactory lineModuleDataFactory,
            ILineModuleConfigInputBuilderFactory lineModuleConfigInputBuilderFactory,
            IDCLinkForLineModuleFactory dcLinkForLineModuleFactory,
            IMotorModuleDataForLineModuleCombiFactory motorModuleDataForLineModuleCombiFactory)
        {
            _project = project;
            _lineModuleDataFactory = lineModuleDataFactory;
            _lineModuleConfigInputBuilderFactory = lineModuleConfigInputBuilderFactory;
            _dcLinkForLineModuleFactory = dcLinkForLineModuleFactory;
            _motorModuleDataForLineModuleCombiFactory = motorModuleDataForLineModuleCombiFactory;
        }

        public GetLineModuleDetailsInput GetLineModuleDetailsInput(string lineModuleId, CultureInfo culture)
        {
            var dcLink = this._project.GetDCLinkByDevice(lineModuleId);
            // The module is taken as the first one on the DC link rather than matched by the
            // passed id.
            var lineModule = dcLink?.GetLineModules().FirstOrDefault();

            var orderNoBeforeTopologyConfig = lineModule?.GetSelectedBaseTypeOrderNumber();
            var productFamily = lineModule?.GetSelectedBaseTypeProductFamily();
            var lineModuleData = _lineModuleDataFactory.GetLineModuleData();

            // Without a line module, no builder is requested and null is passed on.
            var configInputBuilder = lineModule is not null
                ? _lineModuleConfigInputBuilderFactory.GetLineModuleInputBuilder(lineModule.Id, null, culture)
                : null;

            var dcLinkDataInput = this._dcLinkForLineModuleFactory?
                .GetDcLinkDataInput(dcLink?.Id);

            // With no DC-link input, the axis ids become an empty array, so the motor-module
            // factory gets an empty array instead of null, while the assigned drives may still be
            // null.
            var assignedAxisIds = dcLinkDataInput?.AssignedAxisIds.ToArray() ?? [];
            var assignedDrives = lineModule?.GetAssignedAxes();
            var motorModuleDataForLineModuleCombi =
                _motorModuleDataForLineModuleCombiFactory
                .GetMoMoDataForLineModuleCombi(assignedAxisIds, assignedDrives);

            // Print inputs use fixed defaults: no cable data, no user base-type selection,
            // internal capacities kept and checks not ignored. The parallel connection count falls
            // back to 1 when there is no module.
            return new GetLineModuleDetailsInput(
                orderNoBeforeTopologyConfig,
                lineModuleData,
                productFamily,
                configInputBuilder,
                dcLinkDataInput,
                cableDataForLineModule: null,
                userSelectionOnBaseTypeList: false,
                assignedDrives,
                shouldRemoveInternalCapacities: false,
                ignoreCheck: false,
                motorModuleDataForLineModuleCombi,
                null,
                false,
                null,
                lineModule?.GetNumberOfParallelConnections() ?? 1);
        }
    }
}
