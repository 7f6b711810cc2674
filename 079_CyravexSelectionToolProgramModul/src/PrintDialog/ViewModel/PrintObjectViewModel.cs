/*
 * One printable entry tied to a print provider. Each change to its selection flag is reported both
 * to bindings and to a single static callback shared by all instances.
 */
using Cyravex.Base.Printing;
using Cyravex.Windows.Prism;

namespace Cyravex.SelectionTool.Program.Modules.PrintDialog.ViewModel;

public class PrintObjectViewModel : ViewModelBase
{
	private bool _isSelected;

	public string AutomationId { get; }

	public bool IsEnabled { get; set; }

	public bool IsSelected
	{
		get
		{
			return _isSelected;
		}
		set
		{
			_isSelected = value;
			OnPropertyChanged("IsSelected");
			// The static callback must be assigned before any selection is set, since it is
			// invoked without a null check. It fires even when the value is unchanged.
			OnSelectionChanged(this, value);
		}
	}

	public static Action<PrintObjectViewModel, bool> OnSelectionChanged { get; set; }

	public IPrintProvider Provider { get; }

	public string Id { get; set; }

	public string ProviderText { get; }

	public PrintObjectViewModel(IPrintProvider provider, string providerText, bool isEnabled, string automationId)
	{
		Provider = provider;
		ProviderText = providerText;
		IsEnabled = isEnabled;
		AutomationId = automationId;
	}
}
