/*
 * Holds a group name, an antenna group name and a list of filter ids; the list is kept by
 * reference, so changes made through either holder show in both.
 */
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Model
{
    public class RadioLicenceObject
    {
        public RadioLicenceObject(string groupName, string antennaGroupName, List<int> filterIds)
        {
            GroupName = groupName;
            AntennaGroupName = antennaGroupName;
            FilterIds = filterIds;
        }

        public string AntennaGroupName { get; set; }

        public List<int> FilterIds { get; set; }

        public string GroupName { get; set; }
    }
}
