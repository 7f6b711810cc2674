/*
 * Holds bearing results as plain double properties: a static safety value, lifetimes by several
 * methods and a power loss, each zero until set.
 */
namespace HydraShaftCalc
{
    public class Hydra_BearingCalcResults
    {
        public double StatischeSicherheit { get; set; }
        public double NominelleLebensdauer { get; set; }
        public double ModifizierteLebensdauerFAG { get; set; }
        public double ErweiterteLebensdauerSKF { get; set; }
        public double ErreichbareLebensdauerDIN { get; set; }
        public double ErweiterteLebensdauerFAG { get; set; }
        public double Verlustleistung { get; set; }
    }
}
