/*
 * Base view model for one node of a configuration tree: it wraps an IConfigurationItem, builds
 * child view models through the factory and routes ShowInfoCommand to the abstract ShowInformation
 * that each subclass supplies.
 */
using Cyravex.Windows.Prism;

using System.Linq;
using System.Windows;
using System.Windows.Input;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information;
using Cyravex.Collections;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator.ViewModels
{
	public abstract class ConfigurationItemViewModel : ViewModelBase
	{
		private readonly IConfigurationItem _configurationItem;

		protected ConfigurationItemViewModel(IConfigurationItem configurationItem, IConfigurationItemViewModelFactory vmFactory, InformationHelper infoHelper)
		{
			_configurationItem = configurationItem;

			InfoHelper = infoHelper;

			// Each child goes through vmFactory.CreateFor, which builds that child's own Children
			// in turn, so the whole subtree exists once construction ends.
			Children = new FastObservableCollection<ConfigurationItemViewModel>(_configurationItem?.Children.Select(vmFactory.CreateFor));
			ShowInfoCommand = new DelegateCommand(ShowInformation);
		}

		protected InformationHelper InfoHelper { get; }

		/// <summary>
		/// Falls back to an empty string when no item is wrapped.
		/// </summary>
		public string NameId => _configurationItem?.NameId ?? string.Empty;

		public FastObservableCollection<ConfigurationItemViewModel> Children { get; }

		public ICommand ShowInfoCommand { get; }

		public abstract void ShowInformation();
	}
}
