/*
 * Builds motor device property reports, one result per printable source. Initialize resolves the
 * project and the template selector and creates the collector, and CreateResults depends on all
 * three, so Initialize must run first. For each source the matching axis is looked up in the
 * project. When the factory decides the new template applies, the selector's file and content name
 * replace the default ones. Any InvalidCastException discards every result.
 */
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects.Interfaces;
using Desktop.Common.UI.Printing.OverrideProviders;
using Desktop.Motor.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Globalization;
using System;
using System.Collections.Generic;
using Desktop.Common.UI.Printing.CollectorStrategies;
using System.Globalization;
using Desktop.Common.Infrastructure.PrintingModule;
using Desktop.Motor.UI.Printing.FeatureToggle;

namespace Desktop.Motor.UI.Printing;

public class MotorDevicePropertiesProvider : DevicePropertiesReportProvider
{
    /// <summary>
    /// Set only in Initialize and null until then; CreateResults dereferences it whenever the
    /// new-template condition holds.
    /// </summary>
    private IPrintTemplateSelectorForNewDataCollector PrintTemplateSelectorForNewDataCollector { get; set; }

    public override string TemplatePath => BuildTemplatePath(TemplatePathWorkaround);

    /// <summary>
    /// Due to long assemblies in test-cases we need a workaround
    /// </summary>
    public static string TemplatePathWorkaround => @"Templates\MotorDeviceProperties.dll";

    public override string ContentName => ContentNameWorkaround;

    public static string ContentNameWorkaround => "RotaryMotorDevicePropertiesData";

    public override Guid TypeId => RotaryMotorDeviceType.SizerDeviceTypeId;

    public IReadOnlyProject? Project { get; set; }

    public override IEnumerable<IReportResult> CreateResults(IEnumerable<IReadOnlyAccessor> sources, CultureInfo culture)
    {
        List<IReportResult> result = [];
        IEnumerable<IReadOnlyAccessor> printables = GetPrintables(sources);
        try {
            foreach (IReadOnlyAccessor source in printables) {
                IReportDataCollectorStrategy collector = Collector;
                string templatePath = TemplatePath;
                string templateName = ContentName;

                // If Project is null, axis is null and is still passed to UseNewTemplate.
                var axis = Project?.GetAxisByDevice(source.Id);

                bool condition = MotorOrDriveSystemDataCollectorFactory.UseNewTemplate(axis);

                if (condition) {
                    (string templateFileName, string templateNameNew) = PrintTemplateSelectorForNewDataCollector.GetTemplateToUseForNewDataCollector();
                    templatePath = templateFileName;
                    templateName = templateNameNew;
                    // The selector's file name goes through BuildTemplatePath, just as the default
                    // path does.
                    templatePath = BuildTemplatePath(templatePath);
                }

                IReportObject collectReportData = collector.CollectReportData(source, culture);
                // Each result is tied only to its own source.
                result.Add(new PrintReportResult(collectReportData, templateName, [source], templatePath));
            }
        }
        catch (InvalidCastException) {

            // A cast failure on a later source also drops the results already built for earlier
            // sources.
            return new List<IReportResult>();
        }

        return result;
    }

    /// <summary>
    /// Runs after the print provider has handed in the resolver, the status service and the logging flag.
    /// </summary>
    public override void Initialize()
    {
        Project = Resolver.Resolve<IReadOnlyProject>();
        PrintTemplateSelectorForNewDataCollector = Resolver.Resolve<IPrintTemplateSelectorForNewDataCollector>();
        Collector = new MotorOrDriveSystemDataCollectorStrategy(
            MotorOrDriveSystemDataCollectorFactory.FromResolver(Resolver, StatusCalculationService, IsArticleTextLoggingEnabled));
    }

    public override bool IsDefaultSelected(IEnumerable<IReadOnlyAccessor> sources)
    {
        return true;
    }

    /// <summary>
    /// Orders this provider just before the drive-system provider, which uses 145.
    /// </summary>
    public override int Sorting => 140;

    public override string TextId => "ID_PrintDialog_Motor";
}
