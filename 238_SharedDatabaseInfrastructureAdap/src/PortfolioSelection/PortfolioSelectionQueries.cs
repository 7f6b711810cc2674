/*
 * Extension methods that narrow queries over frequency-converter combinations and gearbox series
 * to the entries that fit a user's selection. Each method only appends Where clauses and returns
 * the query, so the filters combine with AND and nothing runs until the caller enumerates the
 * result. QueryPowerModule checks electrical and environmental limits and then applies at most one
 * installation branch. QueryControlUnit checks fieldbus, motion and speed control, then calls
 * QuerySafety, which may call QuerySafetyIntegrityLevel. QueryFreqConvSeries checks certificates
 * and multi-axis support, and the two gearbox methods filter a separate gearbox series query.
 */
using Shared.Axis.DomainModel.PortfolioSelection;
using Shared.Axis.DomainModel.PortfolioSelection.QueryObjects;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Database.Infrastructure.Adapters.Common;
using Shared.Database.Infrastructure.Entities;
using Shared.Database.Infrastructure.Entities.PortfolioSelection;
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Adapters.PortfolioSelection;

internal static class PortfolioSelectionQueries
{
    /// <summary>
    /// Creates a query for the power module of the frequency converter
    /// </summary>
    /// <param name="query"></param>
    /// <param name="queryValues"></param>
    /// <returns></returns>
    public static IQueryable<FreqConvCombinationDb> QueryPowerModule (this IQueryable<FreqConvCombinationDb> query, FrequencyConverterQueryValues queryValues)
    {
        // The mapped phase value must be non-zero, because HasFlag with zero is true for every
        // row; with a zero value the whole clause is false and no combination matches. The lowest
        // supply voltage must lie inside the module's line voltage range: min 380 and max 480
        // accept a lowest voltage of 400 but reject 360.
        query = query.Where(x => queryValues.MainsPhases.ToMainsPhasesDb() > 0 &&
                            x.PowerModule.MainsPhases.HasFlag(queryValues.MainsPhases.ToMainsPhasesDb()) &&
                            x.PowerModule.LineVoltageMin <= queryValues.LowestSupplyVoltage &&
                            x.PowerModule.LineVoltageMax >= queryValues.LowestSupplyVoltage &&
                            x.PowerModule.AmbientTemperatureMax >= queryValues.AmbientTemperature &&
                            x.PowerModule.InstallationAltitudeMax >= queryValues.InstallationAltitude);

        // Any applies no brake filter; FeedbackMainSupply requires modules that support
        // regenerative braking, and every other value requires modules that do not.
        if (queryValues.RegenerativeBrake != TechnologyRegenerativeBrake.Any)
        {
            var isRegenerativeBrakeSupported = queryValues.RegenerativeBrake == TechnologyRegenerativeBrake.FeedbackMainSupply;
            query = query.Where(x => x.PowerModule.RegenerativeBrakingSupported == isRegenerativeBrakeSupported);

        }

        // The branches are exclusive and checked in order, so an extra-low-voltage drive type wins
        // over any installation and mounting pair; a pair matching no branch gets no installation
        // filter.
        if (queryValues.AxisDriveType.IsExtraLowVoltage())
        {
            query = QueryPowerModuleExtraLowVoltage(query, queryValues);
        }
        else if (queryValues.Installation == PortfolioInstallation.CentralCabinetMounted &&
            queryValues.Mounting == PortfolioFcMounting.WallMountedSystem)
        {
            query = QueryPowerModuleCentralCabinetMounted(query, queryValues);
        }
        else if (queryValues.Installation == PortfolioInstallation.DecentralDistributedSingleAxis &&
            (queryValues.Mounting == PortfolioFcMounting.WallMounted || queryValues.Mounting == PortfolioFcMounting.WallMountedSystem))
        {
            // Decentral installation with WallMounted or WallMountedSystem only requires a
            // decentral module, without a mounting condition.
            query = query.Where(x => x.PowerModule.Installation == PortfolioSelectionInstallationDb.Decentral);
        }
        else if (queryValues.Installation == PortfolioInstallation.DecentralDistributedSingleAxis && queryValues.Mounting == PortfolioFcMounting.MotorMountedSystem)
        {
            // Decentral installation with MotorMountedSystem additionally requires the module
            // itself to be motor mounted.
            query = query.Where(x => x.PowerModule.Installation == PortfolioSelectionInstallationDb.Decentral && x.PowerModule.Mounting == PortfolioMountingTypeDb.MotorMounted);

        }

        return query;
    }
    /// <summary>
    /// Cabinet modules are kept only if the series' multi-axis flag equals the selection, so a
    /// single-axis selection excludes multi-axis series as well.
    /// </summary>
    private static IQueryable<FreqConvCombinationDb> QueryPowerModuleCentralCabinetMounted (IQueryable<FreqConvCombinationDb> query, FrequencyConverterQueryValues queryValues)
    {
        bool isMultiAxisSelected = IsMultiAxisSelected(queryValues);
        query = query.Where(x => x.PowerModule.Installation == PortfolioSelectionInstallationDb.Cabinet)
                     .Where(x => x.Series.MultiAxisSupported == isMultiAxisSelected);

        if (queryValues.AxisDriveType == AxisDriveType.MultiAxis)
        {
            query = query.Where(x => x.Series.DcLinkSupported);
        }

        if (isMultiAxisSelected)
        {
            // The multi-axis case also requires the power module description to contain the
            // selected line module text as a substring.
            query = query.Where(x => x.PowerModule.Description.Contains(queryValues.LineModule));
        }

        return query;
    }

    /// <summary>
    /// The two drive types differ only in installation (cabinet or decentral); both require wall
    /// mounting, and any other extra-low-voltage type leaves the query unchanged.
    /// </summary>
    private static IQueryable<FreqConvCombinationDb> QueryPowerModuleExtraLowVoltage (IQueryable<FreqConvCombinationDb> query, FrequencyConverterQueryValues queryValues)
    {
        if (queryValues.AxisDriveType == AxisDriveType.ExtraLowVoltageExternalAxis)
        {
            query = query.Where(x => x.PowerModule.Installation == PortfolioSelectionInstallationDb.Cabinet)
                .Where(x => x.PowerModule.Mounting == PortfolioMountingTypeDb.WallMounted);
        }
        if (queryValues.AxisDriveType == AxisDriveType.ExtraLowVoltageIntegratedAxis)
        {
            query = query.Where(x => x.PowerModule.Installation == PortfolioSelectionInstallationDb.Decentral)
                .Where(x => x.PowerModule.Mounting == PortfolioMountingTypeDb.WallMounted);
        }

        return query;
    }


    /// <summary>
    /// Creates a query for the control unit of the frequency converter
    /// </summary>
    /// <param name="query"></param>
    /// <param name="queryValues"></param>
    /// <returns></returns>
    public static IQueryable<FreqConvCombinationDb> QueryControlUnit (
        this IQueryable<FreqConvCombinationDb> query,
        FrequencyConverterQueryValues queryValues)
    {
        // Conduct check whether a technology fieldbus other than NoFieldBus is selected
        if (queryValues.FieldBus != TechnologyFieldbus.Any)
        {
            // Rows without a fieldbus are excluded, and HasFlag requires the control unit to
            // support every bit of the requested fieldbus value.
            var technologyFieldBusDb = queryValues.FieldBus.ToDbEnum();

            query = query
                .Where(x => x.ControlUnit.Fieldbus.HasValue && ((TechnologyFieldbusDb)x.ControlUnit.Fieldbus).HasFlag(technologyFieldBusDb));
        }
        if (queryValues.MotionControl != TechnologyMotionControl.Any)
        {
            var motionControlDb = queryValues.MotionControl.ToDbEnum();

            query = query
                .Where(x => x.ControlUnit.MotionControl.HasFlag(motionControlDb));
        }

        // Numerical control adds a second condition on top of the motion control filter, and
        // control units with no numerical control type never match.
        if (queryValues.MotionControl == TechnologyMotionControl.NumericalControl)
        {
            var numControlDb = queryValues.NumericalControlType.ToDbEnum();

            query = query
                .Where(x => x.ControlUnit.NumericalControlType != null &&
                ((TechnologyNumericalControlTypeDb)x.ControlUnit.NumericalControlType).HasFlag(numControlDb));
        }
        // filter for Speed Control Mode
        if (queryValues.SpeedControl != TechnologySpeedControlMode.Any)
        {
            // A control unit matches if it supports at least one of the methods that map to the
            // requested speed control mode.
            var matchingControlMethods = queryValues.SpeedControl.GetMatchingControlMethods();

            query = query.Where(x => matchingControlMethods.Any(method => x.ControlUnit.SupportedControlMethods.HasFlag(method)));
        }

        // Safety filtering is part of the control unit query, so callers of QueryControlUnit get
        // it without calling QuerySafety themselves.
        query = QuerySafety(query, queryValues);

        return query;
    }

    public static IQueryable<FreqConvCombinationDb> QuerySafety (this IQueryable<FreqConvCombinationDb> query, FrequencyConverterQueryValues queryValues)
    {
        // Each sensing option requires the matching control unit capability flag to be true; a
        // false or null flag excludes the row, and any other sensing value adds no condition.
        if (queryValues.SafetyActualValueSensing == SafetyActualValueSensing.WithoutEncoder)
        {
            query = query.Where(x => x.ControlUnit.SafetyEncoderless == true);
        }
        else if (queryValues.SafetyActualValueSensing == SafetyActualValueSensing.SingleEncoderSystem)
        {
            query = query.Where(x => x.ControlUnit.SafetySingleEncoderSystem == true);
        }
        else if (queryValues.SafetyActualValueSensing == SafetyActualValueSensing.DoubleEncoderSystem)
        {
            query = query.Where(x => x.ControlUnit.SafetyDoubleEncoderSystem == true);
        }

        // Control units must carry all requested safety function bits, and the integrity level is
        // only enforced when safety functions are requested.
        if (queryValues.SafetyFunctions != SafetyFunctions.None)
        {
            query = query.Where(x => x.ControlUnit.IntegratedSafety != null &&
                                ((SafetyFunctionDb)x.ControlUnit.IntegratedSafety).
                                HasFlag(queryValues.SafetyFunctions.ToDbEnum()));
            query = QuerySafetyIntegrityLevel(query, queryValues.SafetyIntegrityLevel);
        }

        return query;
    }

    /// <summary>
    /// Levels act as minimums: SIL3 accepts only SIL3 units, SIL2 accepts SIL2 or SIL3 units, and
    /// any other level adds no filter.
    /// </summary>
    public static IQueryable<FreqConvCombinationDb> QuerySafetyIntegrityLevel (this IQueryable<FreqConvCombinationDb> query, SILLevel silLevel)
    {
        if (silLevel == SILLevel.SIL3)
        {
            return query.Where(x => x.ControlUnit.MaxSILLevel == SafetyIntegratedLevelDb.SIL3);
        }
        if (silLevel == SILLevel.SIL2)
        {
            return query.Where(x => x.ControlUnit.MaxSILLevel == SafetyIntegratedLevelDb.SIL3 || x.ControlUnit.MaxSILLevel == SafetyIntegratedLevelDb.SIL2);
        }
        
        return query;
    }


    /// <summary>
    /// Creates a query for the Frequency converter series part of the selected portfolio combination
    /// </summary>
    /// <param name="query"></param>
    /// <param name="queryValues"></param>
    /// <returns></returns>
    public static IQueryable<FreqConvCombinationDb> QueryFreqConvSeries (
        this IQueryable<FreqConvCombinationDb> query,
        FrequencyConverterQueryValues queryValues)
    {
        // Filter for product certificates
        if (queryValues.Certificates != ProductCertificates.None)
            query = query.Where(x => !x.Series.Certificates.HasValue ||
                                x.Series.Certificates.Value.
                                HasFlag(queryValues.Certificates.ToDbEnum()));
        // The series' multi-axis flag must equal the selection exactly, so a false selection
        // removes multi-axis series.
        query = query.Where(x => x.Series.MultiAxisSupported == IsMultiAxisSelected(queryValues));

        // A multi-axis selection also requires a series with DC link support.
        if (queryValues.AxisDriveType == AxisDriveType.MultiAxis)
        {
            query = query.Where(x => x.Series.DcLinkSupported);
        }

        return query;
    }
    /// <summary>
    /// Multi-axis is selected only when the drive type is MultiAxis; every other drive type counts
    /// as single axis.
    /// </summary>
    private static bool IsMultiAxisSelected(FrequencyConverterQueryValues queryValues)
    {
        return queryValues.AxisDriveType == AxisDriveType.MultiAxis;
    }

    /// <summary>
    /// Build filter for gearbox series type (gbType)
    /// </summary>
    /// <param name="query"></param>
    /// <param name="gbType"></param>
    /// <returns></returns>
    public static IQueryable<GearboxSeriesDb> QueryGearboxSeriesType (
        this IQueryable<GearboxSeriesDb> query,
        GearboxCategory gbType)
    {
        // Keeps only gearbox series whose stored type equals the mapped category.
        query = query
            .Where(x => x.Type == gbType.ToDbEnum());
        return query;
    }

    /// <summary>
    /// Build filter for explosion protection of gearbox
    /// </summary>
    /// <param name="query"></param>
    /// <param name="reqExProtectionGas"></param>
    /// <param name="reqExProtectionDust"></param>
    /// <returns></returns>
    public static IQueryable<GearboxSeriesDb> QueryGearboxSeriesExProtection (
        this IQueryable<GearboxSeriesDb> query,
        ExplosionProtectionGasPortfolio reqExProtectionGas,
        ExplosionProtectionDustPortfolio reqExProtectionDust)
    {
        // Both protection fields must contain every requested bit; if a requested value maps to
        // zero, HasFlag is true and every row passes that check.
        query = query.Where(x => x.ExplosionProtectionGas.HasFlag(reqExProtectionGas.ToDbEnum()));
        query = query.Where(x => x.ExplosionProtectionDust.HasFlag(reqExProtectionDust.ToDbEnum()));
        return query;
    }
}
