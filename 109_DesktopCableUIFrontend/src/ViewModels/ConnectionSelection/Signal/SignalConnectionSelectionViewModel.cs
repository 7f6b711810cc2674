/*
 * Composes the signal connection dialog from two child view models, a pre-selection part and a
 * cable part, each built from a sub-controller of one controller. RefreshContent refreshes both
 * children and then shows either the cable list or the DQ hint, depending on the currently
 * selected connection type.
 */
using System;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal;
using Desktop.Cable.UI.Common.ConnectionSelection.Signal;
using Desktop.Common.UI.WpfDesignerHelper;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Cable.DomainModel;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Cable.UI.Frontend.ViewModels.ConnectionSelection.Signal;

public sealed class SignalConnectionSelectionViewModel : ConnectionSelectionBaseViewModel
{
    private SignalConnectionSelectionPreSelectionViewModel _signalConnectionSelectionPreSelectionViewModel;
    private SignalConnectionSelectionCableViewModel _signalConnectionSelectionCableViewModel;
    private bool _showCableSelection;
    private bool _showDqHint;


    /// <summary>
    /// A null controller fails the Precondition check, and a null globalization throws
    /// ArgumentNullException. Globalization is only handed to the pre-selection child.
    /// </summary>
    public SignalConnectionSelectionViewModel(ISignalConnectionSelectionController<SignalConnectionSelection> controller, ISizerGlobalization globalization)
    {
        Precondition.IsNotNull(controller, nameof(controller));

        if (globalization == null)
        {
            throw new ArgumentNullException(nameof(globalization));
        }

        Controller = controller;

        SignalConnectionSelectionPreSelectionViewModel = new SignalConnectionSelectionPreSelectionViewModel(Controller.GetSignalConnectionSelectionPreSelectionController(), globalization);
        SignalConnectionSelectionCableViewModel = new SignalConnectionSelectionCableViewModel(Controller.GetCableConnectionType(), Controller.GetSignalConnectionSelectionCableController());
    }

    private ISignalConnectionSelectionController<SignalConnectionSelection> Controller { get; }

    /// <summary>
    /// True for Power and Temperature connections and for any direct measuring system type. The
    /// type is read from the controller on each access.
    /// </summary>
    public bool ConnectionHasDetailSignalCheck =>
        Controller.GetCableConnectionType() == CableConnectionType.Power ||
        Controller.GetCableConnectionType() == CableConnectionType.Temperature ||
        Controller.GetCableConnectionType().IsDirectMeasuringSystem();

    public SignalConnectionSelectionPreSelectionViewModel SignalConnectionSelectionPreSelectionViewModel
    {
        get => _signalConnectionSelectionPreSelectionViewModel;
        set => SetProperty(ref _signalConnectionSelectionPreSelectionViewModel, value);
    }

    public SignalConnectionSelectionCableViewModel SignalConnectionSelectionCableViewModel
    {
        get => _signalConnectionSelectionCableViewModel;
        set => SetProperty(ref _signalConnectionSelectionCableViewModel, value);
    }

    public bool ShowCableSelection
    {
        get => _showCableSelection;
        set => SetProperty(ref _showCableSelection, value);
    }

    public bool ShowDqHint
    {
        get => _showDqHint;
        set => SetProperty(ref _showDqHint, value);
    }


    /// <summary>
    /// The cable child is refreshed before the pre-selection child. The visibility flags below read
    /// the selected type straight from the pre-selection controller, not from a child.
    /// </summary>
    public override void RefreshContent()
    {
        SignalConnectionSelectionCableViewModel?.RefreshContent();
        SignalConnectionSelectionPreSelectionViewModel?.RefreshContent();

        // SIG_DQ needs no separate cable, so the cable list is hidden and a hint is shown
        // instead. The two flags are always opposite.
        ShowCableSelection = Controller.GetSignalConnectionSelectionPreSelectionController().GetSelectedSignalConnectionType() !=
                             SignalConnectionType.SIG_DQ;

        ShowDqHint = !ShowCableSelection;
    }


    /// <summary>
    /// Empty, so nothing is released here.
    /// </summary>
    public override void Dispose()
    {
    }


    /// <summary>
    /// Builds both children with their design-mode constructors. Calling it from code fails to
    /// compile.
    /// </summary>
    [Obsolete("use only for design mode", error: true)]
    public SignalConnectionSelectionViewModel()
    {
        BindableBaseThatMakeWpfDesignerHappy.AddAssemblyResolverOnlyForDesignMode(nameof(SignalConnectionSelectionViewModel));

        SignalConnectionSelectionCableViewModel = new SignalConnectionSelectionCableViewModel();
        SignalConnectionSelectionPreSelectionViewModel = new SignalConnectionSelectionPreSelectionViewModel();
    }
}
