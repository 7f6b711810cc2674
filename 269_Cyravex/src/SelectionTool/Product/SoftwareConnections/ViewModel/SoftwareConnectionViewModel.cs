/*
 * Presents one software connection of the selected device. Its display name and image come either
 * from an Mlfb in the BraridexRemote list or from the software device itself. It also offers a
 * message listing the connected devices, and commands to remove the connection or to configure the
 * software device. The constructor must run SetImage before SetDisplayName, because SetImage fills
 * Mlfb, which the display name reads. Remove is offered only for general connections, and removal
 * asks the user for confirmation before a RemoveConnectionCommand runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using static Cyravex.Business.SelectionTool.Model.Mlfbs;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Text;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Windows.Prism.Popup.Controls;
using Cyravex.ServiceLocation;
using Cyravex.SelectionTool.Product.SoftwareConnections.Model;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;

namespace Cyravex.SelectionTool.Product.SoftwareConnections.ViewModel
{
    public class SoftwareConnectionViewModel : ViewModelBase
    {
        /// <summary>
        /// Text ids resolved through the text component when the message and the remove
        /// confirmation are built.
        /// </summary>
        private const string RemoveConnectionMessage = "SoftwareConnections.RemoveConnection.Message";
        private const string RemoveConnectionTitle = "SoftwareConnections.RemoveConnection.Title";
        private const string ConnectedWith = "SoftwareConnections.ConnectedWith";
        private const string NotConnected = "SoftwareConnections.NotConnected";

        private readonly IPopupService _popupService;
        private readonly IProductService _productService;
        private readonly ISolutionGraph _solutionGraph;
        private readonly ITextAppComponent _textAppComponent;
        private readonly ILocaleAppComponent _localeAppComponent;

        public SoftwareConnectionViewModel(IPopupService popupService, SoftwareConnection softwareConnection,
            bool generalConnection,
            ISolutionGraph solutionGraph,
            IProductService productService,
            ITextAppComponent textAppComponent,
            ILocaleAppComponent localeAppComponent)
        {
            SoftwareConnection = softwareConnection;
            // generalConnection drives both remove visibility and ConnectionType. When it is
            // false, ConnectionToCurrentDevice is not read here and ConnectionType is null.
            IsRemoveConnectionVisible = generalConnection;
            _solutionGraph = solutionGraph;
            _productService = productService;
            _textAppComponent = textAppComponent;
            _popupService = popupService;
            _localeAppComponent = localeAppComponent;

            RegistCommands();
            SetImage(softwareConnection);

            ConnectionType = generalConnection ? softwareConnection.ConnectionToCurrentDevice.ConnectionType : null;
            IsEnabled = softwareConnection.IsDeviceEnabled;
            
            SetDisplayName();
        }
        
        private void SetDisplayName()
        {
            // Uses the software device name when no Mlfb matched; otherwise it uses the localized
            // text for the Mlfb in the current culture.
            DisplayName = string.IsNullOrEmpty(Mlfb) ? SoftwareConnection.SoftwareDevice.Name 
                : _productService.GetIdText(Mlfb, _localeAppComponent.CurrentCulture);    
        }

        /// <summary>
        /// Writes Mlfb as a side effect, and both the image choice below and SetDisplayName depend
        /// on it.
        /// </summary>
        private void SetImage(SoftwareConnection softwareConnection)
        {
            // Takes the first ordered article whose Mlfb is in the BraridexRemote list; if none
            // matches, Mlfb stays null and the device image and name are used.
            Mlfb = softwareConnection.SoftwareDevice.GetArticlesAllWithOrderOnly(_solutionGraph).Select(a => a.Mlfb)
                .Intersect(IndustrialCommunication.BraridexRemoteMlfbs)
                .FirstOrDefault();
            SoftwareDeviceImage = !string.IsNullOrEmpty(Mlfb)
                ? CreateMlfbImage(Mlfb)
                : CreateDeviceImage(SoftwareConnection.SoftwareDevice);
        }

        /// <summary>
        /// Publicly settable, but DisplayName and SoftwareDeviceImage are computed once in the
        /// constructor, so a later assignment does not refresh them.
        /// </summary>
        public string Mlfb { get; set; }

        public string ConnectionType { get; }

        public string DisplayName { get; private set; }

        public bool IsEnabled { get; }
        
        /// <summary>
        /// Hidden only when the software device is of type SiplusRic and is also connected to at
        /// least one other device. The type check is an exact, case-sensitive string comparison.
        /// </summary>
        public bool IsHidden => SoftwareConnection.OtherConnectedDevices.Any() && IsSiplusRicSoftware();

        private bool IsSiplusRicSoftware()
        {
            return SoftwareDevice.DeviceTypeId == "SiplusRic";
        }

        public bool IsRemoveConnectionVisible { get; }

        /// <summary>
        /// Recomputed on every read, so it reflects the current connections and the currently
        /// selected device.
        /// </summary>
        public string Message => GetMessage();

        public DelegateCommand RemoveConnectionCommand { get; private set; }

        public SoftwareConnection SoftwareConnection { get; }

        public Device SoftwareDevice => SoftwareConnection.SoftwareDevice;

        public IGraphicPresenterArea SoftwareDeviceImage { get; private set; }

        public DelegateCommand SwitchToSoftwareDeviceCommand { get; private set; }

        public IGraphicPresenterArea CreateDeviceImage(Device device)
        {
            var graphicMetaInfos = new GraphicMetaInfos(_solutionGraph, _productService, ImageTypes.Normal);
            var graphicPresenter = GraphicPresenterFactory.GetGraphicPresenter(device, graphicMetaInfos);
            return graphicPresenter;
        }

        public IGraphicPresenterArea CreateMlfbImage(string mlfb)
        {
            var graphicMetaInfos = new GraphicMetaInfos(_solutionGraph, _productService, ImageTypes.Normal);
            var graphicPresenter = GraphicPresenterFactory.GetGraphicPresenter(mlfb, graphicMetaInfos);
            return graphicPresenter;
        }

        /// <summary>
        /// Joins names with a comma and a space and leaves no trailing separator. Devices named B
        /// and A give "B, A" in the order passed; an empty list gives an empty string.
        /// </summary>
        private static string GetDeviceNames(List<Device> connectedDevices)
        {
            var deviceNames = "";
            for (var i = 0; i < connectedDevices.Count; i++)
            {
                deviceNames += connectedDevices[i].Name;
                if (i < connectedDevices.Count - 1)
                {
                    deviceNames += ", ";
                }
            }

            return deviceNames;
        }

        private string GetMessage()
        {
            var connectedDevices = new List<Device>();
            connectedDevices.AddRange(SoftwareConnection.OtherConnectedDevices);

            // When this software is connected to the current device, the device added is the one
            // the state machine reports as selected, not one read from the connection.
            if (SoftwareConnection.ConnectionToCurrentDevice != null)
            {
                connectedDevices.Add(ServiceLocator.Current.GetInstance<IStateMachineClientBusiness>()
                    .GetSelectedDevice());
            }

            // Example: other devices PLC2 and HMI plus selected PLC1 give the ConnectedWith text,
            // a newline, then "HMI, PLC1, PLC2" after sorting by name. With no devices, the
            // NotConnected text is returned.
            if (connectedDevices.Any())
            {
                return _textAppComponent.GetText(ConnectedWith) + Environment.NewLine + GetDeviceNames(connectedDevices.OrderBy(device => device.Name).ToList());
            }

            return _textAppComponent.GetText(NotConnected);
        }

        /// <summary>
        /// Fixed at construction, so the command can execute exactly when the remove button is
        /// visible.
        /// </summary>
        private bool OnRemoveConnectionCanExecute()
        {
            return IsRemoveConnectionVisible;
        }

        private void OnRemoveConnectionExecute()
        {
            string title = _textAppComponent.GetText(RemoveConnectionTitle);
            string message = _textAppComponent.GetText(RemoveConnectionMessage);
            PopupResult<object> result = _popupService.ShowMessage(title, message, PopupButtons.YesNo,
                PopupIcon.Question);
            // Any result other than Yes leaves the connection in place.
            if (result.ResultState != PopupCloseStates.Yes)
            {
                return;
            }

            // The command receives only the connection to the current device.
            new RemoveConnectionCommand { Connection = SoftwareConnection.ConnectionToCurrentDevice }.Execute(null);
        }

        private void OnSwitchToSoftwareDeviceExecute()
        {
            // Passes the software device to a ConfigureDeviceCommand. This command has no
            // can-execute check, so it is always available.
            new ConfigureDeviceCommand { Device = SoftwareConnection.SoftwareDevice }.Execute(null);
        }

        private void RegistCommands()
        {
            SwitchToSoftwareDeviceCommand = new DelegateCommand(OnSwitchToSoftwareDeviceExecute);
            RemoveConnectionCommand =
                new DelegateCommand(OnRemoveConnectionExecute, OnRemoveConnectionCanExecute);
        }
    }
}
