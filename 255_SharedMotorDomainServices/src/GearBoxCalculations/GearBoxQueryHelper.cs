using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;

namespace Shared.Motor.DomainServices.GearBoxCalculations
{
    /// <summary>
    /// Queries the gearbox products relevant for the given filter settings and loads.
    /// </summary>
    public static class GearBoxQueryHelper
    {
        /// <summary>
        /// Query for matching gearboxes
        /// </summary>
        /// <param name="dbAdapterForMotor">adapter to prerequisite data</param>
        /// <param name="productFilterSettings">Filter settings</param>
        /// <param name="gearedDimensioningSpecifications">The gearbox specifications (only to consider required dimSpecs for the DB query)</param>
        /// <param name="loadsOnGearboxOutput">Loads on the gearbox output side, used to derive the transmission ratio range from the motor speed filter (if present)</param>
        /// <param name="portfolioSettings">The motor portfolio settings</param>
        public static List<GearBoxProductData> QueryGearboxProducts(IDBAdapterForMotors dbAdapterForMotor, ProductFilterSettings productFilterSettings, GearedDimensioningSpecifications gearedDimensioningSpecifications,
            AllLoadsAtStage loadsOnGearboxOutput, MotorPortfolioSelectionSettings portfolioSettings)
        {
            // Without a database adapter an empty list is returned instead of null, so callers can
            // iterate directly.
            if (dbAdapterForMotor == null)
            {
                return new List<GearBoxProductData>();
            }

            // These stay null and are passed as such; the speed filter only narrows the ratio
            // range here.
            double? motorRatedSpeedMin = null;
            double? motorRatedSpeedMax = null;
            var motorSpeedFilter = productFilterSettings?.RangeFilter?.FirstOrDefault(x => x.CriteriaId == "ID_MotorDesiredSpeed");
            var gearboxRatioFilter = productFilterSettings?.RangeFilter?.FirstOrDefault(x => x.CriteriaId == "ID_GearboxTransmissionRatio");
            var outputSpeedMax = loadsOnGearboxOutput?.GetMaxWorkSpeed();
            var minRatio = 0.0;
            var maxRatio = double.MaxValue;
            // Ratio equals motor speed divided by output speed, e.g. motor speed 1500 and max
            // output speed 50 give a ratio of 30. Using the max output speed makes this the
            // smallest ratio that still reaches the motor speed bound.
            if (outputSpeedMax is { } outSpeed && motorSpeedFilter != null)
            {
                if (motorSpeedFilter.MinValue.HasValue)
                {
                    minRatio = motorSpeedFilter.MinValue.Value.Value / outSpeed;
                }

                if (motorSpeedFilter.MaxValue.HasValue)
                {
                    maxRatio = motorSpeedFilter.MaxValue.Value.Value / outSpeed;
                }
            }

            // An explicit ratio filter only narrows the speed-derived range; where both are set,
            // the tighter bound wins, so minRatio can end up above maxRatio.
            if (gearboxRatioFilter is { } ratioFilter)
            {
                if (ratioFilter.MinValue.HasValue)
                {
                    minRatio = Math.Max(minRatio, ratioFilter.MinValue.Value.Value);
                }

                if (ratioFilter.MaxValue.HasValue)
                {
                    maxRatio = Math.Min(maxRatio, ratioFilter.MaxValue.Value.Value);
                }
            }

            var relevantGearboxes = dbAdapterForMotor.GetRelevantGearboxes(productFilterSettings, gearedDimensioningSpecifications, portfolioSettings, minRatio, maxRatio,
                motorRatedSpeedMin, motorRatedSpeedMax);
            return relevantGearboxes;
        }
    }
}
