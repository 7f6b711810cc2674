/*
 * Pairs a gearbox product with its category, the loads at its input and the result set from either
 * a Simogear or a planetary calculation, and sums those results up in one check state.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;

namespace Shared.Motor.DomainServices.GearBoxCalculations
{
    public class GearBoxWithResults
    {
        /// <summary>
        /// planetaryGearboxResults defaults to null, so a caller that only has Simogear results can
        /// leave it out.
        /// </summary>
        public GearBoxWithResults(GearBoxProductData productData, GearboxCategory gearboxCategory, AllLoadsAtStage loadsOnGearboxInput, 
            SimogearGearboxResults simogearGearboxResults, PlanetaryGearboxResults planetaryGearboxResults = null)
        {
            ProductData = productData;
            GearboxCategory = gearboxCategory;
            LoadsOnGearboxInput = loadsOnGearboxInput;
            SimogearGearboxResults = simogearGearboxResults;
            PlanetaryGearboxResults = planetaryGearboxResults;
        }

        public GearBoxProductData ProductData { get; }

        public GearboxCategory GearboxCategory { get; }

        public AllLoadsAtStage LoadsOnGearboxInput { get; }

        public SimogearGearboxResults SimogearGearboxResults { get; }

        public PlanetaryGearboxResults PlanetaryGearboxResults { get; }


        /// <summary>
        /// Simogear results take precedence, so if both result objects are set the planetary state
        /// is ignored, and with neither set the gearbox counts as Irrelevant rather than failed.
        /// </summary>
        public ValidationResult CheckState
        {
            get
            {
                if (SimogearGearboxResults != null)
                {
                    return SimogearGearboxResults.SumState;
                }
                if (PlanetaryGearboxResults != null)
                {
                    return PlanetaryGearboxResults.SumState;
                }

                return ValidationResult.Irrelevant;
            }
        }
    }
}
