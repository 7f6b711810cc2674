/*
 * An IEC load group with its protective switch and a fixed, initially empty list of contained
 * feeder groups.
 */
namespace Siemens.Dalrilin.CPD.Common.Models
{
    using System.Collections.Generic;
    using System.Diagnostics;

    [DebuggerDisplay("{Group.GetFullGroupPath()} - LoadFeeders: {LoadFeeders.Count.ToString()}")]
    public class LoadGroupIecModel : LoadGroupBaseModel
    {
        public ILoadGroupCb LoadGroupProtector { get; set; }

        public IList<IFeederGroup> LoadFeeders { get; } = new List<IFeederGroup>();
    }
}
