/*
 * Shows one cable device, read from an ICableDeviceController, as bindable properties plus a
 * command that navigates to the motor's dimensioning module. Initialize must run first: it creates
 * the command and then calls Update, which copies image id, visibility, navigation flag, text and
 * motor count from the controller. Update has to be called again for the bindings to see later
 * controller changes. The command's CanExecute asks the controller directly, and Update raises
 * CanExecuteChanged so the button state is refreshed together with the properties.
 */
using System;
using System.Windows.Input;
using Desktop.Cable.UI.Backend.Interfaces;
using Desktop.Common.UI;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Frontend;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.DomainModel.Commons;
using SizerAxisModule = Shared.Common.PlugIn.Factories.ProgramModuleFactories.SizerAxisModule;

namespace Desktop.Cable.UI.Frontend.ViewModels
{
    public class CableDeviceViewModel : BindableBase, IViewModel
    {
        private string _deviceImageId;
        private bool _deviceVisible;
        private string _deviceText;
        private bool _numberOfMotorsTextVisible;
        private string _numberOfMotorsText;
        private bool _deviceNavigationPossible;

        public ICommand GotoMotorDimensioningCommand { get; private set; }

        public string DeviceImageId
        {
            get { return _deviceImageId; }
            // Only Update assigns this, so the view cannot overwrite the controller's image id.
            private set
            {
                SetProperty(ref _deviceImageId, value, "DeviceImageId");
            }
        }

        public bool DeviceVisible
        {
            get { return _deviceVisible; }
            set
            {
                SetProperty(ref _deviceVisible, value, "DeviceVisible");
            }
        }

        public string DeviceText
        {
            get { return _deviceText; }
            set { SetProperty(ref _deviceText, value, "DeviceText"); }
        }

        public bool NumberOfMotorsTextVisible
        {
            get { return _numberOfMotorsTextVisible; }
            set { SetProperty(ref _numberOfMotorsTextVisible, value, "NumberOfMotorsTextVisible"); }
        }

        public string NumberOfMotorsText
        {
            get { return _numberOfMotorsText; }
            set { SetProperty(ref _numberOfMotorsText, value, "NumberOfMotorsText"); }
        }

        public bool DeviceNavigationPossible
        {
            get { return _deviceNavigationPossible; }
            set { SetProperty(ref _deviceNavigationPossible, value, "DeviceNavigationPossible"); }
        }

        /// <summary>
        /// Guaranteed non-null by the constructor check; NavigationService and ModuleNameResolver
        /// are stored without a check.
        /// </summary>
        private ICableDeviceController Controller { get; }

        public ISizerNavigationService NavigationService { get; }

        public ISizerModuleNameResolver ModuleNameResolver { get; }

        public CableDeviceViewModel(ICableDeviceController controller, ISizerNavigationService navigationService, ISizerModuleNameResolver moduleNameResolver)
        {
            Shared.Common.DomainModel.Commons.GuardClauses.Precondition.IsNotNull(controller, "controller");

            Controller = controller;
            NavigationService = navigationService;
            ModuleNameResolver = moduleNameResolver;
        }

        public void Update()
        {
            DeviceImageId = Controller.DeviceImageId;
            DeviceVisible = Controller.IsDeviceSelected;
            // Before Initialize the command is still null, so the conditional raise that follows
            // does nothing when Update runs earlier.
            DeviceNavigationPossible = Controller.IsNavigationPossible;
            (GotoMotorDimensioningCommand as DelegateCommand)?.RaiseCanExecuteChanged();
            DeviceText = Controller.DeviceText;
            var numberOfMotors = Controller.NumberOfMotors;
            // Shown only for more than one motor on a selected device, e.g. 3 motors selected
            // gives visible "3 x", while 1 motor or no selection hides it.
            NumberOfMotorsTextVisible = numberOfMotors > 1 && Controller.IsDeviceSelected;
            // Text is rebuilt even while hidden, so a count of 1 still yields "1 x".
            NumberOfMotorsText = numberOfMotors + " x";
        }

        public void Initialize()
        {
            // Created here rather than in the constructor, so GotoMotorDimensioningCommand is null
            // until Initialize runs.
            GotoMotorDimensioningCommand = new DelegateCommand(OnGotoMotorDimensioningCommandExecute, OnGotoMotorDimensioningCommandCanExecute);
            Update();
        }

        public void Deinitialize()
        {
            //nothing to do
        }

        private bool OnGotoMotorDimensioningCommandCanExecute()
        {
            return Controller.IsNavigationPossible;
        }

        private void OnGotoMotorDimensioningCommandExecute()
        {
            var deviceId = Controller.MotorDeviceId;

            // A null or empty motor id makes the command do nothing instead of navigating.
            if (!String.IsNullOrEmpty(deviceId))
            {
                // The target module name is resolved from the motor id for the AbstractDimension
                // axis module.
                NavigationService.Navigate(Controller.MotorDeviceId, ModuleNameResolver.ResolveFullAxisModuleName(deviceId, SizerAxisModule.AbstractDimension));
            }
        }

        #region usable for design mode only
        /// <summary>
        /// With error set to true, any compiled call to this constructor fails to build; it leaves
        /// Controller null, so calling Update on such an instance would throw.
        /// </summary>
        [Obsolete("use only for design mode", true)]
        public CableDeviceViewModel()
        {
            WpfDesignerHelper.BindableBaseThatMakeWpfDesignerHappy.AddAssemblyResolverOnlyForDesignMode("Designer for CableDeviceViewModel");
            //for wpf designer sake
        }
        #endregion
    }
}
