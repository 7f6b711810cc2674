using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.DCLink.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Read access to a braking module of a DC link: its articles, braking resistor and the data of its configuration request.
/// </summary>
public interface IReadOnlyBrakingModule
{
    string Id { get; }
    string GetModuleId();
    string GetName();
    IEnumerable<ArticleWithQuantity> GetArticles();
    string GetBrakingResistorId();
    IOrderNumbers GetOrderNumbersForConfiguration();
    TypeOfConstruction? GetTypeOfConstruction();
    Dictionary<string, object> GetBrakingModuleConfigContextParameters();
    int? GetSeriesIdFromDb();
}
