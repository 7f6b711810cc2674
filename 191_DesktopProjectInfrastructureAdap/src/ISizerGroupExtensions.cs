/*
 * Maps a sizer group to a GroupType by comparing its TypeId with the type id of each plug-in group
 * type, in the order axis, DC link, control electronics, load container, multi-axis, gantry,
 * main/sub, then CSM. The first match wins, and an id that matches none of them throws.
 */
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Axis.PlugIn.Types.LoadDistribution.GantryGroup;
using Desktop.Axis.PlugIn.Types.LoadDistribution.MainSubGroup;
using Desktop.CE.PlugIn.Types.ControlElectronics;
using Desktop.Common.PlugIn.Types;
using Desktop.DCLink.PlugIn.Types;
using Desktop.DCLink.PlugIn.Types.CsmGroup;
using Desktop.Load.PlugIn.Types.LoadContainerGroup;
using Desktop.Multiaxis.Plugin.Types.MultiAxisGroup;

using Shared.Common.Infrastructure.Commons;

namespace Desktop.Project.Infrastructure.Adapter;

public static class ISizerGroupExtensions
{
    /// <summary>
    /// A null sizerGroup fails on the first TypeId read, because this extension method does not
    /// check its receiver.
    /// </summary>
    public static GroupType GetGroupType(this ISizerGroup sizerGroup)
    {
        if (sizerGroup.TypeId == AxisGroupType.AxisGroupTypeId)
        {
            return GroupType.Axis;
        }

        if (sizerGroup.TypeId == DcLinkGroupType.GroupTypeId)
        {
            return GroupType.DcLink;
        }

        if (sizerGroup.TypeId == ControlElectronicsGroupType.ControlElectronicsGroupTypeId)
        {
            return GroupType.ControlElectronics;
        }

        if (sizerGroup.TypeId == LoadContainerGroupType.SizerGroupTypeId)
        {
            return GroupType.LoadContainer;
        }

        if (sizerGroup.TypeId == MultiAxisGroupType.MultiAxisGroupTypeId)
        {
            return GroupType.MultiAxis;
        }

        if (sizerGroup.TypeId == GantryGroupType.GantryGroupTypeId)
        {
            return GroupType.Gantry;
        }

        if(sizerGroup.TypeId == MainSubGroupType.MainSubGroupTypeId)
        {
            return GroupType.MainSub;
        }

        if(sizerGroup.TypeId == CsmGroupType.GroupTypeId)
        {
            return GroupType.Csm;
        }

        // Any TypeId not listed above ends here. Callers get an exception, not a default value, so
        // a new GroupType needs its own branch in this method.
        throw new InvalidOperationException("Unknown GroupType");
    }
}
