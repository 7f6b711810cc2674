/*
 * Hosts the MLFB conversion page, whose content is an MlfbConvertWrapperViewModel. A new wrapper
 * is created and refreshed on each Refresh, after the base refresh, and released on Reset, before
 * the base reset.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Program.TiaPortalOpenness.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.ImportConfigurator.ViewModels
{
    public class MlfbConvertPageViewModel : PageViewModel
    {
        #region Fields

        private readonly ServiceWrapper _serviceWrapper;
        /// <summary>
        /// Typed as ViewModelBase. It holds the wrapper between Refresh and Reset and is null
        /// before the first Refresh and after Reset.
        /// </summary>
        private ViewModelBase _converterPresenter;
        #endregion Fields

        #region Constructors

        public MlfbConvertPageViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel, ServiceWrapper serviceWrapper) : base(core, compositionModel, "TiaPortal.ImportConfigurator", "/Program.TiaPortalOpenness;component/Views/Icons/")
        {
            _serviceWrapper = serviceWrapper;
        }

        public ViewModelBase ConverterPresenter
        {
            get => _converterPresenter;
            set
            {
                _converterPresenter = value;
                RaisePropertyChanged(nameof(ConverterPresenter));
            }
        }
        #endregion Constructors

        #region Properties

        public override bool DisableIfInvisible => false;

        #endregion Properties

        #region Methods

        private void Init()
        {
            // A new wrapper replaces the previous one on every Refresh without resetting it; only
            // Reset does that.
            ConverterPresenter = new MlfbConvertWrapperViewModel(_serviceWrapper, Core);
            ConverterPresenter.Refresh();
        }
        public override void Refresh()
        {
            base.Refresh();

            Init();
        }
        public override void Reset()
        {
            // The wrapper is reset first so its item list and selection are cleared, then dropped
            // so the view sees a null presenter.
            ConverterPresenter?.Reset();
            ConverterPresenter = null;
            base.Reset();

        }

        #endregion Methods
    }
}
