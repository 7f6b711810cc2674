/*
 * Declares the ELV future product series toggle as a singleton Feature with default and enabled
 * modes taken from fixed GUIDs. FeatureToggleState exposes it as a flag that is true only when the
 * reported mode equals EnabledMode.
 */
using System;
using Cyravex.Shared.FeatureFlag;

namespace Shared.Plugin.Features
{
    /// <summary>
    /// Feature to support NumericRange for FRS-Bereich of ELV motors A1W,A1H,A2W,A2H
    /// </summary>
    public class ELVFutureProductSeries : Feature
    {
        private ELVFutureProductSeries()
        {
        }

        public static FeatureMode DefaultMode { get; } = Create(Guid.Parse("61BC5DC3-AD29-41C8-B10A-A784297E4510"));

        public static FeatureMode EnabledMode { get; } = Create(Guid.Parse("A9AEC338-0D8D-4282-BD24-74E6AA932513"));

        public static ELVFutureProductSeries Instance { get; } = new ELVFutureProductSeries();

        public override Guid Id => Guid.Parse("09E653A5-3A55-47CA-A38A-2360C66EBD2A");
    }
}
