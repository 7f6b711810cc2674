/*
 * Backs the modern order list by collecting order quantities, configured counts, prices and
 * display texts for ordered articles from the order list, product and commercial services. Its
 * services come from the service locator or from a services bundle, and display texts are
 * delegated to an `OrderListModernModelTexts` helper built from those services. Items are produced
 * either per order grouping or summarized by uid across all groupings, depending on the `Grouping`
 * setting. Configured counts are cached per article and grouping until `ClearCaches`. `Refresh`
 * attaches the model to the change tracking manager and `Reset` detaches it; in between, tracked
 * changes come back through `ObserverSubjectUpdated` and are re-raised as `ChangesTracked`.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.Miscellaneous;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using Cyravex.Base.Services.Formatters;
using Cyravex.Base.Settings;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business;
using Cyravex.Business.App;
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.ArticleProperties.Values;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Services.Editions;
using Cyravex.Collections;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.Graph;
using Cyravex.Messaging;
using Cyravex.ServiceLocation;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Shared.Units;
using Cyravex.Text;
using Cyravex.Transaction;
using Cyravex.Windows.ApplicationTermination;
using Cyravex.Windows.Prism.Popup;
using Cyravex.IO.Excel;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface
{
	/// <summary>
	/// Implements `IObserver` so the change tracking manager can call `ObserverSubjectUpdated` once
	/// `Refresh` has attached this instance.
	/// </summary>
	public class OrderListModernModel : IOrderListModernModel, IObserver
	{
		private readonly OrderListModernModelTexts _texts;
		private readonly IApplicationMode _applicationMode;
		/// <summary>
		/// Filled lazily by the private `GetConfiguredCount` overload and emptied only by
		/// `ClearCaches`, so a count stays as first read until then.
		/// </summary>
		private readonly Dictionary<(Mlfb, OrderGrouping), int> _configuredGroupingCounts = new();

		/// <summary>
		/// Resolves every dependency except the dialog and popup services through
		/// `ServiceLocator.Current`, so the locator must be configured before construction.
		/// </summary>
		public OrderListModernModel(IDialogService dialogService, IPopupService popupService)
		{
			DialogService = dialogService;
			OrderListService = ServiceLocator.Current.GetInstance<IOrderListService>();

			ProductService = ServiceLocator.Current.GetInstance<IProductService>();
			LocaleText = ServiceLocator.Current.GetInstance<ITextAppComponent>();
			LocaleAppComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();

			PopupService = popupService;
			MlfbFormatterProvider = ServiceLocator.Current.GetInstance<IMlfbFormatterProvider>();
			AppSettings = ServiceLocator.Current.GetInstance<IAppSettings>();
			EditionService = ServiceLocator.Current.GetInstance<IEditionsService>();
			CommercialService = ServiceLocator.Current.GetInstance<ICommercialService>();
			StatisticsService = ServiceLocator.Current.GetInstance<IStatisticsService>();
			TerminationService = ServiceLocator.Current.GetInstance<IApplicationTerminationService>();
			Messenger = ServiceLocator.Current.GetInstance<IMessenger>();
			HttpService = ServiceLocator.Current.GetInstance<Base.Web.IHttpService>();
			ChangeTrackingService = ServiceLocator.Current.GetInstance<IChangeTrackingService>();

			ExcelFile = ServiceLocator.Current.GetInstance<IExcelFile>();
			PluginRepository = ServiceLocator.Current.GetInstance<IPluginRepository>();
			ProductDataSource = ServiceLocator.Current.GetInstance<IProductServiceDataSource>();
			ManufacturerInfoService = ServiceLocator.Current.GetInstance<IManufacturerInfoService>();
			ProjectTreeSortService = ServiceLocator.Current.GetInstance<IProjectTreeSortService>();
			NavigationObjectFactory = ServiceLocator.Current.GetInstance<INavigationObjectFactory>();
			SolutionGraph = ServiceLocator.Current.GetInstance<ISolutionGraph>();
			FeatureService = FeatureFlags.Service;
			DriveTrainService = ServiceLocator.Current.GetInstance<IDriveTrainService>();
			DriveTrainTstCloudCommunicationService = ServiceLocator.Current.GetInstance<IDriveTrainTstCloudCommunicationService>();
			ConnectionService = ServiceLocator.Current.GetInstance<Base.Web.IConnectionService>();

			// Built after `PluginRepository`, `ProductDataSource`, `LocaleAppComponent`,
			// `LocaleText` and `ProductService` are assigned, because it receives them; moving it
			// earlier would hand it nulls.
			_texts = new OrderListModernModelTexts(PluginRepository,
			                                       ProductDataSource,
			                                       LocaleAppComponent,
			                                       LocaleText,
			                                       ProductService);
			_applicationMode = ServiceLocator.Current.GetInstance<IApplicationMode>();
		}

		/// <summary>
		/// Takes every dependency, including the application mode, from the bundle and does no
		/// locator lookups.
		/// </summary>
		public OrderListModernModel(OrderListModernServices services)
		{
			OrderListService = services.OrderListService;
			ProductService = services.ProductService;
			LocaleText = services.LocaleText;
			LocaleAppComponent = services.LocaleAppComponent;
			PopupService = services.PopupService;
			MlfbFormatterProvider = services.MlfbFormatterProvider;
			AppSettings = services.AppSettings;
			EditionService = services.EditionService;
			CommercialService = services.CommercialService;
			StatisticsService = services.StatisticsService;
			TerminationService = services.TerminationService;
			Messenger = services.Messenger;
			DialogService = services.DialogService;
			HttpService = services.HttpService;
			ChangeTrackingService = services.ChangeTrackingService;
			ExcelFile = services.ExcelFile;
			PluginRepository = services.PluginRepository;
			ProductDataSource = services.ProductDataSource;
			ManufacturerInfoService = services.ManufacturerInfoService;
			ProjectTreeSortService = services.ProjectTreeSortService;
			NavigationObjectFactory = services.NavigationObjectFactory;
			SolutionGraph = services.SolutionGraph;
			FeatureService = services.FeatureService;
			DriveTrainService = services.DriveTrainService;
			DriveTrainTstCloudCommunicationService = services.DriveTrainTstCloudCommunicationService;
			ConnectionService = services.ConnectionService;

			_texts = new OrderListModernModelTexts(PluginRepository,
			                                       ProductDataSource,
			                                       LocaleAppComponent,
			                                       LocaleText,
			                                       ProductService);
			_applicationMode = services.ApplicationMode;
		}

		public IDriveTrainService DriveTrainService { get; }

		public IDriveTrainTstCloudCommunicationService DriveTrainTstCloudCommunicationService { get; }

		public IFeatureService FeatureService { get; }

		private IAppSettings AppSettings { get; }

		private IOrderListService OrderListService { get; }

		private IChangeTrackingService ChangeTrackingService { get; }

		public ICommercialService CommercialService { get; }
		public Base.Web.IHttpService HttpService { get; }

		public IDialogService DialogService { get; }

		public IEditionsService EditionService { get; }

		public IExcelFile ExcelFile { get; }
		public Base.Web.IConnectionService ConnectionService { get; }

		/// <summary>
		/// Reading this has a side effect: the stored values ArticleMlfb, ArticleText and
		/// ProjectName are rewritten to SummarizedGrouping in the settings, so callers only ever
		/// see the remaining values.
		/// </summary>
		public string Grouping
		{
			get
			{
				if(AppSettings.OrderListGrouping == "ArticleMlfb" || AppSettings.OrderListGrouping == "ArticleText" ||
				   AppSettings.OrderListGrouping == "ProjectName")
				{
					AppSettings.OrderListGrouping = "SummarizedGrouping";
				}

				return AppSettings.OrderListGrouping;
			}
			set
			{
				// Compares against the raw stored setting, so assigning an unchanged value raises
				// no `OptionsChanged`.
				if(AppSettings.OrderListGrouping == value)
				{
					return;
				}

				AppSettings.OrderListGrouping = value;
				// Passes the value read back through the getter, not `value`, as the event
				// argument.
				OnOptionsChanged(Grouping);
			}
		}

		public bool IsConfigurationOptionActive => OrderListService.IsConfigureOptionActive();

		public ILocaleAppComponent LocaleAppComponent { get; }

		public ITextAppComponent LocaleText { get; }

		public IManufacturerInfoService ManufacturerInfoService { get; }

		public IMessenger Messenger { get; }

		public IPluginRepository PluginRepository { get; }

		public IPopupService PopupService { get; }

		public IMlfbFormatterProvider MlfbFormatterProvider { get; }

		public IProductServiceDataSource ProductDataSource { get; }

		public IProductService ProductService { get; }

		public IStatisticsService StatisticsService { get; }

		public IApplicationTerminationService TerminationService { get; }

		public void AddOrderDeltaToOrderCountChangedContainer(Mlfb mlfb, int delta)
		{
			OrderListService.GetChangeOrderDeltaCommand(mlfb, delta).Execute(null);
		}

		/// <summary>
		/// Divides the mall price by `PriceQuantity` (default 1) and, for the PK unit, also by
		/// `PackagingUnit` (default 1). For example, PK with price 120, `PackagingUnit` 10 and
		/// `PriceQuantity` 2 gives 120 / 10 / 2 = 6, while unit ST with price 50 gives 50 / 1 = 50.
		/// </summary>
		public double CalculateSingleArticlePrice(string mlfb, double mallPrice)
		{
			var unit = ProductService.GetArticlePropertyValue(mlfb, "PriceQuantityUnit")
			                         .DefaultIfNull("ST".As(Unit.String))
			                         .ToString();
			var denominator = ProductService.GetArticlePropertyValue(mlfb, "PriceQuantity")
			                                .DefaultIfNull(1.As(Unit.Number)).AsInt();

			if(unit == "PK")
			{
				var anzahlProPackung = ProductService.GetArticlePropertyValue(mlfb, "PackagingUnit")
				                                     .DefaultIfNull(1.As(Unit.Number))
				                                     .AsInt();
				return mallPrice / anzahlProPackung / denominator;
			}

			return mallPrice / denominator;
		}

		/// <summary>
		/// A row without an order grouping is always allowed to direct order.
		/// </summary>
		public bool CanOrderItemDirectOrder(HierarchicalOrderItemViewModel vm)
		{
			if(vm.OrderGrouping == null)
			{
				return true;
			}

			return CanDirectOrder(vm.OrderGrouping);
		}

		/// <summary>
		/// An article container qualifies only when its type belongs to a plugin, a project never
		/// qualifies, and any other container does.
		/// </summary>
		private bool CanDirectOrder(OrderGrouping orderGrouping)
		{
			if(orderGrouping.Container is ArticleContainer)
			{
				return PluginRepository.IsPluginArticleContainer(orderGrouping.ArticleContainerType);
			}

			return orderGrouping.Container is not Project;
		}

		/// <summary>
		/// True when any item of the grouping has a package size above 1 that differs from its
		/// quantity, or a minimum proposed quantity above its quantity. For example, package size
		/// 10 with quantity 10 alone does not qualify, but minimum 5 with quantity 3 does.
		/// </summary>
		public bool CanOptimizeDirectOrder(OrderGrouping container)
		{
			return GetOrderListItemsInDeviceNameMode(container)
				 .Any(x => (GetPackageSize(x.Mlfb) > 1 && GetPackageSize(x.Mlfb) != x.OrderQuantity) ||
				           ProductService.GetArticlePropertyValue(x.Mlfb, "MinProposedOrderQuantity").AsInt() >
				           x.OrderQuantity);
		}

		public void ChangeConfigurationOptionSelection(ConfigurationOption relatedConfigurationOption, bool selectionState)
		{
			var updateObjectPropertyInfo = new UpdateBusinessObjectProperty(relatedConfigurationOption, "Selected",
			                                                                selectionState);

			UpdatePropertiesBusinessObjects(new List<UpdateBusinessObjectProperty> {updateObjectPropertyInfo});
		}

		/// <summary>
		/// The order of checks matters: a foreign product URL always shows the info, IPC articles
		/// never do, and any other article shows it only when its article number is unknown to the
		/// product service.
		/// </summary>
		private bool CheckShowForeignProductInfo(string mlfb)
		{
			if(ProductService.HasForeignProductUrl(mlfb))
			{
				return true;
			}

			if(ProductService.IsIpc(mlfb))
			{
				return false;
			}

			return !ProductService.CheckMlfbExists(mlfb);
		}

		public string GetContainerDetailsText(OrderGrouping container)
			=> _texts.GetContainerDetailsText(container);

		public string GetContainerText(Identifiable container)
			=> _texts.GetContainerText(container);

		public string GetContainerText(OrderGrouping grouping)
			=> _texts.GetContainerText(grouping);

		public string GetDriveTrainDeviceText()
			=> LocaleText.GetText("OrderList.DriveTrain");

		/// <summary>
		/// The keys must match the strings yielded by `GetDetailsTypes` exactly as spelled;
		/// PackagingUnit and MininumOrderQuantity share one text.
		/// </summary>
		public string GetDetailsText(string detailsRowType, Mlfb mlfb, Identifiable container)
		{
			switch(detailsRowType)
			{
				case "ForeignProcut":
					return ProductService.GetForeignProductText(mlfb.OrderNumber);
				case "OrderCountChanged":
					return GetOrderCountChangedText(mlfb, container);
				case "PackagingUnit":
				case "MininumOrderQuantity":
					return LocaleText.GetText("OrderListModern.Info.ArticleInOptimizedContainer");
				case "Optimized":
					return GetOptimizedText(mlfb);
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// This is a lazy iterator, so no service is queried until it is enumerated. With a
		/// container it yields, in this order: minimum quantity, packaging unit, count changed,
		/// then foreign product.
		/// </summary>
		public IEnumerable<string> GetDetailsTypes(Mlfb mlfb, int orderQuantity, Identifiable container)
		{
			if(container == null)
			{
				foreach(var containerlessDetailsType in GetDetailsTypes(mlfb, orderQuantity))
				{
					yield return containerlessDetailsType;
				}
			}
			else
			{
				if(IsMinOrderQuantityType(mlfb.OrderNumber, container))
				{
					yield return "MininumOrderQuantity";
				}

				if(IsPackagingUnitType(mlfb.OrderNumber, container))
				{
					yield return "PackagingUnit";
				}

				if(IsOrderQuantityType(mlfb, orderQuantity, container))
				{
					yield return "OrderCountChanged";
				}

				if(CheckShowForeignProductInfo(mlfb.OrderNumber))
				{
					yield return "ForeignProcut";
				}
			}
		}

		/// <summary>
		/// Without a container, OrderCountChanged and Optimized exclude each other. For example,
		/// `PackagingUnit` 5 makes the article optimized, so only Optimized can appear, and only
		/// when its total order count is nonzero.
		/// </summary>
		public IEnumerable<string> GetDetailsTypes(Mlfb mlfb, int orderQuantity)
		{
			var isOptimizedType = GetPackageSize(mlfb.OrderNumber) != 1;
			var moq = ProductService.GetArticlePropertyValue(mlfb.OrderNumber, "MinProposedOrderQuantity");
			// The null check guards `AsInt` so that articles without a minimum proposed quantity
			// are never treated as below it.
			var isMoq = !moq.IsNull && moq.AsInt() > orderQuantity;

			if(!isOptimizedType && !isMoq && IsOrderQuantityType(mlfb, orderQuantity))
			{
				yield return "OrderCountChanged";
			}

			if((isOptimizedType || isMoq) && OrderListService.GetOrderCount(mlfb) != 0)
			{
				yield return "Optimized";
			}

			if(CheckShowForeignProductInfo(mlfb.OrderNumber))
			{
				yield return "ForeignProcut";
			}
		}

		/// <summary>
		/// Returns 0 in summarized mode and for anything but an ArticleContainer of type
		/// OrderCountChanges. Otherwise it returns the quantity outside optimized containers minus
		/// this row, negated: 8 outside and 3 here gives -(8 - 3) = -5.
		/// </summary>
		public int GetNumericBoxMinimum(Identifiable container, string mlfb, string uid, int orderQuantity)
		{
			var optimizedContainer = container as ArticleContainer;

			if(Grouping == "SummarizedGrouping")
			{
				return 0;
			}

			if(optimizedContainer is null || optimizedContainer.ContainerType != "OrderCountChanges")
			{
				return 0;
			}

			var optimizedContainerQty = OrderListService.GetOrderCountExceptOptimized(new Mlfb(mlfb, uid));

			return -(optimizedContainerQty - orderQuantity);
		}

		/// <summary>
		/// Formats the count outside the optimized container together with either the number of
		/// packages needed or the minimum proposed quantity, in the article's order unit.
		/// </summary>
		private string GetOptimizedText(Mlfb mlfb)
		{
			var originalText = LocaleText.GetText("OrderListModern.Info.Optimized");

			var unit = GetOrderQuantityUnit(mlfb.OrderNumber);
			var packageSize = GetPackageSize(mlfb.OrderNumber);
			var count = GetTotalQuantityWithoutOptimizedContainer(mlfb);

			if(packageSize > 1)
			{
				// Integer division after adding packageSize - 0.01 rounds up to whole packages:
				// count 23 with size 10 gives (int)32.99 / 10 = 3, and count 20 gives 29 / 10 = 2.
				return string.Format(originalText, count, GetQuantityUnitText(((int)(count + packageSize - 0.01) / packageSize), unit));
			}

			return string.Format(originalText, count, GetQuantityUnitText(ProductService.GetArticlePropertyValue(mlfb.OrderNumber, "MinProposedOrderQuantity").AsInt(), unit));
		}

		private string GetOrderCountChangedText(Mlfb mlfb, Identifiable container)
		{
			var grouping = new OrderGrouping(container);

			// Without a container the solution-wide configured count is shown; the grouping built
			// above is used only when a container exists.
			var containerMlfbOrderCount = container == null
				                              ? GetConfiguredCount(mlfb)
				                              : GetConfiguredCount(mlfb, grouping);

			return string.Format(LocaleText.GetText("OrderList.Item.ArticleCount.Deviation"), containerMlfbOrderCount);
		}

		/// <summary>
		/// Sums this article's delta over every order grouping the service knows, so the result is
		/// the net manual change across the whole list.
		/// </summary>
		public int GetOrderDeltaForAllContainers(string mlfb, string uid)
		{
			var sum = OrderListService.GetAllOrderGroupings().Sum(grouping => OrderListService.GetOrderDelta(mlfb, grouping, uid));

			return sum;
		}

		/// <summary>
		/// Flattens the solution tree depth-first and keeps nodes whose grouping holds a `Device`;
		/// the list is materialized so the tree is walked only once.
		/// </summary>
		private IEnumerable<OrderGrouping> GetConfiguredDevicesGroupings()
		{
			var configuredDevicesContainers =
				GetTreeOfSolution()
				   .DepthFlatten(item => item.Children).Where(item => item.OrderGrouping.IsOfType<Device>())
				   .Select(item => item.OrderGrouping)
				   .ToList();

			return configuredDevicesContainers;
		}

		public IEnumerable<Device> GetConfiguredDevices()
		{
			var configuredDevices =
				GetConfiguredDevicesGroupings()
				   .Select(c => c.GetTypedContainer<Device>());

			return configuredDevices;
		}

		/// <summary>
		/// Chooses per-grouping or summarized items from `Grouping`, then drops items the product
		/// service marks unusable and items that count as deprecated.
		/// </summary>
		public IEnumerable<OrderListItem> GetOrderListItems()
		{
			List<OrderListItem> orderListItems = Grouping != "SummarizedGrouping" ?
				                                     GetOrderListItemsInDeviceNameMode().ToList() :
				                                     GetOrderListItemsInSummarizedMode().ToList();

			orderListItems = orderListItems.Where(item => ProductService.IsIdUsable(item.Mlfb) && !IsDeprecatedArticle(item)).ToList();

			// Price loading is started without waiting and only for WPF sessions with membership.
			// Results arrive later through `OnPricesLoaded` as an `OptionsChanged` event carrying
			// the commercial data, and are not written into the items returned here.
			if(_applicationMode.IsWpfApplication && CommercialService.IsMember())
			{
				GetPricesAsync(orderListItems.Select(x => x.Mlfb).Where(m => !string.IsNullOrEmpty(m)).Distinct());
			}

			return orderListItems;
		}

		/// <summary>
		/// An article counts as deprecated only if it has at least one device type and all of them
		/// are deprecated; articles without device types are kept.
		/// </summary>
		private bool IsDeprecatedArticle(OrderListItem item)
		{
			var deviceTypes = ProductService.GetDeviceTypeIdsForArticle(item.Mlfb, EditionsFilterMode.None).ToList();

			return deviceTypes.Any()
			    && deviceTypes.All(deviceType => ProductService.IsDeviceTypeDeprecated(deviceType));
		}

		/// <summary>
		/// For each grouping, ordered articles are grouped by uid and one item is yielded per uid
		/// from its first entry. The order count is taken per grouping, while the configured count
		/// is solution-wide.
		/// </summary>
		private IEnumerable<OrderListItem> GetOrderListItemsForContainers(IEnumerable<OrderGrouping> containers)
		{
			foreach(var container in containers)
			{
				var orderedMlfbs = OrderListService.GetOrderedMlfbs(container);
				var grouped = orderedMlfbs.GroupBy(a => a.GetUId());

				foreach(var g in grouped)
				{
					var orderedMlfb = g.First();
					var configuredCount = GetConfiguredCount(orderedMlfb);
					var orderListItem = new OrderListItem(orderedMlfb,
					                                      OrderListService.GetOrderCount(orderedMlfb, container),
					                                      configuredCount)
					{Container = container.Container};
					yield return orderListItem;
				}
			}
		}

		public IEnumerable<OrderListItem> GetOrderListItemsInDeviceNameMode()
		{
			var containers = OrderListService.GetAllOrderGroupings();
			var orderListItems = GetOrderListItemsForContainers(containers);

			return orderListItems;
		}

		public IEnumerable<OrderListItem> GetOrderListItemsInDeviceNameMode(OrderGrouping container)
		{
			var orderListItems = GetOrderListItemsForContainers(new[] { container });

			return orderListItems;
		}

		/// <summary>
		/// Produces one item per uid across all groupings, with order count equal to configured
		/// count plus all deltas. For example, configured 4 with deltas +2 and -1 gives 5.
		/// </summary>
		public IEnumerable<OrderListItem> GetOrderListItemsInSummarizedMode()
		{
			var grouped = OrderListService.GetOrderedMlfbs().GroupBy(a => a.GetUId());

			foreach(var g in grouped)
			{
				var uid = g.Key;
				var orderedMlfb = g.First();

				var configuredCount = GetConfiguredCount(orderedMlfb);
				var orderCount = configuredCount + GetOrderDeltaForAllContainers(orderedMlfb.OrderNumber, uid);
				// `ToDictionary` copies the E and C rows into new dictionaries, so the item does
				// not share them with the source article number; null rows stay null.
				var orderListItem = new OrderListItem(orderedMlfb, orderCount, configuredCount)
				{
					ERow = orderedMlfb.ERows?.ToDictionary(
					                                       x => x.Key,
					                                       x => x.Value),
					CRow = orderedMlfb.CRows?.ToDictionary(
					                                       x => x.Key,
					                                       x => x.Value)
				};
				yield return orderListItem;
			}
		}

		/// <summary>
		/// Null means no mall access, in which case the stored price mode is not exposed.
		/// </summary>
		public PriceMode? PriceMode
		{
			get
			{
				if(!CommercialService.HasMallAccess())
				{
					return null;
				}

				return AppSettings.PriceMode;
			}
		}

		/// <summary>
		/// Without a container the total count is returned. Non-optimized containers return their
		/// grouping count, while an OptimizedArticles container returns only the delta recorded for
		/// that grouping and uid.
		/// </summary>
		public int GetOrderQuantityForMlfb(Mlfb mlfb, Identifiable container)
		{
			var uid = mlfb.GetUId();
			if(container == null)
			{
				return OrderListService.GetOrderCount(mlfb);
			}

			var orderGrouping = new OrderGrouping(container);
			if(!(container is ArticleContainer optimizedContainer) ||
			   optimizedContainer.ContainerType != "OptimizedArticles")
			{
				return OrderListService.GetOrderCount(mlfb, orderGrouping);
			}

			if(optimizedContainer.ContainerType == "OptimizedArticles")
			{
				return OrderListService.GetOrderDelta(mlfb.OrderNumber, orderGrouping, uid);
			}

			return OrderListService.GetOrderCount(mlfb);
		}

		/// <summary>
		/// Falls back to ST when the article has no `PriceQuantityUnit`.
		/// </summary>
		public string GetOrderQuantityUnit(string mlfb)
		{
			var unit = ProductService.GetArticlePropertyValue(mlfb, "PriceQuantityUnit");
			if(!unit.IsNull)
			{
				return unit.ToString();
			}

			return "ST";
		}

		/// <summary>
		/// Rejects null and empty input, then returns the localized unit text for a quantity of 1.
		/// </summary>
		public string GetOrderQuantityUnitText(string articleNumber)
		{
			if(string.IsNullOrEmpty(articleNumber))
			{
				throw new ArgumentNullException("articleNumber");
			}

			var orderQuantityUnit = GetOrderQuantityUnit(articleNumber);
			return _texts.LocalizedUnitText(1, orderQuantityUnit);
		}

		/// <summary>
		/// Falls back to 1 when the article has no `PackagingUnit`.
		/// </summary>
		public int GetPackageSize(string mlfb)
		{
			var packageSize = ProductService.GetArticlePropertyValue(mlfb, "PackagingUnit");

			if(!packageSize.IsNull)
			{
				return packageSize.AsInt();
			}

			return 1;
		}

		/// <summary>
		/// Requests commercial data one item at a time, awaiting each in turn. The unit price is
		/// the package price divided by package size, so 50 for a package of 10 gives 5; items
		/// without data are left untouched.
		/// </summary>
		public async Task GetPricesAsync(List<OrderListItem> orderItems)
		{
			foreach(var orderListItem in orderItems)
			{
				var data =
					(await CommercialService.GetCommercialDataAsync(orderListItem.Mlfb.Yield()))
				   .FirstOrDefault();
				if(data != null)
				{
					var price = data.Price;
					var sizeOfPackage = GetPackageSize(orderListItem.Mlfb);
					orderListItem.Currency = data.Currency;

					orderListItem.SingleUnitPrice = price / sizeOfPackage;
					orderListItem.PriceFound = data.PriceFound;
				}
			}
		}

		/// <summary>
		/// Returns immediately; results reach `OnPricesLoaded` through the callback.
		/// </summary>
		public void GetPricesAsync(IEnumerable<string> mlfbs)
		{
			CommercialService.GetCommercialDataAsync(mlfbs, OnPricesLoaded);
		}

		/// <summary>
		/// Ids that resolve to a drive train get drive train text, and all others get product text.
		/// </summary>
		public string GetProductText(string id)
		{
			var driveTrain = FindDriveTrain(id);
			if(driveTrain is null)
			{
				return _texts.GetProductText(id);
			}

			return _texts.GetDriveTrainText(driveTrain, DriveTrainService);
		}

		/// <summary>
		/// Splits into at most three parts, so the uid keeps any further colons: "a:b:c:d" gives
		/// "c:d". Ids with fewer than three parts return null.
		/// </summary>
		public DriveTrain? FindDriveTrain(string id)
		{
			var idSegments = id.Split(':', 3);
			if(idSegments.Length != 3)
			{
				return null;
			}

			var uid = idSegments[2];
			return DriveTrainService.GetDriveTrain(uid, SolutionGraph);
		}

		public string GetQuantityUnitText(int quantity, string unit)
			=> _texts.GetQuantityUnitText(quantity, unit);

		/// <summary>
		/// DeviceName grouping always steps by 1. A price unit other than ST steps by package size;
		/// otherwise the step is the minimum proposed quantity, falling back to package size. For
		/// example, ST with no minimum and `PackagingUnit` 4 gives 4.
		/// </summary>
		public int GetStepSize(string mlfb)
		{
			if(Grouping == "DeviceName")
			{
				return 1;
			}

			var priceQuantityUnit = ProductService.GetArticlePropertyValue(mlfb, "PriceQuantityUnit");
			if(!priceQuantityUnit.IsNull && priceQuantityUnit.ToString() != "ST")
			{
				return GetPackageSize(mlfb);
			}

			var minPropOrderQuant = ProductService.GetArticlePropertyValue(mlfb, "MinProposedOrderQuantity");

			if(minPropOrderQuant.IsNull)
			{
				return GetPackageSize(mlfb);
			}

			return minPropOrderQuant.AsInt();
		}

		public int GetTotalQuantityWithoutOptimizedContainer(Mlfb mlfb)
		{
			return OrderListService.GetOrderCountExceptOptimized(mlfb);
		}

		public IEnumerable<HierarchicalOrderItemViewModel>
			GetTreeOfDevices(List<OrderItemViewModel> orderItemViewModels)
		{
			return OrderListService.GetTreeOfDevices(this, orderItemViewModels);
		}

		public IEnumerable<HierarchicalOrderItemViewModel> GetTreeOfDevices()
		{
			return OrderListService.GetTreeOfDevices(this, new List<OrderItemViewModel>());
		}

		public IEnumerable<HierarchicalOrderItemViewModel> GetTreeOfSolution(List<OrderItemViewModel> orderItemViewModels)
		{
			return OrderListService.GetTreeOfSolution(this, orderItemViewModels);
		}

		public IEnumerable<HierarchicalOrderItemViewModel> GetTreeOfSolution()
		{
			return OrderListService.GetTreeOfSolution(this, new List<OrderItemViewModel>());
		}

		private static bool IsIdentifiableArticleOptimizedContainer(IGraphElement container)
		{
			var optimizedContainer = container as ArticleContainer;

			return optimizedContainer is not null && optimizedContainer.ContainerType == "OptimizedArticles";
		}

		public bool IsForeignProduct(Mlfb mlfb)
		{
			return ProductService.IsMemberOfArticleGroup(mlfb.OrderNumber, "ForeignProduct");
		}

		/// <summary>
		/// Applies only inside OptimizedArticles containers, where a minimum proposed quantity
		/// above 1 marks the row.
		/// </summary>
		private bool IsMinOrderQuantityType(string mlfb, IGraphElement container)
		{
			if(!IsIdentifiableArticleOptimizedContainer(container))
			{
				return false;
			}

			return ProductService.GetArticlePropertyValue(mlfb, "MinProposedOrderQuantity").AsInt() > 1;
		}

		public bool IsOptimizedContainerType(string uid)
		{
			return OrderListService.IsOptimizedContainerType(uid);
		}

		/// <summary>
		/// Drive trains are compared against their configured count; other articles against their
		/// total outside optimized containers.
		/// </summary>
		private bool IsOrderQuantityType(Mlfb mlfb, int orderQuantity)
		{
			var configuredCount = mlfb.IsDriveTrain ? GetConfiguredCount(mlfb) : OrderListService.GetOrderCountExceptOptimized(mlfb);
			return configuredCount != orderQuantity;
		}

		/// <summary>
		/// Any article container returns false. Other containers compare the cached configured
		/// count for their grouping with the shown quantity.
		/// </summary>
		private bool IsOrderQuantityType(Mlfb mlfb, int orderQuantity, Identifiable container)
		{
			var optimizedContainer = container as ArticleContainer;

			if(optimizedContainer is not null)
			{
				return false;
			}

			var grouping = new OrderGrouping(container);

			return GetConfiguredCount(mlfb, grouping) != orderQuantity;
		}

		/// <summary>
		/// Like the minimum quantity check, this applies only to OptimizedArticles containers, here
		/// with a package size above 1.
		/// </summary>
		private bool IsPackagingUnitType(string mlfb, IGraphElement container)
		{
			if(!IsIdentifiableArticleOptimizedContainer(container))
			{
				return false;
			}

			return ProductService.GetArticlePropertyValue(mlfb, "PackagingUnit").AsInt() > 1;
		}

		/// <summary>
		/// Raised from `ObserverSubjectUpdated` with a single `OrderDelta` or with null.
		/// </summary>
		public event Action<object> ChangesTracked;

		/// <summary>
		/// Carries different argument types depending on the source: the grouping string, the
		/// loaded commercial data, or the string DriveTrainRegistrations.
		/// </summary>
		public event Action<object> OptionsChanged;

		public event Action PrintingRequested;

		protected virtual void OnChangesTracked(object obj)
		{
			ChangesTracked?.Invoke(obj);
		}

		protected virtual void OnOptionsChanged(object obj)
		{
			OptionsChanged?.Invoke(obj);
		}

		private void OnPricesLoaded(IEnumerable<CommercialData> commercialData)
		{
			OnOptionsChanged(commercialData);
		}

		public void OnPrintingRequested()
		{
			PrintingRequested?.Invoke();
		}

		/// <summary>
		/// Assigning the raw stored setting to `Grouping` compares equal and raises nothing. The
		/// cached configured counts are not cleared here; that is done by `ClearCaches`.
		/// </summary>
		public void Refresh()
		{
			Grouping = AppSettings.OrderListGrouping;
			OrderListService.ClearMlfbOrderGroupingDictionary();
			ChangeTrackingService.Manager.Attach(this);
		}

		/// <summary>
		/// Detaches from the manager, so no further `ChangesTracked` events are raised until the
		/// next `Refresh`.
		/// </summary>
		public void Reset()
		{
			ChangeTrackingService.Manager.Detach(this);
		}

		/// <summary>
		/// Duplicate update objects are removed so that all changes run in one command.
		/// </summary>
		public void SetArticleConfigurationOptionIsOrderStatus()
		{
			var updateObjects = OrderListService.GetUpdateObjectsFromConfigurationOptions();
			UpdatePropertiesBusinessObjects(updateObjects.Distinct().ToList());
		}

		/// <summary>
		/// Reads the grouping's current count and writes back that count plus the delta: 3 with
		/// delta -1 stores 2.
		/// </summary>
		public void SetOrderDelta(Mlfb mlfb, int delta, Identifiable container)
		{
			var orderGrouping = new OrderGrouping(container);
			var currentOrderCount = OrderListService.GetOrderCount(mlfb, orderGrouping);
			OrderListService.SetOrderCount(currentOrderCount + delta, mlfb, orderGrouping);
		}

		/// <summary>
		/// Wraps all property updates in a single command executed with a null parameter.
		/// </summary>
		private static void UpdatePropertiesBusinessObjects(IEnumerable<UpdateBusinessObjectProperty> updateObjects)
		{
			var cmd = new UpdatePropertiesBusinessObjectsCommand
			{
				UpdateBusinessObjectsProperties = updateObjects
			};

			cmd.Execute(null);
		}

		/// <summary>
		/// Only a `List&lt;IEnumerable&lt;object&gt;&gt;` sender is handled. The first element of
		/// its first entry is forwarded when it is an `OrderDelta` and the list has exactly one
		/// entry; any other shape raises the event with null.
		/// </summary>
		public void ObserverSubjectUpdated(object sender, object arg)
		{
			// Need to cast it here because this method is not (yet?) generic
			if(sender is not List<IEnumerable<object>> objectsFromObservable)
			{
				return;
			}

			var orderDelta = objectsFromObservable.Select(j => j.First()).First() as OrderDelta;

			if(orderDelta != null && objectsFromObservable.Count == 1)
			{
				OnChangesTracked(orderDelta);
			}
			else
			{
				OnChangesTracked(null);
			}
		}

		public int GetOrderDelta(string mlfb, Identifiable container, string uid)
		{
			return OrderListService.GetOrderDelta(mlfb, new OrderGrouping(container), uid);
		}

		public int GetOrderDelta(string mlfb, string uid)
			=> OrderListService.GetOrderDelta(mlfb, uid);

		/// <summary>
		/// The pair of article number and grouping is the cache key; a miss asks the order list
		/// service once and stores the answer.
		/// </summary>
		private int GetConfiguredCount(Mlfb mlfb, OrderGrouping grouping)
		{
			var key = (mlfb, grouping);
			if(!_configuredGroupingCounts.TryGetValue(key, out var value))
			{
				value = OrderListService.GetConfiguredCount(mlfb, grouping);
				_configuredGroupingCounts[key] = value;
			}

			return value;
		}

		/// <summary>
		/// Uses a grouping over the solution root, so the count spans the whole solution.
		/// </summary>
		public int GetConfiguredCount(Mlfb mlfb)
		{
			return GetConfiguredCount(mlfb, new OrderGrouping(SolutionGraph.GetSolution()));
		}

		/// <summary>
		/// Clears only the configured count cache; the service's own dictionaries are reset in
		/// `Refresh`.
		/// </summary>
		public void ClearCaches()
		{
			_configuredGroupingCounts.Clear();
		}

		public INavigationObjectFactory NavigationObjectFactory { get; }
		public IProjectTreeSortService ProjectTreeSortService { get; }
		public ISolutionGraph SolutionGraph { get; }

		/// <summary>
		/// A device or article container yields its articles that pass `IsEeoArticle` and are
		/// marked for order. A project yields its sorted, non-null children that have at least one
		/// such article below them, checked recursively. Anything else yields nothing.
		/// </summary>
		public IEnumerable<Identifiable> GetEeoFilteredChildren(Identifiable identifiable)
		{
			if(identifiable is Device device)
			{
				return device.GetArticlesAll<Article>(SolutionGraph).Where(a => IsEeoArticle(a.Mlfb)).Where(a => a.IsOrder);
			}

			if(identifiable is ArticleContainer articleContainer)
			{
				return ArticleContainerHelper.GetArticles<Article>(SolutionGraph, articleContainer, false).Where(a => IsEeoArticle(a.Mlfb)).Where(a => a.IsOrder);
			}

			if(identifiable is not Project root)
			{
				return Enumerable.Empty<Identifiable>();
			}

			var rootNavigationObject = NavigationObjectFactory.Create(root);

			return ProjectTreeSortService.GetSortedChildren(SolutionGraph, rootNavigationObject).Where(i => i != null)
			                             .Where(i => GetEeoFilteredChildren(i.Identifiable).Any()).Select(i => i.Identifiable);
		}

		/// <summary>
		/// Collects the distinct article containers and devices that are parents of any selected
		/// article, then sums this article's delta over each of them.
		/// </summary>
		private int GetOrderDeltaForSelectedContainers(string mlfb, string uid, IList<Article> selectedArticles)
		{
			var selectedContainers = selectedArticles.SelectMany(article => SolutionGraph.GetParents<ArticleContainer>(article)).Distinct();
			var selectedDevices = selectedArticles.SelectMany(article => SolutionGraph.GetParents<Device>(article)).Distinct();
			var identifiableContainers = selectedContainers.Union<Identifiable>(selectedDevices);

			return identifiableContainers.Sum(identifiable => GetOrderDelta(mlfb, identifiable, uid));
		}

		private bool CheckIsForeignProduct(Article article)
		{
			return article.IsForeignProduct(ProductService);
		}

		private string GetEcRowForCa01(Article article)
		{
			return !(article is null) ? article.GetEcRowsAsRawText("\n", false, RowTypes.Ca01) : string.Empty;
		}

		/// <summary>
		/// Groups articles by uid after sorting. The original quantity is the sum of proposed
		/// quantities, for example 2 + 3 = 5, and adding +1 in deltas gives 6. The Ca01 text comes
		/// from the first entry that is not an `OrderDelta`, or from the first entry otherwise.
		/// </summary>
		public IEnumerable<OrderListItem> GetOrderListItemsForEeo(IEnumerable<Article> articles)
		{
			var articleList = articles.OrderBy(OrderDeltaHelper.GetUId).ToList();
			var grouped = articleList.GroupBy(OrderDeltaHelper.GetUId);

			foreach(var g in grouped)
			{
				var id = g.Key;
				var item = g.First();
				var mlfb = item.Mlfb;
				var ean = ProductService.GetArticlePropertyValue(item.Mlfb, "EAN")?.AsString(null, false);
				var originalOrderQuantity = g.Sum(art => art.ProposedOrderQuantity);
				var orderCount = originalOrderQuantity + GetOrderDeltaForSelectedContainers(mlfb, id, articleList);
				var orderListItem =
					new OrderListItem(mlfb, ean, orderCount, originalOrderQuantity, id,
					                  CheckIsForeignProduct(item), GetEcRowForCa01(g.FirstOrDefault(p => p is not OrderDelta) ?? item))
					{
						ERow = item.GetERows(),
						CRow = item.GetCRows()
					};
				yield return orderListItem;
			}
		}

		/// <summary>
		/// Eight fixed durations in steps of 6, from 6 to 48.
		/// </summary>
		public IEnumerable<int> GetPossibleEeoDurations()
		{
			yield return 6;
			yield return 12;
			yield return 18;
			yield return 24;
			yield return 30;
			yield return 36;
			yield return 42;
			yield return 48;
		}

		/// <summary>
		/// All three conditions must hold: milestone within 300 to 400 inclusive, contained in the
		/// coin table, and product label SN or SP. For example, milestone 350, label SP and flag
		/// true qualifies, while milestone 401 does not.
		/// </summary>
		public bool IsEeoArticle(string id)
		{
			var containedInCoinTable = ProductService.GetArticlePropertyValue(id, "ContainedInCoinTable").AsBool();
			var milestone = ProductService.GetArticlePropertyValue(id, "Milestone").AsInt();
			var productLabel = ProductService.GetArticlePropertyValue(id, "ProductLabel").AsString(null, false);
			var milestoneIsBetween300And400 = milestone is >= 300 and <= 400;
			var productLabelIsSNorSP = productLabel == "SN" || productLabel == "SP";

			return milestoneIsBetween300And400 && containedInCoinTable && productLabelIsSNorSP;
		}

		/// <summary>
		/// Signals subscribers through `OptionsChanged` with the string DriveTrainRegistrations.
		/// </summary>
		public void OnDriveTrainsRegistered()
		{
			OnOptionsChanged("DriveTrainRegistrations");
		}
	}
}
