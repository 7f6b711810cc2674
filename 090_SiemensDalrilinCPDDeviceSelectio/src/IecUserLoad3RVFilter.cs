/*
 * Declares a 3RV filter that adds nothing to its IEC base filter.
 */
namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class IecUserLoad3RVFilter : IecBase3RVFilter
    {
    }
}
