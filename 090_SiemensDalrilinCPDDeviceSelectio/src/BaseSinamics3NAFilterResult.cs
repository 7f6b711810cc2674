/*
 * Pairs the Base3NAFilterResult behaviour with the ISinamicsProtectionFilterResult and
 * IDeviceFilterResult interfaces, adding no members of its own.
 */
using System.Diagnostics.CodeAnalysis;


namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class BaseSinamics3NAFilterResult : Base3NAFilterResult, ISinamicsProtectionFilterResult, IDeviceFilterResult
    {
        /// <summary>
        /// Forwards mlfb and temperature unchanged to the base constructor and stores nothing
        /// itself.
        /// </summary>
        public BaseSinamics3NAFilterResult(string mlfb, int temperature) : base(mlfb, temperature)
        {
        }
    }
}
