using System.Windows.Input;

using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Frontend;

using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;

using Desktop.Motor.UI.Frontend.Common.Models.Factory.Product;

using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Motor.ApplicationServices;
using Shared.Motor.ApplicationServices.SS_GetUpdatedSelectedMotorBaseType;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Motor.UI.Frontend.Common.ViewModels
{
    /// <summary>
    /// Represents a empty list item view model.
    /// </summary>
    public class BaseTypeListErrorViewModel : BindableBase, IViewModel
    {
        /// <summary>
        /// The link commands stay null until Initialize is called, so the view must call it before
        /// binding.
        /// </summary>
        public BaseTypeListErrorViewModel(ISizerNavigationService navigationService, ISizerModuleNameResolver moduleNameResolver)
        {
            _navigationService = navigationService;
            _moduleNameResolver = moduleNameResolver;
            _isFilterLinkVisible = false;
        }

        /// <summary>
        /// Gets or sets the <see cref="ICommand"/> to navigate to portfolio selection.
        /// </summary>
        public ICommand GotoPortfolioSelectionCommand { get; protected set; }

        /// <summary>
        /// Gets or sets the <see cref="ICommand"/> to navigate to load module.
        /// </summary>
        public ICommand GotoLoadCommand { get; protected set; }

        /// <summary>
        /// Gets or sets the <see cref="ICommand"/> to navigate to mechanic module.
        /// </summary>
        public ICommand GotoMechanicCommand { get; protected set; }

        /// <summary>
        /// Gets or sets the <see cref="ICommand"/> to navigate to motion profile module.
        /// </summary>
        public ICommand GotoMotionProfileCommand { get; protected set; }

        private string _errorMessage;
        /// <summary>
        /// Gets or sets the error message which is shown if the view model is rendered without items.
        /// </summary>
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { SetProperty(ref _errorMessage, value); }
        }
        private bool _portfolioLinkIsVisible;
        /// <summary>
        /// Gets or sets a boolean indicating if the portfolio link is visible.
        /// </summary>
        public bool PortfolioLinkIsVisible
        {
            get { return _portfolioLinkIsVisible; }
            set { SetProperty(ref _portfolioLinkIsVisible, value); }
        }
        private bool _loadCycleLinkIsVisible;
        /// <summary>
        /// Gets or sets a boolean indicating if the load cycle link is visible.
        /// </summary>
        public bool LoadCycleLinkIsVisible
        {
            get { return _loadCycleLinkIsVisible; }
            set { SetProperty(ref _loadCycleLinkIsVisible, value); }
        }
        private bool _mechanicalSystemLinkIsVisible;
        /// <summary>
        /// Gets or sets a boolean indicating if the mechanical system link is visible.
        /// </summary>
        public bool MechanicalSystemLinkIsVisible
        {
            get { return _mechanicalSystemLinkIsVisible; }
            set { SetProperty(ref _mechanicalSystemLinkIsVisible, value); }
        }

        private bool _motionProfileLinkIsVisible;
        /// <summary>
        /// Gets or sets a boolean indicating if the motion profile link is visible.
        /// </summary>
        public bool MotionProfileLinkIsVisible
        {
            get { return _motionProfileLinkIsVisible; }
            set { SetProperty(ref _motionProfileLinkIsVisible, value); }
        }

        /// <summary>
        /// Gets or sets the axis id.
        /// </summary>
        public string AxisId { get; set; }

        /// <summary>
        /// Gets or sets the load cycle id.
        /// </summary>
        public string LoadCycleId { get; set; }

        /// <summary>
        /// Gets or sets a bool wheter the load cycle id is a load cycle import id.
        /// </summary>
        public bool IsLoadCycleImport { get; set; }

        /// <summary>
        /// Gets or sets a bool wheter the load cycle id is a constant load duty id.
        /// </summary>
        public bool IsConstantLoad { get; set; }

        /// <summary>
        /// Gets or sets a bool wheter the load cycle id is a load characteristic id.
        /// </summary>
        public bool IsLoadCharacteristic { get; set; }

        /// <summary>
        /// Gets or sets a bool wheter the load cycle id is a load cycle id.
        /// </summary>
        public bool IsLoadCycle { get; set; }

        /// <summary>
        /// Gets or sets the id of the mechanic system.
        /// </summary>
        public string MechanicalSystemId { get; set; }

        /// <summary>
        /// Gets or sets the id of the motion profile.
        /// </summary>
        public string MotionProfileId { get; set; }

        /// <summary>
        /// Called when [goto portfolio selection command can execute].
        /// </summary>
        protected bool OnGotoPortfolioSelectionCommandCanExecute()
        {
            return true;
        }

        /// <summary>
        /// Called when [goto portfolio selection command execute].
        /// </summary>
        protected void OnGotoPortfolioSelectionCommandExecute()
        {
            // The portfolio selection module is opened for the axis, while the other links open
            // the module of their own item id.
            _navigationService.Navigate(AxisId, _moduleNameResolver.ResolveFullName(SizerModule.AxisPortfolioSelection));
        }

        /// <summary>
        /// Called when [goto load command can execute].
        /// </summary>
        protected bool OnGotoLoadCommandCanExecute()
        {
            return true;
        }

        /// <summary>
        /// Called when [goto load command execute].
        /// </summary>
        protected void OnGotoLoadCommandExecute()
        {
            // Nothing happens when there is no load cycle id, or when none of the load kind flags
            // is set. The flags are checked in order import, constant load, characteristic, cycle,
            // and the first one that is set wins.
            if (!string.IsNullOrEmpty(LoadCycleId))
            {
                string moduleName = null;
                if (IsLoadCycleImport)
                {
                    moduleName = _moduleNameResolver.ResolveFullName(SizerModule.LoadCycleImportConfigure);
                }
                else if (IsConstantLoad)
                {
                    moduleName = _moduleNameResolver.ResolveFullName(SizerModule.ConstantLoadConfigure);
                }
                else if (IsLoadCharacteristic)
                {
                    moduleName = _moduleNameResolver.ResolveFullName(SizerModule.LoadCharacteristicConfigure);
                }
                else if (IsLoadCycle)
                {
                    moduleName = _moduleNameResolver.ResolveFullName(SizerModule.LoadCycleConfigure);
                }

                if (!string.IsNullOrEmpty(moduleName))
                {
                    _navigationService.Navigate(LoadCycleId, moduleName);
                }
            }
        }
        /// <summary>
        /// Called when [goto MechanicCmd can execute].
        /// </summary>
        protected bool OnGotoMechanicCommandCanExecute()
        {
            return true;
        }

        /// <summary>
        /// Called when [goto MechanicCmd execute].
        /// </summary>
        protected void OnGotoMechanicCommandExecute()
        {
            // Without a mechanical system id the command does nothing, although CanExecute still
            // returns true.
            if (!string.IsNullOrEmpty(MechanicalSystemId))
            {
                _navigationService.Navigate(MechanicalSystemId, _moduleNameResolver.ResolveFullName(SizerModule.MechanicsConfigure));
            }
        }
        /// <summary>
        /// Called when [goto motion profile command can execute].
        /// </summary>
        protected bool OnGotoMotionProfileCommandCanExecute()
        {
            return true;
        }

        /// <summary>
        /// Called when [goto motion profile command execute].
        /// </summary>
        protected void OnGotoMotionProfileCommandExecute()
        {
            // Without a motion profile id the command does nothing, although CanExecute still
            // returns true.
            if (!string.IsNullOrEmpty(MotionProfileId))
            {
                _navigationService.Navigate(MotionProfileId, _moduleNameResolver.ResolveFullName(SizerModule.MotionProfileConfigure));
            }
        }

        /// <summary>
        /// Starts hidden and is set only from outside.
        /// </summary>
        private bool _isFilterLinkVisible;
        public bool IsFilterLinkVisible
        {
            get { return _isFilterLinkVisible; }
            set { SetProperty(ref _isFilterLinkVisible, value); }
        }

        private readonly ISizerNavigationService _navigationService;
        private readonly ISizerModuleNameResolver _moduleNameResolver;

        /// <summary>
        /// Initializes base type list error view model.
        /// </summary>
        public void Initialize()
        {
            // The CanExecute handlers always return true, so the links stay enabled; a missing id
            // only turns the click into no action.
            GotoPortfolioSelectionCommand = new DelegateCommand(OnGotoPortfolioSelectionCommandExecute, OnGotoPortfolioSelectionCommandCanExecute);
            GotoLoadCommand = new DelegateCommand(OnGotoLoadCommandExecute, OnGotoLoadCommandCanExecute);
            GotoMechanicCommand = new DelegateCommand(OnGotoMechanicCommandExecute, OnGotoMechanicCommandCanExecute);
            GotoMotionProfileCommand = new DelegateCommand(OnGotoMotionProfileCommandExecute, OnGotoMotionProfileCommandCanExecute);
        }

        /// <summary>
        /// Deinitializes base type list error view model.
        /// </summary>
        public void Deinitialize()
        {
        }
    }
}
