/*
 * Aggregates a line module's dimensioning status from a power part, a misc part, derating factors,
 * and an environment status and database-availability result held by DimensioningStatusBase.
 * Ok_Applicability folds these into one result through SumStateCalculator. Serialization flattens
 * every part into one SerializationInfo: each part writes its own named entries and ignores names
 * it does not recognise. Clone, Equals and GetHashCode each cover the same five pieces.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.Common.Validation;
using System.Runtime.Serialization;
using Shared.Common.DomainModel.Commons;

namespace Shared.Converter.DomainModel.LineModule.Validation
{
    [Serializable]
    public class LineModuleDimensioningStatus : DimensioningStatusBase, ICloneable<LineModuleDimensioningStatus>, ISerializable
    {
        public DimensioningStatusPower Power { get; }
        public DimensioningStatusMisc DimensioningStatusMisc { get; }

        public DeratingFactors DeratingFactors { get; }

        /// <summary>
        /// Combines six power results. Ok_LineModule_Power_Overload is not among the inputs, so its
        /// value has no effect on Ok_Power.
        /// </summary>
        public ValidationResult Ok_Power => SumStateCalculator.GetSumState(
            [
                this.Power.Ok_LineModule_Power_Thermal_Utilization,
                this.Power.Ok_LineModule_Power_Thermal,
                this.Power.Ok_LineModule_Power_Max_Utilization,
                this.Power.Ok_LineModule_Power_Max,
                this.Power.Ok_LineModule_Power_ThermalRegenerative,
                this.Power.Ok_LineModule_Power_MaxRegenerative
            ]);

        /// <summary>
        /// Combines the power sum, database availability, and the environment and misc sums into
        /// the overall applicability result that overrides the base.
        /// </summary>
        public override ValidationResult Ok_Applicability => SumStateCalculator.GetSumState(
            [
                this.Ok_Power,
                this.Ok_ProductAvailableInDatabase,
                this.Environment.SumState,
                this.DimensioningStatusMisc.SumState
            ]);

        public LineModuleDimensioningStatus(DimensioningStatusPower dimensioningStatusPower, DimensioningStatusEnvironment environment, DimensioningStatusMisc dimensioningStatusMisc, ValidationResult productAvailableInDataBase, DeratingFactors deratingFactors) : base(productAvailableInDataBase, environment)
        {
            this.Power = dimensioningStatusPower;
            this.DimensioningStatusMisc = dimensioningStatusMisc;
            this.DeratingFactors = deratingFactors;
        }

        /// <summary>
        /// The base reads its entries first, then each part builds itself from the same info. This
        /// works only because every part ignores keys it does not own.
        /// </summary>
        public LineModuleDimensioningStatus(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            this.Power = new DimensioningStatusPower(info, context);
            this.DeratingFactors = new DeratingFactors(info, context);
            this.DimensioningStatusMisc = new DimensioningStatusMisc(info, context);
        }

        public LineModuleDimensioningStatus()
        {
            this.Power = new DimensioningStatusPower();
            this.DeratingFactors = new DeratingFactors();
            this.DimensioningStatusMisc = new DimensioningStatusMisc();
        }

        /// <summary>
        /// Declared with new, so it hides rather than overrides the base Clone. The
        /// null-conditional calls pass null for any missing part instead of throwing.
        /// </summary>
        public new LineModuleDimensioningStatus Clone() => new LineModuleDimensioningStatus(this.Power?.Clone(), this.Environment?.Clone(), this.DimensioningStatusMisc?.Clone(), this.Ok_ProductAvailableInDatabase, this.DeratingFactors?.Clone());

        public override bool Equals(object? obj)
        {
            if (obj is not LineModuleDimensioningStatus other)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!this.Power.ObjectsEqual(other.Power))
            {
                return false;
            }
            if (!this.DeratingFactors.ObjectsEqual(other.DeratingFactors))
            {
                return false;
            }
            if (!this.Environment.ObjectsEqual(other.Environment))
            {
                return false;
            }
            if (!this.DimensioningStatusMisc.ObjectsEqual(other.DimensioningStatusMisc))
            {
                return false;
            }

            if (!this.Ok_ProductAvailableInDatabase.Equals(other.Ok_ProductAvailableInDatabase))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(this.Power, this.Environment, this.DimensioningStatusMisc, this.Ok_ProductAvailableInDatabase, this.DeratingFactors);
        }


        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info is null)
            {
                throw new ArgumentNullException(nameof(info), $"serialization info is null");
            }

            // The base entries go in first, then each part adds its own. A duplicate key across
            // parts would make AddValue throw.
            base.GetObjectData(info, context);

            this.Power.GetObjectData(info, context);

            this.DeratingFactors.GetObjectData(info, context);

            this.DimensioningStatusMisc.GetObjectData(info, context);

        }
    }
}
