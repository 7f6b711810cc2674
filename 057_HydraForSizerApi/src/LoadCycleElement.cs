/*
 * One load cycle segment: a duration with end torque and speed.
 */
namespace HydraForSizerApi;
public class LoadCycleElement
{
    public double Duration
    { set; get; }
    public double EndTorque
    { set; get; }
    public double EndSpeed
    { set; get; }

}
