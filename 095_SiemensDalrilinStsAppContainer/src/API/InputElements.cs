/*
 * Typed references to single engine input elements, grouped as environment and supply, motor, and
 * load. ConsoleInterface.GetElementSubset fills them by element id. TorqueAtRatedSpeedElement,
 * MoiEstimationMethod and StartingMethod are not set there and stay null, as does any property
 * whose id is not found.
 */
using Sts.Engine;

namespace Siemens.Dalrilin.Sts.AppContainer.API
{
    public class InputElements
    {
        public ListInputElement TemperatureElement { get; set; }
        public ListInputElement AltitudeElement { get; set; }
        public ListInputElement VoltageElement { get; set; }
        public ListInputElement FrequencyElement { get; set; }

        public BooleanInputElement AutoSelectionViaRatedCurrentElement { get; set; }
        public NumericInputElement RatedPowerElement { get; set; }
        public NumericInputElement RatedCurrentElement { get; set; }
        public ListInputElement NumberOfPolesElement { get; set; }
        public ListInputElement UsedServiceFactorElement { get; set; }

        public ListInputElement LoadTypeElement { get; set; }
        public NumericInputElement TorqueAtRatedSpeedElement { get; set; }
        public ListInputElement LoadClassType { get; set; }
        public ListInputElement MoiEstimationMethod { get; set; }
        public ListInputElement StartingMethod { get; set; }
    }
}
