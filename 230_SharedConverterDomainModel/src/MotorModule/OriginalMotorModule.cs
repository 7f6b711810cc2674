using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.PlugIn.Article;

namespace Shared.Converter.DomainModel.MotorModule;

/// <summary>
/// This class represents a motor module.
/// It contains the properties that are received from DA Converter. They will be replaced by the respective product from DA MC.
/// </summary>
public class OriginalMotorModule
{
    public string? Name { get; init; }

    public string? OrderNumber { get; init; }

    public string? Series { get; init; }

    public int? SeriesId { get; init; }

    public IList<ArticleStore>? Config { get; init; }

    public TypeOfConstruction TypeOfConstruction { get; init; }

    public MotorModuleType MotorModuleType { get; init; }
}
