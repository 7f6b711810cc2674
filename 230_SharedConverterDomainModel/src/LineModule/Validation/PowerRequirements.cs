/*
 * Pairs a DimensioningResults with the DimensioningStatusPower judged for it, storing both
 * read-only exactly as passed to the constructor, without checks.
 */
using Shared.Converter.DomainModel.Common.Validation;

namespace Shared.Converter.DomainModel.LineModule.Validation
{
    public class PowerRequirements
    {
        public DimensioningResults DimensioningResults { get; }
        public DimensioningStatusPower DimensioningStatusPower { get; }

        public PowerRequirements(DimensioningResults dimensioningResults, DimensioningStatusPower dimensioningStatusPower)
        {
            this.DimensioningResults = dimensioningResults;
            this.DimensioningStatusPower = dimensioningStatusPower;
        }

    }
}
