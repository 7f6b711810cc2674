/*
 * Base view model for one portal navigation entry, identified by a text id. It gets its services
 * from the service locator and keeps its display name and breadcrumb up to date when the text
 * provider changes. When it is selected, it asks the application state machine to enter this
 * module unless the machine is already there. Derived entries set the New, Open and Save flags and
 * may override selection, refresh and lookup by module id.
 */
using System;
using System.Globalization;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Windows.Prism;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Program.Navigation.PortalView.ViewModels.Details.BreadCrumbs;
using Cyravex.ServiceLocation;
using Cyravex.State;
using Cyravex.Text;
using Cyravex.Windows.Prism;

namespace Cyravex.SelectionTool.Program.Navigation.PortalView.ViewModels.Details;

public class AppItemViewModel : ViewModelBase
{
	private ModuleViewModelBase _appModule;
	private string _appName;
	private BreadCrumbBaseViewModel _breadCrumb;
	private bool _isEnabled;

	internal readonly IStateMachineClientApplication ApplicationStateClient;

	/// <summary>
	/// Backing flag for IsSelected; derived overrides set it directly to skip the side effects of
	/// the base selection.
	/// </summary>
	internal bool IsSelectedInternal;

	internal readonly ISolutionGraph SolutionGraph;

	internal ITextProvider<string> TextProvider;

	public bool IsVisible { get; internal set; } = true;

	/// <summary>
	/// Runs before any derived constructor body, so BreadCrumb is still null when Init calls
	/// OnCurrentCulturChanged and only AppName gets its text here.
	/// </summary>
	protected AppItemViewModel(string appNameId)
	{
		ArgumentNullException.ThrowIfNull(appNameId, nameof(appNameId));

		AppNameId = appNameId;

		TextProvider = ServiceLocator.Current.GetInstance<ITextProvider<string>>();
		TextProvider.TextChanged += OnCurrentCulturChanged;

		ApplicationStateClient = ServiceLocator.Current.GetInstance<IStateMachineClientApplication>();
		SolutionGraph = ServiceLocator.Current.GetInstance<ISolutionGraph>();

		Init();
	}

	public string AppName
	{
		get
		{
			return _appName;
		}
		set
		{
			_appName = value;
			RaisePropertyChanged("AppName");
		}
	}

	public string AppNameId { get; }

	public BreadCrumbBaseViewModel BreadCrumb
	{
		get
		{
			return _breadCrumb;
		}
		set
		{
			_breadCrumb = value;
			RaisePropertyChanged("BreadCrumb");
		}
	}

	public bool IsBottomAppItem { get; internal set; }

	public bool IsEnabled
	{
		get
		{
			return _isEnabled;
		}
		set
		{
			_isEnabled = value;
			RaisePropertyChanged("IsEnabled");
		}
	}

	public virtual bool IsSelected
	{
		get
		{
			return IsSelectedInternal;
		}
		set
		{
			IsSelectedInternal = value;

			if(IsSelectedInternal)
			{
				// The message is sent only when the state machine is not already in
				// ModuleInPortalSelectedState for this id, so selecting the current module again
				// does not repeat it.
				if(!IsStateCurrent(ApplicationStateClient, AppNameId))
				{
					ApplicationStateClient.Process(new PortalModuleSelectedTechMessage(this, AppNameId));
				}

				// Refresh runs before the breadcrumb is activated, so if a derived Refresh
				// replaces the breadcrumb, the new one is the one that gets activated.
				Refresh();
			}

			if(BreadCrumb != null)
			{
				BreadCrumb.IsActive = IsSelectedInternal;
			}

			RaisePropertyChanged("IsSelected");
		}
	}

	public bool ShowNew { get; internal set; }

	public bool ShowOpen { get; internal set; }

	public bool ShowSave { get; internal set; }

	public override void Dispose()
	{
		base.Dispose();

		if(TextProvider != null)
		{
			TextProvider.TextChanged -= OnCurrentCulturChanged;
		}

		TextProvider = null;


		_appModule?.Dispose();
		_appModule = null;
	}
	/// <summary>
	/// Returns this entry for its own id and null for any other id; a null or empty id throws.
	/// </summary>
	public virtual AppItemViewModel GetAppItemInstance(string appModule)
	{
		if(string.IsNullOrEmpty(appModule))
		{
			throw new ArgumentNullException(nameof(appModule));
		}

		return AppNameId == appModule
			? this
			: null;
	}

	private void Init()
	{
		IsEnabled = true;

		OnCurrentCulturChanged(null);
	}
	private bool IsStateCurrent(IStateMachineClient applicationStateClient, string appNameId)
	{
		if(string.IsNullOrEmpty(appNameId))
		{
			throw new ArgumentNullException(nameof(appNameId));
		}

		var currentState = applicationStateClient.GetCurrentState();

		return currentState is ModuleInPortalSelectedState && ((ModuleInPortalSelectedState)currentState).AppModule == appNameId;
	}

	/// <summary>
	/// Also called once from Init with a null culture; the argument is ignored and the name is
	/// re-read from TextProvider using AppNameId.
	/// </summary>
	private void OnCurrentCulturChanged(CultureInfo newCultureInfo)
	{
		AppName = TextProvider.GetText(AppNameId);

		BreadCrumb?.OnCultureChanged();
	}
}
