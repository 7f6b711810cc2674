/*
 * Wraps one NetworkInterface from the solution graph as a view model on the network configurator
 * canvas, with localized labels, connection state and commands. The constructor reads the
 * interface's connections from ConfiguratorCore.SolutionGraph and builds the commands. Refresh
 * re-reads the connections and re-evaluates which commands are available. Connections are made by
 * drag and drop: as IDataSender the view model hands itself out as Data, and as IDataReceiver it
 * accepts another interface view model when CanConnect allows and passes both to
 * ConfiguratorCore.ConnectNetwork. Graph changes go through command objects that are created and
 * executed on the spot.
 */
using Cyravex.Talnedor.Product.NetworkConfigurator.Views.Popups;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Commands;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Graph;
using Cyravex.Windows.DragAndDrop;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Helper;
using Cyravex.Base.SelectionTool.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;
using Cyravex.Business.SelectionTool.Services;
using Newtonsoft.Json.Linq;
using Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.AdditionalInformation;
using Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.AdditionalInformation.Popups;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.Configurator
{
	public class NetworkInterfaceViewModel
		: ConfiguratorBaseViewModel, IDataSender, IDataReceiver
	{
		#region Constructor

		/// <summary>
		/// NetworkInterface must be assigned before CheckConnection, which returns early on null.
		/// HwConfigExportCommand is built here rather than in RegistCommands, so UnregistCommands
		/// leaves it alone.
		/// </summary>
		public NetworkInterfaceViewModel(NetworkInterface networkInterface, IGraphicPresenterArea component, ConfiguratorCore configuratorCore)
			: base(configuratorCore)
		{
			NotifyPositionChanged = false;
			this.NetworkInterface = networkInterface;
			this.GraphicPresenter = component;

			CheckConnection();
			RegistCommands();

			// The lambda reads the NetworkInterface property when it is invoked, not when it is
			// assigned here.
			SizeAndPositionChanged = () => ConfiguratorLayoutHelper.PositionChanged(NetworkInterface);
			HwConfigExportCommand = new DelegateCommand(OnHwConfigExportCommandExecute, OnHwConfigExportCommandCanExecute);

			AllowNegativeY = true;
		}
		#endregion

		#region Properties and Fields
		public DelegateCommand CreateConnectedAsiSlaveCommand { get; private set; }
		public DelegateCommand CreateNetworkCommand { get; private set; }
		public LogicalConnection? Dc24VoltConnection { get; set; }
		public IGraphicPresenterArea? GraphicPresenter { get; }
		public DelegateCommand HwConfigExportCommand { get; }
		public bool IsBlockedByRedundancy { get; set; }
		/// <summary>
		/// A redundancy-blocked interface counts as connected even when the core reports no
		/// connection. That affects the texts below and whether ConnectLogical places a new
		/// network.
		/// </summary>
		public bool IsConnected
		{
			get
			{
				return ConfiguratorCore.GetConnectionStatus(this)
					|| this.IsBlockedByRedundancy;
			}
		}
		public LogicalConnection? LogicalConnection { get; set; }
		/// <summary>
		/// Maps the network type to a locale key. An unknown or null type gives an empty string.
		/// The Dc24Volt and Wireless keys use their own prefixes instead of
		/// NetworkViewer.Properties.
		/// </summary>
		public string? MenuItemNewNetworkTextId
		{
			get
			{
				switch (NetworkType)
				{
					case @"Ethernet":
						return @"NetworkViewer.Properties.NewEthernet";
					case @"Profibus":
						return @"NetworkViewer.Properties.NewProfibus";
					case @"Profinet":
						return @"NetworkViewer.Properties.NewProfinet";
					case @"AsInterface":
						return @"NetworkViewer.Properties.NewAsInterface";
					case @"Dc24Volt":
						return @"NetworkViewer.Dc24Volt.NewDc24Volt";
					case @"Wireless":
						return @"NetworkViewer.Wireless.NewWireless";
				}

				return string.Empty;
			}
		}
		public string? MenuItemUnplugFromNetworkTextId
		{
			get
			{
				switch (NetworkType)
				{
					case @"Ethernet":
						return @"NetworkViewer.Properties.UnplugEthernet";
					case @"Profibus":
						return @"NetworkViewer.Properties.UnplugProfibus";
					case @"Profinet":
						return @"NetworkViewer.Properties.UnplugProfinet";
					case @"AsInterface":
						return @"NetworkViewer.Properties.UnplugAsInterface";
					case @"Dc24Volt":
						return @"NetworkViewer.Dc24Volt.UnplugDc24Volt";
					case @"Wireless":
						return @"NetworkViewer.Wireless.UnplugWireless";
				}

				return string.Empty;
			}
		}
		public NetworkInterface? NetworkInterface { get; private set; }
		public string? NetworkInterfaceName => NetworkInterface?.Name;
		/// <summary>
		/// The LogicalConnection check is needed on top of IsConnected, because IsConnected can be
		/// true only through IsBlockedByRedundancy while no logical connection was found.
		/// </summary>
		public string? NetworkName
		{
			get
			{
				if (NetworkInterface == null || !IsConnected || LogicalConnection == null)
					return null;

				return $@"{ConfiguratorCore.LocaleText.GetText(@"NetworkViewer.Properties.Network")}: {LogicalConnection.Network.Name}";
			}
		}
		public string? NetworkType => NetworkInterface?.NetworkType;
		/// <summary>
		/// Precedence: a Dc24VoltInterfaceType property selects a tooltip text by that value.
		/// Otherwise the label is followed by the id text of AdditionalNetworkInformation, or of
		/// NetworkType when that property is absent.
		/// </summary>
		public string? NetworkTypeName
		{
			get
			{
				if (NetworkInterface is null)
					return null;

				var interfaceType = NetworkInterface.GetProperty(@"Dc24VoltInterfaceType");
				if (interfaceType is not null)
					return ConfiguratorCore.LocaleText.GetText($@"NetworkInterface.ToolTip.{interfaceType}");

				var culture = ConfiguratorCore.LocaleAppComponent.CurrentCulture;
				var productService = ConfiguratorCore.ProductService;
				var networkTypeText = ConfiguratorCore.LocaleText.GetText(@"NetworkViewer.Properties.NetworkTyp");
				var additionalNetworkType = NetworkInterface.GetProperty(@"AdditionalNetworkInformation");

				if (additionalNetworkType is null)
					return $@"{networkTypeText} {productService.GetIdText(NetworkType, culture)}";
				else
					return $@"{networkTypeText} {productService.GetIdText(additionalNetworkType.ToString(), culture)}";
			}
		}
		public PhysicalConnection? PhysicalConnection { get; set; }
		public string? PortAddress
		{
			get
			{
				if (NetworkInterface == null || !IsConnected)
					return null;

				return $@"{ConfiguratorCore.LocaleText.GetText(@"NetworkViewer.Properties.Address")}: {NetworkInterface.Address}";
			}
		}
		public DelegateCommand RemoveConnectionCommand { get; private set; }
		public string? RunningMode
		{
			get
			{
				if (NetworkInterface == null || !IsConnected || string.IsNullOrEmpty(NetworkInterface.RunningMode))
					return null;

				return $@"{ConfiguratorCore.LocaleText.GetText(@"NetworkViewer.Properties.RunningMode")}: {ConfiguratorCore.LocaleText.GetText(NetworkInterface.RunningMode)}";
			}
		}
		public Action? SizeAndPositionChanged { get; set; }
		public override bool Visibility { get; protected internal set; }
		#endregion

		#region Private Methods

		/// <summary>
		/// LogicalConnection and Dc24VoltConnection come from the same lookup, so they hold the
		/// same result. Only IsConnected is announced as changed here, not the texts derived from
		/// it.
		/// </summary>
		private void CheckConnection()
		{
			if (NetworkInterface is null)
				return;

			LogicalConnection = NetworkHelper.GetLogicalConnection(ConfiguratorCore.SolutionGraph, NetworkInterface);
			PhysicalConnection = NetworkHelper.GetPhysicalConnection(ConfiguratorCore.SolutionGraph, NetworkInterface);
			Dc24VoltConnection = NetworkHelper.GetLogicalConnection(ConfiguratorCore.SolutionGraph, NetworkInterface);

			RaisePropertyChanged(nameof(IsConnected));
		}
		/// <summary>
		/// When neither side is connected, the command gets network meta info whose Y position is
		/// computed from both interfaces, so a new network can be placed. Otherwise Network stays
		/// unset. The command is built first but executed only if the two interfaces are not
		/// already in the same non-null network. A null argument throws.
		/// </summary>
		public void ConnectLogical(NetworkInterfaceViewModel receiveNetworkInterfaceVm)
		{
			ArgumentNullException.ThrowIfNull(receiveNetworkInterfaceVm, nameof(receiveNetworkInterfaceVm));

			var connectWithoutNetwork = new ConnectWithNetworkCommand();

			if (!receiveNetworkInterfaceVm.IsConnected && !IsConnected)
			{
				var interfIds = new List<NetworkInterface>() { this.NetworkInterface, receiveNetworkInterfaceVm.NetworkInterface };

				connectWithoutNetwork.Network = new LogicalConnectionMetaInfo
				{
					YPosition = ConfiguratorLayoutHelper.FindNetworkYPosition(ConfiguratorCore.SolutionGraph, interfIds)
				};
			}

			connectWithoutNetwork.LeftConnection = new LogicalConnectionMetaInfo { NetworkInterface = NetworkInterface };
			connectWithoutNetwork.RightConnection = new LogicalConnectionMetaInfo { NetworkInterface = receiveNetworkInterfaceVm.NetworkInterface };

			var thisInterfaceNetwork = NetworkHelper.GetNetwork(ConfiguratorCore.SolutionGraph, this.NetworkInterface!);
			var receiverInterfaceNetwork = NetworkHelper.GetNetwork(ConfiguratorCore.SolutionGraph, receiveNetworkInterfaceVm.NetworkInterface);

			if (thisInterfaceNetwork != null && receiverInterfaceNetwork != null && thisInterfaceNetwork == receiverInterfaceNetwork)
			{
				// already connected, do nothing
				return;
			}

			connectWithoutNetwork.Execute(null);
		}

		/// <summary>
		/// The base is disposed first, then the graph references are dropped. After this HasData is
		/// false and the private command handlers that dereference NetworkInterface without a null
		/// check must not run.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();
			NetworkInterface = null;
			LogicalConnection = null;
			PhysicalConnection = null;
			Dc24VoltConnection = null;
		}

		public override object GetNetworkComponent()
		{
			return NetworkInterface!;
		}


		/// <summary>
		/// Only AS-Interface interfaces offer creating a connected slave.
		/// </summary>
		private bool OnCreateConnectedAsiSlaveCommandCanExecute()
		{
			return NetworkInterface!.NetworkType == @"AsInterface";
		}

		/// <summary>
		/// The CanExecute check is repeated because Execute can be called directly. If PopupService
		/// is null, no popup is shown.
		/// </summary>
		private void OnCreateConnectedAsiSlaveCommandExecute()
		{
			if (!OnCreateConnectedAsiSlaveCommandCanExecute())
				return;

			var viewmodel = new AsiChooserPopupViewModel(ConfiguratorCore, NetworkInterface!);
			ConfiguratorCore.PopupService?.ShowModal<AsiChooserPopup>(viewmodel); 
		}

		/// <summary>
		/// A new network may be created only while the interface is not in any network.
		/// </summary>
		private bool OnCreateNetworkCommandCanExecute()
		{
			return null == NetworkHelper.GetNetwork(ConfiguratorCore.SolutionGraph, NetworkInterface!);
		}

		/// <summary>
		/// Unlike ConnectLogical, only the left side is set. The Y position is computed from this
		/// single interface.
		/// </summary>
		private void OnCreateNetworkCommandExecute()
		{
			if (NetworkInterface is null)
				return;

			var connectWithoutNetwork = new ConnectWithNetworkCommand()
			{
				LeftConnection = new LogicalConnectionMetaInfo { NetworkInterface = NetworkInterface },
				Network = new LogicalConnectionMetaInfo
				{
					YPosition = ConfiguratorLayoutHelper.FindNetworkYPosition(ConfiguratorCore.SolutionGraph, new List<NetworkInterface> { NetworkInterface })
				}
			};
			connectWithoutNetwork.Execute(null);
		}

		/// <summary>
		/// Availability is delegated to a fresh HwConfigExportCommand for the same interface. It is
		/// false once the interface is gone.
		/// </summary>
		private bool OnHwConfigExportCommandCanExecute()
		{
			if (NetworkInterface is not null)
			{
				var command = new HwConfigExportCommand
				{
					Identifiable = NetworkInterface,
				};

				return command.CanExecute(null);
			}

			return false;
		}

		private void OnHwConfigExportCommandExecute()
		{
			if (NetworkInterface is null)
				return;

			var command = new HwConfigExportCommand
			{
				Identifiable = NetworkInterface,
			};

			command.Execute(null);
		}

		/// <summary>
		/// Disconnecting is offered only when the interface is in a network and that network is not
		/// a 24 V redundancy network.
		/// </summary>
		private bool OnRemoveConnectionCommandCanExecute()
		{
			var network = NetworkHelper.GetNetwork(ConfiguratorCore.SolutionGraph, NetworkInterface!);

			if (network == null)
				return false;

			return !Dc24VoltNetworkHelper.IsRedundancyNetwork(ConfiguratorCore.SolutionGraph, ConfiguratorCore.ProductService, network);
		}

		/// <summary>
		/// Disconnects just this interface, added through a collection initializer.
		/// </summary>
		private void OnRemoveConnectionCommandExecute()
		{
			if (NetworkInterface is null)
				return;

			var command = new DisconnectNetworkInterfaceCommand
			{
				NetworkInterfaces = { NetworkInterface }
			};

			command.Execute(null);
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// The argument is ignored, and the core's SelectedObjects is checked instead. On a match,
		/// IsSelected is written only when it is false. On no match, it is always set to false.
		/// </summary>
		public override void OnSelectedObjectsChanged(IEnumerable<object> selectedObjects)
		{
			if (ConfiguratorCore.SelectedObjects.OfType<NetworkInterface>().Contains(NetworkInterface))
			{
				if (!IsSelected)
					this.IsSelected = true;
			}
			else
			{
				this.IsSelected = false;
			}
		}

		/// <summary>
		/// CheckConnection runs before the commands are re-evaluated, since both CanExecute
		/// handlers look up the current network.
		/// </summary>
		public override void Refresh()
		{
			RaisePropertyChanged(nameof(NetworkInterfaceName));
			CheckConnection();

			RefreshNetworkingProperties();
		}
		/// <summary>
		/// The null-conditional calls matter because UnregistCommands sets both commands to null.
		/// </summary>
		public override void RefreshNetworkingProperties()
		{
			CreateNetworkCommand?.RaiseCanExecuteChanged();
			RemoveConnectionCommand?.RaiseCanExecuteChanged();
		}

		/// <summary>
		/// Sealed because the constructor calls it, so a subclass cannot change what runs before
		/// its own constructor.
		/// </summary>
		public sealed override void RegistCommands()
		{
			CreateNetworkCommand = new DelegateCommand(OnCreateNetworkCommandExecute, OnCreateNetworkCommandCanExecute);
			RemoveConnectionCommand = new DelegateCommand(OnRemoveConnectionCommandExecute, OnRemoveConnectionCommandCanExecute);
			CreateConnectedAsiSlaveCommand = new DelegateCommand(OnCreateConnectedAsiSlaveCommandExecute, OnCreateConnectedAsiSlaveCommandCanExecute);
		}


		/// <summary>
		/// Only these two commands are cleared. CreateConnectedAsiSlaveCommand and
		/// HwConfigExportCommand keep their instances.
		/// </summary>
		public override void UnregistCommands()
		{
			CreateNetworkCommand = null!;
			RemoveConnectionCommand = null!;
		}

		#endregion

		#region IDataSender-Implementation
		#endregion

		#region IDataReceiver-Implementation

		/// <summary>
		/// Checks whether the given network interface is connectable with the configurator NetworkInterface
		/// </summary>
		/// <param name="interfaceViewModel">The given network interface</param>
		public bool CanConnect(NetworkInterfaceViewModel interfaceViewModel)
		{
			// Rules: a 24 V interface connects only to another 24 V interface, neither may be a
			// redundancy interface, and at most one side may have a power supply. Other types
			// connect when equal. Ethernet and Profinet may also mix when the Profinet interface
			// is unattached or its network is of type Ethernet. For example, Ethernet onto a
			// Profinet interface already in a Profinet network gives false.
			if (interfaceViewModel == null)
				return false;

			if (this.NetworkType == @"Dc24Volt" || interfaceViewModel.NetworkType == @"Dc24Volt")
			{
				if (this.NetworkType != interfaceViewModel.NetworkType)
					return false;

				if (Dc24VoltNetworkHelper.IsRedundancyNetworkInterface(ConfiguratorCore.SolutionGraph, ConfiguratorCore.ProductService, this.NetworkInterface))
					return false;

				if (Dc24VoltNetworkHelper.IsRedundancyNetworkInterface(ConfiguratorCore.SolutionGraph, ConfiguratorCore.ProductService, interfaceViewModel.NetworkInterface))
					return false;

				bool dc24VoltSourceInNetwork = Dc24VoltConfiguratorHelper.HasPowerSupply(ConfiguratorCore, NetworkInterface);
				bool dc24VoltSourceInTarget = Dc24VoltConfiguratorHelper.HasPowerSupply(ConfiguratorCore, interfaceViewModel.NetworkInterface);

				// Example: a power supply on both sides gives !(true && true) = false. A supply on
				// one side or on neither gives true.
				return !(dc24VoltSourceInNetwork && dc24VoltSourceInTarget);
			}

			if (this.NetworkType == interfaceViewModel.NetworkType)
				return true;

			// Only the Profinet side's network is checked. The Ethernet side's network does not
			// matter here.
			if (this.NetworkType == @"Ethernet" && interfaceViewModel.NetworkType == @"Profinet")
			{
				var targetNetwork = NetworkHelper.GetNetwork(ConfiguratorCore.SolutionGraph, interfaceViewModel.NetworkInterface);
				if (targetNetwork == null || targetNetwork.NetworkType == @"Ethernet")
					return true;
			}

			if (this.NetworkType == @"Profinet" && interfaceViewModel.NetworkType == @"Ethernet")
			{
				var selfNetwork = NetworkHelper.GetNetwork(ConfiguratorCore.SolutionGraph, this.NetworkInterface!);
				if (selfNetwork == null || selfNetwork.NetworkType == @"Ethernet")
					return true;
			}

			return false;
		}

		/// <summary>
		/// Only the first dragged item is considered. Dropping an interface on itself is rejected
		/// before CanConnect runs.
		/// </summary>
		public bool CanReceiveData(ReceiverData data)
		{
			var interfaceViewModel = data.Datas.FirstOrDefault() as NetworkInterfaceViewModel;
			if (interfaceViewModel == null || this == interfaceViewModel)
				return false;

			return CanConnect(interfaceViewModel);
		}

		/// <summary>
		/// CanReceiveData is checked again because a drop can arrive without a prior check. The
		/// dragged interface is passed first and this drop target second.
		/// </summary>
		public void ReceiveData(ReceiverData data)
		{
			var interfaceViewModel = data.Datas.FirstOrDefault() as NetworkInterfaceViewModel;
			if (interfaceViewModel == null || this == interfaceViewModel)
				return;

			if (!CanReceiveData(data))
				return;

			ConfiguratorCore.ConnectNetwork(interfaceViewModel, this);
		}

		/// <summary>
		/// Becomes false after Dispose clears NetworkInterface.
		/// </summary>
		public bool HasData
		{
			get
			{
				return null != NetworkInterface;
			}
		}

		/// <summary>
		/// The sender is the view model itself, which CanReceiveData and ReceiveData cast back from
		/// the first item of ReceiverData.Datas.
		/// </summary>
		public object Data
		{
			get
			{
				return this;
			}
		}
		#endregion
	}
}
