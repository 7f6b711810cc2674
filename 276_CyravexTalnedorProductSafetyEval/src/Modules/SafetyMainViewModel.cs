/*
 * Coordinates the safety evaluation screen from three parts built by ViewModelFactory: a
 * navigation view model, a devices view model and one editor view model. Registered with the
 * explorer as a selection listener, it replaces the editor with a new one whenever an area,
 * function, group or two-channel group is selected, and resets the editor it replaces. Refresh and
 * Reset form a pair: Refresh registers the listener and refreshes the child view models, while
 * Reset unregisters it and resets them all.
 */
using System.CodeDom;
using System.ComponentModel;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Edit.ViewModels;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Navigation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Navigation.ViewModels;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Mvvm;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules;

/// <summary>
///     Das Hauptviewmodell für die Sicherheitsbewertung.
/// </summary>
class SafetyMainViewModel : ViewModelBase, ISelectionListener
{
    private readonly ISafetyEvaluationExplorer _explorer;
    private readonly ViewModelFactory _viewModelFactory;
    private ViewModelBase _editorViewModel;
    private NavigationViewModel _navigationViewModel;

    /// <summary>
    ///     Initialisiert eine neue Instanz der <see cref="SafetyMainViewModel" />-Klasse.
    /// </summary>
    /// <param name="viewModelFactory">
    ///     Die Fabrik für die Erstellung von ViewModels.
    /// </param>
    /// <param name="explorer">
    ///     Die Sicherheitsbewertungs-Explorer-Instanz.
    /// </param>
    public SafetyMainViewModel(ViewModelFactory viewModelFactory, ISafetyEvaluationExplorer explorer)
    {
        _viewModelFactory = viewModelFactory;
        _explorer         = explorer;

        // The editor is set first; its setter resets the previous editor, which is still null
        // here. Refresh at the end registers this instance with the explorer so that selection
        // changes reach it.
        EditorViewModel    = viewModelFactory.EditStart();
        NavigationViewModel = viewModelFactory.Navigation();
        RelatedDevices     = viewModelFactory.Devices();

        Refresh();
    }

    #region EditorViewModel

    /// <summary>
    ///     Ruft den aktuellen Editor-ViewModel ab oder legt diesen fest.
    /// </summary>
    public ViewModelBase EditorViewModel
    {
        get => _editorViewModel;
        set
        {
            // Assigning the current editor again is ignored, so it is not reset while still in
            // use.
            if (_editorViewModel == value)
            {
                return;
            }

            // The outgoing editor is reset before being replaced; ShowDevices is announced too
            // because its value depends on the editor's type.
            _editorViewModel?.Reset();
            _editorViewModel = value;

            OnPropertyChanged();
            OnPropertyChanged(nameof(ShowDevices));
        }
    }

    #endregion

    #region NavigationViewModel

    /// <summary>
    ///     Ruft den aktuellen Navigations-ViewModel ab oder legt diesen fest.
    /// </summary>
    public NavigationViewModel NavigationViewModel
    {
        get => _navigationViewModel;
        set
        {
            if (_navigationViewModel == value)
            {
                return;
            }

            _navigationViewModel = value;
            OnPropertyChanged();
        }
    }

    #endregion

    #region RelatedDevices

    /// <summary>
    ///     Ruft den ViewModel für verwandte Geräte ab.
    /// </summary>
    public DevicesViewModel RelatedDevices { get; }

    #endregion

    #region ShowDevices

    /// <summary>
    ///     Ruft ab, ob die Geräteansicht angezeigt werden soll.
    /// </summary>
    public bool ShowDevices =>
        EditorViewModel is EditGroupViewModel or EditFunctionViewModel or EditTwoChannelGroupViewModel;

    #endregion

    /// <summary>
    ///     Aktualisiert den aktuellen ViewModel-Zustand.
    /// </summary>
    public void Refresh()
    {
        // Register here is paired with Unregister in Reset.
        _explorer.Register(this);
        NavigationViewModel.Refresh();
        RelatedDevices.Refresh();
        _explorer.ShowViolations();
    }

    /// <inheritdoc />
    public override void Reset()
    {
        // Unlike the editor setter, this also resets the current editor, leaving every child view
        // model reset.
        _explorer.Unregister(this);
        NavigationViewModel.Reset();
        EditorViewModel.Reset();
        RelatedDevices.Reset();
    }

    #region ISelectionListener

    void ISelectionListener.OnSelected(Area area)
    {
        // A null area selection shows the start editor instead of an area editor.
        if (area == null)
        {
            EditorViewModel = _viewModelFactory.EditStart();
            return;
        }

        EditorViewModel = _viewModelFactory.EditArea(area);
    }

    void ISelectionListener.OnSelected(Function function)
    {
        // Function and group editors receive the stored navigation view model, so they work on the
        // same navigation instance this view model exposes.
        EditorViewModel = _viewModelFactory.EditFunction(function, _navigationViewModel);
    }

    void ISelectionListener.OnSelected(Group group)
    {
        EditorViewModel = _viewModelFactory.EditGroup(group, _navigationViewModel);
    }

    void ISelectionListener.OnSelected(TwoChannelGroup group)
    {
        EditorViewModel = _viewModelFactory.EditTwoChannelGroup(group, _navigationViewModel);
    }

    #endregion
}
