/*
 * Builds the properties page of the frequency converter on the axis: the constructor creates view
 * models for the equipment info, the sum state and the product articles, the last backed by its
 * own ProductArticlesController. Initialize and Deinitialize forward the life-cycle calls to these
 * three view models, in the same order both ways.
 */
using Desktop.Converter.UI.Backend.FrequencyConverter.Controllers;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.Converter.UI.Frontend.Common.ViewModels;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;

namespace Desktop.Converter.UI.Frontend.FrequencyConverter.ViewModels
{

    /// <summary>
    /// ViewModel for the properties of the frequency converter.
    /// </summary>
    public class FrequencyConverterPropertiesViewModel : BasePropertiesViewModel
    {

        /// <summary>
        /// Equipment information view model
        /// </summary>
        public EquipmentInfoViewModel EquipmentInfoViewModel { get; }

        public FrequencyConverterPropertiesViewModel(IChangeObserver changeObserver, IAxis axis, ISizerDesktopGlobalization globalization, ISizerNavigator sizerNavigator, IDownloadableDatasheet downloadableDatasheetLink)
        :base(axis, sizerNavigator, globalization, SizerModule.ConverterProperties)
        {
            IFrequencyConverter frequencyConverter = axis.GetFrequencyConverter();
            // The explicit cast requires the frequency converter from the axis to implement
            // IEquipmentInfoProvider; a converter that does not makes construction fail with an
            // InvalidCastException.
            EquipmentInfoViewModel = new EquipmentInfoViewModel((IEquipmentInfoProvider)frequencyConverter, changeObserver);

            SumStateViewModel = new SumStateViewModel(changeObserver, axis, globalization);

            // The controller works on the read-only view of the axis and is used here only through
            // the product articles view model.
            ProductArticlesController productArticlesController = new(changeObserver, (IReadOnlyAxis)axis);

            ProductArticlesViewModel = new ProductArticlesViewModel(productArticlesController, downloadableDatasheetLink);

        }

        /// <summary>
        /// Initializes all subcontrollers of controller.
        /// </summary>
        public override void Initialize()
        {
            // Neither Initialize nor Deinitialize calls the base class; each only forwards to the
            // three child view models.
            SumStateViewModel.Initialize();
            ProductArticlesViewModel.Initialize();
            EquipmentInfoViewModel.Initialize();
        }

        public override void Deinitialize()
        {
            SumStateViewModel.Deinitialize();
            ProductArticlesViewModel.Deinitialize();
            EquipmentInfoViewModel.Deinitialize();
        }
    }
}
