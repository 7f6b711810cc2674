/*
 * Mutable speed-torque pair; lists share these instances by reference.
 */
namespace HydraForSizerApi;
public class LoadPoint
{
    public double Speed
    { set; get; }
    public double Torque
    { set; get; }
}
