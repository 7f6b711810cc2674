/*
 * Builds the motor-module requirements view. The base class receives a
 * RequirementsForMotorModuleController, built from the axis, the two factories and the change
 * observer, together with a MotorModuleRequirementFactory. This class adds a simple-load view
 * model keyed by the ID of the axis's converter. Initialize and Deinitialize each run the base
 * step first and the simple-load step second.
 */
using JetBrains.Annotations;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Converter.UI.Backend.MotorModule.Controllers;
using Desktop.Converter.UI.Frontend.Common.ViewModels;
using Desktop.Converter.UI.Frontend.MotorModule.Models;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Factories.Interfaces;

namespace Desktop.Converter.UI.Frontend.MotorModule.ViewModels
{
    /// <summary>
    /// Besides the base requirements, the only addition is the simple-load view model and its
    /// lifecycle calls.
    /// </summary>
    public class MotorModuleRequirementsViewModel : BaseRequirementsViewModel
    {

        #region Attributes

        /// <summary>
        /// Set once in the constructor. SetProperty notifies the view if the property is ever
        /// replaced.
        /// </summary>
        private CommonDefineSimpleLoadViewModel _commonDefineSimpleLoadViewModel;
        public CommonDefineSimpleLoadViewModel DefineSimpleLoadViewModel
        {
            get { return _commonDefineSimpleLoadViewModel; }
            set { SetProperty(ref _commonDefineSimpleLoadViewModel, value); }
        }

        #endregion
        #region Constructors

        /// <summary>
        /// Both the controller and the simple-load view model are created here, so each instance
        /// owns its own copies.
        /// </summary>
        public MotorModuleRequirementsViewModel([NotNull] IReadOnlyAxis axis,
            [NotNull] IConverterSimpleLoadSettings simpleLoadSettings,
            [NotNull] IConverterDataFactory converterDataFactory,
            [NotNull] IMotorData4ConverterDimensioningFactory motorData4ConverterDimensioningFactory,
            [NotNull] IChangeObserver changeObserver,
            [NotNull] ISizerGlobalization globalization)
            : base(
                new RequirementsForMotorModuleController(
                    changeObserver,
                    axis,
                    converterDataFactory,
                    motorData4ConverterDimensioningFactory),
                new MotorModuleRequirementFactory())
        {
            // Sets the text ID for the header title; it is not translated here.
            RequirementsHeaderTextId = "ID_ApplicationRequirementsForMotorModule";
            // The converter ID is read from the axis once, at construction, so later changes to
            // the axis are not reflected in this view model.
            DefineSimpleLoadViewModel =
                new CommonDefineSimpleLoadViewModel(axis.GetConverter().Id, simpleLoadSettings, changeObserver,
                    globalization);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The base requirements are initialized before the simple-load view model.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            DefineSimpleLoadViewModel.Initialize();
        }

        /// <summary>
        /// Teardown runs in the same order as Initialize: the base first, then the simple-load view
        /// model.
        /// </summary>
        public override void Deinitialize()
        {
            base.Deinitialize();
            DefineSimpleLoadViewModel.Deinitialize();
        }

        #endregion
    }

}
