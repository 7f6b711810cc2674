using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    /// <summary>
    /// Delegate defines the function which is used to read a PmdValue from a database with a given MLFB(=Device).
    /// </summary>
    public delegate PmdValue GetDeviceValueDelegate(string mlfb);
}
