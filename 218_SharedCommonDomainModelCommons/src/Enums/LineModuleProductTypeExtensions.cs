/*
 * Maps the S120 and S220 line module product types to the matching series; null or any other value
 * gives null.
 */
namespace Shared.Common.DomainModel.Commons.Enums;

public static class LineModuleProductTypeExtensions
{
    public static SeriesType? ToSeriesType(this LineModuleProductType? type) => type switch
    {
        LineModuleProductType.S120 => SeriesType.S120,
        LineModuleProductType.S220 => SeriesType.S220,
        _ => null
    };
}
