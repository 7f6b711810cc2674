/*
 * Declares the synchronous queries that portfolio selection runs against the database. They return
 * series lists filtered by query objects or enum criteria, manufacturer data, control modes,
 * series-to-series combination tables and converter properties as domain objects or plain values.
 */
using Shared.Axis.DomainModel.GroupDrive;
using Shared.Axis.DomainModel.PortfolioSelection;
using Shared.Axis.DomainModel.PortfolioSelection.QueryObjects;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Common.DomainServices.Interfaces.Database;

/// <summary>
/// Driven port through which the portfolio selection reads series, combinations and limits from the database.
/// </summary>
public interface IDBAdapterForPortfolioSelection
{
    GroupDriveLimits GetGroupDriveLimits(IReadOnlyList<int> selectedSeriesIds);

    /// <summary>
    /// Returns ManufacturerInfo?, so callers must handle null; GetGearboxSeriesManufacturerInfo has
    /// the same nullable contract for a gearbox series id.
    /// </summary>
    ManufacturerInfo? GetMotorSeriesManufacturerInfo(int seriesId);

    ManufacturerInfo? GetGearboxSeriesManufacturerInfo(int seriesId);

    IList<IPortSelMotorSeries> GetMotorSeriesForPortfolioSelection(MotorQueryValues queryValues);

    bool IsAnyMotorSeriesLimitedForVectorControl(IReadOnlyList<int> motorSeries);

    IList<ControlMode> GetSupportedControlModesForMotorSeries(int motorSeriesId);

    /// <summary>
    /// Unlike the motor variant, which takes one series id and returns an IList, this takes several
    /// converter series ids and returns one read-only list.
    /// </summary>
    IReadOnlyList<ControlMode> GetSupportedControlModesForConverterSeries(IReadOnlyList<int> seriesIds);

    IList<IPortSelGearboxSeries> GetGearboxSeries(GearboxCategory gbType, GearboxOutputDirection gearboxOutputDirection, GearboxPlanetaryCategory gearboxPlanetaryCategory, ExplosionProtectionGasPortfolio reqExProtectionGas, ExplosionProtectionDustPortfolio reqExProtectionDust);

    IList<IPortSelGearboxSeries> GetAllGearboxSeries();

    IList<MotorFreqConvSeriesIdCombination> GetMotorSeriesAndFreqConvSeriesCombination();

    IList<MotorGearboxSeriesIdCombination> GetMotorSeriesAndGearboxSeriesCombination();

    IList<IPortSelCountryPreselections> GetCountrySelections();

    IList<IPortSelFreqConvSeries> GetFreqConvSeriesByCUPMCombination(FrequencyConverterQueryValues queryValues);

    IList<FrequencyConverterProperties> GetFreqConvSeriesInformations(IList<int> seriesIds);

    IList<FrequencyConverterProperties> GetFreqConvSeriesInformations(IList<int> seriesIds, int lowestSupplyVoltage);

    IList<FrequencyConverterProperties> GetFreqConvSeriesInformations(IList<int> seriesIds, string lineModule, int lowestSupplyVoltage);

    string GetFreqConvSeriesShortName(int seriesId);

    /// <summary>
    /// The limits come back as a Tuple&lt;int, int&gt; with no field names, so callers depend on
    /// the Item1 and Item2 positions that the implementation fills.
    /// </summary>
    Tuple<int, int> GetConverterPMLineVoltageLimits(int converterSeriesId, StandardSupplySystem standardSupplySystem);

    string GetPowerModuleDescriptionFromSeriesId(int seriesId);

    /// <summary>
    /// Returns bool?, so null is a third answer that callers must keep apart from false;
    /// IsDQHubAllowedForSeriesId returns a plain bool.
    /// </summary>
    bool? IsRegenerativeBrakingSupportedForSeriesId(int seriesId);

    bool IsDQHubAllowedForSeriesId(int seriesId);
}
