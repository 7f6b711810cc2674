/*
 * Group handle identified by object ID, holding private lists of sub-groups and devices that start
 * empty; load containers derive from it.
 */
using System.Collections.Generic;

namespace Shared.Common.Infrastructure.Commons.ProjectNavigation
{
    public class SizerGroup : SizerLogicalConnectable
    {
        private IList<SizerGroup> subGroups = new List<SizerGroup>();
        private IList<SizerDevice> devices = new List<SizerDevice>();

        public SizerGroup(string objectId) : base(objectId)
        {
        }
    }
}
