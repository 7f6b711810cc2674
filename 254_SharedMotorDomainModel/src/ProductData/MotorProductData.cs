/*
 * Holds one motor product as an immutable record: its identifier, merged product id, basic data,
 * operational data, curves and a flag for operational data. It defines value equality and a hash
 * over all six members, and derives fuzzy dimensioning specification data from them. The
 * specification data takes the motor's efficiency class in the energy class system of the
 * requested class. Its power is the rated power, or the catalog rated power at frequencies 87 and
 * 104.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.MagicFuzzyDimensioningSpecifications;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using System.Collections.Generic;

namespace Shared.Motor.DomainModel.ProductData
{
    /// <summary>
    /// Both DataId accessors return an empty string when the base type id has no order number, so
    /// the debugger shows blanks rather than throwing.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{DataId.GetBaseTypeOrderNumber()}, {DataId.GetBaseTypeShortOptions()}")]
    public class MotorProductData
        : EqualityComparerBase<MotorProductData>, IMagicFuzzyDimensioningSpecificationsData, IMotorListSortable
    {
        public MotorProductDataId DataId { get; }

        public ProductId OrderNumberAndShortOptionsMerged { get; }

        public MotorBasicData BasicData { get; }

        public MotorOperationalData OperationalData { get; }

        public MotorCurves Curves { get; }

        public bool IsOperationalDataAvailable { get; }

        public MotorProductData(MotorProductDataId dataId, ProductId orderNumberAndShortOptionsMerged, MotorBasicData basicData, MotorOperationalData operationalData, MotorCurves curves, bool isOperationalDataAvailable)
        {
            DataId = dataId;
            OrderNumberAndShortOptionsMerged = orderNumberAndShortOptionsMerged;
            BasicData = basicData;
            OperationalData = operationalData;
            Curves = curves;
            IsOperationalDataAvailable = isOperationalDataAvailable;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            if (obj is null)
                return false;

            // Exact runtime type match: a derived instance never equals a base instance with the
            // same members, which keeps Equals symmetric.
            if (obj.GetType() != GetType())
                return false;

            if (obj is not MotorProductData other)
                return false;

            // Each member is compared with its default comparer, so two null members count as
            // equal and a null never equals a non-null.
            if (!EqualityComparer<MotorProductDataId>.Default.Equals(DataId, other.DataId))
                return false;

            if (!EqualityComparer<ProductId>.Default.Equals(OrderNumberAndShortOptionsMerged, other.OrderNumberAndShortOptionsMerged))
                return false;

            if (!EqualityComparer<MotorBasicData>.Default.Equals(BasicData, other.BasicData))
                return false;

            if (!EqualityComparer<MotorOperationalData>.Default.Equals(OperationalData, other.OperationalData))
                return false;

            if (!EqualityComparer<MotorCurves>.Default.Equals(Curves, other.Curves))
                return false;

            if (IsOperationalDataAvailable != other.IsOperationalDataAvailable)
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Built from the same six members Equals checks, so equal objects hash alike; a
                // null member adds 0, and unchecked lets the multiply-by-397 steps wrap on
                // overflow.
                int hash = IsOperationalDataAvailable.GetHashCode();
                hash = hash * 397 ^ (DataId is not null ? DataId.GetHashCode() : 0);
                hash = hash * 397 ^ (OrderNumberAndShortOptionsMerged is not null ? OrderNumberAndShortOptionsMerged.GetHashCode() : 0);
                hash = hash * 397 ^ (BasicData is not null ? BasicData.GetHashCode() : 0);
                hash = hash * 397 ^ (OperationalData is not null ? OperationalData.GetHashCode() : 0);
                hash = hash * 397 ^ (Curves is not null ? Curves.GetHashCode() : 0);
                return hash;
            }
        }

        public MagicFuzzyDimensioningSpecificationData GetFuzzyDimensioningSpecificationData(EfficiencyClass dimSpecEfficiencyClass)
        {
            // Callers get null whenever operational data is flagged unavailable, without
            // OperationalData being read.
            if (!IsOperationalDataAvailable)
                return null;

            // Stays null when the requested class belongs to none of the EU, US or China systems,
            // and is passed on as null.
            EfficiencyClass? efficiencyClassSpecifiedMotor;

            // The requested class only chooses the system: an EU-system request always yields
            // OperationalData.EfficiencyClassEu, whatever that value is.
            if (dimSpecEfficiencyClass.IsEnergyClassSystemEu())
            {
                efficiencyClassSpecifiedMotor = OperationalData.EfficiencyClassEu;
            }
            else if (dimSpecEfficiencyClass.IsEnergyClassSystemUs())
            {
                efficiencyClassSpecifiedMotor = OperationalData.EfficiencyClassUs;
            }
            else if (dimSpecEfficiencyClass.IsEnergyClassSystemChina())
            {
                efficiencyClassSpecifiedMotor = OperationalData.EfficiencyClassChina;
            }
            else
            {
                efficiencyClassSpecifiedMotor = null;
            }

            // Frequency is read only when a catalog rated power exists, through && short-circuit,
            // and must then have a value. For example, a catalog power with frequency 87 takes the
            // first branch, and frequency 50 falls through to RatedPower.
            if (OperationalData.RatedPowerCatalog.HasValue && 
                (OperationalData.Frequency.Value.IsEqual(87) || OperationalData.Frequency.Value.IsEqual(104)))
            {
                //VZD-3129 - special logic for ratedPowerCatalog
                return new MagicFuzzyDimensioningSpecificationData(efficiencyClassSpecifiedMotor, OperationalData.RatedPowerCatalog.Value.Value, BasicData.ShaftHeight.Value);
            }
            else
            {
                // Both branches read ShaftHeight.Value, so shaft height must be set whenever
                // operational data is available.
                return new MagicFuzzyDimensioningSpecificationData(efficiencyClassSpecifiedMotor, OperationalData.RatedPower.Value, BasicData.ShaftHeight.Value);
            }
        }
    }
}
