/*
 * Extension methods that narrow an IQueryable of motor series records; each adds one Where filter
 * built from the query values and returns the narrowed query, so callers chain them before the
 * query runs. Most filters convert a domain enum with ConverterExtensionMethods.ToDbEnum and test
 * it with HasFlag, so a record matches when its flag column contains the requested flag. Several
 * filters leave the query unchanged for "none", "any", extra-low-voltage or null inputs. Because
 * Where clauses combine with AND, the order of the calls does not change the result.
 */
using System;
using System.Linq;
using Shared.Axis.DomainModel.PortfolioSelection.QueryObjects;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Database.Infrastructure.Adapters.Common;
using Shared.Database.Infrastructure.Entities.PortfolioSelection;
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Adapters.PortfolioSelection
{
    public static class QueryableMotorSeriesDbExtensions
    {
        public static IQueryable<MotorSeriesDb> QueryMotorSeriesId(this IQueryable<MotorSeriesDb> query, int motorSeriesId)
        {
            query = query.Where(x => x.Id == motorSeriesId);
            return query;
        }

        public static IQueryable<MotorSeriesDb> QueryCertificates(this IQueryable<MotorSeriesDb> query, MotorQueryValues queryValues)
        {
            // None means no certificate is required. Otherwise, records with no Certificates value
            // pass, as do records whose flags include the requested certificate.
            if(queryValues.Certificates != ProductCertificates.None)
                query = query.Where(x => !x.Certificates.HasValue || x.Certificates.Value.HasFlag(ConverterExtensionMethods.ToDbEnum(queryValues.Certificates)));
            
            return query;
        }

        public static IQueryable<MotorSeriesDb> QueryExplosionProtectionGas(this IQueryable<MotorSeriesDb> query, MotorQueryValues queryValues)
        {
            // Unlike most filters here, a null queryValues leaves the query unchanged instead of
            // being dereferenced.
            if (queryValues == null)
                return query;

            query = query.Where(x => x.MaxExplosionProtectionGas.HasFlag(ConverterExtensionMethods.ToDbEnum(queryValues.ExplosionProtectionGasPortfolio)));
            return query;
        }

        public static IQueryable<MotorSeriesDb> QueryExplosionProtectionDust(this IQueryable<MotorSeriesDb> query, MotorQueryValues queryValues)
        {
            if (queryValues == null)
                return query;

            query = query.Where(x => x.MaxExplosionProtectionDust.HasFlag(ConverterExtensionMethods.ToDbEnum(queryValues.ExplosionProtectionDustPortfolio)));
            return query;
        }

        public static IQueryable<MotorSeriesDb> QueryGearboxPortfolio(this IQueryable<MotorSeriesDb> query, MotorQueryValues queryValues)
        {
            // Extra-low-voltage supply systems skip gearbox filtering entirely. A null
            // GearboxPortfolio also adds no constraint.
            if (queryValues.SupplySystem.IsExtraLowVoltage())
                return query;

            if (queryValues.GearboxPortfolio != null)
            {
                //Gearbox is enabled
                if (queryValues.GearboxPortfolio.IsEnabled)
                {
                    //Only query separate motor if motor is not a planetary direct gearbox motor
                    if (!queryValues.GearboxPortfolio.MotorTypeIsPlanetaryDirectGearBoxMotor)
                        query = query.Where(x => x.GearboxCoupling.HasValue && x.GearboxCoupling.Value.HasFlag(ConverterExtensionMethods.ToDbEnum(queryValues.GearboxPortfolio.Coupling)));
                }
                else
                    query = query.Where(x => x.GearboxRequired == queryValues.GearboxPortfolio.IsEnabled);
            }
            
            return query;
        }

        public static IQueryable<MotorSeriesDb> QueryMotorPortfolio(this IQueryable<MotorSeriesDb> query, MotorQueryValues queryValues)
        {
            // There is no guard here, so queryValues must not be null. The record's Type flags
            // must contain the requested motor portfolio.
            query = query.Where(x => x.Type.HasFlag(ConverterExtensionMethods.ToDbEnum(queryValues.MotorPortfolio)));
            return query;
        }

        public static IQueryable<MotorSeriesDb> QuerySpeedControl(this IQueryable<MotorSeriesDb> query, MotorQueryValues queryValues)
        {
            if (queryValues.PortfolioSpeedControl != TechnologySpeedControlMode.Any)
            {
                // The list of matching control methods is computed once, outside the lambda. A
                // record passes if its SupportedControlMethods contains at least one of them.
                var matchingControlMethods = queryValues.PortfolioSpeedControl.GetMatchingControlMethods();

                query = query.Where(x => matchingControlMethods.Any(method => x.SupportedControlMethods.HasFlag(method)));
            }

            return query;
        }

        public static IQueryable<MotorSeriesDb> QueryAmbientTemperatureAndInstallationAltitude(this IQueryable<MotorSeriesDb> query, MotorQueryValues queryValues)
        {
            // Both limits must reach the requested values. For example, a required ambient
            // temperature of 40 keeps a series with a maximum of 45 and drops one with a maximum
            // of 35.
            query = query.Where(x => x.AmbientTemperatureMax >= queryValues.AmbientTemperature4Motor && x.InstallationAltitudeMax >= queryValues.InstallationAltitude4Motor);
            return query;
        }

        public static IQueryable<MotorSeriesDb> QueryInstallation(this IQueryable<MotorSeriesDb> query, MotorQueryValues queryValues)
        {
            // This checks MotorPortfolio for extra-low voltage, whereas the gearbox filter checks
            // SupplySystem.
            if (queryValues.MotorPortfolio.IsExtraLowVoltage())
                return query;

            // Only central cabinet installation filters on the dimensioning approach. Wall
            // mounting accepts null or SpeedRange. Motor-mounted systems accept null or
            // CornerFrequency. Any other mounting adds no filter.
            if (queryValues.Installation == PortfolioInstallation.CentralCabinetMounted)
            {
                if (queryValues.Mounting == PortfolioFcMounting.WallMounted)
                    query = query.Where(x => x.DimApproach == null ||
                                             (int?)x.DimApproach == (int?)DimensioningApproachDb.SpeedRange);
                else if (queryValues.Mounting == PortfolioFcMounting.MotorMountedSystem)
                    query = query.Where(x => (int?)x.DimApproach == (int?)DimensioningApproachDb.CornerFrequency || 
                                             x.DimApproach == null);
            }

            return query;
        }

        public static IQueryable<MotorSeriesDb> QuerySupplySystem(this IQueryable<MotorSeriesDb> query, MotorQueryValues queryValues)
        {
            // When a DC-link voltage has been calculated, the voltage comparison replaces the
            // supply-system flag check. Otherwise, records with no SupplySystems value pass.
            if (queryValues.CalculatedDcLinkVoltage != null)
                query = query.Where(x => x.MaxDcLinkVoltage >= queryValues.CalculatedDcLinkVoltage.Value);
            else
                query = query.Where(x => !x.SupplySystems.HasValue || x.SupplySystems.Value.HasFlag(ConverterExtensionMethods.ToDbEnum(queryValues.SupplySystem)));

            return query;
        }

        public static IQueryable<MotorSeriesDb> QueryIntegratedOrNot(this IQueryable<MotorSeriesDb> query, MotorQueryValues queryValues)
        {
            // This is exact equality, so integrated and non-integrated requests select separate
            // sets of series.
            query = query.Where(x => x.IsPartOfIntegrated == queryValues.IsPartOfIntegrated);
            return query;
        }

        public static IQueryable<MotorSeriesDb> QuerySafetyIntegrityLevel(this IQueryable<MotorSeriesDb> query, MotorQueryValues queryValues)
        {
            //Not relevant if FC with safe one-signal detection
            if ((queryValues?.SafetyActualValueSensing == SafetyActualValueSensing.SingleEncoderSystem || queryValues?.SafetyActualValueSensing == SafetyActualValueSensing.DoubleEncoderSystem))
            {
                if (queryValues?.SafetyIntegrityLevel == SILLevel.SIL2)//Motor SIL3 can be placed on FC with SIL2, but motor with SIL2 can not be placed on SIL3 FC
                {
                    // A SIL2 request keeps only series whose maximum is exactly SIL2. A SIL3
                    // request keeps SIL2 or SIL3. Other sensing modes, other levels, or a null
                    // queryValues (the ?. comparisons yield false) leave the query unchanged.
                    query = query.Where(x => (int)x.MaxSILLevel == (int)SILLevel.SIL2);
                }
                else if(queryValues?.SafetyIntegrityLevel == SILLevel.SIL3)
                {
                    query = query.Where(x => (int)x.MaxSILLevel == (int)SILLevel.SIL2 || (int)x.MaxSILLevel == (int)SILLevel.SIL3);
                }
            }

            return query;
        }

    }       
}
