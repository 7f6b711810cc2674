using System.ComponentModel;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Business.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.Controller.S71500;
using Cyravex.DesignPatterns;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.ProductsConfigurator.SoftwareControllerConfigurator.Helper;
using Cyravex.Talnedor.Product.ProductsConfigurator.ValueObjects;
using Cyravex.Windows.Prism;
using Microsoft.Practices.Prism.Commands;
using DelegateCommand = Microsoft.Practices.Prism.Commands.DelegateCommand;

namespace Cyravex.Talnedor.Product.ProductsConfigurator.SoftwareControllerConfigurator.ViewModels
{
    /// <summary>
    /// Main page of the configurator; observes project changes so the page refreshes when devices
    /// are added or removed elsewhere.
    /// </summary>
    public class MainPageViewModel : PageViewModel, IObserver
    {
        #region constructors

        public MainPageViewModel(IUserSelectionConfiguratorCore core, ProductsConfiguratorMetaInfos metaInfos)
            : base(
                core, core.GetPage("MainPage"), "SoftwareControllerConfigurator")
        {
            _metaInfos = metaInfos;
            
            CreateNewIpcCommand = new DelegateCommand(OnCreateNewIpcCommandExecute, OnCreateNewIpcCommandCanExecute);
            
            GotToIpcConfiguratorCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand<string>(OnGotToIpcConfiguratorCommandExecute);
        }

            #endregion




        #region attributes

        private readonly ProductsConfiguratorMetaInfos _metaInfos;

        #endregion




        #region properties
        
        /// <summary>
        /// Gets or sets the <see cref="YesNoOptionViewModel" /> to use as editable value for the main page option 'AssociateWithIpc'.
        /// </summary>
        [UserSelectionBoolOption("AssociateWithIpc")]
        public YesNoOptionViewModel AssociateWithIpcOption { get; set; }

        /// <summary>
        /// /// Gets the <see cref="TextOptionViewModel" /> to use as read-only value for the main page option 'CompatibleIpc'.
        /// </summary>
        [UserSelectionTextOption("CompatibleIpc", OptionStringDisplayTypes.Combobox)]
        public TextOptionViewModel CompatibleIpcOptionOption { get; set; }

        /// <summary>
        /// Gets the command that creates a new IPC in the current project.
        /// </summary>
        public DelegateCommand CreateNewIpcCommand { get; }

        /// <summary>
        /// Gets the <see cref="TextOptionViewModel" /> to use as read-only value for the main page option 'DeliveryType'.
        /// </summary>
        [UserSelectionTextOption("DeliveryType", OptionStringDisplayTypes.Readonly)]
        public TextOptionViewModel DeliveryTypeOption { get; set; }

        /// <summary>
        /// Gets the <see cref="TextOptionViewModel" /> to use as read-only value for the main page option 'ExistingIpc'.
        /// </summary>
        [UserSelectionTextOption("ExistingIpc", OptionStringDisplayTypes.Combobox)]
        public TextOptionViewModel ExistingIpcOptionOption { get; set; }

        /// <summary>
        /// Gets the command that navigates to the IPC configurator using the current IPC.
        /// </summary>
        public Microsoft.Practices.Prism.Commands.DelegateCommand<string> GotToIpcConfiguratorCommand { get; }

        /// <summary>
        /// Gets the <see cref="TextOptionViewModel" /> to use as read-only value for the main page option 'IsIpcConfigurationValid'.
        /// </summary>
        [UserSelectionTextOption("IsIpcConfigurationValid", OptionStringDisplayTypes.Warning)]
        public TextOptionViewModel IsIpcConfigurationValidOption { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="YesNoOptionViewModel" /> to use as editable value for the main page option 'NewIpc'.
        /// </summary>
        [UserSelectionBoolOption("NewIpc")]
        public YesNoOptionViewModel NewIpcOption { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="YesNoOptionViewModel" /> to use as editable value for the main page option 'SafeKinematics'.
        /// </summary>
        [UserSelectionBoolOption("SafeKinematics")]
        public YesNoOptionViewModel SafeKinematicsOption { get; set; }

        /// <summary>
        /// Gets the <see cref="TextOptionViewModel" /> to use as value for the main page option 'SafeKinematicsVersion'.
        /// </summary>
        [UserSelectionTextOption("SafeKinematicsVersion", OptionStringDisplayTypes.RadioButtons)]
        public TextOptionViewModel SafeKinematicsVersionOption { get; set; }

        /// <summary>
        /// Gets the <see cref="TextOptionViewModel" /> to use as read-only value for the main page option 'SafeKinematicsMlfb'.
        /// </summary>
        [UserSelectionTextOption("SafeKinematicsMlfb", OptionStringDisplayTypes.Readonly)]
        public TextOptionViewModel SafeKinematicsMlfb { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="YesNoOptionViewModel" /> to use as editable value for the main page option 'OpcUa'.
        /// </summary>
        [UserSelectionBoolOption("OpcUa")]
        public YesNoOptionViewModel OpcUaOption { get; set; }

        /// <summary>
        /// Gets the <see cref="TextOptionViewModel" /> to use as read-only value for the main page option 'Type'.
        /// </summary>
        [UserSelectionTextOption("Type", OptionStringDisplayTypes.Readonly)]
        public TextOptionViewModel TypeOption { get; set; }

        /// <summary>
        /// Gets the <see cref="TextOptionViewModel" /> to use as read-only value for the main page option 'InformationDisclaimer'.
        /// </summary>
        [UserSelectionTextOption("InformationDisclaimer", OptionStringDisplayTypes.Disclaimer)]
        public TextOptionViewModel DisclaimerOption { get; set; }

        /// <summary>
        /// Gets the <see cref="TextOptionViewModel" /> to use as read-only value for the main page option 'OpcUaMlfb'.
        /// </summary>
        [UserSelectionTextOption("OpcUaMlfb", OptionStringDisplayTypes.Readonly)]
        public TextOptionViewModel OpcUaMlfb { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="YesNoOptionViewModel" /> to use as editable value for the main page option 'ProDiag'.
        /// </summary>
        [UserSelectionBoolOption("ProDiag")]
        public YesNoOptionViewModel ProDiagOption { get; set; }

        /// <summary>
        /// Gets the <see cref="TextOptionViewModel" /> to use as read-only value for the main page option 'ProDiagMlfb'.
        /// </summary>
        [UserSelectionTextOption("ProDiagMlfb", OptionStringDisplayTypes.Readonly)]
        public TextOptionViewModel ProDiagMlfb { get; set; }

        /// <summary>
        /// Gets the <see cref="NumberOptionViewModel" /> to use as editable value for the main page option 'NumberTags'.
        /// </summary>
        [UserSelectionIntegerOption("NumberTags", NumberOptionDisplayTypes.Spinner)]
        public NumberOptionViewModel NumberTags { get; set; }
        
        /// <summary>
        /// Gets the <see cref="NumberOptionViewModel" /> to use as editable value for the main page option 'ProDiagCount'.
        /// </summary>
        [UserSelectionIntegerOption("ProDiagCount", NumberOptionDisplayTypes.Spinner)]
        public NumberOptionViewModel ProDiagCount { get; set; }

        private bool _disclaimerVisibility;
        public bool DisclaimerVisibility
        {
            get => _disclaimerVisibility;

            set
            {
                _disclaimerVisibility = value;
                OnPropertyChanged("DisclaimerVisibility");
            }
        }
        #endregion

        #region methods

        /// <summary>
        /// The package notice shows only when an existing PC is linked instead of a new one, and
        /// its device type reports IpcPackageAvailable as truthy.
        /// </summary>
        private void UpdateDisclaimerVisibility()
        {
            DisclaimerVisibility = NewIpcOption.NoChecked 
                && !string.IsNullOrEmpty(ExistingIpcOptionOption.SelectedValue) 
                && !string.IsNullOrEmpty(CurrentExistingDeviceTypeId()) 
                && ((IBaseProductService) _metaInfos.ProductService).GetPropertyValueById(CurrentExistingDeviceTypeId(), "IpcPackageAvailable", false).IsTruthy();

            // Looks the device up again on each call; an id with no matching device yields
            // a null type id.
            string CurrentExistingDeviceTypeId() => _metaInfos.SolutionGraph.GetIdentifiable<Device>(ExistingIpcOptionOption.SelectedValue)?.DeviceTypeId;
        }

        private Project GetCurrentProject()
        {
            Device softwareController = Core.GetCurrentDevice();

            return _metaInfos.SolutionGraph.GetParent<Project>(softwareController);
        }

        /// <summary>
        /// Returns null when the controller has no article, its order number is in no mapping, or
        /// the chosen device type is not among the fitting PCs, so the new PC is created without a
        /// minimal configuration.
        /// </summary>
        private string GetMinimalConfigurationMlfb(string? deviceType, Device controller)
        {
            Article? controllerArticle = controller.GetArticlesAll<Article>(_metaInfos.SolutionGraph).FirstOrDefault();

            if (controllerArticle == null)
            {
                return null;
            }

            // Only the controller's first article is matched against the mappings.
            var mapping = SoftwareControllerIpcMapper.Mappings.FirstOrDefault(
                m => m.SoftwareControllerMlfbs.Contains(controllerArticle.Mlfb));

            var ipc = mapping?.FittingIpcs.FirstOrDefault(i => i.DeviceTypeId == deviceType);

            return ipc?.MinRequirementsMlfb;
        }

        #endregion

        #region delegates

        /// <summary>Observer update method</summary>
        /// <param name="sender">The Subject that triggered the update.</param>
        /// <param name="arg">The update argument.</param>
        public void ObserverSubjectUpdated(object sender, object arg)
        {
            // Project changes can arrive before the page is bound to its model; refreshing then
            // would have nothing to read.
            if (null != CompositionModel)
            {
                Refresh();
            }
        }

        private bool OnCreateNewIpcCommandCanExecute()
        {
            // Needs both a non-empty list of compatible PCs and a selection, so the button stays
            // disabled until the user picks a type.
            return CompatibleIpcOptionOption.AvailableValues.Any() && !string.IsNullOrEmpty(CompatibleIpcOptionOption.SelectedValue);
        }

        private void OnCreateNewIpcCommandExecute()
        {
            string deviceType = CompatibleIpcOptionOption.SelectedValue;
            var softwareController = Core.GetCurrentDevice();

            new CreateIpcToSoftwareControllerCommand()
            {
                // The user stays on this page after the PC is created, and it goes into the same
                // project as the controller.
                NavigateAfterCreation = false,
                DeviceType = deviceType,
                Mlfb = GetMinimalConfigurationMlfb(deviceType, softwareController),
                SoftwareController = softwareController,
                Target = GetCurrentProject()
            }.Execute(null);
        }

        private void OnGotToIpcConfiguratorCommandExecute(string existingIpc)
        {
            // Does nothing for an empty selection or an id that no longer resolves to a device,
            // such as one deleted since the list was filled.
            if (string.IsNullOrEmpty(existingIpc))
            {
                return;
            }

            var device = _metaInfos.SolutionGraph.GetIdentifiable<Device>(existingIpc);

            if (null == device)
            {
                return;
            }

            new ConfigureDeviceCommand()
            {
                Device = device
            }.Execute(null);
        }

        public override void Refresh()
        {
            base.Refresh();
            
            // Subscribe to project change notifications 
            _metaInfos.ChangeTrackingService.Manager.Attach(this);

            UpdateDisclaimerVisibility();
        }

        public override void Reset()
        {
            // Unsubscribe from project change notifications
            _metaInfos.ChangeTrackingService.Manager.Detach(this);

            base.Reset();
        }

        protected override void OnOptionChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnOptionChanged(sender, e);

            // The create command depends on the compatible PC options, so its enabled state is
            // re-evaluated on every option change.
            CreateNewIpcCommand.RaiseCanExecuteChanged();
        }

        #endregion
    }
}
