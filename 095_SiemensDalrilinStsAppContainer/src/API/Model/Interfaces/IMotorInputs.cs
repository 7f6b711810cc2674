/*
 * Typed, settable counterpart of Motor with enum poles and service factor. Both RatedPower and
 * RatedCurrent exist, so both can hold values at once.
 */
using Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums;

namespace Siemens.Dalrilin.Sts.AppContainer.API.Model.Interfaces
{
    public interface IMotorInputs
    {
        public bool IsAutoSelectionWrtRatedCurrent { get; set; }

        public double RatedPower { get; set; }

        public double RatedCurrent { get; set; }

        public NumberOfPoles NumberOfPoles { get; set; }

        public ServiceFactor UsedServiceFactor { get; set; }
    }
}
