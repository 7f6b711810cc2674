/*
 * Holds the results of a bearing calculation as plain doubles.
 */
namespace HydraShaftCalc
{
    public class BearingCalcResults
    {
        /// <summary>
        /// Setters are internal, so only code in the same assembly can fill in these values.
        /// </summary>
        public double StatischeSicherheit { get; internal set; }
        public double NominelleLebensdauer { get; internal set; }
        public double ModifizierteLebensdauerFAG { get; internal set; }

        public double ErweiterteLebensdauerSKF { get; internal set; }

        public double ErreichbareLebensdauerDIN { get; internal set; }

        public double ErweiterteLebensdauerFAG { get; internal set; }

        public double Verlustleistung { get; internal set; }
    }
}
