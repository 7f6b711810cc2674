/*
 * Resets a motor module, a frequency converter and a line module that have a selected base type
 * but no stored articles. Each reset strategy is built over fakes and the factory types in use,
 * and ResetOptions must run before GetInputData. The resulting input goes to
 * StartConfigurationServiceJob, and a capturing configurator records the order numbers passed to
 * StartConfiguration. Each test expects the primary and base-type order numbers both to equal the
 * selected base type. The mapper, motor data and portfolio fakes are shared by the tests.
 */
using System.Globalization;
using System.Threading;
using Desktop.Converter.Infrastructure.Factories.Common;
using Desktop.Converter.Infrastructure.Factories.LineModule;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.ConfigContextMapper.Interfaces;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Converter.DomainModel.LineModule.ProductData;
using Shared.Converter.DomainModel.MotorModule.ProductData;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.DomainServices.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Logging.Interfaces;
using Xunit;
using FreqConvResetOptionsControllerStrategy = Desktop.Converter.UI.Backend.FrequencyConverter.ControllerStrategies.ResetOptionsControllerStrategy;
using LineModuleResetControllerStrategy = Desktop.Converter.UI.Backend.LineModule.ControllerStrategies.ResetConfigurationLineModuleControllerStrategy;
using MotorModuleResetOptionsControllerStrategy = Desktop.Converter.UI.Backend.MotorModule.ControllerStrategies.ResetOptionsControllerStrategy;

namespace Desktop.Converter.DQ.Tests;

/// <summary>
/// Reset options of a converter whose base type is chosen but whose articles are not stored yet: the reset
/// request goes through the program's config input builder factories and the start configuration job.
/// </summary>
public class ConverterResetOptionsTests
{
    /// <summary>
    /// Only the general-input and frequency-converter context collections are answered, each with
    /// an empty fake; every other context is null.
    /// </summary>
    private static readonly IConfigContextMapper Mapper = Fake<IConfigContextMapper>.Of((m, _) => m switch
    {
        "get_GeneralInputsConfigContexts" => Fake<IGeneralInputsConfigContexts>.Of(),
        "get_FreqConvConfigContexts" => Fake<IFreqConvConfigContexts>.Of(),
        _ => null
    });

    /// <summary>
    /// Every request for motor data returns an empty fake, whatever the axis.
    /// </summary>
    private static readonly IMotorDataForConverterConfigFactory MotorData = Fake<IMotorDataForConverterConfigFactory>.Of(
        (m, _) => m == "GetMotorDataForConverterConfig" ? Fake<IMotorDataForConverterConfig>.Of() : null);

    /// <summary>
    /// If StartConfiguration is never called, this returns null, and the callers' null-conditional
    /// tuples then fail the equality check instead of throwing.
    /// </summary>
    private static IOrderNumbers StartedOrderNumbers(StartConfigurationInput input)
    {
        IOrderNumbers started = null;
        var configurator = Fake<IConfigurator>.Of((m, args) =>
        {
            // Only StartConfiguration's first argument, the order numbers, is kept; a later call
            // overwrites an earlier one.
            if (m == "StartConfiguration") started = (IOrderNumbers)args[0];
            return null;
        });
        // The job reaches its logger through the infrastructure's SizerLogging and then GetLogger,
        // so both links are faked.
        var logging = Fake<ISizerLogging>.Of((m, _) => m == "GetLogger" ? Fake<ISizerLogger>.Of() : null);
        var infrastructure = Fake<IServiceInfrastructure>.Of((m, _) => m == "get_SizerLogging" ? logging : null);

        // The second argument is null, and the token never cancels.
        new StartConfigurationServiceJob(infrastructure, configurator).Execute(input, null, CancellationToken.None);
        return started;
    }

    /// <summary>
    /// Fixed ambient conditions and an empty gearbox portfolio, for the builders that ask the
    /// axis's portfolio settings for them.
    /// </summary>
    private static IPortfolioSettings Portfolio() => Fake<IPortfolioSettings>.Of((m, _) => m switch
    {
        "GetAmbientConditions4FrequencyConverter" => new AmbientConditions(1000, 40, 0),
        "GetGearBoxForPortfolio" => new GearboxPortfolio(),
        _ => null
    });

    [Fact]
    public void Motor_module_reset_starts_the_configuration_from_its_selected_base_type()
    {
        // The module only knows its selected base type order number; every other query returns
        // null, as for a module with no stored articles.
        var motorModule = Fake<IMotorModule>.Of((m, _) => m == "GetSelectedBaseTypeOrderNumber" ? "6SL3120-1TE13-0AA4" : null);
        var portfolio = Portfolio();
        var axis = Fake<IAxis>.Of((m, _) => m switch
        {
            "get_Id" => "axis",
            "GetMotorModule" => motorModule,
            "GetPortfolioSettings" => portfolio,
            _ => null
        });
        // The project returns this axis for any id.
        var project = Fake<IReadOnlyProject>.Of((m, _) => m == "GetAxis" ? axis : null);
        // The product data is built from the order number asked for, so the lookup echoes back
        // whichever number the builder passes.
        var database = Fake<IDBAdapterForMotorModules>.Of((m, args) =>
            m == "GetConverter" ? new MotorModuleProductData((string)args[0], "S120") : null);
        // The factory gets the motor module database and no frequency converter database; the
        // frequency converter test has it the other way round.
        var strategy = new MotorModuleResetOptionsControllerStrategy(axis,
            new ConfigInputBuilderFactory(project, null, database, MotorData, Mapper), CultureInfo.InvariantCulture);

        strategy.ResetOptions();
        var started = StartedOrderNumbers(strategy.GetInputData());

        Assert.Equal(("6SL3120-1TE13-0AA4", "6SL3120-1TE13-0AA4"), (started?.PrimaryOrderNumber, started?.BaseTypeOrderNumber));
    }

    [Fact]
    public void Frequency_converter_reset_starts_the_configuration_from_its_selected_base_type()
    {
        // A frequency converter is looked up by a product data id, so this fake supplies both that
        // id and an order number.
        var converter = Fake<IFrequencyConverter>.Of((m, _) => m switch
        {
            "GetSelectedBaseTypeOrderNumber" => "6SL3210-1KE21-3UF1",
            "GetSelectedBaseTypeDataId" => new FreqConvProductDataId("G120C-4"),
            _ => null
        });
        var portfolio = Portfolio();
        var axis = Fake<IAxis>.Of((m, _) => m switch
        {
            "get_Id" => "axis",
            "GetFrequencyConverter" => converter,
            "GetPortfolioSettings" => portfolio,
            _ => null
        });
        var project = Fake<IReadOnlyProject>.Of((m, _) => m == "GetAxis" ? axis : null);
        // The product data carries the requested id, and every other part is null.
        var database = Fake<IDBAdapterForFreqConv>.Of((m, args) =>
            m == "GetFrequencyConverterByID" ? new FreqConvProductData((FreqConvProductDataId)args[0], null, null, null, null, null) : null);
        // Unlike the motor module strategy, this constructor takes the culture before the factory.
        var strategy = new FreqConvResetOptionsControllerStrategy(axis, CultureInfo.InvariantCulture,
            new ConfigInputBuilderFactory(project, database, null, MotorData, Mapper));

        strategy.ResetOptions();
        var started = StartedOrderNumbers(strategy.GetInputData());

        Assert.Equal(("6SL3210-1KE21-3UF1", "6SL3210-1KE21-3UF1"), (started?.PrimaryOrderNumber, started?.BaseTypeOrderNumber));
    }

    [Fact]
    public void Line_module_reset_starts_the_configuration_from_its_selected_base_type()
    {
        // One parallel connection, so the line module counts once.
        var lineModule = Fake<ILineModule>.Of((m, _) => m switch
        {
            "get_Id" => "lineModule",
            "GetSelectedBaseTypeOrderNumber" => "6SL3130-7TE21-6AA4",
            "GetNumberOfParallelConnections" => 1,
            _ => null
        });
        var dcLink = Fake<IReadOnlyDCLink>.Of((m, _) => m switch
        {
            "get_Id" => "dcLink",
            "GetLineModuleById" => lineModule,
            _ => null
        });
        // Any device resolves to this DC link, which in turn returns the line module for any id.
        var project = Fake<IReadOnlyProject>.Of((m, _) => m == "GetDCLinkByDevice" ? dcLink : null);
        // The DC link factory supplies an empty dimensioning spec provider.
        var dcLinkFactory = Fake<IDCLinkForLineModuleFactory>.Of((m, _) =>
            m == "GetDimSpecProvider" ? Fake<IDcLinkDimSpecProviderForLineModule>.Of() : null);
        // The line module lookup returns empty product data for any order number.
        var database = Fake<IDBAdapterForLineModules>.Of((m, _) =>
            m == "GetLineModuleByOrderNumber" ? new LineModuleProductData(null, null, null) : null);
        var strategy = new LineModuleResetControllerStrategy(lineModule,
            new LineModuleConfigInputBuilderFactory(project, database, Mapper, dcLinkFactory), CultureInfo.InvariantCulture);

        strategy.ResetOptions();
        var started = StartedOrderNumbers(strategy.GetInputData());

        Assert.Equal(("6SL3130-7TE21-6AA4", "6SL3130-7TE21-6AA4"), (started?.PrimaryOrderNumber, started?.BaseTypeOrderNumber));
    }
}
