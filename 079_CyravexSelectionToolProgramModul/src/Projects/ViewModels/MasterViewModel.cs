/*
 * Top-level view model of the "Projects" module. It observes the change tracking manager and
 * rebuilds its content whenever a change arrives while the module is active. Refresh marks the
 * module active and calls Init. Init ensures a project or solution is selected, builds and
 * refreshes a new SelectedProjectViewModel, resets the previous content, and swaps in the new one.
 * Reset tears the content down and marks the module inactive, so later change notifications are
 * ignored until the next Refresh.
 */
using System;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.SelectionTool.Program.Modules.Projects.Helper;
using Cyravex.Base.Windows.Prism;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Program.Modules.Projects.Views;
using Cyravex.SelectionTool.Program.Modules.Projects.ViewModels.Details;
using Cyravex.ServiceLocation;
using Cyravex.Text;
using Cyravex.Transaction;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.Program.Modules.Projects.ViewModels
{
  internal class MasterViewModel : ModuleViewModelBase, IObserver
  {
    public const string ApplikationModuleName = "Projects";

    private readonly IChangeTrackingService _changeTracking;
    private readonly IPopupService _popupService;
    private readonly ITextProvider<string> _textProvider;
    private ViewModelBase _contentPresenter;
    private readonly ISolutionGraph _solutionGraph;
    private readonly IStateMachineClientBusiness _stateMachineClientBusiness;

    /// <summary>
    /// Gates ObserverSubjectUpdated; it is set true by Refresh and false by Reset.
    /// </summary>
    internal bool IsActive;

    public MasterViewModel(IPopupService popupService, ITextProvider<string> textProvider)
      : base(ApplikationModuleName, null, null)
    {
      _stateMachineClientBusiness = ServiceLocator.Current.GetInstance<IStateMachineClientBusiness>();
      _solutionGraph = ServiceLocator.Current.GetInstance<ISolutionGraph>();
      _changeTracking = ServiceLocator.Current.GetInstance<IChangeTrackingService>();
      // The instance registers itself with the change tracking manager at construction, so it
      // receives updates before its first Refresh; the IsActive check filters those out.
      _changeTracking.Manager.Attach(this);
      _popupService = popupService;
      _textProvider = textProvider;
    }

    public ViewModelBase ContentPresenter
    {
      get => _contentPresenter;
      set
      {
        _contentPresenter = value;
        RaisePropertyChanged("ContentPresenter");
      }
    }

    private void Init()
    {
      var selectedProject = ProjectsHelper.GetSelectedProject(_stateMachineClientBusiness);
      if (null == selectedProject)
      {
        // With nothing selected, a solution is selected first so that the new content view model
        // has something to show.
        ProjectsHelper.TrySelectSolution(this, _stateMachineClientBusiness, _solutionGraph);
      }

      var viewModel = new SelectedProjectViewModel(_popupService, _textProvider);
      viewModel.Refresh();
      // The old presenter is reset before being replaced, so it is not left holding its state
      // after the swap.
      ContentPresenter?.Reset();
      ContentPresenter = viewModel;
    }

    /// <summary>
    /// Every tracked change triggers a full Refresh, which rebuilds the content view model, but
    /// only while the module is active.
    /// </summary>
    public void ObserverSubjectUpdated(object sender, object arg)
    {
      if (!IsActive)
      {
        return;
      }
      Refresh();
    }

    public override void Refresh()
    {
      base.Refresh();
      IsActive = true;

      Init();
    }
    
    public override void Reset()
    {
      // Detaching for the duration of these steps keeps change notifications raised while tearing
      // down from reaching this observer; it is attached again at the end.
      _changeTracking.Manager.Detach(this);
      ContentPresenter?.Reset();
      ContentPresenter = null;
      IsActive = false;
      base.Reset();
      _changeTracking.Manager.Attach(this);
    }
  }
}
