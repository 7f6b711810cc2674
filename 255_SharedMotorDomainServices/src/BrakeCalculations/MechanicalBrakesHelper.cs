/*
 * Picks the mechanical brake product for a motor by one of two routes. The configuration route
 * looks up the brake id from the configuration consequences in the database adapter. The standard
 * route asks the adapter for candidate brakes and filters them by motor order number and short
 * options. GetRequiredMechanicalBrake chooses the route from useConfiguration alone. The standard
 * route searches only when the dimension specs call for a brake, and both routes return null when
 * no brake is found.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.MechanicalBrake;
using System;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainServices.BrakeCalculations;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.ConfigurationEngine;
using Siemens.Sizer.Significance;

namespace Shared.Motor.DomainServices.BrakeCalculations
{
    /// <summary>
    /// Stateless helpers. GetRelevantBrake keeps products where some matching-data entry pairs a
    /// mergeable order number with matching short options, and the standard route feeds its
    /// candidates through it.
    /// </summary>
    public class MechanicalBrakesHelper
    {
        /// <summary>
        /// Finds the relevant brake based on given motor details
        /// </summary>
        /// <param name="motorOrderNumber"> motor order number </param>
        /// <param name="motorShortOptions"> motor specific options</param>
        /// <param name="allBrakeProducts"> all brake products</param>
        /// <returns> the relevant mechanical brake product data</returns>
        public static MechanicalBrakeProductData GetRelevantBrake(string motorOrderNumber, string motorShortOptions, IReadOnlyList<MechanicalBrakeProductData> allBrakeProducts)
        {
            // select brake matching the pre-requisites (both order-number and short options are matching)
            var accessories = allBrakeProducts.Where(br => br.MatchingData.Find(matchingData => OrderNumberOperations.IsMergeable(motorOrderNumber, matchingData.MatchMotorOrderNumber) &&
            OrderNumberOperations.MatchShortOptionsExtended(motorShortOptions, matchingData.MatchMotorShortOptions, string.Empty)) != null).ToList();


            // select brake matching defaultBrake
            var defaultAccessories = accessories.Where(br => br.MatchingData.Find(matchingData => matchingData.IsDefaultBrake) != null).ToList();
            // A product counts as default when any of its matching-data entries is flagged, even
            // an entry other than the one that matched. The first default product wins, otherwise
            // the first qualifying one, so the input order decides between equal candidates.
            if (defaultAccessories.Count > 0)
                return defaultAccessories[0];
            else if (accessories.Count > 0)
                return accessories[0];

            return null;
        }

        /// <summary>
        /// Gets the required mechanical brake. Determing from config.
        /// </summary>
        /// <param name="useConfiguration">if config used or standard brake</param>
        public static MechanicalBrakeProductData GetRequiredMechanicalBrake(IDBAdapterForMotors dbAdapterForMotor,
                                                                            MotorConfigurationConsequences consequences,
                                                                            bool useConfiguration,
                                                                            BrakeRequired? brakeRequiredFromDimSpecs,
                                                                            string motorOrderNumber,
                                                                            string motorShortOptions,
                                                                            Action<string> logAction = null)
        {
            // The standard route ignores consequences and logAction, and the configuration route
            // ignores the dimension-spec, order-number and short-option arguments.
            return useConfiguration ?
                GetMechanicalBrakeRequiredByConfig(dbAdapterForMotor, consequences, logAction) :
                GetMechanicalBrakeStandard(dbAdapterForMotor, brakeRequiredFromDimSpecs, motorOrderNumber, motorShortOptions);
        }

        /// <summary>
        /// Gets the relevant mechanical brake according to config consequence.
        /// </summary>
        public static MechanicalBrakeProductData GetMechanicalBrakeRequiredByConfig(IDBAdapterForMotors dbAdapterForMotor,
                                                                                   MotorConfigurationConsequences consequences,
                                                                                   Action<string> logAction = null)
        {
            if (dbAdapterForMotor == null) return null;

            MechanicalBrakeProductData mechanicalBrake = null;

            // A null consequence or an empty BrakeId returns null without a lookup or a log entry.
            if (!string.IsNullOrEmpty(consequences?.BrakeId))
            {
                mechanicalBrake = dbAdapterForMotor.GetMechanicalBrakeById(consequences.BrakeId);
                // Only a failed lookup for a non-empty id is logged, and the caller still receives
                // null.
                if (mechanicalBrake is null)
                    logAction?.Invoke($"Required motor brake not found from configuration. ConfigConsequence BrakeId = '{consequences.BrakeId}'");
            }            

            return mechanicalBrake;
        }

        public static MechanicalBrakeProductData GetMechanicalBrakeStandard(IDBAdapterForMotors dbAdapterForMotor,
                                                                            BrakeRequired? brakeRequiredFromDimSpecs,
                                                                            string motorOrderNumber,
                                                                            string motorShortOptions)
        {
            if (dbAdapterForMotor == null) return null;

            MechanicalBrakeProductData mechanicalBrake = null;

            // A missing value or BrakeRequired.No skips the search; any other value runs it.
            if ((brakeRequiredFromDimSpecs.HasValue && brakeRequiredFromDimSpecs.Value != BrakeRequired.No))
            {
                // The adapter's candidates are filtered again locally by the same order number and
                // short options before the default brake is preferred.
                List<MechanicalBrakeProductData> accessories = dbAdapterForMotor.GetMatchingBrakesForMotor(motorOrderNumber, motorShortOptions);
                mechanicalBrake = GetRelevantBrake(motorOrderNumber, motorShortOptions, accessories);
            }

            return mechanicalBrake;
        }
    }
}
