/*
 * Provides the alien-motor section of the device-properties printout. Initialize resolves the
 * needed services from Resolver and builds the collection strategy through
 * AlienMotorDataCollectorStrategyFactory. CreateResults then runs that strategy once for each
 * printable source. It wraps every non-null report object in a PrintReportResult that carries this
 * provider's content name, template path and that single source. Initialize has to run before
 * CreateResults, because Collector is only set there.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Cyravex.Plugin;
using Desktop.Common.UI.Printing.OverrideProviders;
using Desktop.Common.Infrastructure.PrintingModule;
using Desktop.Motor.PlugIn.Types.Alien;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.Alien;
using Shared.Motor.ApplicationServices.Alien.SS_GetAlienMotorDetails;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Motor.UI.Printing.Alien
{
    public class AlienMotorDevicePropertiesProvider : DevicePropertiesReportProvider
    {
        /// <summary>
        /// The template is the shared motor-or-drive-system device-properties template;
        /// BuildTemplatePath from the base class turns the relative path into the one used for
        /// printing.
        /// </summary>
        public override string TemplatePath => BuildTemplatePath("Templates\\MotorOrDriveSystemDeviceProperties.dll");
        public override string ContentName => "MotorOrDriveSystemDevicePropertiesData";
        /// <summary>
        /// Ties this provider to the alien motor device type.
        /// </summary>
        public override Guid TypeId => AlienMotorDeviceType.SizerDeviceTypeId;
        public IReadOnlyProject Project { get; set; }

        public override IEnumerable<IReportResult> CreateResults(IEnumerable<IReadOnlyAccessor> sources, CultureInfo culture)
        {
            var result = new List<IReportResult>();

            // The base class GetPrintables picks which of the incoming sources this section
            // prints.
            IEnumerable<IReadOnlyAccessor> sourcesForAlienMotor = GetPrintables(sources);
            try
            {
                foreach (var source in sourcesForAlienMotor)
                {
                    // Each source gets its own report; the strategy builds a new collector for
                    // each one.
                    var dataObject = Collector.CollectReportData(source, culture);
                    // A source whose collection yields null adds no page.
                    if (dataObject != null)
                        result.Add(new PrintReportResult(dataObject, ContentName, new[] { source }, TemplatePath));
                }
            }
            catch (InvalidCastException)
            {
                // An InvalidCastException from any source discards the whole section, including
                // results already collected for earlier sources.
                return new List<IReportResult>();
            }

            return result;
        }

        /// <summary>
        /// This section is always preselected, whatever the sources are.
        /// </summary>
        /// <summary>
        /// Runs after the print provider has handed in the resolver and the status service.
        /// </summary>
        public override void Initialize()
        {
            // Project is stored on the provider and also handed to the factory below.
            Project = Resolver.Resolve<IReadOnlyProject>();
            // This is the Commons printing IFormatHelper, a different interface from the UI
            // IFormatHelper resolved below. The render lambda closes over it, so images are
            // rendered by this helper.
            var renderHelper = Resolver.Resolve<Desktop.Common.Infrastructure.Commons.Printing.Helpers.IFormatHelper>();
            // The strategy is built once here and reused by every later CreateResults call.
            // StatusCalculationService comes from the base provider, not from Resolver.
            Collector = new AlienMotorDataCollectorStrategyFactory(
                Project,
                Resolver.Resolve<IServiceBase<AlienMotorDetailsAndValidateInput, GetAlienMotorDetailsResult>>(),
                Resolver.Resolve<IConverterDataProviderFactory>(),
                StatusCalculationService,
                Resolver.Resolve<Desktop.Common.UI.Printing.Helpers.IFormatHelper>(),
                (content, resolution) => renderHelper.RenderToByteArray(content, resolution),
                Resolver.Resolve<ISizerLogging>(),
                Resolver.Resolve<ISizerGlobalization>()).Create();
        }

        public override bool IsDefaultSelected(IEnumerable<IReadOnlyAccessor> sources)
        {
            // Ignores sources entirely; the answer is the same for any input, even an empty one.
            return true;
        }

        public override int Sorting => 142;

        public override string TextId => "ID_PrintDialog_AlienMotor";
    }
}
