/*
 * Base for portal breadcrumbs: setting IsActive calls Refresh when true and Reset when false, on
 * every assignment; derived classes handle text changes in OnCultureChanged.
 */
using Cyravex.State;
using Cyravex.Windows.Prism;

namespace Cyravex.SelectionTool.Program.Navigation.PortalView.ViewModels.Details.BreadCrumbs;

public abstract class BreadCrumbBaseViewModel : ViewModelBase
{
	private bool _isActive;

	protected internal abstract void OnCultureChanged();

	internal bool IsActive
	{
		get
		{
			return _isActive;
		}
		set
		{
			_isActive = value;

			if(_isActive)
			{
				Refresh();
			}
			else
			{
				Reset();
			}
		}
	}
}
