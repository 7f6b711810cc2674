/*
 * Holds the eight dependencies an AlienMotorDataCollectorStrategy needs and passes them to a new
 * strategy on each Create call. Callers such as the device-properties provider can then get a
 * strategy without knowing that dependency list. The properties are set once in the constructor
 * and never change, so every strategy a factory makes shares the same dependency objects.
 */
using System;
using Shared.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Printing.Helpers;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Cyravex.Plugin;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Motor.ApplicationServices.Alien;
using Shared.Motor.ApplicationServices.Alien.SS_GetAlienMotorDetails;

namespace Desktop.Motor.UI.Printing.Alien
{
    public class AlienMotorDataCollectorStrategyFactory : IAlienMotorDataCollectorStrategyFactory
    {
        public IReadOnlyProject Project { get; }
        public IServiceBase<AlienMotorDetailsAndValidateInput, GetAlienMotorDetailsResult> DetailsService { get; }
        public IConverterDataProviderFactory ConverterDataProviderFactory { get; }
        public IStatusCalculationService StatusCalculationService { get; }
        public IFormatHelper FormatHelper { get; }
        public Func<Func<object>, double, byte[]> RenderToByteArrayFunc { get; }
        public ISizerLogging SizerLogging { get; }
        public ISizerGlobalization Globalization { get; }

        public AlienMotorDataCollectorStrategyFactory(
            IReadOnlyProject project,
            IServiceBase<AlienMotorDetailsAndValidateInput, GetAlienMotorDetailsResult> detailsService,
            IConverterDataProviderFactory converterDataProviderFactory,
            IStatusCalculationService statusCalculationService,
            IFormatHelper formatHelper,
            Func<Func<object>, double, byte[]> renderToByteArrayFunc,
            ISizerLogging sizerLogging,
            ISizerGlobalization globalization
            )
        {
            Project = project;
            DetailsService = detailsService;
            ConverterDataProviderFactory = converterDataProviderFactory;
            StatusCalculationService = statusCalculationService;
            FormatHelper = formatHelper;
            RenderToByteArrayFunc = renderToByteArrayFunc;
            SizerLogging = sizerLogging;
            Globalization = globalization;
        }

        /// <summary>
        /// Returns a new strategy on every call rather than caching one; the strategies differ only
        /// in their own DataCollector property.
        /// </summary>
        public AlienMotorDataCollectorStrategy Create()
        {
            // The argument order must match the strategy constructor's parameter list: project,
            // details service, converter factory, status service, format helper, render function,
            // logging, globalization.
            return new AlienMotorDataCollectorStrategy(Project, DetailsService, ConverterDataProviderFactory, StatusCalculationService, FormatHelper, RenderToByteArrayFunc, SizerLogging, Globalization);
        }
    }
}
