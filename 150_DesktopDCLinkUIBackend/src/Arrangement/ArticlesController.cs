/*
 * Publishes the DC link's article list to the UI as ProductArticlesInformation. Initialize
 * registers for four notification ids and loads once right away. Notify reloads on any
 * notification, whichever id it carries. Deinitialize unregisters.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Interfaces;
using static Desktop.Common.UI.Backend.Controller.ArticleWithQuantityExtension;

using Shared.Common.Infrastructure.Commons.ChangeListener;

using Shared.DCLink.Infrastructure.Adapter.Interfaces;

namespace Desktop.DCLink.UI.Backend.Arrangement;

public class ArticlesController : Desktop.Common.UI.Backend.Controller.IController, IChangeNotifiable
{
		private readonly IChangeObserver _changeObserver;
		private readonly IReadOnlyDCLink _dcLinkAdapter;

		#region API

		/// <summary>
		/// Gets accessories controller accessories
		/// </summary>
		public string? ProductNumbers => ArticlesInfo?.ProductNumbers;

		/// <summary>
		/// The setter has no equality check, so every reload raises ArticlesHaveChanged even when
		/// the articles are the same.
		/// </summary>
		private ProductArticlesInformation? _articles;
		public ProductArticlesInformation? ArticlesInfo
		{
				get => _articles;
				private set
				{
						_articles = value;
						ArticlesHaveChanged?.Invoke(this, EventArgs.Empty);
				}
		}

		public event EventHandler? ArticlesHaveChanged;
		#endregion
		#region CTOR

		public ArticlesController(IChangeObserver changeObserver, IReadOnlyDCLink dcLinkAdapter)
		{
				_changeObserver = changeObserver;
				// A null adapter is rejected at construction.
				_dcLinkAdapter = dcLinkAdapter ?? throw new ArgumentNullException($"{dcLinkAdapter} cannot be null.");
		}

		#endregion
		#region Public API
		public void Initialize()
		{
				_changeObserver.Register(this, _dcLinkAdapter.Id, new HashSet<int>
				{
						80017, // ChangedAccessoires
						80021,
						80023,
						80039 // NumberOfCapacitorModulesChanged
				});
				// Initial load, so ArticlesInfo is set before the first notification.
				OnDcLinkAccessoriesChanged(null, null);
		}
		public void Deinitialize()
		{
				_changeObserver.UnRegisterAll(this);
		}
		#endregion

		#region Private API
		private void OnDcLinkAccessoriesChanged(object? sender, EventArgs? e)
		{
				var articles = _dcLinkAdapter.GetArticles();
				// A new instance is built on each call from the adapter's current articles; the
				// first two constructor arguments are always empty.
				ArticlesInfo = new ProductArticlesInformation(string.Empty, string.Empty, articles.GetArticlesInformation());

		}
		/// <summary>
		/// The notification set is not inspected, because every registered id leads to the same
		/// full reload.
		/// </summary>
		public void Notify(IReadOnlySet<OccurredNotifications> notifications)
		{
				OnDcLinkAccessoriesChanged(this, EventArgs.Empty);
		}

		#endregion
}
