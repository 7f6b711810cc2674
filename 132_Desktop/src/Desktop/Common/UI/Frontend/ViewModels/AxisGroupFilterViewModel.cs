/*
 * Builds a tree of AxisGroupItem view models from the controller's group information and writes
 * the user's choices back as a list of excluded axis IDs. At construction each axis starts checked
 * unless the controller already lists its ID as filtered, and each group takes its state from its
 * children. WriteFilterSettings walks the same tree and passes the IDs of unchecked axes to
 * SetFilteredAxisIDs, so what GetFilteredAxisIDs returns on load is what a later save writes. One
 * DelegateCommand instance is shared by every item in the tree.
 */
using Desktop.Common.Infrastructure.Globalization;
using Shared.Common.Infrastructure.Commons;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Desktop.Common.UI.Backend.Controller;

namespace Desktop.Common.UI.Frontend.ViewModels;

public class AxisGroupFilterViewModel : BindableBase
{
    #region Member

    ObservableCollection<AxisGroupItem> axisGroupList = new ObservableCollection<AxisGroupItem>();
    private readonly ISizerDesktopGlobalization _globalization;
    private readonly AxisGroupFilterController _controller;
    private readonly DelegateCommand _command;

    #endregion Member

    #region Properties

    public ObservableCollection<AxisGroupItem> AxisGroupList => axisGroupList;

    #endregion Properties

    #region Constructor

    public AxisGroupFilterViewModel(IProject adapter, ISizerDesktopGlobalization globalization)
    {
        _globalization = globalization;
        _controller = new AxisGroupFilterController(adapter);
        axisGroupList = new ObservableCollection<AxisGroupItem>();
        _command = new DelegateCommand(OnCommandExecute);

        // The whole hierarchy is built here, so changes to the controller's groups after
        // construction are not reflected in AxisGroupList.
        IList<GroupInfo> axisGroups  =_controller.GetAxisGroupsInformations().ToList();

        foreach (GroupInfo info in axisGroups)
        {
            AxisGroupItem item = FillAxisGroupItemFromAxisGroupInfo(info);
            axisGroupList.Add(item);
        }
    }

    #endregion Constructor

    #region Methods

    void OnCommandExecute()
    {
    }

    public void WriteFilterSettings()
    {
        // Only unchecked axes are collected, so the controller stores exclusions rather than
        // selections.
        List<string> filteredAxisIDs = GetFilterData();
        _controller.SetFilteredAxisIDs(filteredAxisIDs);
    }

    List<string> GetFilterData(bool filtered = true)
    {
        List<string> groupIds = new List<string>();
        foreach (AxisGroupItem item in this.AxisGroupList)
        {
            // An axis counts as filtered only when its state is explicitly false; a null state
            // adds nothing.
            if (item.IsAxis) 
            {
                if (item.IsChecked.HasValue && !item.IsChecked.Value && filtered)
                groupIds.Add(item.GroupID);
            }
            else
            {
                // A group that is true has all descendants true, so it is skipped. A false or
                // indeterminate group is descended into. For example, a group with children A true
                // and B false is null, and only B's ID is returned.
                if ((!item.IsChecked.HasValue || !item.IsChecked.Value) && filtered)
                     groupIds.AddRange(GetFilterDataFromGroup(item, filtered));
            }
        }

        return groupIds;
    }

    List<string> GetFilterDataFromGroup(AxisGroupItem axisGroupItem, bool filtered)
    {
        List<string> groupIds = new List<string>();
        foreach (AxisGroupItem item in axisGroupItem.ChildItems)
        {
            if (item.IsAxis)
            {
                if (item.IsChecked.HasValue && !item.IsChecked.Value && filtered)
                    groupIds.Add(item.GroupID);
            }
            else
            {
                if ((!item.IsChecked.HasValue || !item.IsChecked.Value) && filtered)
                    groupIds.AddRange(GetFilterDataFromGroup(item, filtered));
            }
        }
        return groupIds;
    }

    /// <summary>
    /// Children are built first, depth first, so the parent's constructor can subscribe to their
    /// CheckedChanged events and VerifyCheckState can read their states.
    /// </summary>
    public AxisGroupItem FillAxisGroupItemFromAxisGroupInfo(GroupInfo info)
    {
        ObservableCollection<AxisGroupItem>? childItems = null;
        if (info.ChildItems != null)
        {
            childItems = new ObservableCollection<AxisGroupItem>();
            foreach (GroupInfo child in info.ChildItems)
            {
                childItems.Add(FillAxisGroupItemFromAxisGroupInfo(child));
            }
        }

        AxisGroupItem item = new AxisGroupItem(info.GroupID, info.Name, info.Type == GroupType.Axis, childItems, _command, _globalization);
        item.ToolTipFullPath  = item.Name;

        if (info.Type == GroupType.Axis)
        {
            // The filtered list is fetched again for each axis. This setter raises CheckedChanged
            // before any parent exists to subscribe, so no parent is recomputed here.
            item.IsChecked = !_controller.GetFilteredAxisIDs().Contains(info.GroupID);
        }
        else
        {
            // A group with no children gets null here, because VerifyCheckState starts from null
            // and has no child to read.
            item.VerifyCheckState();
        }
        return item;
    }
    #endregion Methods
}
