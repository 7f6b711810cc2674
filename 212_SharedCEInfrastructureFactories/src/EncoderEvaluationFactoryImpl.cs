/*
 * Creates an encoder evaluation for an axis from the configuration-engine input that fits the
 * axis's drive setup. The axis's portfolio drive type and line-module assignment pick one of three
 * builders: a frequency-converter builder for single axes, a combi line-module builder, or a
 * control-unit-based builder for multi-axis. The chosen input is passed to the evaluation along
 * with the database adapter and the configurator.
 */
using System.Diagnostics;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.CE.DomainServices;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using System.Globalization;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Shared.CE.Infrastructure.Factories;

public class EncoderEvaluationFactoryImpl(
    IDBAdapterForControlElectronics controlElectronicsDb,
    IReadOnlyProject project,
    IConfigurator configurator,
    IControlUnitConfigFactory controlUnitConfigFactory,
    IConfigInputBuilderFactory configInputBuilderFactory,
    ILineModuleConfigInputBuilderFactory lineModuleConfigInputBuilderFactory)
    : IEncoderEvaluationFactory
{
    private readonly IDBAdapterForControlElectronics _controlElectronicsDb = controlElectronicsDb;
    private readonly IReadOnlyProject _project = project;
    private readonly IConfigurator _configurator = configurator;
    private readonly IControlUnitConfigFactory _controlUnitConfigFactory = controlUnitConfigFactory;
    private readonly IConfigInputBuilderFactory _configInputBuilderFactory = configInputBuilderFactory;
    private readonly ILineModuleConfigInputBuilderFactory _lineModuleConfigInputBuilderFactory = lineModuleConfigInputBuilderFactory;

    public IEncoderEvaluation Create(string axisId, CultureInfo culture)
    {
        var axis = _project.GetAxis(axisId);
        // An unknown axis id raises ArgumentNullException here.
        ArgumentNullException.ThrowIfNull(axis, nameof(axis));
        ConfigurationEngineServiceInput? configurationEngineServiceInput = null;
        var axisDriveType = axis.GetPortfolioSettings().GetAxisDriveType();

        // The order of checks matters: an axis that is not single-axis but has an assigned line
        // module takes the combi branch, whatever its drive type.
        if (axisDriveType.IsSingleAxis())
        {
            configurationEngineServiceInput = CreateForSingleAxis(axis, culture);
        }
        else if (!string.IsNullOrEmpty(axis.GetAssignedLineModuleId()))
        {
            var converter = _project.GetDCLinkByDevice(axis.GetAssignedLineModuleId()).GetLineModuleById(axis.GetAssignedLineModuleId())!;
            configurationEngineServiceInput = CreateForCombiAxis(converter, culture);
        }
        else if (axisDriveType == AxisDriveType.MultiAxis)
        {
            configurationEngineServiceInput = CreateForMultiAxis(axis, culture);
        }
        else
        {
            // This is reached only by an axis that is not single-axis, has no line module and is
            // not MultiAxis.
            throw new UnreachableException();
        }

        // Every branch above either assigns the input or throws, so it is set here.
        return new DomainServices.EncoderEvaluation(_controlElectronicsDb, _configurator, configurationEngineServiceInput!);
    }

    private ConfigurationEngineServiceInput CreateForCombiAxis(IReadOnlyLineModule lineModule, CultureInfo culture)
    {
        // If the builder yields no input, null order numbers and a null context are passed on.
        var configInput = _lineModuleConfigInputBuilderFactory.GetCombiLineModuleInputBuilder(lineModule.Id, lineModule.GetOrderNumbersForConfiguration(), null, culture).CreateConfigInput();
        return new ConfigurationEngineServiceInput(configInput?.OrderNumbers, configInput?.ConfigContext, culture);
    }

    private ConfigurationEngineServiceInput CreateForSingleAxis(IReadOnlyAxis axis, CultureInfo culture)
    {
        var configInput = _configInputBuilderFactory.GetFreqConvInputBuilder(axis.Id, null, culture)
            .CreateConfigInput();
        return new ConfigurationEngineServiceInput(configInput?.OrderNumbers,configInput?.ConfigContext, culture);
    }

    private ConfigurationEngineServiceInput CreateForMultiAxis(IReadOnlyAxis axis, CultureInfo culture)
    {
        // These empty defaults are what is returned when the axis has no control unit.
        IOrderNumbers orderNumbers = new OrderNumbers(null, null, null);
        IConfigContext configContext = new ConfigContext(new Dictionary<string, object>());

        var cuId = axis.GetAssignedControlUnitId();
        if (!string.IsNullOrEmpty(cuId) )
        {
            var cu = _project.ControlElectronics.GetControlUnit(cuId);
            var cuParent = cu!.ParentId;
            var ce = _project.ControlElectronics.GetControlElectronics(cuParent);
            var lmPropertyContainers = cu?.GetLineModulePropertyContainers();
            var axisPropertyContainers = cu?.GetAxisPropertyContainers();
            // When the control unit gives no order numbers, the empty default is kept.
            orderNumbers = _controlUnitConfigFactory.GetOrderNumbers(cu.Id) ?? orderNumbers;
            var firstLineModule = lmPropertyContainers.FirstOrDefault(x => x.IsFirstLineModuleOnCu);
            // The CNC software is looked up from the axis's motion control, while the CPU order
            // number comes from the control unit's parent control electronics.
            configContext = _controlUnitConfigFactory.GetConfigContextParameters(cu.GetSelectedControlUnitId(), ce.GetAssignedCPUOrderNumber(), _project.ControlElectronics.GetCncSoftware(_project.GetMotionControlFromAxis(axis.Id)?.MotionControlID), firstLineModule, axisPropertyContainers);
        }

        return new ConfigurationEngineServiceInput(orderNumbers, configContext, culture);
    }
}
