/*
 * Adds nothing to IecBase3NAFilter; UserLoadFilterHelper creates it when the device type is
 * Fuse_3NA.
 */
namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class IecUserLoad3NAFilter : IecBase3NAFilter
    {
    }
}
