/*
 * Builds line-module data objects and configuration helpers from the project's DC links and from
 * the line-module and configurable-link database adapters. Plain data objects need only the two
 * adapters. The DC-link variant also reads the order number, transformer winding count and
 * parallel connection count from each line module. The parallel-information and config-item
 * methods ask the configuration-results factory for a provider for the module and pass it on as a
 * consequence provider.
 */
using Shared.Converter.DomainServices.Interfaces;
using Shared.Converter.DomainServices.Interfaces.LineModule;
using Shared.Converter.DomainServices.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.DomainServices.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.Infrastructure.Factories.LineModule
{
    public class LineModuleDataFactory : ILineModuleDataFactory
    {
        private readonly IReadOnlyProject _project;
        private readonly Shared.Converter.DomainServices.Interfaces.Database.IDBAdapterForLineModules _lineModuleDb;
        private readonly Shared.Common.DomainServices.Interfaces.Database.IDBAdapterForConfigurableLink _configurableLinkDb;
        private readonly IConfigurationResultsProviderFactory _configResultsProviderFactory;

        public LineModuleDataFactory(IReadOnlyProject project,
            Shared.Converter.DomainServices.Interfaces.Database.IDBAdapterForLineModules lineModuleDb,
            Shared.Common.DomainServices.Interfaces.Database.IDBAdapterForConfigurableLink configurableLinkDb,
            IConfigurationResultsProviderFactory configResultsProviderFactory)
        {
            _project = project;
            _lineModuleDb = lineModuleDb;
            _configurableLinkDb = configurableLinkDb;
            _configResultsProviderFactory = configResultsProviderFactory;
        }

        /// <summary>
        /// Builds a new object from the two adapters only, with no module-specific selection.
        /// </summary>
        public ILineModuleData GetLineModuleData()
        {
            return new LineModuleData(_lineModuleDb, _configurableLinkDb);
        }

        public ILineModuleData GetLineModuleDataForSuitableSolutions()
        {
            return new LineModuleData(_lineModuleDb, _configurableLinkDb);
        }

        /// <summary>
        /// The result is keyed by line-module id, with one entry per module on the DC link. An
        /// unknown DC link yields an empty dictionary rather than null, and duplicate module ids
        /// would make ToDictionary throw.
        /// </summary>
        public Dictionary<string, ILineModuleDataForDcLink> GetLineModuleDataConnectedToDcLink(string dcLinkId)
        {
            var dcLink = _project.GetDCLinkById(dcLinkId);
            if (dcLink is null)
            {
                return new Dictionary<string, ILineModuleDataForDcLink>();
            }

            var lineModules = dcLink.GetLineModules();
            return lineModules.ToDictionary(lm => lm.Id, 
                lm =>
                {
                    var orderNoBeforeTopologyConfig = lm.GetSelectedBaseTypeOrderNumber();
                    var numberOfTransformerWinding = lm.GetNumberOfTransformerWinding();
                    var numberOfParallelConnections = lm.GetNumberOfParallelConnections();
                    // The cast makes the lambda return the interface type, which fixes the
                    // dictionary's value type.
                    return (ILineModuleDataForDcLink) new LineModuleData(_lineModuleDb, _configurableLinkDb, orderNoBeforeTopologyConfig, numberOfTransformerWinding, numberOfParallelConnections);
                });
        }

        public Shared.Common.DomainServices.Interfaces.IParallelLineModuleInformations? GetParallelLineModuleData(string dcLinkId)
        {
            var dcLink = this._project.GetDCLinkById(dcLinkId);
            // Only the first line module of the DC link is used, and a missing link or a link
            // without modules returns null.
            var lm = dcLink?.GetLineModules().FirstOrDefault();
            if (dcLink is null || lm is null) { return null; }

            var configurationResultsProvider = _configResultsProviderFactory.CreateForLineModule(lm.Id);
            // If the results provider does not implement IConverterConfigConsequenceProvider, the
            // as-cast hands null on to the information object.
            var converterConfigConsequenceProvider = configurationResultsProvider as IConverterConfigConsequenceProvider;

            var numberOfParallelVoltageSystems = lm.GetNumberOfParallelConnections();
            return new ParallelLineModuleInformations(converterConfigConsequenceProvider, numberOfParallelVoltageSystems);
        }

        public ILineModuleConfigItemProvider? CreateConfigItemProvider(string lineModuleId)
        {
            // A null or empty id returns null before the project is queried.
            if (string.IsNullOrEmpty(lineModuleId)) { return null; }

            // The module is found by first resolving the DC link that holds the device, then
            // picking the module with that id from it.
            var lm = this._project
                .GetDCLinkByDevice(lineModuleId)?
                .GetLineModuleById(lineModuleId);
            if (lm is null) { return null; }

            var configurationResultsProvider = _configResultsProviderFactory.CreateForLineModule(lm.Id);
            var converterConfigConsequenceProvider = configurationResultsProvider as IConverterConfigConsequenceProvider;
            // The candidates are copied to an array, so the provider receives a fixed set.
            var configItems = lm.GetConfigItemCandidates().ToArray();

            return new LineModuleConfigItemProvider(converterConfigConsequenceProvider, configItems);
        }
    }
}
