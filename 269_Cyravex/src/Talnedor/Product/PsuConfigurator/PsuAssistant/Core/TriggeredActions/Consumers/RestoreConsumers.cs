/*
 * Rebuilds the PSU assistant's consumer list in the selection model from the devices in the global
 * solution graph, for the single trigger name this action declares. Execute picks candidate
 * devices and resizes the model's consumer list to their count. InitializeConsumers then fills
 * each element by index and recurses into a device's articles and an article's DC 24 V interfaces
 * when there is more than one sub-consumer. The PSU flags come from following Dc24Volt interfaces
 * to their networks and supplying power supply devices, and comparing those with
 * ServiceWrapper.CurrentDevice. The consumer page is shown only when at least one device
 * qualified.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.Consumers
{
	internal class RestoreConsumers : TriggeredAction
	{
		private readonly IModelInitializer _modelInitializer;
		/// <summary>
		/// The same wrapper is passed to the base constructor; methods here use either this field
		/// or the inherited ServiceWrapper member.
		/// </summary>
		private readonly ServiceWrapper _serviceWrapper;

		public RestoreConsumers(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) : base(serviceWrapper)
		{
			_modelInitializer = modelInitializer;
			_serviceWrapper = serviceWrapper;
		}

		public override IEnumerable<string> Triggers
		{
			get { yield return "PsuAssistant"; }
		}

		/// <summary>
		/// UpdateCount grows or shrinks the list to consumersCount before the children are read.
		/// InitializeConsumers pairs these children with consumer infos by index, so the returned
		/// order decides which element each consumer fills.
		/// </summary>
		private IList<UserSelectionConfiguratorListElement> CreateConsumers(IGraph model,
			UserSelectionConfiguratorList consumersOption, int consumersCount)
		{
			UserSelectionConfiguratorListHelper.UpdateCount(model, consumersOption, consumersCount, _modelInitializer);
			return UserSelectionConfiguratorListHelper.GetOrderedChildren(model, consumersOption).ToList();
		}

		public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
		{
			var consumersOption = StructureHelper.GetConsumerList(model);
			// Without a consumer list nothing is changed, not even the page visibility.
			if (consumersOption == null)
			{
				return;
			}

			// Consumption is computed once per device here. The element order follows the order
			// that GetDevicesFromSolution returns, after filtering.
			var consumers = GetSortedConsumerList()
				.Select(device => new ConsumerInfo(device, GetCurrentConsumption(device))).ToList();

			var consumerOptions = CreateConsumers(model, consumersOption, consumers.Count);

			InitializeConsumers(model, consumerOptions, consumers);
			ShowConsumerPage(model, consumers.Any());
		}

		/// <summary>
		/// Interfaces depend on the runtime type: all interfaces of a device, the direct interfaces
		/// of an article, or the interface itself. Any other type throws ArgumentException.
		/// </summary>
		private List<Device> GetConnectedPowerSupplies(Identifiable businessConsumer)
		{
			IEnumerable<NetworkInterface> networkInterface;

			if (businessConsumer is Device device)
			{
				networkInterface = device.GetNetworkInterfaces(ServiceWrapper.GlobalSolutionGraph);
			}
			else if (businessConsumer is Article article)
			{
				networkInterface = article.GetNetworkInterfacesDirect(ServiceWrapper.GlobalSolutionGraph);
			}
			else if (businessConsumer is NetworkInterface networkInterfaceConsumer)
			{
				networkInterface = networkInterfaceConsumer.Yield();
			}
			else
			{
				throw new ArgumentException();
			}

			// Only Dc24Volt interfaces are followed; interfaces without a network or networks
			// without a supplier drop out, as does the consumer itself. There is no Distinct, so
			// two interfaces on networks fed by the same PSU list that device twice.
			return networkInterface.Where(item => "Dc24Volt" == item.NetworkType)
				.Select(NetworkInterface =>
					NetworkHelper.GetNetwork(ServiceWrapper.GlobalSolutionGraph, NetworkInterface))
				.Select(dc24vNetwork =>
				{
					return null != dc24vNetwork ? Dc24VoltNetworkInterfaceHelper.GetSupplyingPowerSupplyDevice(
						ServiceWrapper.ProductService,
						ServiceWrapper.GlobalSolutionGraph, dc24vNetwork) : null;
				})
				.Where(powerSupply => null != powerSupply && powerSupply != businessConsumer).ToList();
		}

		/// <summary>
		/// Dispatches on runtime type to the matching helper overload; any other Identifiable
		/// throws.
		/// </summary>
		private CurrentConsumptionInfo GetCurrentConsumption(Identifiable identifiable)
		{
			if (identifiable is Device device)
			{
				return ServiceWrapper.PsuAssistantHelper.GetCurrentConsumption(
					ServiceWrapper.GlobalSolutionGraph,
					device);
			}

			if (identifiable is Article article)
			{
				return ServiceWrapper.PsuAssistantHelper.GetCurrentConsumption(
					ServiceWrapper.GlobalSolutionGraph,
					article);
			}

			if (identifiable is NetworkInterface networkInterface)
			{
				return ServiceWrapper.PsuAssistantHelper.GetCurrentConsumption(
					ServiceWrapper.GlobalSolutionGraph,
					networkInterface);
			}

			throw new ArgumentException("Unkonwn type of identifiable for calculation of current consumption");
		}

		private IEnumerable<Device> GetSortedConsumerList()
		{
			return _serviceWrapper.PsuAssistantHelper
				.GetDevicesFromSolution(_serviceWrapper.GlobalSolutionGraph, _serviceWrapper.ProductService)
				.Where(device =>
				{
					return IsInLevelOrUnAssigned(device) && CanPowerSupplyBeConnected(device);
				});
		}

		/// <summary>
		/// A device with a null LevelId counts as unassigned and passes whatever level the current
		/// device has.
		/// </summary>
		private bool IsInLevelOrUnAssigned(Device device)
		{
			var currentDevice = _serviceWrapper.CurrentDevice;
			return currentDevice.Dc24VoltProperties.LevelId == device.Dc24VoltProperties.LevelId ||
			       device.Dc24VoltProperties.LevelId == null;
		}

		/// <summary>
		/// The current device is never its own consumer. Devices that are not power supplies always
		/// pass, and power supply devices must pass the interface checks below.
		/// </summary>
		private bool CanPowerSupplyBeConnected(Device device)
		{
			if (device == _serviceWrapper.CurrentDevice)
				return false;

			if (!Dc24VoltNetworkHelper.IsPowerSupply(device)) return true;

			var dc24VArticles =
				Dc24VoltNetworkHelper.GetPowerSupplyArticle(device, _serviceWrapper.GlobalSolutionGraph);
			// A power supply device without a power supply article has no input to offer.
			if (dc24VArticles == null)
				return false;
			var dc24VNetInterfaces =
				NetworkHelper.GetNetworkInterfaces(_serviceWrapper.GlobalSolutionGraph, dc24VArticles,
					"Dc24Volt".Yield(), false).ToList();

			// True when the article has a Dc24Volt interface that is not power supplying, i.e. an
			// input through which it can be fed.
			var alreadyHasUnconnectedDc24PowerInterfaces = dc24VNetInterfaces.Any(i =>
				!Dc24VoltNetworkInterfaceHelper.IsPowerSupplyingInterface(_serviceWrapper.ProductService,
					_serviceWrapper.GlobalSolutionGraph, i));

			var alreadyHasConnectedDc24PowerInterfaces = dc24VNetInterfaces.Any(i =>
				Dc24VoltNetworkInterfaceHelper.IsPowerSupplyingInterface(_serviceWrapper.ProductService,
					_serviceWrapper.GlobalSolutionGraph, i) && IsConnectedToCurrentDevice(i));

			// Example: a PSU with one input and one supplying output whose network contains the
			// current device gives true && !true, so it is left out. With that output unconnected,
			// it is kept.
			return alreadyHasUnconnectedDc24PowerInterfaces && !alreadyHasConnectedDc24PowerInterfaces;
		}

		private bool IsConnectedToCurrentDevice(NetworkInterface networkInterface)
		{
			var network = NetworkHelper.GetNetwork(_serviceWrapper.GlobalSolutionGraph, networkInterface);
			// An interface with no network counts as not connected.
			return null != network && NetworkHelper.GetConnectedDevices(_serviceWrapper.GlobalSolutionGraph, network)
				.Contains(_serviceWrapper.CurrentDevice);
		}

		/// <summary>
		/// The recursion has three levels: a device yields its articles, an article yields its
		/// Dc24V interfaces, and an interface or any other type yields nothing.
		/// </summary>
		private IEnumerable<ConsumerInfo> GetSubConsumers(Identifiable identifiable)
		{
			if (identifiable is Device device)
			{
				var articles = ServiceWrapper.PsuAssistantHelper.GetArticlesInDevice(device);
				if (Dc24VoltNetworkHelper.IsPowerSupply(device))
				{
					// For a power supply device, articles whose DC 24 V interfaces are all power
					// supplying are dropped; an article stays only if it has at least one such
					// interface that is not power supplying.
					articles = articles.Where(a =>
						Dc24VoltNetworkHelper.GetDc24VNetworkInterface(ServiceWrapper.GlobalSolutionGraph, a).Any(ni =>
							!Dc24VoltNetworkInterfaceHelper.IsPowerSupplyingInterface(
								ServiceWrapper.ProductService,
								ServiceWrapper.GlobalSolutionGraph, ni)));
				}

				return articles.Select(article => new ConsumerInfo(article, GetCurrentConsumption(article))
					{HasMultiInterfaces = DoesConsumerHaveMultipleInterfaces(article)});
			}

			if (identifiable is Article)
			{
				return ServiceWrapper.PsuAssistantHelper
					.GetDc24VNetworkInterfaces(ServiceWrapper.GlobalSolutionGraph, (Article) identifiable).ToList()
					.Select(networkIterface =>
						new ConsumerInfo(networkIterface, GetCurrentConsumption(networkIterface)));
			}

			return Enumerable.Empty<ConsumerInfo>();
		}

		/// <summary>
		/// For a power supply article only power supplying interfaces are counted; otherwise all DC
		/// 24 V interfaces from PsuAssistantHelper are counted. In both cases at least two are
		/// needed.
		/// </summary>
		private bool DoesConsumerHaveMultipleInterfaces(Article article)
		{
			return Dc24VoltNetworkHelper.IsPowerSupply(article)
				? Dc24VoltNetworkHelper.GetDc24VNetworkInterface(ServiceWrapper.GlobalSolutionGraph, article).Count(ni =>
					Dc24VoltNetworkInterfaceHelper.IsPowerSupplyingInterface(ServiceWrapper.ProductService,
						ServiceWrapper.GlobalSolutionGraph, ni)) > 1
				: ServiceWrapper.PsuAssistantHelper
					.GetDc24VNetworkInterfaces(ServiceWrapper.GlobalSolutionGraph, article).Count() > 1;
		}

		/// <summary>
		/// consumers and consumersInfos must match in length and order. The loop runs over
		/// consumers.Count, so each element index must exist in consumersInfos.
		/// </summary>
		private void InitializeConsumers(IGraph model, IList<UserSelectionConfiguratorListElement> consumers,
			IList<ConsumerInfo> consumersInfos)
		{
			for (var i = 0; i < consumers.Count; ++i)
			{
				var consumer = consumers[i];
				var consumerInfos = consumersInfos[i];
				SetValues(model, consumer, consumerInfos.Consumer, consumerInfos.CurrentConsumption);
				var subConsumers = GetSubConsumers(consumerInfos.Consumer).ToList();
				if (!subConsumers.Any())
					continue;
				// Example: a device with one article that has one interface is not expanded. A
				// device with one article that has two interfaces gets a one-element child list,
				// whose article then expands into two interface elements.
				if (subConsumers.Count == 1 && !subConsumers[0].HasMultiInterfaces)
					continue;
				// These overrides must follow SetValues, which sets CanAssignToPsu to true. An
				// expanded parent is always usable and is assigned only through its children.
				SetConsumerUsable(model, consumer, isUsable: true);
				SetCanAssignToPsu(model, consumer, canAssignToPsu: false);
				// The child list is looked up under the parent element, not at the top of the
				// model.
				var childConsumersList = StructureHelper.GetConsumerList(model, consumer);
				var childConsumersOptions = CreateConsumers(model, childConsumersList, subConsumers.Count);
				InitializeConsumers(model, childConsumersOptions, subConsumers);
			}
		}

		private void SetConsumerUsable(IGraph model, UserSelectionConfiguratorListElement consumerOption, bool isUsable)
		{
			var optional = StructureHelper.GetConsumerUsableOption(model, consumerOption);
			if (null == optional)
			{
				return;
			}

			optional.Value = isUsable;
		}

		/// <summary>
		/// True only when at least one supplying PSU is found and every one of them is the current
		/// device. Example: suppliers [current, other] gives false, and none found also gives
		/// false.
		/// </summary>
		private void SetAssignToPsu(IGraph model, UserSelectionConfiguratorListElement consumerOption,
			Identifiable businessConsumer)
		{
			var optional = StructureHelper.GetAssignToPsuOption(model, consumerOption);
			if (null == optional)
			{
				return;
			}

			var psuDevices = GetConnectedPowerSupplies(businessConsumer);

			if (psuDevices.Any() && psuDevices.All(powerSupply => powerSupply == ServiceWrapper.CurrentDevice))
			{
				optional.Value = true;
				return;
			}


			optional.Value = false;
		}

		private void SetBusinessObject(IGraph model, UserSelectionConfiguratorListElement consumer, string businessId)
		{
			var optional = StructureHelper.GetBusinessObjectOption(model, consumer);
			if (null != optional)
			{
				optional.Value = businessId;
			}
		}

		/// <summary>
		/// A missing option is skipped silently, as in the other setters.
		/// </summary>
		private void SetCanAssignToPsu(IGraph model, UserSelectionConfiguratorListElement consumerOption,
			bool canAssignToPsu)
		{
			var optional = StructureHelper.GetCanAssignToPsuOption(model, consumerOption);
			if (null != optional)
			{
				optional.Value = canAssignToPsu;
			}
		}

		/// <summary>
		/// Usable is false when the consumer is already fed by a different power supply, and true
		/// otherwise.
		/// </summary>
		private void SetConsumerUsable(IGraph model, UserSelectionConfiguratorListElement consumerOption,
			Identifiable businessConsumer)
		{
			var optional = StructureHelper.GetConsumerUsableOption(model, consumerOption);
			if (null == optional)
			{
				return;
			}

			if (IsAlreadySuppliedByPowerSupply(businessConsumer))
			{
				optional.Value = false;
				return;
			}

			optional.Value = true;
		}

		/// <summary>
		/// Only Dc24Volt interfaces that are not power supplying are checked, so a power supply's
		/// own outputs never mark it as already supplied.
		/// </summary>
		private bool IsAlreadySuppliedByPowerSupply(Identifiable businessConsumer)
		{
			IEnumerable<NetworkInterface> networks;

			if (businessConsumer is Device device)
			{
				networks = device.GetNetworkInterfaces(ServiceWrapper.GlobalSolutionGraph);
			}
			else if (businessConsumer is Article article)
			{
				networks = article.GetNetworkInterfacesDirect(ServiceWrapper.GlobalSolutionGraph);
			}
			else if (businessConsumer is NetworkInterface networkInterface)
			{
				networks = networkInterface.Yield();
			}
			else
			{
				throw new ArgumentException();
			}

			return networks
				.Where(x =>
					x.NetworkType.Equals("Dc24Volt") && !Dc24VoltNetworkInterfaceHelper.IsPowerSupplyingInterface(
						_serviceWrapper.ProductService, _serviceWrapper.GlobalSolutionGraph, x))
				.Select(n =>
					NetworkHelper.GetNetwork(ServiceWrapper.GlobalSolutionGraph, n))
				.Where(n => null != n)
				.Any(IsSuppliedByOtherPowerSupply);
		}

		private bool IsSuppliedByOtherPowerSupply(Network dc24VNetwork)
		{
			var device = Dc24VoltNetworkInterfaceHelper.GetSupplyingPowerSupplyDevice(
				ServiceWrapper.ProductService,
				ServiceWrapper.GlobalSolutionGraph, dc24VNetwork);
			// A network with no supplier, or one fed by the current device, does not count as
			// supplied by another PSU.
			return device != null && device != ServiceWrapper.CurrentDevice;
		}

		private void SetCurrentConsumption(IGraph model, UserSelectionConfiguratorListElement consumer,
			double currentConsumption)
		{
			var optional = StructureHelper.GetCurrentConsumptionOption(model, consumer);
			if (null != optional)
			{
				optional.Value = currentConsumption;
			}
		}

		private void SetCurrentConsumptionMax(IGraph model, UserSelectionConfiguratorListElement consumer,
			double currentConsumptionMax)
		{
			var optional = StructureHelper.GetCurrentConsumptionMaxOption(model, consumer);
			if (null != optional)
			{
				optional.Value = currentConsumptionMax;
			}
		}

		/// <summary>
		/// Each setter looks up its own option and does nothing if the option is absent, so
		/// elements without some options are still filled in part.
		/// </summary>
		private void SetValues(IGraph model, UserSelectionConfiguratorListElement consumerOption,
			Identifiable businessConsumer, CurrentConsumptionInfo currentConsumption)
		{
			SetBusinessObject(model, consumerOption, businessConsumer.Id);
			SetCurrentConsumption(model, consumerOption, currentConsumption.CurrentConsumption);
			SetCurrentConsumptionMax(model, consumerOption, currentConsumption.CurrentConsumptionMax);
			SetConsumerUsable(model, consumerOption, businessConsumer);
			SetCanAssignToPsu(model, consumerOption, true);
			SetAssignToPsu(model, consumerOption, businessConsumer);
		}

		private void ShowConsumerPage(IGraph model, bool showConsumerPage)
		{
			var psuPage = StructureHelper.GetConsumerPage(model);
			// Hidden when no device passed the filters in GetSortedConsumerList.
			psuPage.Visible = showConsumerPage;
		}
	}
}
