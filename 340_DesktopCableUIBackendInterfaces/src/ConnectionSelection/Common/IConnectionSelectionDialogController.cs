// Interface of the cable UI backend (missing from the tree): the members of its implementation in 107 that callers use.
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common.SettingsProvider;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power.SettingsProvider;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal.SettingsProvider;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal;
using Desktop.Cable.UI.Backend.Interfaces;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;
using Desktop.Cable.UI.Common.ConnectionSelection.Power;
using Desktop.Cable.UI.Common.ConnectionSelection.Signal;
using Desktop.Common.UI.Backend.Controller;
using Shared.Cable.DomainModel.ConnectionSelection;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using System.Collections.Generic;
using System;

namespace Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;

/// <summary>
/// The members of a connection selection dialog's controller that do not depend on the connection kind
/// (109's dialog view model drives the power or the signal controller through them).
/// </summary>
public interface IConnectionSelectionDialogController : IController
{
    bool CanOpenDialog();
    IConnectionArticlesController GetConnectionArticlesController();
    void StoreConnectionSelection();
    event EventHandler DialogContentChanged;
    event EventHandler DialogUpdateIsRunningChanged;
    bool GetDialogUpdateIsRunning();
    void UpdateContent();
    bool CanExecuteOk();
    bool CanExecuteCancel();
}

public interface IConnectionSelectionDialogController<TConnectionSelection> : IConnectionSelectionDialogController
{
    IConnectionSelectionController<TConnectionSelection> GetConnectionSelectionController();
    IConnectionDetailsController<TConnectionSelection> GetConnectionDetailsController();
}
