/*
 * Flat, mutable form of every calculation input, all strings with lower-camel names.
 * ConsoleInterface.DoCalculation splits it into five input objects. simulationBasedOnLoadClass
 * must parse with bool.Parse, and autoSelectionViaRatedCurrent and isCurrentLimiting must be
 * non-null because they are lower-cased. The form has no torque-percentage field, so the load is
 * built with an empty percentage.
 */
namespace Siemens.Dalrilin.Sts.AppContainer.API.InputObjects
{
    public class CalculateFormDto
    {
        public string frequency { get; set; }
        public string operationalVoltage { get; set; }
        public string siteAltitude { get; set; }
        public string maxAmbientTemperature { get; set; }
        public string autoSelectionViaRatedCurrent { get; set; }
        public string ratedValue { get; set; }
        public string numberOfPoles { get; set; }
        public string usedServiceFactor { get; set; }
        public string simulationBasedOnLoadClass { get; set; }
        public string loadType { get; set; }
        public string loadClass { get; set; }
        public string estimatedStartingTime { get; set; }
        public string isCurrentLimiting { get; set; }
        public string relativeStartingCurrentLimit { get; set; }
        public string startingVoltage { get; set; }
        public string rampUpTime { get; set; }
        public string overloadProtection { get; set; }
        public string numberOfStarts { get; set; }
        public string onPeriod { get; set; }
        public string userActivity { get; set; }

    }
}
