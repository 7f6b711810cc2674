/*
 * Holds shaft results; both bearing lifetimes are nullable so a missing value stays null, while
 * the utilization figures read as zero when unset.
 */
using System.Xml.Serialization;
using System;

namespace HydraShaftCalc
{
    [Serializable]
    public class Hydra_ShaftCalcResults
    {
        public double? BearingLifetimeIntermediateStagesCombined { get; set; } = null;
        public double? BearingLifetimeOutputStage { get; set; } = null;
        public double MechanicalUtilization { get; set; }
        public double MechanicalUtilizationOutputStage { get; set; }
        public double MechanicalUtilizationOutputShaft { get; set; }
    }
}
