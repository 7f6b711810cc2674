/*
 * Plain settable container for one gearbox-and-motor configuration, with no logic, defaults or
 * validation, so unset ints stay 0 and unset nullables stay null.
 */
namespace HydraForSizerApi;
public class GearboxDescriptor
{
    public int GearboxType
    { set; get; }
    public int GearboxStage
    { set; get; }
    public int GearboxSize
    { set; get; }
    public Int64 GearboxTransmissionNum
    { set; get; }
    public Int64 GearboxTransmissionDen
    { set; get; }
    public int MotorType
    { set; get; }
    /// <summary>
    /// MotorFrameSize, MotorEstimatedPower and GearboxOil are the only nullable members, so only
    /// they can mark a value as not given.
    /// </summary>
    public Nullable<Double> MotorFrameSize
    { set; get; }
    public Nullable<Double> MotorEstimatedPower
    { set; get; }
    public int MotorVentilation
    { set; get; }
    public int OutputShaftSealing
    { set; get; }
    public int GearboxOutputShaftType
    { set; get; }
    public double GearboxOutputShaftDiameter
    { set; get; }
    public double GearboxOutputShaftLength
    { set; get; }
    public int GearboxMountingType
    { set; get; }
    public int GearboxBearingType
    { set; get; }
    public int GearboxOutputSide
    { set; get; }
    public int MountingPosition
    { set; get; }
    public Nullable<int> GearboxOil
    { set; get; }
    public int GearboxAdapterType
    { set; get; }
    public int AdapterLagerVerst
    { set; get; }
}
