/*
 * View model behind the popup that converts axes between single, coupled-single, multi-axis and
 * extra-low-voltage single configurations. The constructor stores the mode, loads the existing
 * groups of the matching kind into MultiAxesItems with the first one preselected, and fills
 * AxesItems and the text ids according to the mode. Initialize and Deinitialize bracket the
 * controller's lifetime and a ListChanged subscription that keeps SelectAllFlag current. Ok
 * gathers the checked axes plus their connected axes and calls the controller operation chosen by
 * the mode and by NewDriveSystemSelected.
 */
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Multiaxis.UI.Backend;
using Desktop.Multiaxis.UI.Backend.Dialogs;
using Desktop.Multiaxis.UI.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Cyravex.Base.Ui.Mvvm;
using Cyravex.Collections;
using Microsoft.Practices.Prism.Mvvm;

namespace Desktop.Multiaxis.UI.Frontend.ViewModels;

public sealed class MultiAxisPopupViewModel : BindableBase, IViewModel, IModalDefinition, IModalActions
{
    /// <summary>
    /// Created in the constructor; every change Ok makes to the project goes through this
    /// controller.
    /// </summary>
    private readonly MultiAxisPopupController _contoller;
    private MultiAxisPopupMode _popupMode;

    public MultiAxisPopupMode PopupMode
    {
        get => _popupMode;
        set => SetProperty(ref _popupMode, value);
    }

    private string _titleMessageId = string.Empty;

    public string TitleMessageId
    {
        get => _titleMessageId;
        set => SetProperty(ref _titleMessageId, value);
    }

    private string _id = string.Empty;

    public string Id
    {
        get => _id;
        set => SetProperty(ref _id, value);
    }

    /// <summary>
    /// The getter is true only if every item is checked, and so also true for an empty list. The
    /// setter changes only enabled items, so a disabled unchecked item keeps the getter false even
    /// after "select all".
    /// </summary>
    public bool SelectAllFlag
    {
        get => AxesItems.All(a => a.IsChecked);
        set => AxesItems.ForEach(a => { if (a.IsEnabled) a.IsChecked = value; });
    }

    /// <summary>
    /// Replaced in the constructor. Initialize subscribes to whichever instance is present at that
    /// moment, so replacing the list afterwards would leave the handler attached to the old list.
    /// </summary>
    public BindingList<AxisModel> AxesItems { get; set; } = [];

    public BindingList<AxisModel> MultiAxesItems { get; set; } = [];

    private AxisModel? _selectedMultiAxis;

    public AxisModel? SelectedMultiAxis
    {
        get => _selectedMultiAxis;
        set => SetProperty(ref _selectedMultiAxis, value);
    }

    /// <summary>
    /// Defaults to true, so Ok creates a new group unless the user switches to an existing one.
    /// </summary>
    private bool _newDriveSystemSelected = true;

    public bool NewDriveSystemSelected
    {
        get => _newDriveSystemSelected;
        set => SetProperty(ref _newDriveSystemSelected, value);
    }

    private string _newDriveSystemInfoTextId = string.Empty;

    public string NewDriveSystemInfoTextId
    {
        get => _newDriveSystemInfoTextId;
        set => SetProperty(ref _newDriveSystemInfoTextId, value);
    }

    private string _existingDriveSystemInfoTextId = string.Empty;

    public string ExistingDriveSystemInfoTextId
    {
        get => _existingDriveSystemInfoTextId;
        set => SetProperty(ref _existingDriveSystemInfoTextId, value);
    }

    private string _driveSystemName = string.Empty;

    public string DriveSystemName
    {
        get => _driveSystemName;
        set => SetProperty(ref _driveSystemName, value);
    }

    /// <summary>
    /// Set only when at least one group of the matching kind exists; it is never reset to false.
    /// </summary>
    private bool _existingAvailable;

    public bool ExistingAvailable
    {
        get => _existingAvailable;
        set => SetProperty(ref _existingAvailable, value);
    }

    public DelegateCommand? OkCommand { get; set; }

    public DelegateCommand? CancelCommand { get; set; }


    [SuppressMessage("ArchitectureRules", "MixedViewModelStatementsRule", Justification = "During refactorings")]
    public MultiAxisPopupViewModel(
        IProject project,
        ISizerGlobalization globalization,
        string currentAxisId,
        MultiAxisPopupMode mode,
        Desktop.Axis.Infrastructure.Adapter.Interfaces.ICommonAxisTransformController axisTransformController)
    {
        _contoller = new MultiAxisPopupController(project, axisTransformController);
        PopupMode = mode;

        BindingList<AxisModel> existingMultiGroups = [];
        foreach (AxisModel axis in
            AxisCollector.GetMultiAxesInProject(project, Convert(mode)).ToList())
        {
            existingMultiGroups.Add(axis);
        }

        MultiAxesItems = existingMultiGroups;

        // Preselecting the first group means SelectedMultiAxis is non-null whenever
        // ExistingAvailable is true.
        if (MultiAxesItems.Count > 0)
        {
            SelectedMultiAxis = MultiAxesItems[0];
            ExistingAvailable = true;
        }

        // The single-to-group modes list the project's single axes, looked up with the current
        // axis id, and set the new and existing info texts plus a translated default group name.
        // The group-to-single modes list the axes of the current axis's group and leave those
        // texts and the name empty.
        switch (mode)
        {
            case MultiAxisPopupMode.SingleToCoupled:
                TitleMessageId = "Sizer_ID_MultiAxisPopup_TitleToCoupled";
                NewDriveSystemInfoTextId = "Sizer_ID_MultiAxisPopup_CreateNewWithDcLinkTitle";
                ExistingDriveSystemInfoTextId = "Sizer_ID_MultiAxisPopup_SelectWithDcLinkTitle";
                DriveSystemName = globalization.GetTranslatedText("ID_Portfolio_tile_coupled_single_axis");
                BindingList<AxisModel> items = [];
                foreach (AxisModel axis in AxisCollector.GetSingleAxesInProject(project, currentAxisId).ToList())
                {
                    items.Add(axis);
                }
                AxesItems = items;
                break;
            case MultiAxisPopupMode.SingleToMulti:
                TitleMessageId = "Sizer_ID_MultiAxisPopup_TitleToCoupled";
                NewDriveSystemInfoTextId = "Sizer_ID_MultiAxisPopup_ConvertIntoMulti";
                ExistingDriveSystemInfoTextId = "Sizer_ID_MultiAxisPopup_SelectTitle";
                DriveSystemName = globalization.GetTranslatedText("ID_Portfolio_tile_multi_axis");
                BindingList<AxisModel> items1 = [];
                foreach (AxisModel axis in AxisCollector.GetSingleAxesInProject(project, currentAxisId).ToList())
                {
                    items1.Add(axis);
                }
                AxesItems = items1;
                break;
            case MultiAxisPopupMode.CoupledToSingle:
            case MultiAxisPopupMode.MultiToSingle:
                TitleMessageId = "Sizer_ID_MultiAxisPopup_TitleToSingle";
                BindingList<AxisModel> items2 = [];
                foreach (AxisModel axis in AxisCollector.GetAxesOfMultiAxisByCurrentAxis(project, currentAxisId).ToList())
                {
                    items2.Add(axis);
                }
                AxesItems = items2;
                break;
            case MultiAxisPopupMode.CoupledToExtraLowVoltageSingle:
            case MultiAxisPopupMode.MultiToExtraLowVoltageSingle:
                TitleMessageId = "Sizer_ID_MultiAxisPopup_TitleToExtraLowVoltageSingle";
                BindingList<AxisModel> items3 = [];
                foreach (AxisModel axis in AxisCollector.GetAxesOfMultiAxisByCurrentAxis(project, currentAxisId).ToList())
                {
                    items3.Add(axis);
                }
                AxesItems = items3;
                break;
            // Only the six modes above construct without throwing; MultiAxisDialogs handles PMB
            // conversion with a different view model.
            case MultiAxisPopupMode.CoupledToMulti:
            case MultiAxisPopupMode.MultiToCoupled:
                throw new InvalidOperationException("Not implemented yet");
            case MultiAxisPopupMode.PmbToMulti:
                throw new UnreachableException();
        }
    }

    /// <summary>
    /// Chooses which kind of existing group is offered. For example, CoupledToExtraLowVoltageSingle
    /// maps to CoupledSingleAxis and MultiToExtraLowVoltageSingle maps to MultiAxis; any value not
    /// listed throws.
    /// </summary>
    private static MultiAxisGroupKind Convert(MultiAxisPopupMode popupMode)
    {
        return popupMode switch
        {
            MultiAxisPopupMode.SingleToCoupled or MultiAxisPopupMode.CoupledToSingle or MultiAxisPopupMode.MultiToCoupled or MultiAxisPopupMode.CoupledToExtraLowVoltageSingle => MultiAxisGroupKind.CoupledSingleAxis,
            MultiAxisPopupMode.SingleToMulti or MultiAxisPopupMode.MultiToSingle or MultiAxisPopupMode.CoupledToMulti or MultiAxisPopupMode.PmbToMulti or MultiAxisPopupMode.MultiToExtraLowVoltageSingle => MultiAxisGroupKind.MultiAxis,
            _ => throw new UnreachableException("Unknown enum value"),
        };
    }

    /// <summary>
    /// Raises a change for SelectAllFlag on any list change, so a bound "select all" box follows
    /// edits to the individual items.
    /// </summary>
    private void AxisOptionsChange(object? sender, ListChangedEventArgs e) => OnPropertyChanged(nameof(SelectAllFlag));

    /// <summary>
    /// The controller starts first and the subscription follows; Deinitialize undoes these steps in
    /// reverse order.
    /// </summary>
    public void Initialize()
    {
        _contoller.Initialize();
        AxesItems.ListChanged += AxisOptionsChange;
    }
    public void Deinitialize()
    {
        AxesItems.ListChanged -= AxisOptionsChange;
        _contoller.Deinitialize();
    }

    public void Ok()
    {
        // Example: A is checked and connected to A2, B is checked, C is unchecked; the list
        // becomes [A, B, A2]. Duplicates are not removed.
        List<string> checkedAxisIds = AxesItems.Where(x => x.IsChecked).Select(x => x.Id).ToList();
        IEnumerable<string> axisIds = AxesItems.Where(x => x.IsChecked && (x.ConnectedAxisInfo != null)).Select(x => x.ConnectedAxisInfo!.ConnectedAxisId);
        checkedAxisIds.AddRange(axisIds);
        // Modes not listed here do nothing on OK.
        switch (PopupMode)
        {
            case MultiAxisPopupMode.SingleToMulti:
                SingleToMultiMode(checkedAxisIds);
                break;
            case MultiAxisPopupMode.SingleToCoupled:
                SingleToCoupledMode(checkedAxisIds);
                break;
            case MultiAxisPopupMode.CoupledToSingle:
            case MultiAxisPopupMode.MultiToSingle:
                // SelectedMultiAxis is null when no group of the matching kind exists, so a null
                // id can reach the controller.
                _contoller.TransformToSingleAxis(SelectedMultiAxis?.Id, checkedAxisIds);
                break;
            case MultiAxisPopupMode.CoupledToExtraLowVoltageSingle:
            case MultiAxisPopupMode.MultiToExtraLowVoltageSingle:
                _contoller.TransformToExtraLowVoltageSingleAxis(SelectedMultiAxis?.Id, checkedAxisIds);
                break;
        }
    }

    /// <summary>
    /// OK stays enabled whatever is checked, so Ok may hand the controller an empty id list.
    /// </summary>
    public bool OkCanExecute()
    {
        return true;
    }

    /// <summary>
    /// A new group takes DriveSystemName. Adding to an existing group happens only when one is
    /// selected; otherwise nothing is done.
    /// </summary>
    private void SingleToCoupledMode(List<string> checkedAxisIds)
    {
        if (NewDriveSystemSelected)
        {
            _contoller.CreateCoupledSingleAxisGroup(checkedAxisIds, DriveSystemName);
        }
        else if (SelectedMultiAxis != null)
        {
            _contoller.AddAxesToMultiAxisGroup(SelectedMultiAxis.Id, checkedAxisIds);
        }
    }

    private void SingleToMultiMode(List<string> checkedAxisIds)
    {
        if (NewDriveSystemSelected)
        {
            _contoller.CreateNewMultiAxisGroup(checkedAxisIds, DriveSystemName);
        }
        else if (SelectedMultiAxis != null)
        {
            _contoller.AddAxesToMultiAxisGroup(SelectedMultiAxis.Id, checkedAxisIds);
        }
    }

    public void Cancel()
    { }

    /// <summary>
    /// The title id is fixed here; the mode-specific TitleMessageId is a separate bindable
    /// property. The commands are read at call time, so they must be assigned before this is
    /// called.
    /// </summary>
    public SizerPopupDefinition GetPopupDefinition()
    {
        return new SizerPopupDefinition
        {
            TitleTextId = "Sizer_ID_MultiAxisPopup_Title",
            Buttons = SizerPopupFooterButtons.Cancel | SizerPopupFooterButtons.Ok,
            HeaderButtons = SizerPopupHeaderButtons.Close,
            Position = SizerPopUpPosition.Center,
            CancelCommand = CancelCommand,
            OkCommand = OkCommand,
            Content = this
        };
    }
}
