/*
 * Holds the view models built from the current configuration items and loads their prices,
 * tracking login state so that prices reload when it changes. UpdateContent replaces all
 * components and loads prices for every ArticleViewModel in the tree; Refresh subscribes to
 * MallConnectionChanged, and Reset unsubscribes, clears the components and drops the price mode.
 */
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Prism;

using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator.ViewModels
{
	public class ResultAreaViewModel : ViewModelBase
	{
		private readonly IConfigurationItemViewModelFactory _vmFactory;
		private readonly PriceLoader _priceLoader;
		private FastObservableCollection<ConfigurationItemViewModel>? _configuredComponents;
		private readonly IAppSettings _appSettings;
		/// <summary>
		/// Login state seen at the last connection change; starts false, so a first switch to
		/// logged in counts as a change.
		/// </summary>
		public bool IsUserLoggedInLastState;

		/// <inheritdoc />
		public ResultAreaViewModel(IConfigurationItemViewModelFactory vmFactory, PriceLoader priceLoader, string emptyTextId)
		{
			_vmFactory = vmFactory;
			_priceLoader = priceLoader;
			EmptyTextId = emptyTextId;
			_appSettings = ServiceLocator.Current.GetInstance<IAppSettings>();
		}

		public string EmptyTextId { get; }

		/// <summary>
		/// Created lazily on first access, so readers never see null.
		/// </summary>
		public FastObservableCollection<ConfigurationItemViewModel> ConfiguredComponents => _configuredComponents ??= new FastObservableCollection<ConfigurationItemViewModel>();

		public PriceMode? PriceMode { get; private set; } = null;

		public bool IsUserLoggedIn => _priceLoader.IsMallMember();

		private void AddContent(IEnumerable<IConfigurationItem> items)
		{
			ConfiguredComponents.AddRange(items.Select(_vmFactory.CreateFor).ToList());
		}

		private void OnMallConnectionChanged()
		{
			// Reloads prices only when the login state flipped, e.g. false to true, not on every
			// connection event.
			if (HasLoginStatusChanged())
			{
				RememberCurrentLoginStatus();
				LoadPrices();
			}

			OnPropertyChanged(nameof(IsUserLoggedIn));
		}

		private bool HasLoginStatusChanged()
		{
			return IsUserLoggedIn != IsUserLoggedInLastState;
		}

		private void RememberCurrentLoginStatus()
		{
			IsUserLoggedInLastState = IsUserLoggedIn;
		}

		public override void Refresh()
		{
			base.Refresh();
			// Paired with the unsubscription in Reset; two Refresh calls without a Reset in
			// between subscribe the handler twice.
			_priceLoader.MallConnectionChanged += OnMallConnectionChanged;
			OnPropertyChanged(nameof(IsUserLoggedIn));
		}

		public override void Reset()
		{
			base.Reset();
			_priceLoader.MallConnectionChanged -= OnMallConnectionChanged;
			PriceMode = null;
			OnPropertyChanged(nameof(PriceMode));
			ClearContent();
		}

		private void ClearContent()
		{
			ConfiguredComponents.Clear();
		}

		public void UpdateContent(IEnumerable<IConfigurationItem> newItems)
		{
			ClearContent();
			AddContent(newItems);
			LoadPrices();
		}

		private void LoadPrices()
		{
			// Walks the component tree breadth-first through Children and passes only
			// ArticleViewModel nodes to the price loader.
			var articles = ConfiguredComponents.BreadthFlatten(item => item.Children).OfType<ArticleViewModel>();
			_priceLoader.LoadPricesFor(articles);

			// PriceMode is taken from app settings only for a logged-in user; otherwise it is
			// null.
			if (IsUserLoggedIn)
			{
				PriceMode = _appSettings.PriceMode;
			}
			else
			{
				PriceMode = null;
			}

			OnPropertyChanged(nameof(PriceMode));
		}
	}
}
