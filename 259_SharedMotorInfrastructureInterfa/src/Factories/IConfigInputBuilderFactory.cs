/*
 * Declares one factory for configuration-engine input builders, with a creation method for each
 * product kind (motor, linear motor, geared motor, adapter gearbox, drive system) and each
 * purpose, such as selecting a converter, finding by order number, or starting from a product.
 * Every method takes the axis id and a CultureInfo. All but one also take the controller inputs.
 * The variants differ in the extra key they receive.
 */
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.ProductData;
using Siemens.Sizer.ConfigurationEngineInterface;
using System.Globalization;

namespace Shared.Motor.Infrastructure.Interfaces.Factories;
public interface IConfigInputBuilderFactory
{
    IConfigInputBuilder CreateForMotor(string axisId, IEnumerable<IConfigInputFromController> input, CultureInfo cultureInfo);
    /// <summary>
    /// The int is the converter series id that the built input should preselect; the geared motor
    /// and adapter gearbox SelectConverter variants follow the same pattern.
    /// </summary>
    IConfigInputBuilder CreateForMotor4SelectConverter(string axisId, int converterSeriesIdToBeSelected, IEnumerable<IConfigInputFromController> input, CultureInfo cultureInfo);
    IConfigInputBuilder CreateForMotor4FindByOrderNumber(string axisId, IEnumerable<IConfigInputFromController> input, CultureInfo cultureInfo);
    /// <summary>
    /// StartConfig variants take a product data id naming the motor that the configuration begins
    /// from.
    /// </summary>
    IConfigInputBuilder CreateForMotor4StartConfig(string axisId, MotorProductDataId motorDataId, IEnumerable<IConfigInputFromController> input, CultureInfo cultureInfo);
    IConfigInputBuilder CreateForLinearMotor4StartConfig(string axisId, LinearMotorProductDataId motorDataId, IEnumerable<IConfigInputFromController> input, CultureInfo cultureInfo);
    /// <summary>
    /// Takes linear dimensioning specifications instead of a product data id.
    /// </summary>
    IConfigInputBuilder CreateForLinearMotor(string axisId, LinearMotorDimSpecs linearMotorDimSpecs, IEnumerable<IConfigInputFromController> input, CultureInfo cultureInfo);
    /// <summary>
    /// The only variant without controller inputs; it takes order numbers already read from an
    /// existing configuration instead.
    /// </summary>
    IConfigInputBuilder CreateForLinearMotor4CurrentConfig(string axisId, LinearMotorProductDataId motorDataId, IOrderNumbers orderNumbersFromConfig, CultureInfo cultureInfo);
    IConfigInputBuilder CreateForGearedMotor4SelectConverter(string axisId, int converterSeriesIdToBeSelected, IEnumerable<IConfigInputFromController> input, CultureInfo cultureInfo);
    IConfigInputBuilder CreateForGearedMotor(string axisId, IEnumerable<IConfigInputFromController> input, CultureInfo cultureInfo);
    IConfigInputBuilder CreateForGearedMotor4FindByOrderNumber(string axisId, IEnumerable<IConfigInputFromController> input, CultureInfo cultureInfo);
    IConfigInputBuilder CreateForGearedMotor4StartConfig(string axisId, MotorProductDataId motorDataId, IEnumerable<IConfigInputFromController> input, CultureInfo cultureInfo);
    IConfigInputBuilder CreateForAdapterGearbox(string axisId, IEnumerable<IConfigInputFromController> input, CultureInfo cultureInfo);
    IConfigInputBuilder CreateForAdapterGearbox4SelectConverter(string axisId, int converterSeriesIdToBeSelected, IEnumerable<IConfigInputFromController> input, CultureInfo cultureInfo);
    IConfigInputBuilder CreateForAdapterGearbox4FindByOrderNumber(string axisId, IEnumerable<IConfigInputFromController> input, CultureInfo cultureInfo);
    IConfigInputBuilder CreateForAdapterGearbox4StartConfig(string axisId, MotorProductDataId motorDataId, IEnumerable<IConfigInputFromController> input, CultureInfo cultureInfo);
    /// <summary>
    /// Drive system variants also carry the selected base type order number as a plain string.
    /// </summary>
    IConfigInputBuilder CreateForDriveSystem(string axisId, string baseTypeOrderNumber, IEnumerable<IConfigInputFromController> input, CultureInfo cultureInfo);
    IConfigInputBuilder CreateForDriveSystem4StartConfig(string axisId, MotorProductDataId motorDataId, string baseTypeOrderNumber, IEnumerable<IConfigInputFromController> input, CultureInfo cultureInfo);
}
