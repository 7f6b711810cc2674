/*
 * Wraps the selected products at both cable ends as input to
 * SS_GetPossiblePowerConnectionVariants, with value equality and copying.
 */
using Shared.Cable.ApplicationServices.Common;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Cable.ApplicationServices.SS_GetPossiblePowerConnectionVariants
{
    /// <summary>
    /// - Input parameters for the application service SS_GetPossiblePowerConnectionVariants
    /// </summary>
    public class GetPossiblePowerConnectionVariantsInput : EqualityComparerBase<GetPossiblePowerConnectionVariantsInput>, ICloneable<GetPossiblePowerConnectionVariantsInput>
    {
        /// <summary>
        /// - selected colliding product infos
        /// </summary>
        public SelectedProductInfoAtCableEnds SelectedProductInfo { get; }

        /// <summary>
        /// - constructor
        /// </summary>
        public GetPossiblePowerConnectionVariantsInput(SelectedProductInfoAtCableEnds selectedProductInfo)
        {
            // Rejecting null here lets Clone call SelectedProductInfo.Clone and lets Equals and
            // GetHashCode use the member without a null check.
            SelectedProductInfo = selectedProductInfo ?? throw new ArgumentNullException(nameof(selectedProductInfo));
        }

        public GetPossiblePowerConnectionVariantsInput Clone() => new GetPossiblePowerConnectionVariantsInput(SelectedProductInfo.Clone());

        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is null)
            {
                return false;
            }

            if (obj is not GetPossiblePowerConnectionVariantsInput other)
            {
                return false;
            }

            // Delegates to the default comparer, so equality is that of
            // SelectedProductInfoAtCableEnds itself.
            if (!EqualityComparer<SelectedProductInfoAtCableEnds>.Default.Equals(SelectedProductInfo, other.SelectedProductInfo))
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Hashes only the member that Equals compares, keeping equal inputs at equal hash codes.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(SelectedProductInfo);
    }
}
