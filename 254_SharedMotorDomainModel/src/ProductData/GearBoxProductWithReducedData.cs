/*
 * Holds only the general, mechanical and matching data of a gearbox product and gives value
 * equality over those three parts. CreateFrom builds one from a full product record. Equals treats
 * the matching list as a multiset, in the same way as the full record does.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Motor.DomainModel.ProductData
{
    public sealed class GearBoxProductWithReducedData : EqualityComparerBase<GearBoxProductWithReducedData>
    {
        #region C'tor

        public GearBoxProductWithReducedData(GearBoxGeneralData generalData, GearBoxMechanicalData mechanicalData, List<GearBoxMatchingData> matchingData)
        {
            GeneralData = generalData;
            MechanicalData = mechanicalData;
            MatchingData = matchingData;
        }

        #endregion

        #region Properties

        public GearBoxGeneralData GeneralData { get; }

        public GearBoxMechanicalData MechanicalData { get; }

        public List<GearBoxMatchingData> MatchingData { get; }

        #endregion

        #region Public methods

        /// <summary>
        /// References are copied, not contents. The result shares the source's MatchingData list,
        /// so a change to that list shows in both objects. The worm, planetary and thermal blocks
        /// are dropped. A null argument throws NullReferenceException on member access.
        /// </summary>
        public static GearBoxProductWithReducedData CreateFrom(GearBoxProductData gbProductData)
        {
            return new GearBoxProductWithReducedData(gbProductData.GeneralData, gbProductData.MechanicalData, gbProductData.MatchingData);
        }

        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is not GearBoxProductWithReducedData other)
            {
                return false;
            }

            if (!EqualityComparer<GearBoxGeneralData>.Default.Equals(GeneralData, other.GeneralData))
            {
                return false;
            }

            if (!EqualityComparer<GearBoxMechanicalData>.Default.Equals(MechanicalData, other.MechanicalData))
            {
                return false;
            }

            // A null MatchingData is equal only to another null MatchingData.
            if (MatchingData is null || other.MatchingData is null)
            {
                return MatchingData is null && other.MatchingData is null;
            }

            if (MatchingData.Count != other.MatchingData.Count)
            {
                return false;
            }

            // The count of each entry must agree in both lists, so order is ignored but duplicates
            // matter: [a, a, b] differs from [a, b, b].
            foreach (var entry in MatchingData)
            {
                if (MatchingData.Count(m => m.Equals(entry)) != other.MatchingData.Count(m => m.Equals(entry)))
                {
                    return false;
                }
            }

            return true;
        }

        public override int GetHashCode()
        {
            // HashCode.Combine mixes the two blocks with a single hash for the whole list, which
            // comes from the GetEnumerableHashCode extension.
            return HashCode.Combine(GeneralData, MechanicalData, MatchingData.GetEnumerableHashCode());
        }

        #endregion
    }
}
