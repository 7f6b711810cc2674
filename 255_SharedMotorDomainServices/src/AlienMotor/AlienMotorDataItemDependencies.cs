/*
 * Decides which motor data items apply to the current motor configuration. The decision uses a
 * fixed table of conditions together with a snapshot of technology and feature activity taken from
 * an IActiveFeatureInfo4DataItemDependencies. An item with no table row is always relevant. An
 * item with rows is relevant if at least one row matches. PowerConnType is the one exception: it
 * depends only on the product flag.
 */
using Shared.Motor.DomainModel.AlienMotor;
using Shared.Motor.DomainModel.Enums.AlienMotor;
using Shared.Motor.DomainServices.AlienMotor.MotorCalculations;
using System.Collections.Generic;

namespace Shared.Motor.DomainServices.AlienMotor
{
    public class AlienMotorDataItemDependencies : IAlienMotorItemDependencies
    {
        private IActiveFeatureInfo4DataItemDependencies ActiveFeatureInfo { get; }
        public bool IsSiemensProduct { get; }

        private Technology Technology { get; }
        private bool OutputFrequencyFeatureIsActive { get; }
        private bool SpeedLimitFeatureIsActive { get; }

        /// <summary>
        /// Each row holds a data item, a required technology (null means any), whether output
        /// frequency must be active, and whether speed limit must be active. An item can have
        /// several rows. For example, MagnetizingCurrent has rows for RotaryAsynchronous and for
        /// LinearSynchronous, and both rows need output frequency active. So with output frequency
        /// inactive, neither row matches and the item is not relevant.
        /// </summary>
        private List<AlienMotorItemDependencyInfo> ItemsInfo { get; }
            = new List<AlienMotorItemDependencyInfo>
            {
                new (AlienMotorDataItem.ContinuousCurrentRmsFactor, Technology.RotaryAsynchronous, false, false), 
                new (AlienMotorDataItem.ContinuousCurrentRmsFactor, Technology.LinearSynchronous, false, false),
                new (AlienMotorDataItem.NoLoadSpeed, Technology.RotarySynchronous, false, false),
                new (AlienMotorDataItem.SpeedAtMaximumVoltage, Technology.RotaryAsynchronous, false, false),
                new (AlienMotorDataItem.SpeedAtMaximumVoltage, Technology.LinearSynchronous, false, false),
                new (AlienMotorDataItem.InducedVoltageConstant, Technology.RotarySynchronous, false, false),
                new (AlienMotorDataItem.ElectricalTimeConstant, Technology.LinearSynchronous, false, false),
                new (AlienMotorDataItem.NominalAirGapTorque, Technology.RotarySynchronous, false, false),
                new (AlienMotorDataItem.RotorStatorResistance, Technology.RotaryAsynchronous, false, false),
                new (AlienMotorDataItem.RotorStatorResistance, Technology.LinearSynchronous, false, false),
                new (AlienMotorDataItem.StatorInductance, Technology.RotarySynchronous, false, false),
                new (AlienMotorDataItem.MagnetizingInductance, Technology.RotaryAsynchronous, false, false),
                new (AlienMotorDataItem.MagnetizingInductance, Technology.LinearSynchronous, false, false),
                new (AlienMotorDataItem.LeakageCoefficient, Technology.RotarySynchronous, false, false),
                new (AlienMotorDataItem.StallTorque, Technology.RotarySynchronous, false, false),
                new (AlienMotorDataItem.StallCurrentRms, Technology.RotaryAsynchronous, false, false),
                new (AlienMotorDataItem.MaximumCurrentRms, Technology.LinearSynchronous, false, false),
                new (AlienMotorDataItem.MaximumTorque, Technology.LinearSynchronous, false, false),
                new (AlienMotorDataItem.MaximumTorque, Technology.RotarySynchronous, false, false),
                new (AlienMotorDataItem.MagnetizingCurrent, Technology.RotaryAsynchronous, true, false),
                new (AlienMotorDataItem.MagnetizingCurrent, Technology.LinearSynchronous, true, false),
                new (AlienMotorDataItem.NominalSlipFrequency, Technology.RotarySynchronous, true, false),
                new (AlienMotorDataItem.NominalMechanicalFrequency, Technology.RotaryAsynchronous, true, false),
                new (AlienMotorDataItem.SpeedLimitMaxInducedVoltage, Technology.LinearSynchronous, false, true),
                new (AlienMotorDataItem.MaximumInducedVoltage, Technology.RotarySynchronous, false, true),
                new (AlienMotorDataItem.OutputPulseFrequency, null, true, false),
                new (AlienMotorDataItem.SignalType, null, true, false),
            };

        /// <summary>
        /// Technology and the two activity flags are read once, here. After this point
        /// IsItemRelevant works only from these stored values and does not query ActiveFeatureInfo
        /// again.
        /// </summary>
        public AlienMotorDataItemDependencies(IActiveFeatureInfo4DataItemDependencies activeFeatureInfo, bool isSiemensProduct)
        {
            ActiveFeatureInfo = activeFeatureInfo;
            IsSiemensProduct = isSiemensProduct;

            this.Technology = activeFeatureInfo.Technology;
            this.OutputFrequencyFeatureIsActive = activeFeatureInfo.IsOutputPulseFrequencyFeatureActive();
            this.SpeedLimitFeatureIsActive = activeFeatureInfo.IsSpeedLimitFeatureActive();
        }

        public bool IsMotorDataItemRelevant(AlienMotorDataItem dataItem)
        {
            // PowerConnType is handled before the table lookup. It is relevant exactly when the
            // product flag is false.
            if (dataItem == AlienMotorDataItem.PowerConnType)
            {
                return !IsSiemensProduct;
            }
            // This first lookup tells apart items that have no conditions at all, which are always
            // relevant, from items that have rows. Without this step, an unlisted item would fall
            // through to the second lookup, find no match and be reported as not relevant.
            if (ItemsInfo.Find(x => x.DataItem == dataItem) is null)
            {
                return true;
            }
            // For example, NoLoadSpeed has a single row that needs RotarySynchronous. With a
            // LinearSynchronous technology, that row fails the technology check, no row matches,
            // and the method returns false.
            if (ItemsInfo.Find(x => IsItemRelevant(dataItem, x)) is not null)
            {
                return true;
            }
            return false;
        }

        private bool IsItemRelevant(AlienMotorDataItem dataItem, AlienMotorItemDependencyInfo dependency)
        {
            if (dependency is null) return false;
            if (dependency.DataItem != dataItem) return false;
            // A row whose technology is null matches any technology. OutputPulseFrequency and
            // SignalType use such rows, so for them only the output-frequency condition matters.
            if (dependency.NeedsTechnology.HasValue && dependency.NeedsTechnology.Value != this.Technology) return false;
            // A feature condition is checked only when the row requires it. A false requirement
            // never excludes the item, whatever the feature's activity.
            if (dependency.NeedsOutputFrequencyFeatureActive && !OutputFrequencyFeatureIsActive) return false;
            if (dependency.NeedsSpeedLimitFeatureActive && !SpeedLimitFeatureIsActive) return false;
            return true;
        }
    }
}
