/*
 * Shows the application requirements for the axis's frequency converter: the base requirements
 * view model runs on a RequirementsForFreqConvController built from the change observer, the axis
 * and the two data factories, and the requirement factory is handed on unchanged. A nested
 * simple-load view model edits the converter's simple load settings, and Initialize and
 * Deinitialize bring it up and down after the base part.
 */
using Desktop.Converter.UI.Backend;
using Desktop.Converter.UI.Backend.FrequencyConverter.Controllers;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Converter.UI.Frontend.Common.Models;
using Desktop.Converter.UI.Frontend.Common.ViewModels;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Converter.UI.Frontend.FrequencyConverter.ViewModels
{

    /// <summary>
    /// View model for applicationrequirements user control 
    /// </summary>
    public class FreqConvRequirementsViewModel : BaseRequirementsViewModel
    {
        private CommonDefineSimpleLoadViewModel _commonDefineSimpleLoadViewModel;

        /// <summary>
        /// Gets/sets viewmodel for simple load settings
        /// </summary>
        public CommonDefineSimpleLoadViewModel DefineSimpleLoadViewModel
        {
            get => _commonDefineSimpleLoadViewModel;
            // Goes through SetProperty rather than a plain field write, so that a replaced nested
            // view model is announced to the bindings.
            set => SetProperty(ref _commonDefineSimpleLoadViewModel, value);
        }

        /// <summary>
        /// Default constructor for ApplicationRequirementsViewModel
        /// </summary>
        public FreqConvRequirementsViewModel(IReadOnlyAxis axis, IConverterSimpleLoadSettings simpleLoadSettings, IConverterDataFactory converterDataFactory, IMotorData4ConverterDimensioningFactory motorData4ConverterDimensioningFactory, IConverterAppRequirementFactory requirementFactory,
                                             IChangeObserver changeObserver, ISizerGlobalization globalization)
            :base(new RequirementsForFreqConvController(changeObserver, axis, converterDataFactory, motorData4ConverterDimensioningFactory), requirementFactory)
        {
            RequirementsHeaderTextId = "ID_ApplicationRequirementsForFreqConv";

            // The nested view model is keyed by the converter's Id read from the axis, so
            // axis.GetConverter() must already return a converter when this constructor runs.
            DefineSimpleLoadViewModel = new CommonDefineSimpleLoadViewModel(axis.GetConverter().Id, simpleLoadSettings, changeObserver, globalization);
        }

        /// <summary>
        /// Initialize viewmodel
        /// </summary>
        public override void Initialize()
        {
            // The base part is started first and the simple-load view model second; Deinitialize
            // keeps the same order rather than reversing it.
            base.Initialize();
            DefineSimpleLoadViewModel.Initialize();
        }

        /// <summary>
        /// Deinitialize viewmodel
        /// </summary>
        public override void Deinitialize()
        {
            base.Deinitialize();
            DefineSimpleLoadViewModel.Deinitialize();
        }
    }

}
