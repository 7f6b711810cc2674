/*
 * Holds the chosen main switch device's catalogue data and turns it into display strings by
 * handing subsets of its fields to MainSwitchHelpers: one method builds the required line-side
 * fuse text and one display method serves each device family, 3LD and 3VA. The properties are
 * plain settable values that the methods read at call time, so each string reflects whatever was
 * last assigned.
 */
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;

namespace Siemens.Dalrilin.CPD.Common.Models
{
    public class MainSwitchDeviceProperties : IMainSwitchDeviceProperties
    {
        public double Voltage { get; set; }
        public string OrderNumber { get; set; }
        public double RatedCurrent { get;  set; }
        public int TemperatureInsidePanel { get; set; }
        public double ShortCircuitOrBreakingCapacity { get; set; }
        public ConnectionTypeMainCircuit3VA ConnectionType3Va { get; set; }
        public double FrameSize3Va { get; set; }
        public MountingOfHandle3LD MountingOfHandle { get; set; }
        public DesignOfHandle3LD DesignOfHandle { get; set; }
        public string FuseSpec { get; set; }
        public int RatedCurrentOfFuse { get; set; }
        public double LetThroughEnergyWithFuse { get; set; }
        public double LetThroughCurrentWithFuse { get; set; }
        /// <summary>
        /// Only the four fuse fields are passed, so the rating, voltage and handle fields have no
        /// effect on this string.
        /// </summary>
        public string RequiredMaximumLineSideFuse(ITextProvider provider)
        {
            return CPD.Common.Helpers.MainSwitchHelpers.Get3LdRequiredMaximumLineSideFuse(provider, FuseSpec, RatedCurrentOfFuse,
             LetThroughEnergyWithFuse, LetThroughCurrentWithFuse);
        }

        public string DisplayValue3Ld(ITextProvider textProvider)
        {
            return CPD.Common.Helpers.MainSwitchHelpers.Get3LdDisplayValue(textProvider, (Mlfb)OrderNumber, RatedCurrent, ShortCircuitOrBreakingCapacity, MountingOfHandle, DesignOfHandle);
        }
        public string DisplayValue3Va(ITextProvider textProvider)
        {
            return CPD.Common.Helpers.MainSwitchHelpers.Get3VaDisplayValue(textProvider, (Mlfb)OrderNumber, RatedCurrent, ShortCircuitOrBreakingCapacity, FrameSize3Va, ConnectionType3Va);
        }
    }
}
