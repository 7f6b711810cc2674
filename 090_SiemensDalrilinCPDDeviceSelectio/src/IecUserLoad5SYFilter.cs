namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    /// <summary>
    /// Uses the 5SY selection from the base class unchanged.
    /// </summary>
    public class IecUserLoad5SYFilter : IecBase5SYFilter
    {
    }
}
