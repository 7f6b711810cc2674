/*
 * Tests converter domain services: current calculation without a load cycle, the portfolio check
 * on missing data, and sensor module consumption. It also covers choosing parallel line module
 * data and the voltages of a converter without a DC-link controller. The database adapters are
 * DispatchProxy classes that return a static Product for one lookup name and null for every other
 * call. Because Product is static and shared, each test must assign it before building the object
 * that queries the adapter.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Converter.DomainModel.LineModule.ProductData;
using Shared.Converter.DomainModel.LineModule.ProductData.Parallel;
using Shared.Converter.DomainServices.Common.CurrentCalculation;
using Shared.Converter.DomainServices.FrequencyConverter.Checks;
using Shared.Converter.DomainServices.FrequencyConverter.IConverterDomainServicesImplementation;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.DomainServices.Interfaces.MotorModule;
using Shared.Converter.DomainServices.LineModule;
using Shared.Converter.DomainServices.MotorModule;
using Siemens.Sizer.Significance;
using Xunit;

namespace Shared.Motor.Tests;

public class ConverterDomainServicesTests
{
    [Fact]
    public void Currents_without_a_load_cycle_stay_underated_when_no_low_output_frequency_data_is_given()
    {
        // Continuous current 10 and max current 20 are given, with every other current input null.
        // With no low output frequency data, the calculator is expected to return both unchanged
        // with reason 0.
        var motorCurrents = new MotorCurrentsForConverterDimensioning(10, 20, null, null, null, null, null, false);

        var (currents, reason, _) = ConverterCurrentCalculator.CalculateCurrents(motorCurrents, new DimensioningSpecifications(true, false, false), null, null,
            50, 12, 24, new SZDouble(300), 4000, false);

        Assert.Equal(10, currents.ContinuousCurrent);
        Assert.Equal(20, currents.MaxCurrent);
        Assert.Equal(0, (int)reason);
    }

    [Fact]
    public void Portfolio_check_fails_the_technology_of_a_converter_without_portfolio_data()
    {
        // Only the id is set and every data part is null, so the technology check has nothing to
        // match and is expected to give Error.
        var converter = new FreqConvProductData(new FreqConvProductDataId("FC"), null, null, null, null, null);
        var settings = new FreqConvPortfolioSelectionSettings(MotorSolution.MainsMotorAtConverter, default, default, default, default, default, default, default,
            new AmbientConditions(1000, 40, 25), ProductCertificates.None, null, [1]);

        var status = PortfolioSelectionSettingsChecks.CheckAgainstAllPortfolioSettings(converter, settings, true);

        Assert.Equal(ValidationResult.Error, status.OkTechnology);
    }

    private sealed class SensorModules : ICable24VConsumptionProviderForMomo
    {
        /// <summary>
        /// Returns 0.2 for any order number, so the second consumer's 0 can only come from its null
        /// order number.
        /// </summary>
        public double GetSensorModuleConsumptionMomo(string orderNumber) => 0.2;
        public ICable24VConsumptionProviderForMomo Clone() => this;
    }

    [Fact]
    public void Sensor_module_without_an_order_number_gets_no_consumption()
    {
        var smes = new[] { new Converter24VConsumer { Id = "a", OrderNumber = "SME" }, new Converter24VConsumer { Id = "b", OrderNumber = null } };

        var consumptions = new QueryMotorModuleSensorModuleConsumption(new SensorModules()).GetSmeConsumptions(smes, CancellationToken.None);

        Assert.Equal([0.2, 0], consumptions.Select(x => x.OwnConsumption));
    }

    /// <summary>Answers the line-module lookup by order number with <see cref="Product"/>; every other call returns null.</summary>
    public class LineModuleDb : DispatchProxy
    {
        /// <summary>
        /// Static because DispatchProxy creates the instance itself; it is shared by every proxy of
        /// this class and must be set before the proxy is used.
        /// </summary>
        internal static BaseLineModuleProductData Product;
        protected override object Invoke(MethodInfo method, object[] args) => method.Name == "GetLineModuleByOrderNumber" ? Product : null;
    }

    [Fact]
    public void Parallel_line_module_takes_the_entry_whose_maximum_parallel_count_reaches_the_requested_one()
    {
        // The two entries differ in their second number, 2 and 4. With 3 requested, only 4 reaches
        // it, so the second entry's Separate, true and true are expected.
        LineModuleDb.Product = new ParallelLineModuleProductData(null, null, null,
            [new ParallelLineModuleRelatedData(1, 2, CuSeparation.Same, false, false), new ParallelLineModuleRelatedData(1, 4, CuSeparation.Separate, true, true)]);

        var lineModule = new LineModuleData(DispatchProxy.Create<IDBAdapterForLineModules, LineModuleDb>(), null, "LM", 1, 3);

        Assert.Equal((CuSeparation.Separate, true, true), (lineModule.CuSeparation, lineModule.IsCuSupportsSinumerik, lineModule.IsCuSyncNecessary));
    }

    /// <summary>Answers every converter lookup with <see cref="Product"/>; every other call returns null.</summary>
    public class FreqConvDb : DispatchProxy
    {
        internal static FreqConvProductData Product;
        /// <summary>
        /// GetConverter returns Product whatever its arguments are.
        /// </summary>
        protected override object Invoke(MethodInfo method, object[] args) => method.Name == "GetConverter" ? Product : null;
    }

    [Fact]
    public void Selected_converter_without_a_dc_link_controller_ignores_the_line_voltage_with_short_term_fluctuation()
    {
        // The electrical data has no DC-link controller part; the settings still carry voltage
        // data, yet the terminal voltage with short-term fluctuation is expected to stay null.
        FreqConvDb.Product = new FreqConvProductData(new FreqConvProductDataId("FC"),
            new GeneralData("FC", "", "G120", 1, "", TypeOfConstruction.Blocksize, "FSA", default, default, false, new SZDouble(4000), null, 20, 0, null), null,
            new ElectricalData(new SZDouble(10), null, new SZDouble(20), null, null, null, new SZDouble(400), new SZDouble(400), null, new SZDouble(560), new SZDouble(720),
                false, new SZDouble(4), null, 50, null, null, null), null, null);
        var settings = new FreqConvPortfolioSelectionSettings(MotorSolution.MainsMotorAtConverter, default, default, default, default, default, default, default,
            new AmbientConditions(1000, 40, 25), ProductCertificates.None, new ConverterVoltageData(StandardSupplySystem.StdSupplySystem__400V_3AC_50Hz, new SZDouble(400), 440, null), [1]);

        var converter = new FCData(DispatchProxy.Create<IDBAdapterForFreqConv, FreqConvDb>(), null, null, null, null, "FC",
            new FreqConvProductId("FC", 1, "G120", "", default, 20, 3, 50, new SZDouble(400)), settings, 1, default);

        // Both the single-result and the tuple-returning voltage methods are checked, so neither
        // path may apply the fluctuation value.
        Assert.Null(converter.GetCalculatedVoltages().TerminalVoltageWithStf);
        Assert.Null(converter.GetAllCalculatedVoltages().Item1.TerminalVoltageWithStf);
    }
}
