/*
 * Holds one record of linear motor basic data as init-only properties filled by a single
 * constructor. The record covers series identifiers, secondary section names, mass and dimensions,
 * air gap values, electrical constants, iron power loss, altitude and temperature limits, two
 * optional derating curves, a version string and product certificates. Value equality walks the
 * properties in declaration order. Strings use String.Equals, doubles (including the nullable
 * cover offset) use Significance.Compare.Double.IsEqual, and the series id, curves and
 * certificates use object.Equals. GetHashCode folds the same properties in the same order with the
 * multiplier 397. Under #nullable enable, reference properties without ? are declared
 * non-nullable.
 */
#nullable enable
using System;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Significance = Siemens.Sizer.Significance;

namespace Shared.Motor.DomainModel.ProductDataLinear
{
    public class LinearMotorPrimaryBasicData: EqualityComparerBase<LinearMotorPrimaryBasicData>
    {
        #region Properties

        /// <summary>
        /// Every property is init-only, so it can be set by the constructor or an object
        /// initializer but not reassigned afterwards. This keeps the inputs to GetHashCode fixed
        /// while an instance sits in a hash-based collection.
        /// </summary>
        public int SeriesId { get; init; }
        /// <summary>
        /// This property is declared non-nullable, but nothing enforces that at run time. The
        /// constructor stores null as given, and both String.Equals and GetHashCode accept null
        /// here.
        /// </summary>
        public string SeriesName { get; init; }
        public string SecondarySection { get; init; }
        public string SecondarySectionExt { get; init; }
        public double Mass { get; init; }
        public double LengthActive { get; init; }
        public double Length { get; init; }
        public double Width { get; init; }
        public double Height { get; init; }
        public double MinimalDistanceForJanus { get; init; }
        public double AirGap { get; init; }
        /// <summary>
        /// This is the only nullable double. In GetHashCode a null offset adds 0.
        /// </summary>
        public double? AirGapOffsetCover { get; init; }
        public double VoltageConstant { get; init; }
        public double StrandResistanceCold { get; init; }
        public double RotatingFieldInductanceTransverse { get; init; }
        public double RotatingFieldInductanceLongitudinal { get; init; }
        public double InductanceOfSeriesReactor { get; init; }
        public double PowerLossIron { get; init; }
        public double AltitudeMax { get; init; }
        public double TemperatureMax { get; init; }
        /// <summary>
        /// These curves are optional. Static object.Equals and the null check in GetHashCode both
        /// handle null.
        /// </summary>
        public CurveData2D? DeratingAirGapAttractionForce { get; init; }
        public CurveData2D? DeratingAirGapMotorForce { get; init; }
        public string Version { get; init; }
        public ProductCertificates ProductCertificates { get; init; }

        #endregion

        #region Constructor / Destructor

        /// <summary>
        /// Copies each argument into its property without validation or defaulting, so a null
        /// string or curve is stored as is.
        /// </summary>
        public LinearMotorPrimaryBasicData(int seriesId, string seriesName, string secondarySection,
            string secondarySectionExt, double mass, double lengthActive, double length,
            double width, double height, double minimalDistanceForJanus, double airGap, double? airGapOffsetCover, double voltageConstant,
            double strandResistanceCold, double rotatingFieldInductanceTransverse, double rotatingFieldInductanceLongitudinal,
            double inductanceOfSeriesReactor, double powerLossIron, double altitudeMax, double temperatureMax,
            CurveData2D? deratingAirGapAttractionForce, CurveData2D? deratingAirGapMotorForce,string version, ProductCertificates productCertificates)
        {
            SeriesId = seriesId;
            SeriesName = seriesName;
            SecondarySection = secondarySection;
            SecondarySectionExt = secondarySectionExt;
            Mass = mass;
            LengthActive = lengthActive;
            Length = length;
            Width = width;
            Height = height;
            MinimalDistanceForJanus = minimalDistanceForJanus;
            AirGap = airGap;
            AirGapOffsetCover = airGapOffsetCover;
            VoltageConstant = voltageConstant;
            StrandResistanceCold = strandResistanceCold;
            RotatingFieldInductanceTransverse = rotatingFieldInductanceTransverse;
            RotatingFieldInductanceLongitudinal = rotatingFieldInductanceLongitudinal;
            InductanceOfSeriesReactor = inductanceOfSeriesReactor;
            PowerLossIron = powerLossIron;
            AltitudeMax = altitudeMax;
            TemperatureMax = temperatureMax;
            DeratingAirGapAttractionForce = deratingAirGapAttractionForce;
            DeratingAirGapMotorForce = deratingAirGapMotorForce;
            Version = version;
            ProductCertificates = productCertificates;
        }
        #endregion
        #region EqualityComparerBase

        protected bool Equals(LinearMotorPrimaryBasicData other)
        {
            // Returns true early for the same reference. After that, each check returns false at
            // the first differing property, so the order only decides how soon a mismatch is
            // found, not the result.
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Static object.Equals on two ints boxes both and compares their values, so equal ids
            // pass.
            if (!Equals(SeriesId, other.SeriesId))
            {
                return false;
            }

            // Static String.Equals is ordinal and case-sensitive and treats two nulls as equal, so
            // names that differ only in letter case count as different.
            if (!String.Equals(SeriesName, other.SeriesName))
            {
                return false;
            }

            if (!String.Equals(SecondarySection, other.SecondarySection))
            {
                return false;
            }

            if (!String.Equals(SecondarySectionExt, other.SecondarySectionExt))
            {
                return false;
            }

            // This check and the next fifteen compare double-valued properties through
            // Significance.Compare.Double.IsEqual rather than with ==.
            if (!Significance.Compare.Double.IsEqual(Mass, other.Mass))
            {
                return false;
            }

            if (!Significance.Compare.Double.IsEqual(LengthActive, other.LengthActive))
            {
                return false;
            }

            if (!Significance.Compare.Double.IsEqual(Length, other.Length))
            {
                return false;
            }

            if (!Significance.Compare.Double.IsEqual(Width, other.Width))
            {
                return false;
            }

            if (!Significance.Compare.Double.IsEqual(Height, other.Height))
            {
                return false;
            }

            if (!Significance.Compare.Double.IsEqual(MinimalDistanceForJanus, other.MinimalDistanceForJanus))
            {
                return false;
            }

            if (!Significance.Compare.Double.IsEqual(AirGap, other.AirGap))
            {
                return false;
            }

            // The nullable offset is passed as double? to the same comparer.
            if (!Significance.Compare.Double.IsEqual(AirGapOffsetCover, other.AirGapOffsetCover))
            {
                return false;
            }

            if (!Significance.Compare.Double.IsEqual(VoltageConstant, other.VoltageConstant))
            {
                return false;
            }

            if (!Significance.Compare.Double.IsEqual(StrandResistanceCold, other.StrandResistanceCold))
            {
                return false;
            }

            if (!Significance.Compare.Double.IsEqual(RotatingFieldInductanceTransverse, other.RotatingFieldInductanceTransverse))
            {
                return false;
            }

            if (!Significance.Compare.Double.IsEqual(RotatingFieldInductanceLongitudinal, other.RotatingFieldInductanceLongitudinal))
            {
                return false;
            }

            if (!Significance.Compare.Double.IsEqual(InductanceOfSeriesReactor, other.InductanceOfSeriesReactor))
            {
                return false;
            }

            if (!Significance.Compare.Double.IsEqual(PowerLossIron, other.PowerLossIron))
            {
                return false;
            }

            if (!Significance.Compare.Double.IsEqual(AltitudeMax, other.AltitudeMax))
            {
                return false;
            }

            if (!Significance.Compare.Double.IsEqual(TemperatureMax, other.TemperatureMax))
            {
                return false;
            }

            // Two null curves are equal and a null on one side is not. Otherwise CurveData2D's own
            // Equals decides.
            if (!Equals(DeratingAirGapAttractionForce, other.DeratingAirGapAttractionForce))
            {
                return false;
            }

            if (!Equals(DeratingAirGapMotorForce, other.DeratingAirGapMotorForce))
            {
                return false;
            }

            if (!String.Equals(Version, other.Version))
            {
                return false;
            }

            // This is the last check, so reaching the final return means all 24 properties
            // matched.
            if (!Equals(ProductCertificates, other.ProductCertificates))
            {
                return false;
            }

            return true;
        }

        #endregion

        #region Object overrides

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // This requires an exact runtime type match, so a derived instance never equals a base
            // instance.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((LinearMotorPrimaryBasicData) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The hash is seeded with SeriesId itself, and each step multiplies by 397 and
                // XORs in the next property, with null references adding 0. For example, SeriesId
                // 5 with a null SeriesName gives 5*397 ^ 0 = 1985 after the second step. The
                // unchecked block makes overflowing products wrap instead of throwing.
                var hashCode = SeriesId;
                hashCode = (hashCode * 397) ^ (SeriesName != null ? SeriesName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (SecondarySection != null ? SecondarySection.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (SecondarySectionExt != null ? SecondarySectionExt.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Mass.GetHashCode();
                hashCode = (hashCode * 397) ^ LengthActive.GetHashCode();
                hashCode = (hashCode * 397) ^ Length.GetHashCode();
                hashCode = (hashCode * 397) ^ Width.GetHashCode();
                hashCode = (hashCode * 397) ^ Height.GetHashCode();
                hashCode = (hashCode * 397) ^ MinimalDistanceForJanus.GetHashCode();
                hashCode = (hashCode * 397) ^ AirGap.GetHashCode();
                // The ?. and ?? operators give 0 for a null offset, matching the 0 used for null
                // references.
                hashCode = (hashCode * 397) ^ (AirGapOffsetCover?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ VoltageConstant.GetHashCode();
                hashCode = (hashCode * 397) ^ StrandResistanceCold.GetHashCode();
                hashCode = (hashCode * 397) ^ RotatingFieldInductanceTransverse.GetHashCode();
                hashCode = (hashCode * 397) ^ RotatingFieldInductanceLongitudinal.GetHashCode();
                hashCode = (hashCode * 397) ^ InductanceOfSeriesReactor.GetHashCode();
                hashCode = (hashCode * 397) ^ PowerLossIron.GetHashCode();
                hashCode = (hashCode * 397) ^ AltitudeMax.GetHashCode();
                hashCode = (hashCode * 397) ^ TemperatureMax.GetHashCode();
                hashCode = (hashCode * 397) ^ (DeratingAirGapAttractionForce != null ? DeratingAirGapAttractionForce.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (DeratingAirGapMotorForce != null ? DeratingAirGapMotorForce.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Version != null ? Version.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (int) ProductCertificates;
                return hashCode;
            }
        }

        #endregion
    }

}
