/*
 * Stores the dimensions, masses, cooling-profile and pressure-drop values of one linear motor
 * secondary section, with value equality. All properties are get-only and are filled once by the
 * constructor, so an instance cannot change after it is built. Equals(object) rules out null,
 * identical references and other runtime types, then hands off to the typed Equals. That method
 * compares the section type and profile count exactly and every floating value through
 * Double.IsEqual. GetHashCode chains the values through a multiply-by-397 and XOR sequence.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.Significance.Compare;
using Double = Siemens.Sizer.Significance.Compare.Double;


namespace Shared.Motor.DomainModel.ProductDataLinear
{
    /// <summary>
    /// Class containing secondary data (from ProductDataLinear).
    /// Created using Motor TableConverter.
    /// </summary>
    public class LinearMotorSecondaryData : EqualityComparerBase<LinearMotorSecondaryData>
    {
        #region Properties 
        /// <summary>
        /// The get-only properties below have no setter of any kind, so the constructor is the only
        /// place where they receive values.
        /// </summary>
        public SecondarySectionType SecondaryType { get; }
        /// <summary>
        /// This is the only integer property, and Equals compares it exactly.
        /// </summary>
        public int CoolingProfileCount { get; }
        public double PolePitch { get; }
        public double Mass { get; }
        public double MassCoolingProfilesProportional { get; }
        public double MassContinuousCoverProportional { get; }
        public double MassSegmentedCoverProportional { get; }
        public double MassEndpieceContinuousCover { get; }
        public double MassEndpieceParallelCooling { get; }
        public double MassEndpieceSingleSidedCooling { get; }
        public double Length { get; }
        public double LengthEndpieceContinuousCover { get; }
        public double LengthEndpieceParallelCooling { get; }
        /// <summary>
        /// This is the only nullable property; it may hold no value, unlike its sibling endpiece
        /// lengths.
        /// </summary>
        public double? LengthEndpieceSingleSidedCooling { get; }
        public double Width { get; }
        public double WidthWithCoolingProfiles { get; }

        /// <summary>
        /// The height/distance from bottom to mid/axis-height/center of a motor shaft 
        /// </summary>
        public double Heigth { get; }
        public double HeigthWithCoolingProfiles { get; }
        public double MaxDissipatedThermalOutputCoolingProfile { get; }
        public double PressureDropPerMeterCoolingProfile { get; }
        public double PressureDropCouplingPoint { get; }
        public double PressureDropCombiDistributer { get; }
        public double PressureDropCombiAdapter { get; }
        public double PressureDropCombiEndPiece { get; }
        public double FlowRateCoolingProfile { get; }
        #endregion 
        #region Constructor

        /// <summary>
        /// Assigns each argument straight to its property, with no range or consistency check. For
        /// example, WidthWithCoolingProfiles is not required to be at least Width.
        /// </summary>
        public LinearMotorSecondaryData(SecondarySectionType secondaryType, int coolingProfileCount, double polePitch, double mass,
            double massCoolingProfilesProportional,
            double massContinuousCoverProportional,
            double massSegmentedCoverProportional,
            double massEndpieceContinuousCover,
            double massEndpieceParallelCooling,
            double massEndpieceSingleSidedCooling,
            double length,
            double lengthEndpieceContinuousCover,
            double lengthEndpieceParallelCooling,
            double? lengthEndpieceSingleSidedCooling,
            double width,
            double widthWithCoolingProfiles,
            double heigth,
            double heigthWithCoolingProfiles,
            double maxDissipatedThermalOutputCoolingProfile,
            double pressureDropPerMeterCoolingProfile,
            double pressureDropCouplingPoint,
            double pressureDropCombiDistributer,
            double pressureDropCombiAdapter,
            double pressureDropCombiEndPiece,
            double flowRateCoolingProfile)
        {
            // Each assignment is independent of the others, so their order has no effect.
            SecondaryType = secondaryType;
            CoolingProfileCount = coolingProfileCount;
            PolePitch = polePitch;
            Mass = mass;
            MassCoolingProfilesProportional = massCoolingProfilesProportional;
            MassContinuousCoverProportional = massContinuousCoverProportional;
            MassSegmentedCoverProportional = massSegmentedCoverProportional;
            MassEndpieceContinuousCover = massEndpieceContinuousCover;
            MassEndpieceParallelCooling = massEndpieceParallelCooling;
            MassEndpieceSingleSidedCooling = massEndpieceSingleSidedCooling;
            Length = length;
            LengthEndpieceContinuousCover = lengthEndpieceContinuousCover;
            LengthEndpieceParallelCooling = lengthEndpieceParallelCooling;
            LengthEndpieceSingleSidedCooling = lengthEndpieceSingleSidedCooling;
            Width = width;
            WidthWithCoolingProfiles = widthWithCoolingProfiles;
            Heigth = heigth;
            HeigthWithCoolingProfiles = heigthWithCoolingProfiles;
            MaxDissipatedThermalOutputCoolingProfile = maxDissipatedThermalOutputCoolingProfile;
            PressureDropPerMeterCoolingProfile = pressureDropPerMeterCoolingProfile;
            PressureDropCouplingPoint = pressureDropCouplingPoint;
            PressureDropCombiDistributer = pressureDropCombiDistributer;
            PressureDropCombiAdapter = pressureDropCombiAdapter;
            PressureDropCombiEndPiece = pressureDropCombiEndPiece;
            FlowRateCoolingProfile = flowRateCoolingProfile;
        }

        #endregion

        #region Equality Implementation

        /// <summary>
        /// Walks the properties in declaration order and returns false at the first difference. The
        /// parameter is not null-checked; the call from Equals(object) guarantees it is not null.
        /// </summary>
        protected bool Equals(LinearMotorSecondaryData other)
        {

            // The section type and the profile count are checked first, so instances with
            // different discrete values are rejected before any floating-point comparison runs.
            if (SecondaryType != other.SecondaryType)
            {
                return false;
            }

            if (CoolingProfileCount != other.CoolingProfileCount)
            {
                return false;
            }


            // Every double property from here on is compared through Double.IsEqual and never with
            // ==.
            if (!Double.IsEqual(PolePitch, other.PolePitch))
            {
                return false;
            }


            if (!Double.IsEqual(Mass, other.Mass))
            {
                return false;
            }


            if (!Double.IsEqual(MassCoolingProfilesProportional, other.MassCoolingProfilesProportional))
            {
                return false;
            }


            if (!Double.IsEqual(MassContinuousCoverProportional, other.MassContinuousCoverProportional))
            {
                return false;
            }


            if (!Double.IsEqual(MassSegmentedCoverProportional, other.MassSegmentedCoverProportional))
            {
                return false;
            }


            if (!Double.IsEqual(MassEndpieceContinuousCover, other.MassEndpieceContinuousCover))
            {
                return false;
            }


            if (!Double.IsEqual(MassEndpieceParallelCooling, other.MassEndpieceParallelCooling))
            {
                return false;
            }


            if (!Double.IsEqual(MassEndpieceSingleSidedCooling, other.MassEndpieceSingleSidedCooling))
            {
                return false;
            }


            if (!Double.IsEqual(Length, other.Length))
            {
                return false;
            }


            if (!Double.IsEqual(LengthEndpieceContinuousCover, other.LengthEndpieceContinuousCover))
            {
                return false;
            }


            if (!Double.IsEqual(LengthEndpieceParallelCooling, other.LengthEndpieceParallelCooling))
            {
                return false;
            }


            // Both nullable values are passed as they are, including when one or both hold no
            // value.
            if (!Double.IsEqual(LengthEndpieceSingleSidedCooling, other.LengthEndpieceSingleSidedCooling))
            {
                return false;
            }


            if (!Double.IsEqual(Width, other.Width))
            {
                return false;
            }


            if (!Double.IsEqual(WidthWithCoolingProfiles, other.WidthWithCoolingProfiles))
            {
                return false;
            }


            if (!Double.IsEqual(Heigth, other.Heigth))
            {
                return false;
            }


            if (!Double.IsEqual(HeigthWithCoolingProfiles, other.HeigthWithCoolingProfiles))
            {
                return false;
            }


            // The argument is only wrapped onto a second line; it is the same kind of comparison
            // as the ones above.
            if (!Double.IsEqual(MaxDissipatedThermalOutputCoolingProfile,
                other.MaxDissipatedThermalOutputCoolingProfile))
            {
                return false;
            }


            if (!Double.IsEqual(PressureDropPerMeterCoolingProfile,
                other.PressureDropPerMeterCoolingProfile))
            {
                return false;
            }


            if (!Double.IsEqual(PressureDropCouplingPoint, other.PressureDropCouplingPoint))
            {
                return false;
            }


            if (!Double.IsEqual(PressureDropCombiDistributer, other.PressureDropCombiDistributer))
            {
                return false;
            }


            if (!Double.IsEqual(PressureDropCombiAdapter, other.PressureDropCombiAdapter))
            {
                return false;
            }


            if (!Double.IsEqual(PressureDropCombiEndPiece, other.PressureDropCombiEndPiece))
            {
                return false;
            }


            if (!Double.IsEqual(FlowRateCoolingProfile, other.FlowRateCoolingProfile))
            {
                return false;
            }

            // Reached only when every property compared equal.
            return true;
        }


        /// <summary>
        /// Checking null, then the same reference, then the exact runtime type means a subclass
        /// instance never equals a base instance, and the cast in the last step cannot fail.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // GetType compares exact runtime types, which is stricter than an is check.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((LinearMotorSecondaryData) obj);
        }

        /// <summary>
        /// Each step multiplies the running value by 397 and XORs in the next property's hash.
        /// Equal field values therefore always produce the same result.
        /// </summary>
        public override int GetHashCode()
        {
            // unchecked lets the products wrap around on overflow instead of throwing, which is
            // the intended behaviour for a hash.
            unchecked
            {
                // The chain is seeded from the section type. Each following line then mixes in one
                // more property in declaration order.
                var hashCode = 
                              (SecondaryType.GetHashCode() * 397) ^ 
                              SecondaryType.GetHashCode();
                hashCode = (hashCode * 397) ^ PolePitch.GetHashCode();
                hashCode = (hashCode * 397) ^ Mass.GetHashCode();
                hashCode = (hashCode * 397) ^ MassCoolingProfilesProportional.GetHashCode();
                hashCode = (hashCode * 397) ^ MassContinuousCoverProportional.GetHashCode();
                hashCode = (hashCode * 397) ^ MassSegmentedCoverProportional.GetHashCode();
                hashCode = (hashCode * 397) ^ MassEndpieceContinuousCover.GetHashCode();
                hashCode = (hashCode * 397) ^ MassEndpieceParallelCooling.GetHashCode();
                hashCode = (hashCode * 397) ^ MassEndpieceSingleSidedCooling.GetHashCode();
                hashCode = (hashCode * 397) ^ Length.GetHashCode();
                hashCode = (hashCode * 397) ^ LengthEndpieceContinuousCover.GetHashCode();
                hashCode = (hashCode * 397) ^ LengthEndpieceParallelCooling.GetHashCode();
                // When the nullable length has no value, Nullable<double>.GetHashCode returns 0,
                // so no null check is needed.
                hashCode = (hashCode * 397) ^
                           (LengthEndpieceSingleSidedCooling.GetHashCode());
                hashCode = (hashCode * 397) ^ Width.GetHashCode();
                hashCode = (hashCode * 397) ^ WidthWithCoolingProfiles.GetHashCode();
                hashCode = (hashCode * 397) ^ Heigth.GetHashCode();
                hashCode = (hashCode * 397) ^ HeigthWithCoolingProfiles.GetHashCode();
                hashCode = (hashCode * 397) ^ MaxDissipatedThermalOutputCoolingProfile.GetHashCode();
                hashCode = (hashCode * 397) ^ PressureDropPerMeterCoolingProfile.GetHashCode();
                hashCode = (hashCode * 397) ^ PressureDropCouplingPoint.GetHashCode();
                hashCode = (hashCode * 397) ^ PressureDropCombiDistributer.GetHashCode();
                hashCode = (hashCode * 397) ^ PressureDropCombiAdapter.GetHashCode();
                hashCode = (hashCode * 397) ^ PressureDropCombiEndPiece.GetHashCode();
                hashCode = (hashCode * 397) ^ FlowRateCoolingProfile.GetHashCode();
                // The wrapped int may be negative, which is valid for a hash code.
                return hashCode;
            }
        }

        #endregion
    }
}
