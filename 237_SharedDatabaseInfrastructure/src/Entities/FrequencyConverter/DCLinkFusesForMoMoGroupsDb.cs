/*
 * Holds one fuse record keyed by Id. Each record pairs a current sum with fuse-link and fuse-base
 * order numbers and a rated current.
 */
using Shared.Database.Infrastructure.Entities;

namespace Shared.Database.Infrastructure.Entities.FrequencyConverter
{
    public class DCLinkFusesForMoMoGroupsDb : IAutoGenerateId
    {
        public int Id { get; set; }
        public int CurrentSum { get; set; }
        public string FuseLinkOrderNumber { get; set; } = null!;
        public int RatedCurrent { get; set; }
        public string FuseBaseOrderNumber { get; set; } = null!;
    }
}
