/*
 * Carries the values that ResultListHelper turns into a starter list entry's text. The 3RV, 3VA
 * and 5SU helpers fill only some of these fields and leave the rest at their defaults: zero, null,
 * or the first enum value. The setters are internal, so instances are filled only inside this
 * assembly, typically through object initializers.
 */
using LoadFeederConfig = Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.Views
{
    public class StarterListEntryTextArgs
    {
        public double OverloadSettingLowerCurrent { get; internal set; }
        public double OverloadSettingUpperCurrent { get; internal set; }
        public double FuseCurrent { get; internal set; }
        public string FuseOperatingClass { get; internal set; }
        public string ShortCircuitProtectionMlfb { get; internal set; }
        public string ShortCircuitLimiterMlfb { get; internal set; }
        public string SwitchingMlfb { get; internal set; }
        public string SwitchingMlfb2 { get; internal set; }
        public string SwitchingWyeMlfb { get; internal set; }
        public string OverloadProtectionMlfb { get; internal set; }
        public CpdCoordinationType CoordinationType { get; internal set; }
        public string StartText { get; internal set; }
        public LoadFeederConfig.CpdOverloadClass OverloadClass { get; internal set; }

        /// <summary>
        /// This is the only integer among the values; the currents above are doubles.
        /// </summary>
        public int ShortCircuitCurrentRating { get; internal set; }
        public string AdditionalInfo { get; internal set; }
        public string ConnectionType { get; internal set; }
    }
}
