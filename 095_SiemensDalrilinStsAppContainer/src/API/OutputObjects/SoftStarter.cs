/*
 * Result row for one soft starter: article number, maximum starts per hour, overload class, rated
 * current, thermal load percentage and real starting time. The constructor sets all six, and every
 * property stays settable afterwards. ConsoleInterface.DoMockSimulation builds one per engine
 * starter element.
 */
namespace Siemens.Dalrilin.Sts.AppContainer.API.OutputObjects
{
    public class SoftStarter
    {

        public SoftStarter(string articleNumber, int maxNumberOfStartsPerHour, string overloadClass, double ratedCurrent, int thermalLoadPercentage, string realStartingTime)
        {
            ArticleNumber = articleNumber;
            MaxNumberOfStartsPerHour = maxNumberOfStartsPerHour;
            OverloadClass = overloadClass;
            RatedCurrent = ratedCurrent;
            ThermalLoadPercentage = thermalLoadPercentage;
            RealStartingTime = realStartingTime;
        }

        public string ArticleNumber { get; set; }

        public int MaxNumberOfStartsPerHour { get; set; }

        public string OverloadClass { get; set; }

        public double RatedCurrent { get; set; }

        public int ThermalLoadPercentage { get; set; }

        public string RealStartingTime { get; set; }

    }
}
