using System.Collections.Generic;
using Siemens.Sizer.UnitHandling.Ids;

namespace Siemens.Sizer.UnitHandling.Interfaces;

/// <summary>
/// Looks up units within a unit group. GetUnitIdByIndex maps a stored position to a UnitId, so a
/// group's unit order must stay fixed for saved indexes.
/// </summary>
public interface IUnitGroupInfo
{
    UnitId GetDefaultUnit4Tech(UnitGroupId groupId);
    UnitId GetDefaultUnit4Ui(UnitGroupId groupId);
    IEnumerable<UnitId> GetAllUnits(UnitGroupId groupId);
    UnitId GetUnitIdByIndex(UnitGroupId groupId, int index);
}
