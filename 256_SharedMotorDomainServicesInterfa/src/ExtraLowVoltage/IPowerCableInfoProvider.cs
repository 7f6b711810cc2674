using Shared.Common.DomainModel;
using Siemens.Sizer.Significance;

namespace Shared.Motor.DomainServices.Interfaces.ExtraLowVoltage
{
    /// <summary>
    /// provides the power cable information for extra low voltage systems
    /// </summary>
    /// <remarks>(Common across applications OPD, G150, and PDS)</remarks>
    public interface IPowerCableInfoProvider:ICloneable<IPowerCableInfoProvider>
    {
        /// <summary>
        /// returns if power connection shall be dimensioned or not
        /// </summary>
        /// <remarks>if false, it shall not be used for voltage drop calculations</remarks>
        /// <returns></returns>
        bool IsPowerConnectionDimensioned();

        /// <summary>
        /// returns if a power cable is selected for extra low voltage system or not
        /// </summary>
        /// <returns></returns>
        bool IsPowerCableSelected();

        /// <summary>
        /// returns power cable length
        /// </summary>
        /// <returns></returns>
        SZDouble? GetPowerCableLength();

        /// <summary>
        /// returns resistance per meter for minion
        /// </summary>
        /// <returns></returns>
        SZDouble? GetResistancePerMeter();
    }
}
