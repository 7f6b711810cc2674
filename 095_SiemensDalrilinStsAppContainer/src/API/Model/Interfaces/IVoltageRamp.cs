/*
 * Voltage ramp: an integer starting voltage and a fractional ramp-up time.
 */
namespace Siemens.Dalrilin.Sts.AppContainer.API.Model.Interfaces
{
    public interface IVoltageRamp
    {
        public int StartingVoltage { get; set; }

        public double RampUpTime { get; set; }
    }
}
