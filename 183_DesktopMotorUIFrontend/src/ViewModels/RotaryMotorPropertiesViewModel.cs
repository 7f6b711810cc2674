using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Frontend.ViewModels
{
    /// <summary>
    /// Viewmodel for the RotaryMotorPropertiesView. Contains viewmodels for the, <para>title bar with sum state
    /// (SumStateView)</para> and motor-series item info (ProductArticlesView).
    /// </summary>
    public class RotaryMotorPropertiesViewModel : NavigatableViewModelBase
    {

        #region Fields
        private IViewModel _productArticlesViewModel;
        private IViewModel _sumStateViewModel;
        #endregion Fields


        #region Constructors
        /// <summary>
        /// <para>Date: 10/30/2015 01:09:20 PM.</para>
        /// </summary>
        public RotaryMotorPropertiesViewModel(IAxis axis, ISizerNavigator sizerNavigator,
            IViewModel SumStateViewModel, IViewModel ProductArticlesViewModel, SizerModule module,
            IChangeObserver changeObserver)
            : base(axis, sizerNavigator, module)
        {
            // Both child view models are optional. The lifecycle methods skip any that are null.
            _sumStateViewModel = SumStateViewModel;
            _productArticlesViewModel = ProductArticlesViewModel;

            // The motor comes from the axis. When axis is null, a null motor is passed on and no
            // exception is thrown here.
            EquipmentInfoViewModel = new EquipmentInfoViewModel(axis?.GetMotor(), changeObserver);
        }
        #endregion Constructors

        #region IViewModel implementation
        /// <summary>
        /// <para>Date: 10/30/2015 01:09:20 PM.</para>
        /// </summary>
        public override void Initialize()
        {
            // Children are initialized in the same order they are deinitialized: sum state first,
            // then articles, then equipment info.
            _sumStateViewModel?.Initialize();
            _productArticlesViewModel?.Initialize();

            EquipmentInfoViewModel?.Initialize();
        }


        /// <summary>
        /// <para>Date: 10/30/2015 01:09:20 PM.</para>
        /// </summary>
        public override void Deinitialize()
        {
            _sumStateViewModel?.Deinitialize();
            _productArticlesViewModel?.Deinitialize();

            EquipmentInfoViewModel?.Deinitialize();  
        }
        #endregion IViewModel implementation

        /// <summary>
        /// Gets or sets the ProductArticlesViewModel.
        /// <para>Date: 12/01/2015 03:00:34 PM.</para>
        /// </summary>
        public IViewModel ProductArticlesViewModel
        {
            get { return _productArticlesViewModel; }
            // Assigning a new view model does not initialize the new one or deinitialize the old
            // one. The caller is responsible for that lifecycle.
            set { SetProperty(ref _productArticlesViewModel, value); }
        }

        /// <summary>
        /// Gets or sets the sum state ViewModel.
        /// <para>Date: 11/3/2015 09:00:34 AM.</para>
        /// </summary>
        public IViewModel SumStateViewModel
        {
            get { return _sumStateViewModel; }
            set { SetProperty(ref _sumStateViewModel, value); }
        }

        /// <summary>
        /// Created once in the constructor and never replaced, so it has no change notification.
        /// </summary>
        public EquipmentInfoViewModel EquipmentInfoViewModel { get; }
    }
}
