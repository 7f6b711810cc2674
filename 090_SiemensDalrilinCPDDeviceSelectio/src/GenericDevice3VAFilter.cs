/*
 * Adds nothing to IecBase3VAFilter, so all behaviour is inherited.
 */
using Siemens.Dalrilin.CPD.DeviceSelection;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class GenericDevice3VAFilter : IecBase3VAFilter
    {
      
    }
}
