using Desktop.Common.Infrastructure.PrintingModule.ReportObjects.Interfaces;
using Desktop.Common.UI.Printing.CollectorStrategies;
using Desktop.Common.UI.Printing.OverrideProviders;
using Desktop.Motor.PlugIn.Types;
using Cyravex.Plugin;
using System;
using System.Collections.Generic;

namespace Desktop.Motor.UI.Printing;

/// <summary>
/// Drive-system devices share the motor-or-drive-system template and have no per-axis template
/// switch.
/// </summary>
public class DriveSystemDevicePropertiesProvider : DevicePropertiesReportProvider
{
    public override string TemplatePath => BuildTemplatePath(TemplatePathWorkaround);

    /// <summary>
    /// Due to long assemblies in test-cases we need a workaround
    /// </summary>
    public static string TemplatePathWorkaround => @"Templates\MotorOrDriveSystemDeviceProperties.dll";

    /// <summary>
    /// ContentName and TemplatePath must name the same template, since both come from the static
    /// values.
    /// </summary>
    public override string ContentName => ContentNameWorkaround;

    public static string ContentNameWorkaround => "MotorOrDriveSystemDevicePropertiesData";

    public override Guid TypeId => DriveSystemDeviceType.SizerDeviceTypeId;

    /// <summary>
    /// Runs after the print provider has handed in the resolver, the status service and the logging flag.
    /// </summary>
    public override void Initialize()
    {
        Collector = new MotorOrDriveSystemDataCollectorStrategy(
            MotorOrDriveSystemDataCollectorFactory.FromResolver(Resolver, StatusCalculationService, IsArticleTextLoggingEnabled));
    }

    public override bool IsDefaultSelected(IEnumerable<IReadOnlyAccessor> sources) => true;

    /// <summary>
    /// Sorting 145 places this entry after the motor entry, which uses 140.
    /// </summary>
    public override int Sorting => 145;

    public override string TextId => "ID_PrintDialog_DriveSystem";
}
