/*
 * Pairs a load cycle with an ambient temperature defaulting to 20.0.
 */
namespace HydraForSizerApi;
public class LoadDescriptorTimeDependent
{
    public LoadCycleDescription LoadCycle
    { set; get; }
    public double AmbientTemperature { set; get; } = 20.0;


}
