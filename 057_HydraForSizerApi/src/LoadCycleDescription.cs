using HydraCalc.DataModel;

namespace HydraForSizerApi;
/// <summary>
/// The load cycle of a time-dependent load: the calculation's Hydra_LoadCycle under the name the sizer uses.
/// </summary>
public class LoadCycleDescription : Hydra_LoadCycle
{
    public LoadCycleDescription(double[] durations, double[] torques, double[] speeds) : base(durations, torques, speeds)
    {
    }
}
