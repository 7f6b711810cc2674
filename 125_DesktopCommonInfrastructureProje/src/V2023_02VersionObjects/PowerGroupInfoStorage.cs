/*
 * Serializable group record holding the group id and power factors but no axis ids; Map takes the
 * axis ids from the caller to build a PowerGroupInfo.
 */
using Newtonsoft.Json;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2023_02VersionObjects;

public class PowerGroupInfoStorage
{
    [JsonConstructor]
    public PowerGroupInfoStorage(int groupId, PowerFactorsStorage powerFactors)
    {
        GroupId = groupId;
        PowerFactors = powerFactors;
    }

    public int GroupId { get; set; }

    public PowerFactorsStorage PowerFactors { get; set; }

    internal PowerGroupInfo Map(IEnumerable<string> axisIds)
    {
        return new(GroupId,
                   axisIds,
                   PowerFactors.Map());
    }
}
