using System;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.Helper
{
    public class NetworkingGroupHelper
    {
        public class DevicePlacementInfo
        {
            public readonly int ParentGroup;
            public readonly int Group;
            public readonly int DeviceSort;
            public readonly ChildrenGroupsOrientation ChildrenGroupsOrientation;


            public DevicePlacementInfo(int parentGroup, int group, int deviceSort,
                ChildrenGroupsOrientation childrenGroupsOrientation)
            {
                ParentGroup = parentGroup;
                Group = group;
                DeviceSort = deviceSort;
                ChildrenGroupsOrientation = childrenGroupsOrientation;
            }
        }

        public enum ChildrenGroupsOrientation
        {
            Horizontal,
            Vertical,
        }

        private const string Separator = ".";

        /// <summary>
        /// Returns null when the property is missing or does not split into exactly four parts;
        /// int.Parse throws on parts that are not numbers.
        /// </summary>
        public static DevicePlacementInfo GetPlacementInfo(Device device)
        {
            // siehe Kommentar bei SetPlacementInfo
            var info = device.GetProperty("NetworkingGroupId") as string;
            if (info == null)
            {
                return null;
            }

            // info ist der ParentGroup-Index, der Group-Index, die DeviceSort und die Orientation getrennt durch einen Punkt, bsp: 0.0.0.Horizontal
            var infoValues = info.Split([Separator], StringSplitOptions.RemoveEmptyEntries);
            if (infoValues.Length != 4)
            {
                return null;
            }

            var parentGroup = int.Parse(infoValues[0]);
            var group = int.Parse(infoValues[1]);
            var deviceSort = int.Parse(infoValues[2]);
            // Any value other than "Horizontal" is read as Vertical.
            var childrenGroupsOrientation = infoValues[3] ==
                                            ChildrenGroupsOrientation.Horizontal.ToString()
                ? ChildrenGroupsOrientation.Horizontal
                : ChildrenGroupsOrientation.Vertical;
            return new DevicePlacementInfo(parentGroup, group, deviceSort, childrenGroupsOrientation);
        }

        /// <summary>
        /// Legt den Wert der Eigenschaft NetworkingGroupId eines Device-Objekts fest. Der Wert besteht aus vier Werten,
        /// nämlich ParentGroup, Group, DeviceSort und ChildrenGroupsOrientation, die jeweils durch einen Punkt
        /// getrennt sind, bsp: "0.3.2.Horizontal".
        /// </summary>
        /// <param name="device">Instanz der Device-Klasse</param>
        /// <param name="info">DevicePlacementInfo-Objekt, das die Information der Platzierung trägt.</param>
        public static void SetPlacementInfo(Device device, DevicePlacementInfo info)
        {
            if (device == null)
            {
                throw new NetworkConfiguratorException("No device specified");
            }

            if (info == null)
            {
                throw new NetworkConfiguratorException("No info specified");
            }

            // The enum name is written out as text, so renaming Horizontal would break the round
            // trip through GetPlacementInfo.
            var infoString = info.ParentGroup + Separator + info.Group + Separator + info.DeviceSort + Separator +
                             info.ChildrenGroupsOrientation;

            device.SetProperty("NetworkingGroupId", infoString, true);
        }
    }
}
