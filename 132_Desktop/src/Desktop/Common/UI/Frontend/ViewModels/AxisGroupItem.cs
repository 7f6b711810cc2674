/*
 * Implements one node of a tri-state check tree. Setting IsChecked to true or false pushes that
 * value down through all descendants. A changed item raises CheckedChanged, and its parent handles
 * it by recomputing its own state from its children, so changes move down and then back up the
 * tree. Only the children passed to the constructor are subscribed to, so the tree has to be
 * complete when each item is created.
 */
using Desktop.Common.Infrastructure.Globalization;

using Cyravex.Base.Ui.Controls;

using System;
using System.Collections.ObjectModel;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using System.Windows.Input;

namespace Desktop.Common.UI.Frontend.ViewModels;

public class AxisGroupItem : BindableBase
{
    #region Member

    private readonly ISizerDesktopGlobalization _globalization;

    /// <summary>
    /// Backing field for <see cref="IsChecked"/>.
    /// </summary>
    private bool? _isChecked;

    #endregion Member

    #region Properties

    /// <summary>
    /// Gets the <see cref="ICommand"/> of the item.
    /// </summary>
    public ICommand Command { get; }

    /// <summary>
    /// Gets the identifier of the item.
    /// </summary>
    public string GroupID { get; }

    /// <summary>
    /// Gets the child items.
    /// </summary>
    public ObservableCollection<AxisGroupItem> ChildItems { get; }

    public string Name { get; }


    public bool IsAxis { get; }


    public string ToolTipFullPath { get; set; }


    /// <summary>
    /// Gets or sets the state of the item, which can be three-state.
    /// <see langword="null"/> is the indeterminate state.
    /// </summary>
    public bool? IsChecked
    {
        get => _isChecked;
        set => SetIsCheckedWithUpdate(value, true, true);
    }

    public IconResource AxisGroupIcon
    {
        get;
        set;
    }

    #endregion Properties

    #region Event handling

    private void SetIsCheckedWithUpdate(bool? value, bool updateChildren, bool updateParent)
    {
        // Returning early on an unchanged value ends the upward chain once an ancestor's
        // recomputed state stays the same.
        if (value == _isChecked) return;
        _isChecked = value;
        // An indeterminate value is not pushed down, so setting null leaves the children as they
        // are.
        if (updateChildren && _isChecked.HasValue)
        {
            foreach (AxisGroupItem child in this.ChildItems)
            {
                // Children are updated with updateParent false, so they raise no CheckedChanged.
                // This stops the parent from recomputing once per child while it is in the middle
                // of changing them all.
                child.SetIsCheckedWithUpdate(this._isChecked, true, false);
            }
        }

        if (updateParent)
        {
            this.CheckedChanged?.Invoke(this, EventArgs.Empty);
        }
        OnPropertyChanged("IsChecked");
    }

    /// <see cref="IsChecked"/>
    public event EventHandler? CheckedChanged;

    #endregion Event handling

    #region Constructor

    public AxisGroupItem(string groupId, string name, bool isAxis, ObservableCollection<AxisGroupItem>? childItems, DelegateCommand command, ISizerDesktopGlobalization globalization)
    {
        _globalization = globalization;
        this.GroupID = groupId;
        this.Name = name;
        this.IsAxis = isAxis;
        // A null child list becomes an empty collection, so the loops over ChildItems need no null
        // check.
        this.ChildItems = childItems ?? new ObservableCollection<AxisGroupItem>();
        this.Command = command;

        foreach (AxisGroupItem child in this.ChildItems)
        {
            child.CheckedChanged += Child_CheckedChanged;
        }
        // The icon is picked once from isAxis and is not updated by later changes to the item.
        if (isAxis)
        {
            var obj = new BitmapIconResource { BitmapIconSource = _globalization.GetTranslatedPicture("ID_DriveAxis16x16") };

            AxisGroupIcon = obj;
        }
        else
        {
            var obj = new BitmapIconResource { BitmapIconSource = _globalization.GetTranslatedPicture("ID_iconTSTFolder") };

            AxisGroupIcon = obj;
        }
    }

    /// <summary>
    /// Listener for the <see cref="CheckedChanged"/> event of the child items.
    /// </summary>
    /// <param name="sender">Event sender.</param>
    /// <param name="e">Event data.</param>
    private void Child_CheckedChanged(object? sender, EventArgs e) => 
        VerifyCheckState();

    #endregion Constructor

    /// <summary>
    /// Derives this group's state from its children. It is true or false only when every child
    /// holds that same value, and null otherwise or when there are no children. For example, [true,
    /// true] gives true, [true, false] gives null, and [null, true] gives null.
    /// </summary>
    public void VerifyCheckState()
    {
        bool? state = null;
        for (int i = 0; i < this.ChildItems.Count; ++i)
        {
            bool? current = this.ChildItems[i].IsChecked;
            if (i == 0)
            {
                state = current;
            }
            else if (state != current)
            {
                state = null;
                break;
            }
        }
        // updateChildren is false so the derived state is not pushed back onto the children, which
        // keeps mixed children unchanged. updateParent is true so a change continues up to the
        // next ancestor.
        this.SetIsCheckedWithUpdate(state, false, true);
    }
}
