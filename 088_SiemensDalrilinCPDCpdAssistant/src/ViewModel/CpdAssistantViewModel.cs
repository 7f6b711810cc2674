using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;

namespace Siemens.Dalrilin.CPD.CpdAssistant.ViewModel;

/// <summary>
/// Represents a tile object consisting an icon, a title and an indication if it is locked.
/// </summary>
public class CpdAssistantTileViewModel : ViewModelBase
{
    /// <summary>
    /// Model container for button, title, details and possibly locked status as well as drag-drop or selection flags
    /// </summary>
    public ICpdAssistantTile CpdAssistantTile { get; set; }

    /// <summary>
    /// Command for tile button click
    /// </summary>
    public ICommand OnClickCommand =>
        new DelegateCommand(() =>
        {
            CpdAssistantTile.OnClickCommandAction();
        });

    #region Properties

    /// <summary>
    /// Intended to identify the tile view element in screenshots of unit tests
    /// </summary>
    public string? AutomationId { get; set; }

    #endregion

    /// <summary>
    /// Constructor for a tile view model
    /// </summary>
    /// <param name="tile"></param>
    public CpdAssistantTileViewModel(ICpdAssistantTile tile)
    {
        CpdAssistantTile = tile;
        // A null tile gives a null AutomationId. The click command would still fail on a null
        // tile.
        AutomationId = tile?.Title;
    }
}

public class CpdAssistantViewModel : ViewModelBase
{
    /// <summary>
    /// Instance of the CPD-Assistant model object which collects the project-specific data.
    /// </summary>
    public ICpdAssistant CpdAssistant { get; set; }

    /// <summary>
    /// List of tiles which are presented in the CPD-assistant.
    /// </summary>
    public IEnumerable<CpdAssistantTileViewModel> CpdAssistantTilesList { get; set; }

    #region Properties

    /// <summary>
    /// <c>True</c> if the IEC standard is selected, otherwise <c>false</c>
    /// </summary>
    public bool IsIecSelected
    {
        get => CpdAssistant.IsIecSelected;
        set
        {
            CpdAssistant.IsIecSelected = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// <c>False</c> if the IEC standard is selected, otherwise <c>true</c>
    /// </summary>
    public bool IsUlSelected
    {
        // This is the negation of the IEC flag rather than a separate field, so exactly one
        // standard is always selected.
        get => !CpdAssistant.IsIecSelected;
        set
        {
            CpdAssistant.IsIecSelected = !value;
            OnPropertyChanged();
        }
    }

    #endregion

    #region Commands

    /// <summary>
    /// Invokes the IEC radion button selection
    /// </summary>
    public ICommand SelectIecCommand { get; }

    /// <summary>
    /// Invokes the UL radio button selection
    /// </summary>
    public ICommand SelectUlCommand { get; }

    #endregion
    private bool m_AreElectricalStandardsTogglesEnabled = false;

    /// <summary>
    /// Indicate if electrical standards IEC/UL can be selected. ATM not selectable when Infeed is already selected.
    /// </summary>
    public bool AreElectricalStandardsTogglesEnabled
    {
        get => m_AreElectricalStandardsTogglesEnabled;
        set
        {
            m_AreElectricalStandardsTogglesEnabled = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Constructor of the CPD-Assist ViewModel.
    /// Creates OnClick delegates for all tiles available in the CPD-Assistant delegating to the
    /// <see cref="ICpdAssistantTile.OnClickCommandAction"/> of the specific Tile.
    /// </summary>
    /// <param name="cpdAssistant">The CPD-Assistant instance</param>
    /// <param name="graph">The Graph instance containing all the data</param>
    public CpdAssistantViewModel(ICpdAssistant cpdAssistant, IReadOnlyGraph graph)
    {
        CpdAssistant = cpdAssistant;

        CpdAssistantTilesList =
        [
            new CpdAssistantTileViewModel(CpdAssistant.CreateInfeedTile),
            new CpdAssistantTileViewModel(CpdAssistant.ConfigureLoadFeederTile),
            new CpdAssistantTileViewModel(CpdAssistant.ConfigurePlcTile),
            new CpdAssistantTileViewModel(CpdAssistant.GenerateReportTile),
            new CpdAssistantTileViewModel(CpdAssistant.CheckOrderListTile)
        ];

        SelectIecCommand = new DelegateCommand(() =>
        {
            CpdAssistant.IsIecSelected = true;

            // Assigning both properties raises a change notification for each, so both radio
            // buttons refresh even though they share one stored flag.
            IsIecSelected = CpdAssistant.IsIecSelected;
            IsUlSelected = !CpdAssistant.IsIecSelected;
        });

        SelectUlCommand = new DelegateCommand(() =>
        {
            CpdAssistant.IsIecSelected = false;

            IsIecSelected = CpdAssistant.IsIecSelected;
            IsUlSelected = !CpdAssistant.IsIecSelected;
        });

        // The IEC/UL choice stays locked while an infeed exists. The project checks below may
        // unlock it again.
        AreElectricalStandardsTogglesEnabled = CpdAssistant.Infeed == null;

        // Subscribing to the tile action lets the lock state be re-read after the infeed tile has
        // run its action. The handler is removed in Dispose.
        CpdAssistant.CreateInfeedTile.OnClickCommandAction += OnCreateInfeedClicked;

        if (graph == null)
        {
            // With no graph the saved infeed is not checked against a project, so the lock from
            // the infeed check above stays as it is.
            return;
        }

        // No app loaded
        if (graph.GetProject() == null)
        {
            // Without a project the assistant is disabled, and the stored infeed is left
            // untouched.
            CpdAssistant.EnableCpdAssistant(false);
            return;
        }

        var infeedGroupFound = false;
        if (CpdAssistant.Infeed?.Group.GetParent() != null)
        {
            // Check for the group containing the Infeed in the useable groups list
            foreach (var usableGroup in CpdAssistant.Infeed.Group.GetParent().GetGroups().Select(g => g.Id))
            {
                // The loop does not stop at the first match, so later groups are still compared.
                // Ids are compared ordinally, and the infeed counts as found only when its own
                // group id is among the ids of the groups its parent lists.
                if (usableGroup.Equals(CpdAssistant?.Infeed?.Group.Id, StringComparison.Ordinal))
                {
                    infeedGroupFound = true;
                }
            }
        }

        if (infeedGroupFound)
        {
            CpdAssistant.UpdateLoadFeederStatus();
        }
        else
        {
            // An infeed whose group is no longer listed under its parent is dropped, and the
            // standard becomes selectable again because no infeed now fixes it.
            AreElectricalStandardsTogglesEnabled = true;
            CpdAssistant.Infeed = null;
        }
    }

    /// <remarks>
    /// Required because TrackPresenter does not call Dispose().
    /// </remarks>
    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        if (disposing)
        {
            // Unsubscribing stops the tile, which belongs to the longer-lived assistant model,
            // from keeping this view model alive and calling into it after disposal.
            CpdAssistant.CreateInfeedTile.OnClickCommandAction -= OnCreateInfeedClicked;
        }
    }

    private void OnCreateInfeedClicked()
    {
        // This runs as one of the tile action's handlers, so it sees whatever infeed state exists
        // at that point in the invocation list.
        AreElectricalStandardsTogglesEnabled = CpdAssistant.Infeed == null;
    }
}
