/*
 * Describes an additional article by type, order number, manufacturer and text. It lists the basic
 * power cables and the signal cables that reference it as their cabinet bushing mounting flange.
 */
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.CablesNew;

public class AddArticleDb
{
    public AddArticleTypeDb Type { get; set; }

    public string OrderNumber { get; set; } = null!;
    public bool IsSiemens { get; set; }
    public string Manufacturer { get; set; } = null!;
    public string ArticleText { get; set; } = null!;

    // only for power cables basic
    public IList<PowerCableBasicDb> CabinetBushingMountingFlangeForBasicCables { get; set; } = null!;

    // only for signal cables
    public IList<SignalCableDb> CabinetBushingMountingFlangeForSignalCables { get; set; } = null!;
    /// <summary>
    /// Inverse side of the PowerCableBasicAddArticlesDb join, matching
    /// PowerCableBasicDb.AddArticlesCombination from the cable side.
    /// </summary>
    public IList<PowerCableBasicAddArticlesDb> PowerCablesBasicCombination { get; set; } = null!;
}
