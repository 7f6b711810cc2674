/*
 * Holds speed-torque points and derives the peak torque and a reduced list of thermally relevant
 * points.
 */
namespace HydraForSizerApi;
public class LoadDescriptorTimeIndependent
{
    public double AmbientTemperature { set; get; } = 20.0;
    private List<LoadPoint> _BaseLoad = new();
    /// <summary>
    /// Points pair by index, entries past the shorter array are dropped, and ambientTemperature
    /// replaces the 20.0 default.
    /// </summary>
    public LoadDescriptorTimeIndependent(double[] baseSpeed, double[] baseTorque, double ambientTemperature)
    {
        for (int i = 0; i < Math.Min(baseSpeed.Length, baseTorque.Length); i++)
        {
            AddBaseLoad(baseSpeed[i], baseTorque[i]);
        }
        AmbientTemperature = ambientTemperature;

    }
    public void AddBaseLoad(double speed, double torque)
    {
        _BaseLoad.Add(new LoadPoint() { Speed = speed, Torque = torque });
    }
    /// <summary>
    /// Enumerable.Max throws InvalidOperationException when no points were added.
    /// </summary>
    public double calcMaxTorque()
    {
        return _BaseLoad.Select(x => x.Torque).Max();
    }
    public List<LoadPoint> findThermalRelevantLoadPoints()
    {

        LoadPoint prevLoadPoint = new LoadPoint() { Speed = 0.0, Torque = 0.0 };
        List<LoadPoint> tempLoad = new List<LoadPoint>();
        foreach (LoadPoint lp in _BaseLoad)
        {
            if ((lp.Speed >= prevLoadPoint.Speed) &&
                (lp.Torque >= prevLoadPoint.Torque))
            {
                prevLoadPoint = lp;
                tempLoad.Add(lp);
            }
        }
        // Adds each point not dominated in both values by the chain's last point, so chain points
        // never repeat; (100,30),(200,10) yields both points.
        foreach (LoadPoint lp in _BaseLoad)
        {
            if ((lp.Speed <= prevLoadPoint.Speed) &&
                (lp.Torque <= prevLoadPoint.Torque))
            {
                // suppress
            }
            else
            {
                tempLoad.Add(lp);
            }
        }
        return tempLoad;
    }
}
