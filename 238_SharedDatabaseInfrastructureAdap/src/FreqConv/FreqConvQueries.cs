/*
 * Narrows an IQueryable of frequency-converter product rows by filter and portfolio selection
 * settings, and returns a composed query rather than results. Each method adds Where clauses to
 * the query it receives, so conditions combine with AND and nothing runs until the caller
 * enumerates. QueryPortfolioSelectionSettingsBasic chains the private series, installation,
 * regenerative-brake, ambient and supply-system helpers. QueryPortfolioSelectionSettingsEnum
 * handles the flag-valued portfolio fields. QueryProductFilterSettings maps criteria ids to
 * series, power and current ranges. Values captured by the lambdas are read as they stand when the
 * query runs.
 */
using Shared.Database.Infrastructure.Adapters.Common;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;
using Shared.Database.Infrastructure.Enums;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Converter.DomainModel.FrequencyConverter;

namespace Shared.Database.Infrastructure.Adapters.FreqConv
{
    /// <summary>
    /// Public members are extension methods. The private helpers take the query as a plain argument
    /// and are called only from QueryPortfolioSelectionSettingsBasic.
    /// </summary>
    internal static class FreqConvQueries
    {
        /// <summary>
        /// Applies up to three criteria, each looked up by id. A null settings object, a null
        /// filter list or a missing criterion leaves the query unchanged for that criterion.
        /// isReluctance chooses which current column the current range is checked against.
        /// </summary>
        public static IQueryable<FreqConvProductDb> QueryProductFilterSettings(this IQueryable<FreqConvProductDb> query, ProductFilterSettings productFilterSettings, bool isReluctance)
        {
            // Only the first selection entry with this id is used. An empty SelectedValues list
            // still filters, so it matches no rows.
            var serieIds = productFilterSettings?.SelectionFilter?.FirstOrDefault(x => x.CriteriaId == "ID_ProductSeries")?.SelectedValues;
            if (serieIds is not null)
            {
                query = query.Where(x => serieIds.Contains(x.General.Series));
            }

            // Each bound is applied only when it is set, so a range with only MinValue has no
            // upper limit. Bounds are inclusive: with MinValue 1.5 and MaxValue 4, rows with
            // RatedPower from 1.5 to 4 remain.
            var ratedPowerCriterion = productFilterSettings?.RangeFilter?.FirstOrDefault(x => x.CriteriaId == "ID_Power");
            if (ratedPowerCriterion is not null)
            {
                if (ratedPowerCriterion.MinValue.HasValue)
                {
                    query = query.Where(x => x.Electrical.RatedPower >= ratedPowerCriterion.MinValue.Value.Value);
                }

                if (ratedPowerCriterion.MaxValue.HasValue)
                {
                    query = query.Where(x => x.Electrical.RatedPower <= ratedPowerCriterion.MaxValue.Value.Value);
                }
            }

            // Without a current criterion the method returns early, keeping the series and power
            // conditions already added.
            var ratedCurrentCriterion = productFilterSettings?.RangeFilter?.FirstOrDefault(x => x.CriteriaId == "ID_RatedCurrent");
            if (ratedCurrentCriterion is null)
            {
                return query;
            }

            // Reluctance systems are checked against RatedCurrent4ReluctanceSystem instead of
            // RatedCurrent, with the same inclusive bounds.
            if (isReluctance)
            {
                if (ratedCurrentCriterion.MinValue.HasValue)
                {
                    query = query.Where(x => x.Electrical.RatedCurrent4ReluctanceSystem >= ratedCurrentCriterion.MinValue.Value.Value);
                }

                if (ratedCurrentCriterion.MaxValue.HasValue)
                {
                    query = query.Where(x => x.Electrical.RatedCurrent4ReluctanceSystem <= ratedCurrentCriterion.MaxValue.Value.Value);
                }
            }
            else
            {
                if (ratedCurrentCriterion.MinValue.HasValue)
                {
                    query = query.Where(x => x.Electrical.RatedCurrent >= ratedCurrentCriterion.MinValue.Value.Value);
                }

                if (ratedCurrentCriterion.MaxValue.HasValue)
                {
                    query = query.Where(x => x.Electrical.RatedCurrent <= ratedCurrentCriterion.MaxValue.Value.Value);
                }
            }
            return query;
        }

        /// <summary>
        /// settings must be non-null, because every helper reads its members without a check,
        /// unlike in the Enum variant. Each helper only adds AND conditions, so the order of calls
        /// does not change which rows match.
        /// </summary>
        public static IQueryable<FreqConvProductDb> QueryPortfolioSelectionSettingsBasic(this IQueryable<FreqConvProductDb> query,
                                    FreqConvPortfolioSelectionSettings settings, bool ignoreProductSeries, bool includeMotorIntegrated)
        {
            // When ignoreProductSeries is set, the SeriesId filter is skipped, so products of any
            // series reach the remaining conditions.
            if (!ignoreProductSeries)
            {
                query = QuerySeriesId(query, settings);
            }

            // includeMotorIntegrated widens installation matching. Cabinet-mounted then also
            // accepts CabinetUnit, and decentral also accepts MotorIntegrated configurations.
            if (includeMotorIntegrated)
            {
                query = QueryInstallationIncludingMotorIntegrated(query, settings);
            }
            else
            {
                query = QueryInstallation(query, settings);
            }           
            query = QueryRegenerativeBreak(query, settings);
            query = QueryAmbientOptions(query, settings);
            query = QuerySupplySystem(query, settings);
            return query;
        }

        /// <summary>
        /// Each flag setting is skipped at its neutral value, Any or None. Otherwise a row passes
        /// when its stored flags share at least one bit with the converted requested flags, so
        /// several selected options mean any-of, not all-of. For example, requested fieldbus flags
        /// A|B match a row that stores only B.
        /// </summary>
        public static IQueryable<FreqConvProductDb> QueryPortfolioSelectionSettingsEnum(this IQueryable<FreqConvProductDb> query, FreqConvPortfolioSelectionSettings freqConvPortfolioSelSettings)
        {
            if (freqConvPortfolioSelSettings is null)
            {
                return query;
            }

            if (freqConvPortfolioSelSettings.Fieldbus != TechnologyFieldbus.Any)
            {
                query = query.Where(x => (TechnologyFieldbusDb)(x.Portfolio.Fieldbus.Value & freqConvPortfolioSelSettings.Fieldbus.ToDbEnum()) > 0);
            }
            if (freqConvPortfolioSelSettings.Safety != SafetyFunctions.None)
            {
                // A row whose SafetyFunctions is null is dropped whenever a safety function is
                // requested, unlike certificates below.
                query = query.Where(x => (x.Portfolio.SafetyFunctions != null) &&
                            ((int)((SafetyFunctionDb)((int)x.Portfolio.SafetyFunctions.Value & (int)freqConvPortfolioSelSettings.Safety.ToDbEnum())) > 0));
            }
            if (freqConvPortfolioSelSettings.MotionControl != TechnologyMotionControl.Any)
            {
                query = query.Where(x => (TechnologyMotionControlDb)(x.Portfolio.MotionControl & freqConvPortfolioSelSettings.MotionControl.ToDbEnum()) > 0);
            }
            if (freqConvPortfolioSelSettings.SpeedControlMode != TechnologySpeedControlMode.Any)
            {
                // The speed control mode maps to a set of control methods. A row passes if its
                // ControlMethod contains every bit of at least one of those methods, since HasFlag
                // tests for all bits of its argument.
                var matchingControlMethods = freqConvPortfolioSelSettings.SpeedControlMode.GetMatchingControlMethods();
                query = query.Where(x => matchingControlMethods.Any(method => x.Portfolio.ControlMethod.HasFlag((Enum)method)));
            }
            if (freqConvPortfolioSelSettings.Certificates != ProductCertificates.None)
            {
                // A null Certificates value counts as a match, so products without certificate
                // data are kept when certificates are requested.
                query = query.Where(x => x.Portfolio.Certificates == null || (int)(x.Portfolio.Certificates.Value 
                                            & freqConvPortfolioSelSettings.Certificates.ToDbEnum()) > 0);
            }

            return query;
        }

        private static IQueryable<FreqConvProductDb> QuerySupplySystem(IQueryable<FreqConvProductDb> query,
                                    FreqConvPortfolioSelectionSettings settings)
        {
            // With no voltage data, no supply-system condition is added.
            if (settings.ConverterVoltageData is null)
            {
                return query;
            }

            var standardSupplySystem = settings.ConverterVoltageData.StandardSupplySystem;
           
            // Phase count, nominal voltage and mains frequency are all derived from the single
            // standard supply system enum value.
            int phases = standardSupplySystem.GetPhasesFromStandardSupplySystemEnum();
            int supplyVoltage = standardSupplySystem.GetVoltageFromStandardSupplySystemEnum();
            var mainsFrequency = standardSupplySystem.GetFrequencyFromStandardSupplySystemEnum();

            // A row needs the exact phase count, a maximum line voltage at least the nominal
            // voltage, and a minimum line voltage no higher than the permanently divergent
            // voltage. For example, with nominal 400 and divergent 380, a row rated 380 to 480
            // passes, while one whose minimum is 400 fails. Rows without a mains frequency pass
            // the frequency test.
            query = query.Where(x => x.EnvConstraint.MainsPhases == phases &&
                                x.EnvConstraint.MaxLineVoltage >= supplyVoltage &&
                                x.EnvConstraint.MinLineVoltage <= settings.ConverterVoltageData.PermanentlyDivergentSupplyVoltage.Value &&
                                (!x.Electrical.MainsFrequency.HasValue  || x.Electrical.MainsFrequency == mainsFrequency));
            return query;
        }

        private static IQueryable<FreqConvProductDb> QueryAmbientOptions(IQueryable<FreqConvProductDb> query,
                                    FreqConvPortfolioSelectionSettings settings)
        {
            if (settings.AmbientConditions is null)
            {
                return query;
            }

            // Both limits are inclusive. A row with MaxAltitude 1000 accepts an installation
            // altitude of 1000 but not 1001.
            query = query.Where(x => x.EnvConstraint.MaxAltitude >= settings.AmbientConditions.InstallationAltitude &&
                                    x.EnvConstraint.MaxAmbientTemperature >= settings.AmbientConditions.AmbientTemperature);
            return query;
        }

        private static IQueryable<FreqConvProductDb> QueryRegenerativeBreak(IQueryable<FreqConvProductDb> query,
                                    FreqConvPortfolioSelectionSettings settings)
        {
            // Any adds no condition.
            if (settings.RegenerativeBrake == TechnologyRegenerativeBrake.Any)
            {
                return query;
            }

            // FeedbackMainSupply requires RegenerativeBrake to be true. Every other non-Any value
            // requires it to be false.
            var regenerativeBreak = settings.RegenerativeBrake == TechnologyRegenerativeBrake.FeedbackMainSupply;

            query = query.Where(x => x.Portfolio.RegenerativeBrake == regenerativeBreak);
            return query;
        }

        private static IQueryable<FreqConvProductDb> QueryInstallation(IQueryable<FreqConvProductDb> query,
                                    FreqConvPortfolioSelectionSettings settings)
        {
            // Only the two handled installation values add a condition, and both also require
            // CompactDeviceWithConverter to be true. Any other Installation value leaves the query
            // unchanged.
            if (settings.Installation == PortfolioInstallation.CentralCabinetMounted)
            {
                query = query.Where(x => (FreqConvConfigurationDb)x.General.Configuration == FreqConvConfigurationDb.InstallationDevice &&
                                        x.General.CompactDeviceWithConverter == true);
            }
            else if (settings.Installation == PortfolioInstallation.DecentralDistributedSingleAxis)
            {
                query = query.Where(x => ((FreqConvConfigurationDb)x.General.Configuration == FreqConvConfigurationDb.DistributedNotMotorIntegrated ||
                                        (FreqConvConfigurationDb)x.General.Configuration == FreqConvConfigurationDb.DistributedNotMotorIntegrated) &&
                                        x.General.CompactDeviceWithConverter == true);
            }

            return query;
        }

        private static IQueryable<FreqConvProductDb> QueryInstallationIncludingMotorIntegrated(IQueryable<FreqConvProductDb> query,
                                    FreqConvPortfolioSelectionSettings settings)
        {
            // The same as QueryInstallation, but each branch also accepts the motor-integrated or
            // cabinet-unit configuration.
            if (settings.Installation == PortfolioInstallation.CentralCabinetMounted)
            {
                query = query.Where(x => ((FreqConvConfigurationDb)x.General.Configuration == FreqConvConfigurationDb.InstallationDevice ||
                                        (FreqConvConfigurationDb)x.General.Configuration == FreqConvConfigurationDb.CabinetUnit) &&
                                        x.General.CompactDeviceWithConverter == true);
            }
            else if (settings.Installation == PortfolioInstallation.DecentralDistributedSingleAxis)
            {
                query = query.Where(x => ((FreqConvConfigurationDb)x.General.Configuration == FreqConvConfigurationDb.MotorIntegrated ||
                                        (FreqConvConfigurationDb)x.General.Configuration == FreqConvConfigurationDb.DistributedNotMotorIntegrated) &&
                                        x.General.CompactDeviceWithConverter == true);
            }

            return query;
        }

        /// <summary>
        /// Narrows the query only when a reluctance motor is requested; otherwise reluctance and
        /// non-reluctance products both remain.
        /// </summary>
        public static IQueryable<FreqConvProductDb> QueryMotorTechnologyReluctance(this IQueryable<FreqConvProductDb> query, bool isReluctanceMotor)
        {        
            if (isReluctanceMotor)
            {
                query = query.Where(x => x.Portfolio.ReluctanceSystem == true);
            } 
            return query;
        }

        private static IQueryable<FreqConvProductDb> QuerySeriesId(IQueryable<FreqConvProductDb> query,
                                    FreqConvPortfolioSelectionSettings freqConvPortfolioSelSettings)
        {
            // This compares SeriesId, while QueryProductFilterSettings compares Series. An empty
            // Series list removes every row.
            query = query.Where(x => freqConvPortfolioSelSettings.Series.Contains(x.General.SeriesId));

            return query;
        }
    }
}
