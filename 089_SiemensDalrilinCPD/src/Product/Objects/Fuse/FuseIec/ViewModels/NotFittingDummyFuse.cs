using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused;
using Cyravex.Shared.Units;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec.ViewModels
{
    /// <summary>
    /// Used as replacement for the currently selected fuse, if it does not fit into the currently selected fusable switching device.
    /// This should ideally never be shown to the user. Users must first change the switching device and then the fuse is shown.
    /// </summary>
    public class NotFittingDummyFuse : IFuseDetails
    {
        /// <summary>
        /// Every member except Mlfb stays at its default, so callers must expect nulls and default
        /// enum values here.
        /// </summary>
        public FuseIndicatorDesign IdentificationIndicator { get; }
        public string Mlfb { get; set; }
        public FuseMountingType MountingType { get; }
        public FuseOperatingClass OperatingClass { get; }
        public ValueWithUnit RatedCurrent { get; }
        public string Size { get; }
        public ValueWithUnit SupplyVoltage { get; }

        public ValueWithUnit GetMaxI2t()
        {
            return null;
        }

        public ValueWithUnit GetMaxIc()
        {
            return null;
        }
    }
}
