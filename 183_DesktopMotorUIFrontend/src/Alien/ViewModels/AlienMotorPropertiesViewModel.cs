/*
 * Combines three child view models for an alien motor's property page: sum-state and
 * product-articles view models passed in, and an equipment-info view model built here from the
 * axis's alien motor. Initialize and Deinitialize pass the call on to each child in the same fixed
 * order, and the three properties expose the children for binding.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Frontend;
using Desktop.Motor.Infrastructure.Globalization;
using Desktop.Motor.UI.Backend.Interfaces.Alien;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.Infrastructure;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Siemens.Sizer.UnitHandling.Ids;
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Frontend.Alien.ViewModels
{
    public class AlienMotorPropertiesViewModel : NavigatableViewModelBase
    {
        private IViewModel _productArticlesViewModel;
        private IViewModel _sumStateViewModel;
        private EquipmentInfoViewModel _equipmentInfoViewModel;
        
        public AlienMotorPropertiesViewModel(IAxis axis, ISizerNavigator sizerNavigator, IViewModel sumStateViewModel, IViewModel productArticlesViewModel, SizerModule module, IChangeObserver changeObserver) : base(axis, sizerNavigator, module)
        {
            _sumStateViewModel = sumStateViewModel;
            _productArticlesViewModel = productArticlesViewModel;
            // With a null axis the equipment view model receives a null motor instead of the
            // constructor throwing.
            _equipmentInfoViewModel = new EquipmentInfoViewModel(axis?.GetAlienMotor(), changeObserver);
        } 

        public override void Initialize()
        {
            // Null-conditional calls skip any child that was passed or set as null.
            _sumStateViewModel?.Initialize();
            _productArticlesViewModel?.Initialize();
            _equipmentInfoViewModel?.Initialize();
        }

        public override void Deinitialize()
        {
            _sumStateViewModel?.Deinitialize();
            _productArticlesViewModel?.Deinitialize();
            _equipmentInfoViewModel?.Deinitialize();
        }

        public IViewModel ProductArticlesViewModel
        {
            get => _productArticlesViewModel;
            // Assigning a new child only stores it and does not initialize it, so a replacement
            // set after Initialize stays uninitialized until the next Initialize call.
            set => SetProperty(ref _productArticlesViewModel, value);
        }

        public IViewModel SumStateViewModel
        {
            get => _sumStateViewModel;
            set => SetProperty(ref _sumStateViewModel, value);
        }

        public EquipmentInfoViewModel EquipmentInfoViewModel
        {
            get => _equipmentInfoViewModel;
            set => SetProperty(ref _equipmentInfoViewModel, value);
        }
    }
}
