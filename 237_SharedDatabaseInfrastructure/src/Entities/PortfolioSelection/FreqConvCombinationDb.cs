/*
 * Each row ties one converter series, power module and control unit together by id. A nullable
 * navigation property stands next to each id, and FreqConvSeriesDb.Combinations lists these rows
 * for a series.
 */
namespace Shared.Database.Infrastructure.Entities.PortfolioSelection;

public class FreqConvCombinationDb : IAutoGenerateId
{
    public int Id { get; set; }

    public int SeriesId { get; set; }

    public FreqConvSeriesDb? Series { get; set; }

    public int PowerModuleId { get; set; }

    public FreqConvPowerModuleDb? PowerModule { get; set; }

    public int ControlUnitId { get; set; }

    public FreqConvControlUnitDb? ControlUnit { get; set; }
}
