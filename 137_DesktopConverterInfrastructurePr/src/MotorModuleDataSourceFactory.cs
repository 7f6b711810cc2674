/*
 * Builds the motor module data source for printing from the project axis that owns a device. The
 * factory receives its collaborators at construction. On each call it looks up the axis, reads its
 * motor module product, fetches the article description, the details input and the motor's
 * required output frequency, and prepares a configuration request. It does not call the details
 * and configuration services here. It hands them to the data source together with their inputs.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
// using Desktop.Common.Infrastructure.PrintingModule.DataSources; -- no part declares this namespace and nothing here uses it
using Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories;
using Desktop.Converter.Infrastructure.Globalization;
using Cyravex.Plugin;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
// using Shared.Axis.Infrastructure.Adapter.Interfaces.Axis; -- no part declares this namespace and nothing here uses it
using Shared.Base.GuidPool;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
// using Shared.Common.DomainServices.Commons.Base; -- no part declares this namespace and nothing here uses it
using Shared.Common.DomainServices.Commons.UpdateArticle;
// using Shared.Common.DomainServices.Commons.ZS_AvailabilityDeterminationForUpdateArticle; -- no part declares this namespace and nothing here uses it
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModuleDetails;
using Shared.Converter.DomainModel;
using Shared.Converter.Infrastructure.Adapter.Interfaces;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.Infrastructure.PrintingNewGen;

/// <summary>
/// Each constructor parameter is stored in a read-only field below, and none of them is checked
/// here.
/// </summary>
public class MotorModuleDataSourceFactory(IProject project, IFormatHelper formatHelper, ISizerStatusCalculationService statusCalculationService, Siemens.Sizer.Logging.Interfaces.ISizerLogging sizerLogging,
                                          IUnitGlobalization unitGlobalization,
                                          IMotorModuleArticleDescriptionFactory motorModuleArticleDescriptionFactory, IMotorModuleDetailsInputFactoryForPrint motorModuleDetailsInputFactory,
                                          IServiceBase<GetMotorModuleDetailsInput, GetMotorModuleDetailsResult> getMotorModuleDetails,
                                          IConverterDataSourceHelper converterDatasourceHelper,
                                          IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfiguration,
                                          IConfigurationHelper configurationHelper,
                                          IConfigInputBuilderFactory configInputBuilderFactory  ) : IMotorModuleDataSourceFactory
{
    private readonly IProject _project = project;
    private readonly IFormatHelper _formatHelper = formatHelper;
    private readonly ISizerStatusCalculationService _statusCalculationService = statusCalculationService;
    private readonly Siemens.Sizer.Logging.Interfaces.ISizerLogging _sizerLogging = sizerLogging;
    private readonly IUnitGlobalization _unitGlobalization = unitGlobalization;
    private readonly IMotorModuleDetailsInputFactoryForPrint _motorModuleDetailsInputFactory = motorModuleDetailsInputFactory;
    private readonly IServiceBase<GetMotorModuleDetailsInput, GetMotorModuleDetailsResult> _getMotorModuleDetails = getMotorModuleDetails;
    private readonly IConverterDataSourceHelper _converterDatasourceHelper = converterDatasourceHelper;
    private readonly IServiceBase<GetConfigurationInput, GetConfigurationResult> _getConfiguration = getConfiguration;
    private readonly IConfigurationHelper _configurationHelper = configurationHelper;
    private readonly IConfigInputBuilderFactory _configInputBuilderFactory = configInputBuilderFactory;
    private readonly IMotorModuleArticleDescriptionFactory _motorModuleArticleDescriptionFactory = motorModuleArticleDescriptionFactory;

    /// <summary>
    /// The motor module data source of the device on the axis: its product, details and configuration, the article
    /// description and the output frequency the motor needs. A double motor module holds its articles on the device it
    /// is connected to, so its order number comes through the axis' motor-module product. An unknown axis gives no
    /// data source.
    /// </summary>
    public Desktop.Common.Infrastructure.PrintingModule.Interfaces.IMotorModuleDataSource GetMotorModuleDataSource(IReadOnlyAccessor device, string parentAxisId, bool isArticleTextLoggingEnabled)
    {
        // Only the parent axis id selects the axis. The device itself is checked for null and is
        // not read anywhere else in this method.
        IReadOnlyAxis axis = _project.GetAxis(parentAxisId);
        if (axis == null || device == null)
        {
            return null;
        }

        // The product can be null when the axis has no motor module product. In that case the
        // order number passed last becomes null through the null-conditional call instead of
        // throwing.
        var product = axis.GetProduct(Shared.Common.DomainModel.Commons.Enums.ProductType.MotorModule);
        // Article text logging is opt-in. When the flag is off, the description factory receives a
        // null logger, while the data source still receives the logging service itself.
        var logger = isArticleTextLoggingEnabled ? _sizerLogging.GetLogger(nameof(MotorModuleDataSourceFactory)) : null;
        // The arguments are positional, so their order must match the MotorModuleDataSource
        // constructor. The required output frequency is null when the axis has no motor.
        return new MotorModuleDataSource(
            product,
            _formatHelper,
            _statusCalculationService,
            _sizerLogging,
            _unitGlobalization,
            _motorModuleArticleDescriptionFactory.GetArticleDescription4MotorModule(parentAxisId, logger),
            axis.IsConverterSelected(),
            _motorModuleDetailsInputFactory.GetMotorModuleDetailsInput(parentAxisId, _formatHelper.CurrentCulture),
            _getMotorModuleDetails,
            _converterDatasourceHelper,
            axis.GetMotor()?.GetRequiredOutputFrequency(),
            _getConfiguration,
            CreateGetConfigurationServiceInputData(axis),
            _configurationHelper,
            product?.GetProductOrderNumber("MotorModule").orderNumber);
    }

    /// <summary>
    /// Wraps a motor module input builder in a configuration request with use case Other. The
    /// builder is created for the axis id with the formatter's current culture and a null second
    /// argument.
    /// </summary>
    private GetConfigurationInput CreateGetConfigurationServiceInputData(IReadOnlyAxis axis)
    {
        return new GetConfigurationInput(
            this._configInputBuilderFactory
                .GetMotorModuleInputBuilder(axis.Id, null, this._formatHelper.CurrentCulture),
            ConfigurationUseCase.Other);
    }

}
