/*
 * Builds the printing data sources for a DC link and for the first line module attached to it. All
 * collaborators come in through the constructor and are only stored. GetLineModuleDataSource looks
 * up the DC link in the project, takes its first line module, and hands that module to a new
 * LineModuleDataSource. It also passes that object the stored services and two prepared inputs:
 * one for the line module details service and one for the configuration service. Both inputs are
 * built from the formatter's current culture at the time of the call.
 */
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
// using Desktop.Common.Infrastructure.PrintingModule.Interfaces.DocumentNode.PropertyModel; -- no part declares this namespace and nothing here uses it
using Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.LineModule.SS_GetLineModuleDetails;
using Shared.Converter.Infrastructure.Factories.Interfaces;
// using Shared.Converter.Infrastructure.Factories.Interfaces.InputBuilder.LineModule; -- no part declares this namespace and nothing here uses it
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.Infrastructure.PrintingNewGen
{
    /// <summary>
    /// Holds no mutable state, so one instance can serve repeated calls; each call reads the
    /// project afresh.
    /// </summary>
    public class LineModuleDataSourceFactory : ILineModuleDataSourceFactory
    {
        private readonly IProject _project;
        private readonly IFormatHelper _formatHelper;
        private readonly IUnitGlobalization _unitGlobalization;
        private readonly ISizerStatusCalculationService _statusCalculationService;

        private readonly ILineModuleDataFactory _lineModuleDataFactory;
        private readonly ILineModuleDetailsInputFactoryForPrint _lineModuleDetailsInputFactory;
        private readonly ILineModuleDataSourceHelper _lineModuleDataSourceHelper;
        private readonly IDcLinkDataSourceFactory _dcLinkDataSourceFactory;
        private readonly IDownloadableDatasheet _downloadalbleDatasheet;
        private readonly IConfigurationHelper _configurationHelper;
        private readonly ILineModuleConfigInputBuilderFactory _lineModuleConfigInputBuilderFactory;
        private readonly IServiceBase<GetConfigurationInput, GetConfigurationResult> _getConfiguration;
        private readonly ISS_GetLineModuleDetails _getLineModuleDetails;
        private readonly ISizerLogging _sizerLogging;

        public LineModuleDataSourceFactory(
            IProject project,
            ILineModuleDataFactory lineModuleDataFactory,
            ILineModuleDataSourceHelper lineModuleDataSourceHelper,
            IDcLinkDataSourceFactory dcLinkDataSourceFactory,
            ILineModuleDetailsInputFactoryForPrint lineModuleDetailsInputFactory,
            ISS_GetLineModuleDetails getLineModuleDetails,
            IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfiguration,
            IUnitGlobalization unitGlobalization,
            IConfigurationHelper configurationHelper,
            ILineModuleConfigInputBuilderFactory lineModuleConfigInputBuilderFactory,
            IFormatHelper formatHelper,
            ISizerStatusCalculationService statusCalculationService,
            IDownloadableDatasheet downloadalbleDatasheet,
            ISizerLogging sizerLogging)
        {
            _project = project;
            _formatHelper = formatHelper;
            _statusCalculationService = statusCalculationService;

            _lineModuleDataFactory = lineModuleDataFactory;
            _lineModuleDetailsInputFactory = lineModuleDetailsInputFactory;
            _lineModuleDataSourceHelper = lineModuleDataSourceHelper;
            _dcLinkDataSourceFactory = dcLinkDataSourceFactory;
            _sizerLogging = sizerLogging;
            _downloadalbleDatasheet = downloadalbleDatasheet;
            _getLineModuleDetails = getLineModuleDetails;
            _unitGlobalization = unitGlobalization;
            _configurationHelper = configurationHelper;
            _lineModuleConfigInputBuilderFactory = lineModuleConfigInputBuilderFactory;
            _getConfiguration = getConfiguration;
        }

        /// <summary>
        /// Passes a null id on as an empty string, so the DC link factory never receives null from
        /// here.
        /// </summary>
        public IDcLinkDataSource GetDcLinkDataSource(string dcLinkId)
        {
            return _dcLinkDataSourceFactory.GetDcLinkDataSource(dcLinkId ?? string.Empty);
        }

        /// <summary>
        /// Returns null when the id is null or empty, when the project has no DC link with that id,
        /// or when the link has no line modules; callers must handle all three as "nothing to
        /// print".
        /// </summary>
        public ILineModuleDataSource GetLineModuleDataSource(string parentDcLinkId)
        {
            if (string.IsNullOrEmpty(parentDcLinkId))
            {
                return null;
            }

            // The null-conditional chain turns a missing DC link, or a null line module list, into
            // a null lineModule instead of an exception.
            var dcLink = _project.GetDCLinkById(parentDcLinkId);
            // Only the first line module of the DC link is used; any further modules on the same
            // link are ignored here.
            var lineModule = dcLink?.GetLineModules()?.FirstOrDefault();
            // This lookup runs before the null checks below, so the DC link factory is called even
            // on paths that end up returning null.
            var dcLinkDataSource = _dcLinkDataSourceFactory.GetDcLinkDataSource(parentDcLinkId);

            // The details input and the configuration input are evaluated only in the non-null
            // branch, because both dereference lineModule.Id.
            return dcLink != null && lineModule != null
                ? new LineModuleDataSource(
                     lineModule,
                     _project,
                     _lineModuleDataFactory,
                     _lineModuleDataSourceHelper,
                     dcLinkDataSource,
                     _lineModuleDetailsInputFactory.GetLineModuleDetailsInput(lineModule.Id, _formatHelper.CurrentCulture),
                     _getLineModuleDetails,
                     _getConfiguration,
                     CreateGetConfigurationServiceInputData(lineModule),
                     _configurationHelper,
                     _formatHelper,
                     _statusCalculationService,
                     _downloadalbleDatasheet,
                     _unitGlobalization,
                     _sizerLogging)
                : null;
        }

        /// <summary>
        /// Wraps a line module input builder in a configuration request with use case Other; the
        /// builder gets the module id, null for its second argument and the current culture.
        /// </summary>
        private GetConfigurationInput CreateGetConfigurationServiceInputData(Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule.IReadOnlyLineModule lineModule)
        {
            return new GetConfigurationInput(
                _lineModuleConfigInputBuilderFactory.GetLineModuleInputBuilder(lineModule.Id, null, _formatHelper.CurrentCulture),
                Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums.ConfigurationUseCase.Other);
        }
    }
}
