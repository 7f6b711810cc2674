/*
 * Mutable carrier of motor and gearbox selection data: base type, order numbers, product data id,
 * series, load factors, inverter mounting and the manufacturer info for the motor and for the
 * gearbox. Every property except InverterMounting is nullable.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainModel.ProductData;

namespace Desktop.Motor.UI.Backend.Common;

public class GenericControllerModel
{
    public MotorBaseTypeData? BaseTypeData { get; set; }
    public string? MotorOrderNumber { get; set; }
    public string? GearedMotorOrderNumber { get; set; }
    public MotorProductDataId? MotorProductDataId { get; set; }
    public string? MotorSeries { get; set; }
    public LoadFactorsForSimpleSelection? LoadFactorsForSimpleSelection { get; set; }
    /// <summary>
    /// This property is not nullable, so a fresh instance holds the enum's default value until it
    /// is set.
    /// </summary>
    public InverterMounting InverterMounting { get; set; }
    public ManufacturerInfo? MotorManufacturerInfo {  get; set; }
    public ManufacturerInfo? GearboxManufacturerInfo { get; set; }
}
