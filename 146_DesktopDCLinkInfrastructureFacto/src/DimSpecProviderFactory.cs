/*
 * Turns a DC link's stored settings into a dimensioning spec provider. Create looks the link up in
 * the read-only project and reads each setting through its accessors. It derives the supply
 * voltage and minimum undervoltage, then copies the results into a DcLinkDimSpecProviderObsolete.
 * CreateByReferenceAxis builds a DcLinkDimSpecProvider from the database adapter plus axis and
 * converter data for the link's first assigned axis.
 */
using System;
using System.Linq;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainServices.LineModule;
using Shared.DCLink.DomainServices;
using Shared.DCLink.DomainServices.Interfaces;
using Shared.DCLink.DomainServices.Interfaces.Database;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.DCLink.Infrastructure.Factories
{
    public sealed class DimSpecProviderFactory : IDimSpecProviderFactory
    {
        private readonly IReadOnlyProject _project;
        /// <summary>
        /// These three dependencies are read only by CreateByReferenceAxis; Create uses the project
        /// alone.
        /// </summary>
        private readonly IDBAdapterForDcLink _dbAdapter;
        private readonly IAxisDataForDcLinkFactory _axisDataFactory;
        private readonly IConverterForDcLinkFactory _converterDataFactory;

        public DimSpecProviderFactory(
            IReadOnlyProject project,
            IDBAdapterForDcLink dbAdapter,
            IAxisDataForDcLinkFactory axisDataFactory,
            IConverterForDcLinkFactory converterDataFactory)
        {
            _project = project;
            _dbAdapter = dbAdapter;
            _axisDataFactory = axisDataFactory;
            _converterDataFactory = converterDataFactory;
        }

        /// <summary>
        /// Throws ArgumentException when no DC link has the id, instead of returning null as
        /// DCLinkDataFactory's lookups do.
        /// </summary>
        public IDcLinkDimSpecProvider Create(string dcLinkId)
        {
            IReadOnlyDCLink dcLink = _project.GetDCLinkById(dcLinkId) ??
                                     throw new ArgumentException($"Could not find DC link by id: {dcLinkId}");

            var supplySystem = dcLink.GetDCLinkSupplySystem();
            // An UNKNOWN supply system maps to a null voltage, so only known values reach
            // GetVoltageFromStandardSupplySystemEnum.
            double? supplySystemVoltage = supplySystem == StandardSupplySystem.UNKNOWN
                ? null
                : StandardSupplySystemExtensions.GetVoltageFromStandardSupplySystemEnum(supplySystem);
            // A null fluctuation setting counts as disabled.
            bool shortTermFluctuationEnabled = dcLink.GetDCLinkFluctuationEnabled() ?? false;
            // The minimum undervoltage is read only when fluctuation is enabled; otherwise
            // MinUnderVoltage is null whatever value is stored.
            double? percentageValue = shortTermFluctuationEnabled
                ? dcLink.GetDCLinkCalculatedMinUndervoltage()
                : null;
            double? lineVoltage = dcLink.GetDCLinkLineVoltage();
            double? dcLinkVoltage = dcLink.GetDCLinkVoltage();
            var lineModuleType = dcLink.GetDCLinkLineModuleType();
            var coolingMethod = dcLink.GetCoolingMethod();
            var ambientConditions = dcLink.GetDCLinkAmbientConditions();
            // Missing certificates fall back to ProductCertificates.None.
            var productCertificates = dcLink.GetDCLinkCertificates() ?? ProductCertificates.None;
            string frameSize = dcLink.GetDCLinkFrameSize();
            int logicalGroup = dcLink.GetDCLinkLogicalGroup();

            return new DcLinkDimSpecProviderObsolete
            {
                SupplySystem = supplySystem,
                SupplySystemVoltage = supplySystemVoltage,
                LineVoltage = lineVoltage,
                ShortTermFluctuationEnabled = shortTermFluctuationEnabled,
                AmbientConditions = ambientConditions,
                ProductCertificates = productCertificates,
                LineModuleType = lineModuleType,
                DcLinkVoltage = dcLinkVoltage,
                MinUnderVoltage = percentageValue,
                CoolingMethod = coolingMethod,
                FrameSize = frameSize,
                LogicalGroup = logicalGroup,
            };
        }

        /// <summary>
        /// Only the first assigned axis is consulted. With no assigned axes, or a blank or
        /// whitespace first id, axis and converter data stay null and the provider gets only the
        /// database adapter.
        /// </summary>
        private DcLinkDimSpecProvider CreateByReferenceAxis(IReadOnlyDCLink dcLink)
        {
            IAxisDataForDcLinkDimSpec? axisData = null;
            IConverterDataForDclink? converterData = null;

            string? firstAxisId = dcLink.GetAssignedAxes().FirstOrDefault();

            if (!string.IsNullOrWhiteSpace(firstAxisId))
            {
                axisData = _axisDataFactory.GetDataForDcLinkDimSpec(firstAxisId);
                converterData = _converterDataFactory.GetConverterDataForDcLink(firstAxisId);
            }

            return new DcLinkDimSpecProvider(_dbAdapter, axisData, converterData);
        }
    }
}
