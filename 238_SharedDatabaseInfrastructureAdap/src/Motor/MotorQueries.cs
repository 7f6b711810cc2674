/*
 * Builds Entity Framework Core filters for choosing motors and gearboxes. Each method takes a
 * query, or the SizerContext, together with domain settings, and returns the query narrowed by
 * chained Where clauses, so nothing reaches the database until the caller enumerates the result.
 * Domain enums are turned into database enums with ToDbEnum before they are compared. The methods
 * share no state and only add conditions, so callers can combine them in any order.
 * GetSupplySystemPredicate is generic over every entity that carries supply-system flags, and
 * QueryPoleSpeedFrequencyData reuses it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Database.Infrastructure.DbContext;
using Shared.Database.Infrastructure.Entities.Motor;
using Shared.Database.Infrastructure.Enums;
using Shared.Database.Infrastructure.Adapters.Common;
using Shared.Motor.DomainModel;
using ZsPredicateBuilder = Shared.Common.DomainModel.Commons.PredicateBuilder;

namespace Shared.Database.Infrastructure.Adapters.Motor;

internal static class MotorQueries
{
    public static IQueryable<MotorGearboxAdapterCombinationDb> QueryGearBoxCoupling(
        IQueryable<MotorGearboxAdapterCombinationDb> query,
        GearboxCoupling coupling)
    {
        // Direct keeps only combinations that have a gearbox id, and Flange keeps only those that
        // have an adapter id. Any other coupling value returns the query unchanged.
        switch (coupling)
        {
            case GearboxCoupling.Direct:
                query = query.Where(x => x.GearboxId != null);
                break;
            case GearboxCoupling.Flange:
                query = query.Where(x => x.AdapterId != null);
                break;
        }

        return query;
    }

    public static IQueryable<GearboxDb> QueryGearDimensioningSpecifications(
        IQueryable<GearboxDb> gearboxes,
        GearedDimensioningSpecifications dimensioningSpecifications)
    {
        // When the specifications or their geared part are null, no condition is added and every
        // gearbox passes.
        if (dimensioningSpecifications?.GearedSpecificDimSpecs is not null)
        {
            if (dimensioningSpecifications.GearedSpecificDimSpecs.GearBoxType.HasValue)
            {
                GearboxTypeDb typeDb =
                    dimensioningSpecifications.GearedSpecificDimSpecs.GearBoxType.Value
                        .ToDbEnum();

                // Both sides are cast to int, so the match is made on the numeric values of the
                // two enum types.
                gearboxes = gearboxes.Where(x => (int)x.General.TypeId == (int)typeDb);
            }

            // The VDI condition applies only when the gearbox type is Helical and the flag is
            // true, so it keeps only VDI-conforming gearboxes. When the flag is false, both kinds
            // stay in the result.
            if (dimensioningSpecifications.GearedSpecificDimSpecs.GearBoxType is not null and Shared.Motor.DomainModel.Enums.GearboxType.Helical
                && dimensioningSpecifications.GearedSpecificDimSpecs.DesignAccordingtoVdi)
            {
                gearboxes = gearboxes.Where(x => x.General.AccordingToVdiNorm == dimensioningSpecifications.GearedSpecificDimSpecs.DesignAccordingtoVdi);
            }

            //LubricantType Filtering
            if (dimensioningSpecifications.MotorDimSpecs.GearLubricantType!=null)
            {
                var expectedLubricantTypeInDb =   dimensioningSpecifications.MotorDimSpecs.GearLubricantType.Value.ToDbEnum();
                // Gearboxes that have no lubricant type stored are kept along with those that
                // match, so missing data does not exclude a gearbox.
                gearboxes = gearboxes.Where(x =>
                x.General.LubricantType== null
                || x.General.LubricantType == expectedLubricantTypeInDb
                );
            }

        }

        return gearboxes;
    }

    public static IQueryable<GearboxDb> QueryGearExplosionProtection(
        IQueryable<GearboxDb> query,
        MotorPortfolioSelectionSettings settings)
    {
        if (settings != null)
        {
            // HasFlag keeps a gearbox only if its flags contain every bit of the requested value.
            // A requested value with no bits set lets every row through. Gas and dust are checked
            // separately, and both checks must hold.
            query = query.Where(x => x.General.ExplosionProtectionGas.HasFlag(settings.ExplosionProtectionGas.ToDbEnum()));

            query = query.Where(x => x.General.ExplosionProtectionDust.HasFlag(settings.ExplosionProtectionDust.ToDbEnum()));
        }

        return query;
    }

    /// <summary>
    /// Reads the selections by their criteria id. A criterion that is absent from the settings, or
    /// settings that are null, leave the query untouched for that criterion.
    /// </summary>
    public static IQueryable<GearboxDb> QueryGearboxFilterConditions(
        IQueryable<GearboxDb> gearboxes, ProductFilterSettings productFilterSettings)
    {
        // Series filtering
        List<string> gearboxSeriesIdList =
            productFilterSettings?.SelectionFilter?.FirstOrDefault(x => x.CriteriaId == "ID_GearboxSeries")?.SelectedValues;

        if (gearboxSeriesIdList != null)
        {
            var gearboxSeriesIdListConverted = new List<int>();
            foreach (var id in gearboxSeriesIdList)
            {
                // Entries that do not parse as integers are dropped without notice. For example,
                // ["3","x"] becomes [3]. If nothing parses, the list is empty, Contains matches
                // nothing, and every gearbox is filtered out.
                if (int.TryParse(id, out var idConverted))
                {
                    gearboxSeriesIdListConverted.Add(idConverted);
                }
            }

            // EF Core translates the captured list into an IN condition on the series id.
            gearboxes = gearboxes.Where(x => gearboxSeriesIdListConverted.Contains(x.General.SeriesId));
        }

        RangeFilterCriteria sizeCriteria = productFilterSettings?.RangeFilter?.FirstOrDefault(x => x.CriteriaId == "ID_GearboxSize");

        if (sizeCriteria != null)
        {
            // The lower and upper bounds are inclusive and independent, so one bound alone gives
            // an open-ended range. For example, a minimum of 2 and a maximum of 5 keep SizeIndex 2
            // through 5.
            if (sizeCriteria.MinValue is not null)
            {
                gearboxes = gearboxes.Where(x => x.General.SizeIndex >= sizeCriteria.MinValue.Value.Value);
            }

            if (sizeCriteria.MaxValue is not null)
            {
                gearboxes = gearboxes.Where(x => x.General.SizeIndex <= sizeCriteria.MaxValue.Value.Value);
            }
        }

        RangeFilterCriteria transmissionRatioCriteria =
            productFilterSettings?.RangeFilter?.FirstOrDefault(x => x.CriteriaId == "ID_GearboxTransmissionRatio");

        if (transmissionRatioCriteria != null)
        {
            // The transmission ratio range is inclusive at both ends, like the size range. A
            // missing bound leaves that side open.
            if (transmissionRatioCriteria.MinValue is not null)
            {
                gearboxes = gearboxes.Where(x => x.Mechanical.Ratio >= transmissionRatioCriteria.MinValue.Value.Value);
            }

            if (transmissionRatioCriteria.MaxValue is not null)
            {
                gearboxes = gearboxes.Where(x => x.Mechanical.Ratio <= transmissionRatioCriteria.MaxValue.Value.Value);
            }
        }

        RangeFilterCriteria outputTorqueCriteria =
            productFilterSettings?.RangeFilter?.FirstOrDefault(x => x.CriteriaId == "ID_RatedOutputTorque");
        if (outputTorqueCriteria != null)
        {
            // Compares against the continuous output torque, with the same inclusive, optional
            // bounds.
            if (outputTorqueCriteria.MinValue is not null)
            {
                gearboxes = gearboxes.Where(x => x.Mechanical.OutputTorqueContinuous >= outputTorqueCriteria.MinValue.Value.Value);
            }

            if (outputTorqueCriteria.MaxValue is not null)
            {
                gearboxes = gearboxes.Where(x => x.Mechanical.OutputTorqueContinuous <= outputTorqueCriteria.MaxValue.Value.Value);
            }
        }

        return gearboxes;
    }
    #region Pole Speed frequency data

    public static IQueryable<MotorPolesSpeedsDb> QueryPoleSpeedFrequencyData(SizerContext context,
                                 IReadOnlyList<int> motorSeriesIds, StandardSupplySystem supplySystem)
    {
        // Reads rows without change tracking, so they are not attached to the context. A row must
        // belong to one of the given series and support the chosen supply system. An empty series
        // list returns no rows. The predicate is built when this method is called, so an
        // unsupported supply system throws here rather than when the query runs.
        return context.MotorPolesSpeed.AsNoTracking()
                       .Where(x => motorSeriesIds.Contains(x.SeriesId))
                       .Where(GetSupplySystemPredicate<MotorPolesSpeedsDb>(supplySystem));
    }

    public static global::System.Linq.Expressions.Expression<Func<T, bool>> GetSupplySystemPredicate<T>(StandardSupplySystem supplySystem)
        where T : SupplySystemFlagsDb
    {
        // Starts from an always-true expression, and each case adds exactly one flag column with
        // And. The result stays an Expression so that EF Core can translate it to SQL instead of
        // running it in memory.
        global::System.Linq.Expressions.Expression<Func<T, bool>> predicate = ZsPredicateBuilder.True<T>();

        switch (supplySystem)
        {
            // Each supply system maps to one boolean column for its voltage, phase count and
            // frequency. For example, 400 V three-phase at 50 Hz becomes At3Ac400V50Hz, and a row
            // matches only if that column is true.
            case StandardSupplySystem.StdSupplySystem__230V_1AC_50Hz:
                predicate = predicate.And(x => x.At1Ac230V50Hz);
                break;

            case StandardSupplySystem.StdSupplySystem__230V_3AC_50Hz:
                predicate = predicate.And(x => x.At3Ac230V50Hz);
                break;

            case StandardSupplySystem.StdSupplySystem__380V_3AC_50Hz:
                predicate = predicate.And(x => x.At3Ac380V50Hz);
                break;

            case StandardSupplySystem.StdSupplySystem__400V_3AC_50Hz:
                predicate = predicate.And(x => x.At3Ac400V50Hz);
                break;

            case StandardSupplySystem.StdSupplySystem__415V_3AC_50Hz:
                predicate = predicate.And(x => x.At3Ac415V50Hz);
                break;

            case StandardSupplySystem.StdSupplySystem__480V_3AC_50Hz:
                predicate = predicate.And(x => x.At3Ac480V50Hz);
                break;

            case StandardSupplySystem.StdSupplySystem__500V_3AC_50Hz:
                predicate = predicate.And(x => x.At3Ac500V50Hz);
                break;

            case StandardSupplySystem.StdSupplySystem__690V_3AC_50Hz:
                predicate = predicate.And(x => x.At3Ac690V50Hz);
                break;

            // The 60 Hz cases follow the same pattern as the 50 Hz cases, with their own columns.
            case StandardSupplySystem.StdSupplySystem__240V_1AC_60Hz:
                predicate = predicate.And(x => x.At1Ac240V60Hz);
                break;

            case StandardSupplySystem.StdSupplySystem__240V_3AC_60Hz:
                predicate = predicate.And(x => x.At3Ac240V60Hz);
                break;

            case StandardSupplySystem.StdSupplySystem__380V_3AC_60Hz:
                predicate = predicate.And(x => x.At3Ac380V60Hz);
                break;

            case StandardSupplySystem.StdSupplySystem__400V_3AC_60Hz:
                predicate = predicate.And(x => x.At3Ac400V60Hz);
                break;

            case StandardSupplySystem.StdSupplySystem__440V_3AC_60Hz:
                predicate = predicate.And(x => x.At3Ac440V60Hz);
                break;

            case StandardSupplySystem.StdSupplySystem__460V_3AC_60Hz:
                predicate = predicate.And(x => x.At3Ac460V60Hz);
                break;

            case StandardSupplySystem.StdSupplySystem__480V_3AC_60Hz:
                predicate = predicate.And(x => x.At3Ac480V60Hz);
                break;

            case StandardSupplySystem.StdSupplySystem__600V_3AC_60Hz:
                predicate = predicate.And(x => x.At3Ac600V60Hz);
                break;

            case StandardSupplySystem.StdSupplySystem__690V_3AC_60Hz:
                predicate = predicate.And(x => x.At3Ac690V60Hz);
                break;

            // A supply system that has no mapped column throws ArgumentOutOfRangeException. A new
            // enum member therefore needs its own case here before queries can use it.
            default:
                {
                    throw new ArgumentOutOfRangeException(nameof(supplySystem), supplySystem, null);
                }
        }

        return predicate;
    }

    #endregion
}
