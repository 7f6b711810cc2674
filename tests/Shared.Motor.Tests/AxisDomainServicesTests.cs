/*
 * Tests axis domain services. It covers the motor-converter constraint check without a database
 * adapter, manufacturer lookups for motor and gearbox series that share an id, and the line
 * voltage a single axis passes when short-term fluctuation is on. A DispatchProxy answers the two
 * manufacturer lookups and returns defaults for everything else. A fake converter records the line
 * voltage it was given.
 */
using System;
using System.Reflection;
using System.Threading;
using Shared.Axis.DomainServices;
using Shared.Axis.DomainServices.IAxisDomainServicesImplementation;
using Shared.Axis.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.FrequencyConverter;
using Shared.Motor.DomainServices.Interfaces;
using Xunit;

namespace Shared.Motor.Tests;

public class AxisDomainServicesTests
{
    /// <summary>Answers the portfolio adapter's manufacturer lookups; every other call returns the default.</summary>
    public class PortfolioAdapter : DispatchProxy
    {
        /// <summary>
        /// Value-type returns get a default instance from Activator, so callers receive a zero
        /// value instead of null; void and reference-type returns get null.
        /// </summary>
        protected override object Invoke(MethodInfo method, object[] args) => method.Name switch
        {
            "GetMotorSeriesManufacturerInfo" => new ManufacturerInfo(true, "Motor maker"),
            "GetGearboxSeriesManufacturerInfo" => new ManufacturerInfo(false, "Gearbox maker"),
            _ => method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null,
        };
    }

    private sealed class Converter : IConverterDataForAxis
    {
        /// <summary>
        /// Written by GetDcLinkVoltage, so the test can read which line voltage with short-term
        /// fluctuation the axis passed in.
        /// </summary>
        public double? LineVoltageWithStf;
        public ConverterDataForSeriesCombination GetConverterDataForSeriesCombination() => null;
        public double GetDcLinkVoltage(double? permanentlyDivergentSupplyVoltage, double? lineVoltageWithSTF)
        {
            LineVoltageWithStf = lineVoltageWithSTF;
            return 0;
        }
        public IOrderNumbersForOptionCombinationValidation GetOrderNumbersForOptionCombinationValidation(CancellationToken cancellationToken) => null;
        public IConverterDataForAxis Clone() => this;
    }

    [Fact]
    public void Motor_converter_constraints_without_a_database_adapter_give_an_error_result()
    {
        var checks = new Shared.Axis.DomainServices.AxisValidationChecks();

        // AxisValidationChecks is built without an adapter, and the constraint check is expected
        // to report Error rather than throw.
        Assert.Equal(ValidationResult.Error, checks.CheckMotorFcConstraints("1FK70221AK711AG0",
            new OrderNumbersForOptionCombinationValidation("6SL32101PE218UL0", null, null, null)));
    }

    [Fact]
    public void Gearbox_manufacturer_is_read_even_when_a_motor_series_with_the_same_id_was_read_first()
    {
        var adapter = DispatchProxy.Create<IDBAdapterForPortfolioSelection, PortfolioAdapter>();
        // Both lookups use series id 7. The distinct names show that motor and gearbox results are
        // not shared under the same id, whichever is read first.
        var axisData = new AxisDataForMotors(adapter, new[] { 7 });

        Assert.Equal("Motor maker", axisData.GetMotorSeriesManufacturerInfo(7).ManufacturerName);
        Assert.Equal("Gearbox maker", axisData.GetGearboxSeriesManufacturerInfo(7).ManufacturerName);
    }

    [Fact]
    public void Single_axis_dc_link_voltage_with_fluctuation_gets_the_fluctuation_undervoltage()
    {
        var converter = new Converter();
        var axis = new AxisDataForDcLinkDimSpec
        {
            DriveType = AxisDriveType.SingleAxis,
            PermanentlyDivergentSupplyVoltage = 400,
            ShortTermFluctuationEnabled = true,
            FluctuationPercent = 10,
            ConverterDataForAxis = converter,
        };

        axis.CalculateDcLinkVoltage();

        // A 400 V supply with 10 percent fluctuation gives 400 × (1 − 0.10) = 360 V, which is the
        // value passed to the converter.
        Assert.Equal(360, converter.LineVoltageWithStf!.Value, 6);
    }
}
