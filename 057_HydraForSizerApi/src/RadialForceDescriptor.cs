/*
 * Settable radial force record with magnitude, angle, lever arm and integer direction codes,
 * holding no logic.
 */
namespace HydraForSizerApi;
public class RadialForceDescriptor
{
    public int CircularRadialForce1
    { set; get; }
    public Double MaxRadialForce1
    { set; get; }
    public double AngleMaxRadialForce1
    { set; get; }
    public double LeverArmMaxRadialForce1
    { set; get; }
    public int RotationDirection
    { set; get; }
    public int BackwardsDriven
    { set; get; }
}
