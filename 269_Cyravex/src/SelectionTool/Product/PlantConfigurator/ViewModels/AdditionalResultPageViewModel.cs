/*
 * Wraps a given sequence of overview rows in an observable collection and exposes it, with a
 * description-visibility flag, as bindable properties that raise change notifications.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Windows.Prism;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ViewModels;

public class AdditionalResultPageViewModel : ViewModelBase, IAdditionalResultPage
{
	public AdditionalResultPageViewModel(IEnumerable<OverviewRow> overviewRows)
	{
		OverviewRows = new ObservableCollection<OverviewRow>(overviewRows);
	}

	private ObservableCollection<OverviewRow> _overviewRows;

	public ObservableCollection<OverviewRow> OverviewRows
	{
		get => _overviewRows;
		private set
		{
			// ObservableCollection does not override Equals, so this is a reference check:
			// assigning the same collection instance raises no notification.
			if (Equals(value, _overviewRows))
			{
				return;
			}

			_overviewRows = value;
			RaisePropertyChanged(nameof(OverviewRows));
		}
	}

	private bool _showDescription;

	public bool ShowDescription
	{
		get => _showDescription;
		set
		{
			// Unlike OverviewRows, this raises a notification on every assignment, even when the
			// value is unchanged.
			_showDescription = value;
			RaisePropertyChanged(nameof(ShowDescription));
		}
	}
}
