/*
 * Describes a basic power cable by its general data, an optional star-delta motor-side connector,
 * and extension and per-extension article references held as strings. It also holds linked
 * additional articles, an optional cabinet bushing mounting flange, and electrical values with two
 * derating curves.
 */
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.CablesNew;

public class PowerCableBasicDb
{
    public string OrderNumber { get; set; } = null!;
    public CableGeneralDb CableGeneral { get; set; } = null!;
    public CableConnectorMotorSideDb? ConnectorMotorSideStarDelta { get; set; }
    public string? ExtensionCable { get; set; }
    public string? AddArticlePerExtension { get; set; }
    public IList<PowerCableBasicAddArticlesDb> AddArticlesCombination { get; set; } = null!;
    public string? CabinetBushingMountingFlangeId { get; set; }
    public AddArticleDb CabinetBushingMountingFlange { get; set; } = null!;
    public bool IsShielded { get; set; }
    public double MaxContinuousCurrent { get; set; }
    public double ResistancePerMeter { get; set; }
    /// <summary>
    /// Each derating curve is a CurveDataDb list of CurvePoint2DDb points, and each point is fixed
    /// once constructed.
    /// </summary>
    public CurveDataDb<CurvePoint2DDb> DeratingCurveTemperature { get; set; }
    public CurveDataDb<CurvePoint2DDb> DeratingCurveParallel { get; set; }
}
