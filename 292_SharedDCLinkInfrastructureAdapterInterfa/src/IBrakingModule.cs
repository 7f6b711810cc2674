using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.DCLink.Infrastructure.Adapter.Interfaces;

/// <summary>
/// A braking module of a DC link (implemented by the DC link plug-in's BrakingModule).
/// </summary>
public interface IBrakingModule
{
    string Id { get; }
    string GetModuleId();
    string GetName();
    System.Collections.Generic.IEnumerable<Shared.Common.DomainModel.Commons.ArticleWithQuantity> GetArticles();
    string GetBrakingResistorId();
    IOrderNumbers GetOrderNumbersForConfiguration();
    TypeOfConstruction? GetTypeOfConstruction();
}
