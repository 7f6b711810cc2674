/*
 * Root record for one frequency converter: an Id and a DataId plus the five parts that make up its
 * data. The default! initializers leave each part null until it is assigned.
 */
namespace Shared.Database.Infrastructure.Entities.FrequencyConverter;

public class FreqConvProductDb : IAutoGenerateId
{
    public int Id { get; set; }
    public string DataId { get; set; } = default!;
    public FreqConvGeneralDb General { get; set; } = default!;
    public FreqConvEnvironmentalConstraintsDb EnvConstraint { get; set; } = default!;
    public FreqConvElectricalDb Electrical { get; set; } = default!;
    public FreqConvDeratingCurveDb DeratingCurve { get; set; } = default!;
    public FreqConvPortfolioDb Portfolio { get; set; } = default!;
}
