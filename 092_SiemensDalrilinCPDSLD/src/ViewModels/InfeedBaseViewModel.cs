using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Cyravex.Plugin;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.ControlPanelDesignerIcons;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.MainCircuit;
using Constants = Siemens.Dalrilin.CPD.Common.Constants;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels;

public class InfeedBaseViewModel : SldConfigViewModel, IStatusUpdateListener
{
    #region protected fields
    // variables starting with 'm_' refers member variable, 'p_' refers parameters and 'l_' refers local variables.
    protected double m_ComponentTop;

    protected ConnectionViewModel m_InfeedLineVm;
    protected SldViewModelBase m_AddViewModel;
    protected readonly INavigator m_DeviceNavigator;
    protected readonly bool m_IsFromMainCircuitModule;
    private protected readonly IPluginCommandFactory m_PluginCommandFactory;
    protected readonly ICpdService m_CpdService;
    #endregion

    #region private fields
    private ICommand m_PreviewDragCommand;
    private ICommand m_SaveCommand;
    private bool m_IsNavigationToFeederEnabled;
    private bool m_IsNotMoreThanOneFeederSelected = true;
    private bool m_IsAtLeastOneFeederSelected;
    private string m_ContextMenuTitle;
    private ICommand m_PreviewDropCommand;
    private bool m_LoadFeederBoundaryVisible;
    private Visibility m_InfeedBorderVisibility;

    public virtual InfeedBaseModel InfeedBase { get; }
    #endregion
    #region properties
    private Func<IDataObject, bool> m_IsDropAllowedFunc;

    public bool IsSelected { get; set; }
    public string DeleteHeader => m_CpdService.TextProvider.GetText("Delete");
    public string DuplicateHeader => m_CpdService.TextProvider.GetText("Duplicate");
    public string CutHeader => m_CpdService.TextProvider.GetText("Cut");
    public string CopyHeader => m_CpdService.TextProvider.GetText("Copy");
    public string PasteHeader => m_CpdService.TextProvider.GetText("Paste");
    public string SaveImageAsToolTip => m_CpdService.TextProvider.GetText("SaveAsImage");
    public string CopyImageToolTip => m_CpdService.TextProvider.GetText("CopyToClipBoardAsImage");

    public string NavigateToInfeedHeader => m_IsFromMainCircuitModule ? m_CpdService.TextProvider.GetText("GoTo", m_CpdService.TextProvider.GetText("Infeed")) : null;

    /// <summary>
    /// Delegate action to update parent infeed's circuit width.
    /// </summary>
    public Action<double> UpdateCircuitWidth { get; set; }
    public Action<DependencyObject, MouseEventArgs, Point, InfeedBaseViewModel> MoveInfeedInMcv { get; set; }

    /// <summary>
    /// Delegate action to delete infeed and its contained sld's
    /// </summary>
    public Action<IEnumerable<InfeedBaseViewModel>> DeleteInfeed { get; set; }

    /// <summary>
    /// Delegate action to clone infeed and its contained sld's
    /// </summary>
    public Action<InfeedBaseViewModel, InfeedBaseModel, bool> CloneInfeed { get; set; }

    /// <summary>
    /// Delegate action to move infeed's to right
    /// </summary>
    public Action<IGraph, InfeedBaseViewModel, double> MoveInfeedsToRight { get; set; }

    /// <summary>
    /// Reload disabler.
    /// </summary>
    public Disabler ReloadDisabler { get; set; }
    #endregion
    #region ICommand properties

    /// <summary>
    /// Mouse enter command property
    /// </summary>
    public ICommand MouseEnterCommand => new DelegateCommand<object>(MouseEnterCommandAction);

    /// <summary>
    /// Mouse leave command property
    /// </summary>
    public ICommand MouseLeaveCommand => new DelegateCommand<object>(MouseLeaveCommandAction);

    /// <summary>
    /// Preview mouse up command property
    /// </summary>
    public ICommand PreviewMouseUpCommand => new DelegateCommand<object>(PreviewMouseUpCommandAction);

    /// <summary>
    /// Preview mouse down command property
    /// </summary>
    public ICommand PreviewMouseDownCommand => new DelegateCommand<object>(PreviewMouseDownCommandAction);

    /// <summary>
    /// ListView selection changed command property
    /// </summary>
    public ICommand SelectionChangedCommand => new DelegateCommand<object>(SelectionChangedCommandAction);

    /// <summary>
    /// Rename command property
    /// </summary>
    public ICommand RenameCommand => new DelegateCommand<IEnumerable>(RenameCommandAction);

    /// <summary>
    /// Clipboard commands
    /// </summary>
    public ICommand CopySldsCommand => new DelegateCommand<object>(CopySldsToClipboard);
    public ICommand CutSldsCommand => new DelegateCommand<object>(CutSldsToClipboard);

    public static ICommand ExportSld => new DelegateCommand<Control>(ImageHelper.SaveAsImage);

    public static ICommand CopySldToClipboard => new DelegateCommand<Control>(ImageHelper.CopyToClipboard);

    public ICommand NavigateToInfeedCommand => new DelegateCommand(() => { m_CpdService?.Navigator.Navigate(InfeedBase); });

    /// <summary>
    /// Icon paths
    /// </summary>
    public static UIElement SaveAsImageIcon => new SaveAsImageIcon();

    public static UIElement CopyAsImageIcon => new CopyAsImageIcon();
    #endregion

    /// <summary>
    /// IPluginCommandFactory
    /// </summary>
    public IPluginCommandFactory PluginCommandFactory { get; set; }

    /// <summary>
    /// OverlappingConstant value which will be used in case of SLD's dragging.
    /// Purpose is to distinguish dragging the SLD to an upper or lower infeed.
    /// </summary>
    public int OverlappingConstant { get; set; }

    /// <summary>
    /// Shows Project navigation commands
    /// </summary>
    public bool IsNavigationToFeederEnabled
    {
        get => m_IsNavigationToFeederEnabled;
        set
        {
            m_IsNavigationToFeederEnabled = value;
            OnPropertyChanged(nameof(IsNavigationToFeederEnabled));
        }
    }

    /// <summary>
    /// Shows ShowDevicesInProject command 
    /// </summary>
    public bool IsAtLeastOneFeederSelected
    {
        get => m_IsAtLeastOneFeederSelected;
        set
        {
            m_IsAtLeastOneFeederSelected = value;
            OnPropertyChanged(nameof(IsAtLeastOneFeederSelected));
        }
    }

    public bool IsNotMoreThanOneFeederSelected
    {
        get => m_IsNotMoreThanOneFeederSelected;
        set => SetAndNotify(ref m_IsNotMoreThanOneFeederSelected, value);
    }

    public string ContextMenuTitle
    {
        get => m_ContextMenuTitle;
        set
        {
            m_ContextMenuTitle = value;
            OnPropertyChanged(nameof(ContextMenuTitle));
        }
    }

    public Visibility InfeedBorderVisibility
    {
        get => m_InfeedBorderVisibility;
        set
        {
            m_InfeedBorderVisibility = value;
            OnPropertyChanged(nameof(InfeedBorderVisibility));
        }
    }

    public static bool CopyAndSaveButtonVisibility => true;

    public InfeedBaseViewModel(double left, double top, InfeedBaseModel infeed, ICpdService cpdService,
                                bool isFromMainCircuitModule, IPluginCommandFactory pluginCommandFactory, Disabler reloadDisabler)
    {
        m_ComponentTop = top;
        InfeedBase = infeed;
        AutomationIdProperties = "InfeedBaseProperties";
        AutomationIdSymbol = "InfeedBaseView";
        m_DeviceNavigator = cpdService?.Navigator;
        m_IsFromMainCircuitModule = isFromMainCircuitModule;
        m_PluginCommandFactory = pluginCommandFactory;
        ReloadDisabler = reloadDisabler;
        m_CpdService = cpdService;
        Left = left;
        Height = top;
        ContextMenuTitle = m_CpdService?.TextProvider?.GetText("Infeed");
        InfeedBorderVisibility = Visibility.Collapsed;
    }

    /// <summary>
    /// Show Border Visibility when mouse enters
    /// </summary>
    /// <param name="sender"></param>
    /// MouseEnterCommand
    internal void MouseEnterCommandAction(object sender)
    {
        var childElement = sender as Rectangle;
        if (childElement?.DataContext is InfeedBaseViewModel && !m_LoadFeederBoundaryVisible)
        {
            InfeedBorderVisibility = Visibility.Visible;
        }

        // Only a load feeder boundary rectangle goes on; while it is visible the infeed border
        // stays hidden.
        if (childElement?.DataContext is not SingleLineDiagramBaseViewModel)
        {
            return;
        }

        m_LoadFeederBoundaryVisible = true;
        childElement.Visibility = Visibility.Visible;
        InfeedBorderVisibility = Visibility.Collapsed;
    }

    /// <summary>
    /// Resets Visibility when mouse leaves
    /// </summary>
    /// <param name="sender"></param>
    /// MouseLeaveCommand
    internal void MouseLeaveCommandAction(object sender)
    {
        var childElement = sender as Rectangle;
        // Leaving a load feeder boundary brings the infeed border back, since the mouse is still
        // inside the infeed.
        if (childElement?.DataContext is SingleLineDiagramBaseViewModel)
        {
            m_LoadFeederBoundaryVisible = false;
            InfeedBorderVisibility = Visibility.Visible;
            childElement.Visibility = Visibility.Collapsed;
        }

        if (childElement?.DataContext is InfeedBaseViewModel)
        {
            InfeedBorderVisibility = Visibility.Collapsed;
        }
    }

    /// <summary>
    /// Deselect if double clicked on already selected item
    /// </summary>
    /// <param name="obj"></param>
    internal void PreviewMouseUpCommandAction(object obj)
    {
        var listViewItem = obj as ListViewItem;
        if (listViewItem?.IsSelected == true)
        {
            // Clicking a selected item that is not a load feeder deselects it; selected load
            // feeders stay selected.
            if (listViewItem?.DataContext is not SingleLineDiagramBaseViewModel)
            {
                listViewItem.IsSelected = false;
            }
        }
    }

    internal void PreviewMouseDownCommandAction(object obj)
    {
        var listViewItem = obj as ListViewItem;

        if (listViewItem?.Template?.FindName("BorderOnSelection", listViewItem) is Border borderOnSelection)
        {
            if (listViewItem?.DataContext is not SingleLineDiagramBaseViewModel)
            {
                // The selection border is made transparent for items that are not load feeders, so
                // only load feeders show it.
                borderOnSelection.BorderBrush = Brushes.Transparent;
            }
        }
    }

    /// <summary>
    /// Basic implementation for OnStatusChanged event. 
    /// Sub-classes of this class will override this method to perform more checks.
    /// </summary>
    public virtual void OnStatusChanged()
    {
        // Status changes reach every contained component that listens for them.
        foreach (var sldUpdateListener in ComponentCollection.OfType<IStatusUpdateListener>())
        {
            sldUpdateListener.OnStatusChanged();
        }
    }

    /// <summary>
    /// Update infeed width.
    /// </summary>
    protected void UpdateInfeedLineWidth()
    {
        m_InfeedLineVm.B = new System.Windows.Point(Width, m_ComponentTop);
    }

    /// <summary>
    /// Removes the specified SLD from the infeed.
    /// </summary>
    protected void RemoveSldFromInfeed(SingleLineDiagramBaseViewModel sldVm)
    {
        if (sldVm == null)
            return;

        var index = ComponentCollection.IndexOf(sldVm);
        ComponentCollection.Remove(sldVm);

        // The SLD is removed before the index check so an SLD that is not in this infeed is still
        // a no-op without shifting any neighbour.
        if (index == -1)
            return;

        // Update the left position of the remaining SLDs in the collection.
        for (var i = index; i < ComponentCollection.Count; i++)
        {
            if (ComponentCollection[i] is SingleLineDiagramBaseViewModel componentVm)
            {
                // Each later SLD moves left by exactly the removed width, e.g. removing a 100 wide
                // SLD moves one at 250 to 150.
                componentVm.Left = componentVm.Left - sldVm.Width;
            }
        }

        // Find the last SLD in the infeed.
        var lastSldViewModel = GetSldListFromCollection().LastOrDefault();

        // If the last SLD is found, update its separation text and move the infeed start position back to its original position.
        if (lastSldViewModel != null)
        {
            lastSldViewModel.SeparationViewModel.ShowSeperationText = Visibility.Visible;

            // Update the infeed line and AddViewModel positions.
            Width = Width - sldVm.Width;
            // Width here already includes the add button and spacing, so subtracting them puts the
            // add button and line end right after the last remaining SLD.
            m_AddViewModel.Left = Width - SldConstants.AddButtonHeight - Constants.Const_Ten;
            m_InfeedLineVm.B = new Point(Width - SldConstants.AddButtonHeight - Constants.Const_Ten, m_ComponentTop);
        }
    }

    /// <summary>
    /// Adds the specified SLD to the infeed.
    /// </summary>
    /// <param name="newSldVm">The SLD to add.</param>
    protected void AddSldToInfeed(SingleLineDiagramBaseViewModel newSldVm)
    {
        if (newSldVm == null)
            throw new ArgumentNullException(nameof(newSldVm));

        // shift the position of last sld
        var lastSldViewModel = GetSldListFromCollection()?.LastOrDefault();
        if (lastSldViewModel?.SeparationViewModel != null)
        {
            lastSldViewModel.SeparationViewModel.ShowSeperationText = Visibility.Hidden;
        }

        // Set the top position of the SLD.
        newSldVm.Top = m_ComponentTop;

        // Set the left position of the SLD based on the current width of the infeed.
        newSldVm.Left = GetSldLeft();

        newSldVm.SeparationViewModel.ShowSeperationText = Visibility.Visible;
        // Add the SLD to the infeed collection
        ComponentCollection.Add(newSldVm);

        // Update the overall width of the infeed based on the total width of all SLDs.
        UpdateInfeedWidth();
    }

    protected void AddSldsToInfeed(IEnumerable<SingleLineDiagramBaseViewModel> newSldVms)
    {
        if (newSldVms == null)
            throw new ArgumentNullException(nameof(newSldVms));
        var lastSldViewModel = GetSldListFromCollection()?.LastOrDefault();

        if (lastSldViewModel?.SeparationViewModel != null)
        {
            lastSldViewModel.SeparationViewModel.ShowSeperationText = Visibility.Hidden;
        }

        // The left of each SLD is read after the previous one was added, so the batch is laid out
        // side by side.
        foreach (var newSldVm in newSldVms)
        {
            // Set the top position of the SLD.
            newSldVm.Top = m_ComponentTop;

            // Set the left position of the SLD based on the current width of the infeed.
            newSldVm.Left = GetSldLeft();

            // Add the SLD to the infeed collection
            ComponentCollection.Add(newSldVm);
        }

        // Only the last SLD of the added batch shows its separation text; with an empty batch no
        // text is shown.
        var newLastSldViewModel = newSldVms.LastOrDefault();

        if (newLastSldViewModel?.SeparationViewModel != null)
        {
            newLastSldViewModel.SeparationViewModel.ShowSeperationText = Visibility.Visible;
        }

        // Update the overall width of the infeed based on the total width of all SLDs.
        UpdateInfeedWidth();
    }

    /// <summary>
    /// Adds a new SLD to the infeed collection at a specified position. 
    /// The new SLD will be inserted before or after the selected SLD based on the click position.
    /// </summary>
    protected void AddSldToInfeedAtSelectedPosition(SingleLineDiagramBaseViewModel newSldVm, SingleLineDiagramBaseViewModel selectedSld, IGraph graph)
    {
        // Ensure that the newSldVm parameter is not null.
        if (newSldVm == null)
            throw new ArgumentNullException(nameof(newSldVm));

        // SLDs whose load feeder group is no longer in the graph are not added at all.
        if (m_CpdService.Graph.GetGroup(newSldVm.LoadFeederGroup.Id) == null)
            return;
        
        var index = GetSelectedSldIndex(selectedSld);

        // A missing or unknown selected SLD falls back to appending at the end.
        if (selectedSld == null || index == -1 || index >= ComponentCollection.Count)
        {
            // Add the new SLD to the end of the infeed collection
            AddSldToInfeed(newSldVm);
            return;
        }

        // Without a graph nothing is inserted, because the project tree order could not be updated
        // to match.
        if (graph == null)
            return;

        // Set the position of newSldVm and update its impacted SLDs
        newSldVm.Top = m_ComponentTop;
        // The new SLD takes the selected SLD's place and the selected SLD moves just past it, so
        // the new one lands before the selected one.
        newSldVm.Left = selectedSld.Left;
        selectedSld.Left = newSldVm.Left + newSldVm.Width;
        // Only the last SLD shows its separation text; the inserted one is never last here because
        // the selected SLD follows it.
        newSldVm.SeparationViewModel.ShowSeperationText = Visibility.Hidden;

        // Insert the new SLD at the calculated index in the infeed collection
        ComponentCollection.Insert(index, newSldVm);
        // Shift the position of SLDs to the right of the new SLD
        MoveSldsToRightFromSelectedSld(selectedSld);
        // The project tree order is rewritten from the new collection order so the tree and the
        // diagram list feeders the same way.
        SortLoadFeederGroupsInProjectTree(graph);

        var lastSldViewModel = GetSldListFromCollection()?.LastOrDefault();

        if (lastSldViewModel != null)
        {
            // show the separation text for last sld
            lastSldViewModel.SeparationViewModel.ShowSeperationText = Visibility.Visible;
        }

        // Update the overall width of the infeed
        UpdateInfeedWidth();
    }

    /// <summary>
    /// Update Infeed Width
    /// </summary>
    protected void UpdateInfeedWidth()
    {
        // Update the overall width of the infeed based on the total width of all SLDs.
        Width = GetSldWidth();

        // Update the position of the add button.
        m_AddViewModel.Left = Width;

        // Update the width of the infeed line.
        UpdateInfeedLineWidth();
        // The add button and its spacing are added after the infeed line is set, so the line ends
        // at the start of the add button while Width includes it.
        Width = Width + SldConstants.AddButtonHeight + Constants.Const_Ten;
    }

    /// <summary>
    /// Sorts the LoadFeederGroups inside the projectTree.
    /// </summary>
    protected void SortLoadFeederGroupsInProjectTree(IGraph graph)
    {
        if (graph == null)
        {
            throw new ArgumentNullException(nameof(graph));
        }

        var group = graph.GetGroup(InfeedBase.Group.Id);
        var navigationString = GetNavigationString();

        if (group == null)
        {
            return;
        }

        group.SetProperty(Constants.NavigationSortingKey, navigationString);
    }

    /// <summary>
    /// Shifts the positions of all SLDs to the right, starting from the specified SLD.
    /// </summary>
    protected void MoveSldsToRightFromSelectedSld(SingleLineDiagramBaseViewModel selectedSld)
    {
        if (selectedSld == null)
            return;
        
        var componentVms = GetSldListFromCollection().ToList();
        // Each following SLD is placed flush against the one before it, so gaps from removed or
        // resized SLDs close up in order.
        for (var i = componentVms.IndexOf(selectedSld) + 1; i < componentVms.Count; i++)
        {
            componentVms[i].Left = selectedSld.Left + selectedSld.Width;
            selectedSld = componentVms[i];
        }
    }

    /// <summary>
    /// Gets the left position of the next SLD.
    /// </summary>
    protected double GetSldLeft() => GetSldListFromCollection()?.Sum(x => x.Width) ?? 0;

    /// <summary>
    /// Gets the sum of all SLD widths. if no SLD is present, returns default SLD width
    /// </summary>
    protected double GetSldWidth()
    {
        var totalWidth = GetSldListFromCollection()?.Sum(x => x.Width) ?? 0;
        // An empty infeed still reports the direct starter width so the infeed line and add button
        // keep a visible length.
        return totalWidth.IsEqual(0) ? SldConstants.DirectStarterWidth : totalWidth;
    }

    protected static double GetSldHeight() => SldConstants.StaticSldHeight + Constants.Const_Ten + Constants.Const_Ten + Constants.Const_Eight;

    /// <summary>
    /// Gets an IEnumerable of SingleLineDiagramBaseViewModel from the ComponentCollection.
    /// </summary>
    protected IEnumerable<SingleLineDiagramBaseViewModel> GetSldListFromCollection()
    {
        return ComponentCollection?.OfType<SingleLineDiagramBaseViewModel>();
    }

    /// <summary>
    /// Gets the selected SLD from the infeed collection.
    /// </summary>
    /// <returns>The selected SLD, or null if no SLD is selected or the selected SLD is not of type SingleLineDiagramBaseViewModel.</returns>
    protected SingleLineDiagramBaseViewModel GetSelectedSld()
    {
        return ComponentCollection.FirstOrDefault(item => item is SingleLineDiagramBaseViewModel { IsSelected: true }) as
            SingleLineDiagramBaseViewModel;
    }

    /// <summary>
    /// Gets the index of the selected SLD in the infeed collection.
    /// </summary>
    /// <param name="selectedSld">The selected SLD.</param>
    /// <returns>The index of the selected SLD in the infeed collection, or -1 if the SLD is not found.</returns>
    protected int GetSelectedSldIndex(SldViewModelBase selectedSld) => ComponentCollection.IndexOf(selectedSld);
    
    private void RenameCommandAction(IEnumerable selectedItems)
    {
        var slds = selectedItems.OfType<SingleLineDiagramBaseViewModel>().ToList();
        // Rename handles one selected SLD or none, which renames the infeed itself; two or more
        // selections do nothing.
        if (slds.Count < Constants.Const_Two)
        {
            var group = slds.Count == Constants.Const_One
                ? slds[Constants.Index_Zero].LoadFeederGroup
                : InfeedBase.Group;

            Action onRenameClicked = slds.Count == Constants.Const_One
                ? () => slds[Constants.Index_Zero].Refresh()
                : SetPropertiesToDisplay;

            var displayName = slds.Count == Constants.Const_One
                ? "Cpd_LoadFeeder"
                : "Infeed";

            new RenameControlViewModel(group?.GetName()).Show(m_PluginCommandFactory, m_CpdService, group, onRenameClicked, displayName);
        }
    }

    /// <summary>
    /// Copies the selected SLDs to the clipboard.
    /// </summary>
    /// <param name="selectedSlds">The list of selected SLDs.</param>
    protected static void CopySldsToClipboard(object selectedSlds)
    {
        if (selectedSlds is not IList selectedItems)
        {
            return;
        }

        // Items from an earlier cut get full opacity back, because a new copy or cut replaces them
        // as the items to paste.
        if (ClipBoard.IsCutItemsEnabled)
        {
            foreach (var cutSldVm in ClipBoard.GetItemsToPaste().OfType<SingleLineDiagramBaseViewModel>())
            {
                cutSldVm.Opacity = 1;
            }
        }

        // Set opacity = 1 for each item in the selected list
        foreach (var sldVm in selectedItems.OfType<SingleLineDiagramBaseViewModel>())
        {
            sldVm.Opacity = 1;
        }

        ClipBoard.CopyItemsToClipboard(selectedSlds);
    }

    /// <summary>
    /// Cuts the selected SLDs to the clipboard.
    /// </summary>
    /// <param name="selectedSlds">The list of selected SLDs.</param>
    protected static void CutSldsToClipboard(object selectedSlds)
    {
        if (selectedSlds is not IList selectedItems)
        {
            return;
        }

        // in case of only cut, opacity should be different from complete opacity
        // setting the opacity value to 1 before cut() operation of another set of items 
        if (ClipBoard.IsCutItemsEnabled)
        {
            foreach (var cutSldVm in ClipBoard.GetItemsToPaste().OfType<SingleLineDiagramBaseViewModel>())
            {
                cutSldVm.Opacity = 1;
            }
        }

        // Set the opacity to 0.5 for each element in the selected items list
        foreach (var sldVm in selectedItems.OfType<SingleLineDiagramBaseViewModel>())
        {
            // A cut item is shown half transparent until it is pasted or another copy or cut
            // replaces it.
            sldVm.Opacity = 0.5;
        }

        // Cut the items to the clipboard
        ClipBoard.CutItemsToClipboard(selectedSlds);
    }

    /// <summary>
    /// Checks if pasting SLDs is allowed based on the clipboard content.
    /// </summary>
    /// <returns></returns>
    protected virtual bool CanPasteSldsCommandExecute()
    {
        var clipboardData = Clipboard.GetDataObject();
        // Any other content on the system clipboard turns off paste of cut or copied SLDs.
        if (clipboardData?.GetFormats()?.FirstOrDefault() != null)
        {
            ClipBoard.IsPasteItemsEnabled = false;
        }

        return ClipBoard.IsPasteItemsEnabled;
    }

    /// <summary>
    /// Handles the selection change event for a ListView.
    /// </summary>
    /// <param name="arg">The ListView control that raised the selection change event.</param>
    protected void SelectionChangedCommandAction(object arg)
    {
        // Navigation and rename are only offered for zero or one selected item.
        IsNavigationToFeederEnabled = arg is not ListView { SelectedItems.Count: > 1 };
        IsAtLeastOneFeederSelected = arg is ListView { SelectedItems.Count: > 0 } && ((ListView)arg).SelectedItems[0] is SingleLineDiagramBaseViewModel;
        IsNotMoreThanOneFeederSelected = arg is ListView { SelectedItems.Count: < 2 };
        // A single selected load group gets its own context menu title instead of the load feeder
        // title.
        if (arg is ListView { SelectedItems.Count: 1 } && ((ListView)arg).SelectedItems[0] is SingleLineDiagramLoadGroupIecViewModel)
        {
            ContextMenuTitle = m_CpdService?.TextProvider.GetText("ET200Selection_LoadGroup");
        }
        else
        {
            ContextMenuTitle = IsAtLeastOneFeederSelected ? m_CpdService?.TextProvider.GetText("Cpd_LoadFeeder") : m_CpdService?.TextProvider.GetText("Infeed");
        }
    }

    protected virtual void RearrangeSldsInInfeed(IList<SingleLineDiagramBaseViewModel> sldList, SingleLineDiagramBaseViewModel selectedSld)
    {
        // no op
    }

    public virtual void SetPropertiesToDisplay()
    {
        // No Op
    }

    public bool IsEmptyInfeed()
    {
        return !GetSldListFromCollection().Any();
    }

    #region Endurance and 1 in 1 Infeed position in MCV

    public bool RestoreInfeedPosition()
    {
        var infeedGroup = InfeedBase?.Group?.GetProperty(SldConstants.InfeedPostionInMcv);


        // If the property is not set or set to -1, -1 then save the position in the group property
        if (string.IsNullOrEmpty(infeedGroup) || infeedGroup.Equals("-1,-1", StringComparison.InvariantCulture))
        {
            infeedGroup = m_CpdService?.CpdDataProvider?.GetInfeedGroupPositionInMainCircuitView(InfeedBase.Group);
        }

        if (!string.IsNullOrEmpty(infeedGroup) && !infeedGroup.Equals("-1,-1", StringComparison.InvariantCulture))
        {
            // The position is stored as "left,top" with invariant culture, so a decimal point is
            // always '.'.
            var position = infeedGroup.Split(',');
            Left = double.Parse(position[0], CultureInfo.InvariantCulture);
            Top = double.Parse(position[1], CultureInfo.InvariantCulture);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Save in infeed position Command Property
    /// </summary>
    public ICommand SaveInfeedPositionCommand => new DelegateCommand(() =>
    {
        // Saving runs with reloads disabled so that saving the position does not reload this view
        // while it is being written.
        using (ReloadDisabler.DisableScope())
        {
            GetSaveCommand()?.Execute(this);
        }

        // After saving to the group, the copy kept in persistent storage is removed, so a later
        // restore reads the group property.
        m_CpdService.CpdDataProvider.RemoveInfeedGroupPositionFromPersistentStorage(InfeedBase.Group);
    });

    #endregion

    private string GetNavigationString()
    {
        var sldList = GetSldListFromCollection();
        var navigationString = string.Empty;
        foreach (var group in sldList)
        {
            // Load feeder group ids are joined with ";" in diagram order, e.g. ids A, B, C give
            // "A;B;C"; an empty infeed gives an empty string.
            navigationString = !string.IsNullOrEmpty(navigationString) ? navigationString + ";" + group?.LoadFeederGroup?.Id : (group?.LoadFeederGroup?.Id ?? "");
        }

        return navigationString;
    }

    /// <summary>
    /// The save command is created once and reused for later saves.
    /// </summary>
    private ICommand GetSaveCommand() => m_SaveCommand ??= PluginCommandFactory?.CreateCommand(new SaveInfeedPositionInMcvCommand(InfeedBase.Group));

    #region Drag&Drop

    /// <summary>
    /// On preview drop command
    /// </summary>
    public ICommand PreviewDropCommand
    {
        get => m_PreviewDropCommand ??= new DelegateCommand<object>(HandlePreviewDrop);
        set
        {
            m_PreviewDropCommand = value;
            OnPropertyChanged(nameof(PreviewDropCommand));
        }
    }

    private void HandlePreviewDrop(object inObject)
    {
        var inList = inObject as List<object>;
        // The drop argument is a list holding the drop point first and the drag data second.
        var pt = (Point)inList[0];
        var dragDropData = inList[1] as IDataObject;
        var items = dragDropData?.GetData<List<SingleLineDiagramBaseViewModel>>();

        if (items == null || items.IsEmpty() || !IsDropAllowedHere(dragDropData))
            return;

        var componentVms = GetSldListFromCollection();

        SingleLineDiagramBaseViewModel selectedSld = null;
        // The drop target is the first SLD whose left and right edges contain the drop point and
        // whose top is at or above it; otherwise it stays null.
        foreach (var sld in componentVms)
        {
            if (sld.Top <= pt.Y &&
                sld.Left <= pt.X &&
                sld.Left + sld.Width >= pt.X)
            {
                selectedSld = sld;
                break;
            }
        }

        // With no target SLD, a subclass decides where the dropped feeders go.
        PasteDroppedLoadFeedersToInfeed(items, selectedSld);
    }

    public Func<IDataObject, bool> IsDropAllowedFunc => m_IsDropAllowedFunc ??= IsDropAllowedHere;

    private bool IsDropAllowedHere(IDataObject dragDropData)
    {
        var items = dragDropData?.GetData<List<SingleLineDiagramBaseViewModel>>();
        if (items == null || items.IsEmpty())
            return false;

        var targetGroup = InfeedBase.Group;
        // A drop is refused as soon as any dragged SLD with a group permission may not move into
        // this infeed's group.
        foreach (var groupPermission in items.SelectWhereNotNull(sld => sld.GroupPermission))
        {
            if (!groupPermission.CanMoveInside(new ProjectTreeGroup(targetGroup)))
                return false;
        }

        return true;
    }

    private void PasteDroppedLoadFeedersToInfeed(IList<SingleLineDiagramBaseViewModel> sldList, SingleLineDiagramBaseViewModel selectedSld)
    {
        // The source infeed is read before rearranging, because rearranging may change each SLD's
        // parent infeed.
        var parentInfeed = GetParentInfeed(sldList);

        RearrangeSldsInInfeed(sldList, selectedSld);
        SetPropertiesToDisplay();

        // The source infeed refreshes its properties too, since feeders may have left it.
        parentInfeed?.SetPropertiesToDisplay();
    }

    private protected static InfeedBaseViewModel GetParentInfeed(IEnumerable<SingleLineDiagramBaseViewModel> sldCollection)
    {
        return sldCollection?.FirstOrDefault()?.ParentInfeedViewModel;
    }

    #endregion

    #region drag command stuff

    public ICommand PreviewDragCommand
    {
        get => m_PreviewDragCommand ??= new DelegateCommand<object>(HandlePreviewDrag);
        set
        {
            m_PreviewDragCommand = value;
            OnPropertyChanged(nameof(PreviewDragCommand));
        }
    }

    private void HandlePreviewDrag(object inObject)
    {
        var inList = inObject as List<object>;
        if (inList?[Constants.Index_Zero] is not DependencyObject source)
        {
            return;
        }

        // Retrieve the selected SLDs from the system.
        var selectecSldVms = new List<SingleLineDiagramBaseViewModel>();

        // Selected SLDs are gathered in collection order, so dragging keeps their left to right
        // order.
        foreach (var sldVm in ComponentCollection)
        {
            if (sldVm is SingleLineDiagramBaseViewModel componentVm && componentVm.IsSelected)
            {
                selectecSldVms.Add(componentVm);
            }
        }

        // determine what is being dragged (load-feeders or this infeed).
        if (selectecSldVms.Count > 0)
        {
            DragDrop.DoDragDrop(source, selectecSldVms, DragDropEffects.Copy | DragDropEffects.Move);
        }
        else if (m_IsFromMainCircuitModule && IsSelected)
        {
            Mouse.SetCursor(Cursors.SizeAll);
            // The drag argument holds the source element, the mouse event arguments and the point,
            // in that order.
            var p_EvtArgs = inList?[Constants.Index_One] as MouseEventArgs;
            var point = (Point)inList?[Constants.Index_Two];
            MoveInfeedInMcv.Invoke(source, p_EvtArgs, point, this);
        }
    }

    #endregion
    protected override void Dispose(bool disposing)
    {
        // The delegates are cleared so the view model no longer holds the callbacks after it is
        // disposed.
        UpdateCircuitWidth = null;
        MoveInfeedInMcv = null;
        base.Dispose(disposing);
    }
}
