/*
 * Collects the report and override providers that the sizer plugin registers for printing. The
 * constructor fills two sets. ConfigurePrintProviders reads feature flags, initializes each chosen
 * report provider through Init and registers it with the reporting service, and then registers the
 * override providers. Each report provider is paired with an optional redesigned variant that is
 * picked only when the print redesign mode is enabled.
 */
using System.Collections.Generic;
using System.Linq;
using Desktop.Axis.Infrastructure.Printing;
using Desktop.Common.Infrastructure.PrintingModule;
using Desktop.Common.UI.Printing.OverrideProviders;
using Desktop.Converter.Infrastructure.PrintingNewGen;
using Desktop.CE.Infrastructure.Printing;
using Desktop.DCLink.UI.PrintingNewGen;
using Desktop.Load.Infrastructure.PrintingNewGen;
using Desktop.Load.UI.Printing.LoadCharacteristic;
using Desktop.Load.UI.PrintingNewGen;
using Desktop.Motor.UI.Printing;
using Desktop.Motor.UI.Printing.Alien;
using Desktop.Motor.UI.Printing.RampUp;
using Desktop.Project.Infrastructure.Printing;
using Cyravex.Plugin;
using Cyravex.Shared.FeatureFlag;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Plugin;
using Shared.Plugin.Features;

namespace Desktop.Plugin.SizerCore
{
    public class PrintProvider
    {
        /// <summary>
        /// Each entry pairs the current provider with a redesigned one; the second item may be
        /// null, in which case the first is used.
        /// </summary>
        private HashSet<(ReportProvider ReportProvider, ReportProvider ReportProviderNew)> PrintProviders { get; }
        private HashSet<OverrideProvider> OverrideProviders { get; }

        public PrintProvider()
        {
            LoadCharacteristicDevicePropertiesProvider loadCharacteristicReportProvider = new LoadCharacteristicDevicePropertiesProvider();
            MotorDevicePropertiesProvider motorReportProvider = new MotorDevicePropertiesProvider();
            AlienMotorDevicePropertiesProvider alienMotorReportProvider = new AlienMotorDevicePropertiesProvider();
            DriveSystemDevicePropertiesProvider driveSystemPropertiesReportProvider = new DriveSystemDevicePropertiesProvider();

            // Important to add the overrides that are not devices as last entry to prevent duplicates
            // from devices
            SizerDeviceOverrideProvider sizerDeviceOverrideProvider = new SizerDeviceOverrideProvider();
            SizerGroupOverrideProvider sizerGroupOverrideProvider = new SizerGroupOverrideProvider();

            OverviewReportProvider overviewReportProvider = new OverviewReportProvider();
            MessageCenterReportProvider messageCenterReportProvider = new MessageCenterReportProvider();
            DcLinkReportProvider dcLinkReportProvider = new DcLinkReportProvider();

            // Every pair listed here has null as its redesigned item, so ConfigurePrintProviders
            // registers the first item whatever the redesign mode is.
            PrintProviders = new HashSet<(ReportProvider ReportProvider, ReportProvider ReportProviderNew)>
            {
                (new MotionProfileReportProvider(), null),
                (new LoadCycleImportReportProvider(), null),
                (new LoadCycleReportProvider(), null),
                (new ConstantLoadReportProvider(), null),
                (loadCharacteristicReportProvider, null),
                (overviewReportProvider, null),
                (new FreqConvReportProvider(), null),
                (new MotorModuleReportProvider(), null),
                (motorReportProvider, null),
                (alienMotorReportProvider, null),
                (new RampUpGroupPropertiesProvider(), null),
                (dcLinkReportProvider, null),
                (driveSystemPropertiesReportProvider, null),
                (messageCenterReportProvider, null),
                (new CommonOverviewReportProvider(), null),
                (new MechanicsReportProvider(), null),
                (new SpindleReportProvider(), null),
                (new ControlUnitReportProvider(), null),

            };

            // Kept in a separate set so these are registered in their own loop, after every report
            // provider.
            OverrideProviders = new HashSet<OverrideProvider>
            {
                sizerDeviceOverrideProvider,
                sizerGroupOverrideProvider,
            };
        }

        public void ConfigurePrintProviders(IInstanceProvider resolver, IBackendServiceContainer services)
        {
            // Both flags are read once per call and then applied to every provider in the loop.
            bool isArticleTextLoggingEnabled = services.Features.GetMode(EnableArticleTextLogging.Instance) == EnableArticleTextLogging.EnabledMode;
            bool useNewPrintModules = services.Features.GetMode(UsePrintRedesignMode.Instance) == UsePrintRedesignMode.EnabledMode;

            foreach (var (reportProvider, reportProviderNew) in PrintProviders)
            {
                // Example: with redesign enabled and a pair (A, B), B is initialized and
                // registered; with redesign disabled, or with (A, null), A is used; a pair with
                // both items null is skipped.
                if (useNewPrintModules && reportProviderNew != null)
                {
                    Init(reportProviderNew, resolver, services, isArticleTextLoggingEnabled);
                    services.Reporting.Register(reportProviderNew);
                }
                else if (reportProvider != null)
                {
                    Init(reportProvider, resolver, services, isArticleTextLoggingEnabled);
                    services.Reporting.Register(reportProvider);
                }
            }

            // This loop runs only after all report providers are registered, which places the
            // override providers last.
            foreach (var overrideProvider in OverrideProviders)
            {
                services.Reporting.Register(overrideProvider);
            }
        }

        /// <summary>
        /// Case order matters: a provider that is a ReportProviderBase takes the first branch even
        /// if it would also match the second; a provider of neither type gets no initialization but
        /// is still registered by the caller.
        /// </summary>
        private void Init(ReportProvider reportProvider, IInstanceProvider resolver, IBackendServiceContainer services, bool isArticleTextLoggingEnabled)
        {
            switch (reportProvider)
            {
                case ReportProviderBase reportProviderBase:
                    reportProviderBase
                        .Configure(resolver);
                    break;
                case SizerBaseReportProvider reportProviderExtern:
                    reportProviderExtern.Resolver = resolver;
                    reportProviderExtern.StatusCalculationService = services.StatusCalculationService;
                    reportProviderExtern.IsArticleTextLoggingEnabled = isArticleTextLoggingEnabled;
                    // Initialize runs after the resolver, status service and logging flag are
                    // assigned, so it can read them.
                    reportProviderExtern.Initialize();
                    break;
            }
        }
    }
}
