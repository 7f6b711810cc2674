/*
 * Carries the values for one soft-starter list entry's text. The setters are internal, so only
 * this assembly can fill an instance.
 */
namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.Views
{
    public class SoftStarterListEntryTextArgs
    {
        public string SoftStarterMlfb { get; internal set; }

        public double EstimatedStartingTime { get; internal set; }

        public double MaxNoOfStarts { get; internal set; }

        public double ThermalLoad { get; internal set; }
        public double RatedCurrent  { get; internal set; }
        public string Class  { get; internal set; }
    }
}
