/*
 * Drives frequency converter and motor module base type selection end to end through their
 * SetBaseTypeController instances and a ControllerStateMachine that wraps the
 * SS_StartConfiguration service. Each controller hands the chosen base type to its strategy. The
 * strategy builds a config input from the fake input builder factory, the service passes it to the
 * fake engine's StartConfiguration, and the resulting configuration is applied to the axis's
 * converter or motor module. Continuations are posted to a PumpContext that the test thread
 * drains, so each half waits for the apply call before asserting. Nullable tuples filled by the
 * fakes record what every step received.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Converter.UI.Backend.FrequencyConverter.ControllerStrategies;
using Desktop.Converter.UI.Backend.MotorModule.ControllerStrategies;
using Desktop.Converter.UI.Backend.MotorModule.Controllers;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModuleDetails;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Significance;
using Shared.Services.Tests;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Siemens.Sizer.Logging.Interfaces;
using Xunit;
using FreqConvSetBaseTypeController = Desktop.Converter.UI.Backend.FrequencyConverter.Controllers.SetBaseTypeController;

namespace Desktop.Converter.DQ.Tests;

public class ConverterSelectionTests
{
    /// <summary>
    /// Posted callbacks are queued instead of run, and only PumpUntil executes them, on the calling
    /// thread and in posting order.
    /// </summary>
    private sealed class PumpContext : SynchronizationContext
    {
        private readonly System.Collections.Concurrent.BlockingCollection<(SendOrPostCallback, object)> _queue = new();

        public override void Post(SendOrPostCallback d, object state) => _queue.Add((d, state));

        public void PumpUntil(Func<bool> done)
        {
            // The condition is checked before each wait; one callback is taken per 25 ms timeout,
            // and the loop gives up after 10 seconds. The final assert then fails the test instead
            // of letting it hang.
            for (var deadline = DateTime.UtcNow.AddSeconds(10); !done() && DateTime.UtcNow < deadline;)
                if (_queue.TryTake(out var item, 25))
                    item.Item1(item.Item2);
            Assert.True(done());
        }
    }

    [Fact]
    public void Converter_and_motor_module_are_selected_through_their_set_base_type_controllers_and_the_start_configuration_service()
    {
        var context = new PumpContext();
        // Installed before any controller or service is built, so code that captures
        // SynchronizationContext.Current gets the pump.
        SynchronizationContext.SetSynchronizationContext(context);
        // The logging fake answers GetLogger with a fresh logger fake and every other member with
        // null.
        ISizerLogging logging = Fake<ISizerLogging>.Of((m, _) => m == "GetLogger" ? Fake<ISizerLogger>.Of() : null);
        ISizerLogger logger = logging.GetLogger("test");
        CultureInfo culture = CultureInfo.InvariantCulture;

        // The motor module of the axis records what the controller applies to it.
        (MotorModuleBaseTypeData BaseType, IConfiguration Configuration, bool Reassigned)? applied = null;
        // Only the last SetSelectedBaseTypeAndOptions call is kept, with its arguments cast to
        // base type, configuration and the reassignment flag; Id answers mm-1.
        IMotorModule motorModule = Fake<IMotorModule>.Of((m, a) =>
        {
            if (m == "SetSelectedBaseTypeAndOptions")
                applied = ((MotorModuleBaseTypeData)a[0], (IConfiguration)a[1], (bool)a[2]);
            return m == "get_Id" ? "mm-1" : null;
        });
        (FreqConvBasetypeInformation BaseType, IConfiguration Configuration)? appliedToConverter = null;
        // Same recording for the converter, whose apply call takes two arguments; Id answers fc-1.
        IFrequencyConverter frequencyConverter = Fake<IFrequencyConverter>.Of((m, a) =>
        {
            if (m == "SetSelectedBaseTypeAndOptions")
                appliedToConverter = ((FreqConvBasetypeInformation)a[0], (IConfiguration)a[1]);
            return m == "get_Id" ? "fc-1" : null;
        });
        // Two separate axes: ax1 reaches only the motor module and ax2 only the converter, so each
        // half can touch only its own device.
        IAxis axis = Fake<IAxis>.Of((m, _) => m switch { "get_Id" => "ax1", "GetMotorModule" => motorModule, _ => null });
        IAxis converterAxis = Fake<IAxis>.Of((m, _) => m switch { "get_Id" => "ax2", "GetFrequencyConverter" => frequencyConverter, _ => null });

        // The input builder of the axis starts from the base type the controller hands on.
        MotorModuleBaseTypeData requested = null;
        // For the motor module, argument 2 is recorded in requested and supplies the order number.
        // For the converter, argument 2 is read as FreqConvBasetypeData, and a null there gives a
        // null order number.
        IConfigInputBuilderFactory builders = Fake<IConfigInputBuilderFactory>.Of((m, a) =>
        {
            string orderNumber = m switch
            {
                "GetMotorModuleInputBuilder4StartConfig" => (requested = (MotorModuleBaseTypeData)a[2]).OrderNumber,
                "GetFreqConvInputBuilder4StartConfig" => ((FreqConvBasetypeData)a[2])?.OrderNumber,
                _ => null,
            };
            // CreateConfigInput yields a ConfigInput only when an order number exists: the number
            // goes in the third OrderNumbers slot, and argument 3 of the factory call is the
            // culture. Otherwise it returns null.
            return Fake<IConfigInputBuilder>.Of((b, _) => b == "CreateConfigInput" && orderNumber != null
                ? new ConfigInput(new OrderNumbers(null, null, orderNumber), new ConfigContext(new Dictionary<string, object>()), (CultureInfo)a[3])
                : null);
        });

        // The configuration engine (a stand-in here) answers the start configuration.
        IOrderNumbers configured = null;
        IConfiguration configuration = Fake<IConfiguration>.Of();
        // The engine answers only StartConfiguration; it keeps the order numbers it received and
        // always returns the same configuration fake, so Assert.Same can tie the applied
        // configuration to this call.
        IConfigurator engine = Fake<IConfigurator>.Of((m, a) =>
        {
            if (m != "StartConfiguration")
                return null;
            configured = (IOrderNumbers)a[0];
            return configuration;
        });
        // One infrastructure and one SS_StartConfiguration are shared by both state machines.
        var infrastructure = new ServiceInfrastructure(null, logging);
        var startConfiguration = new SS_StartConfiguration(new StartConfigurationServiceJob(infrastructure, engine), infrastructure);

        // A converter for an axis without a motor, joined as the converter base type list joins them.
        var converterStrategy = new StartConfigurationFreqConvSelectorControllerStrategy(converterAxis, builders, culture);
        IDBAdapterForFreqConv converterDb = Fake<IDBAdapterForFreqConv>.Of();
        var motorBuilders = Fake<Shared.Motor.Infrastructure.Interfaces.Factories.IConfigInputBuilderFactory>.Of();
        // The portfolio fake answers GetFreqConvSeriesShortName with FC, which the
        // ProductFamilyShortDescription assertion expects on the applied base type.
        var converterController = new FreqConvSetBaseTypeController(converterAxis, converterStrategy,
            new StartMotorWithFreqConvConfigurationControllerStrategy(converterAxis, converterDb, motorBuilders, culture),
            new StartMotorWithFreqConvConfigurationControllerStrategy(converterAxis, converterDb, motorBuilders, culture),
            Fake<IUpdatedMotorBaseTypeProviderFactory>.Of(), converterDb,
            Fake<IDBAdapterForPortfolioSelection>.Of((m, _) => m == "GetFreqConvSeriesShortName" ? "FC" : null),
            Fake<IPortfolioSelectionSettingsProviderFactory>.Of());
        var converterMachine = new ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>,
            StartConfigurationInput, StartConfigurationResult>(startConfiguration, converterStrategy, logger);
        // Both the controller and its state machine are initialized before a base type is set.
        converterController.Initialize();
        converterMachine.Initialize();
        // The order number FC-0002-B and the value 10.0 reappear in the assertions below as the
        // applied order number and rated current.
        var converterBaseType = new FreqConvBasetypeData(null, "Blocksize", 7, "", "FC-0002-B", TypeOfConstruction.Blocksize, default,
            CoolingMethod.AirCooled, new SZDouble(12.0), new SZDouble(10.0), new SZDouble(4000.0), 560, null, null, null, null, null, true,
            "FSA", "", 20, 3, 50, new SZDouble(400.0), null);
        converterController.SetBaseTypeSolution(converterBaseType);
        // The converter's apply call comes after the engine call, so once it is recorded,
        // configured is set as well.
        context.PumpUntil(() => appliedToConverter != null);

        // configured is what the engine received, so this shows the builder's order number went
        // through the service.
        Assert.Equal("FC-0002-B", configured.PrimaryOrderNumber);
        Assert.Equal("FC-0002-B", appliedToConverter.Value.BaseType.ProductId.OrderNumber);
        Assert.Equal(10.0, appliedToConverter.Value.BaseType.RatedCurrent);
        Assert.Equal("FC", appliedToConverter.Value.BaseType.ProductFamilyShortDescription);
        Assert.Same(configuration, appliedToConverter.Value.Configuration);
        converterController.Deinitialize();

        // Joined as the motor module base type list joins them, with the services 190 registers.
        var strategy = new StartConfigurationControllerStrategy(axis, builders, culture);
        // The details service, project and input factory are empty fakes; only the axis, strategy
        // and logger carry behaviour in this half.
        var controller = new SetBaseTypeController(Fake<IChangeObserver>.Of(), axis, strategy,
            Fake<IServiceBase<GetMotorModuleDetailsInput, GetMotorModuleDetailsResult>>.Of(), Fake<IReadOnlyProject>.Of(),
            Fake<IMotorModuleInputFactory>.Of(), logger);
        var startConfigurationMachine = new ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>,
            StartConfigurationInput, StartConfigurationResult>(startConfiguration, strategy, logger);
        controller.Initialize();
        startConfigurationMachine.Initialize();

        // The order number MM-0001-A is what the builder fake passes on to the engine.
        var baseType = new MotorModuleBaseTypeData("Booksize", "MM-0001-A", true);
        controller.SetBaseTypeSolution(baseType);
        context.PumpUntil(() => applied != null);

        // The same instance shows that the controller hands the base type to the builder factory
        // unchanged.
        Assert.Same(baseType, requested);
        // Without a primary order number the engine starts from the base type order number.
        Assert.Equal("MM-0001-A", configured.PrimaryOrderNumber);
        Assert.Equal("MM-0001-A", configured.BaseTypeOrderNumber);
        Assert.Same(baseType, applied.Value.BaseType);
        Assert.Same(configuration, applied.Value.Configuration);
        // The third argument of the apply call is false for this first selection.
        Assert.False(applied.Value.Reassigned);
        controller.Deinitialize();
    }
}
