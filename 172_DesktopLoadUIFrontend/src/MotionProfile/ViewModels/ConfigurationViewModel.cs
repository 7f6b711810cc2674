/*
 * Builds the motion profile configuration screen from two embedded view models, an editor and a
 * curves view. The constructor first creates one MotionProfileEditorController over the axis's
 * motion profile and passes that same instance to both children, so they work against a shared
 * controller. Initialize and Deinitialize pass the call on to both children, editor first, and
 * Initialize also sets the header text.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Load.UI.Backend.MotionProfile;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Load.ApplicationServices.MotionProfile.SS_CalculateMotionProfile;
using Shared.Load.ApplicationServices.MotionProfile.SS_CreateMotionProfileCurves;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;

namespace Desktop.Load.UI.Frontend.MotionProfile.ViewModels
{
    public class ConfigurationViewModel : NavigatableViewModelBase
    {
        public ConfigurationViewModel(IReadOnlyProject project,
             IAxis axis,
             IServiceBase<CreateMotionProfileCurvesInput, CreateMotionProfileCurvesResult> createMotionProfileCurves,
             ISizerGlobalization globalization,
             ISizerLogging sizerLogging,
             ISizerNavigator sizerNavigator,
             IMechanicalSystemCalculatorFactory mechanicalSystemCalculatorFactory,
             IMotorDataForMotionProfileFactory motorDataForMotionProfileFactory,
             IChangeObserver changeObserver,
             ISizerPluginPopUpService pluginPopupService,
             IServiceBase<CalculateMotionProfileInput, CalculateMotionProfileResult> calculateMotionProfileService,
             IMotionProfileCalculatorFactory motionProfileCalculatorFactory)
            : base(axis, sizerNavigator, SizerModule.MotionProfileConfigure)
        {
            // The motion profile is fetched once here through the axis's load adapter and load
            // group, and the controller receives that object; if the logging service is null, the
            // controller is given a null logger instead of an exception being thrown.
            var motionProfileEditorController = new MotionProfileEditorController(
            axis.GetLoadAdapter().GetLoadGroup().GetMotionProfile(),
            changeObserver,
            axis,
            calculateMotionProfileService,
            motionProfileCalculatorFactory,
            sizerLogging?.GetLogger("Controller"));

            MotionProfileViewModel = new ConfigurationEditorViewModel(project, globalization, pluginPopupService, motionProfileEditorController);

            // Unlike the controller, the curves view model receives the logging service itself
            // rather than a named logger, together with the shared controller.
            CurvesViewModel = new ConfigurationCurvesViewModel(axis, createMotionProfileCurves, sizerLogging, mechanicalSystemCalculatorFactory, motionProfileCalculatorFactory, motorDataForMotionProfileFactory, changeObserver, motionProfileEditorController);
        }

        private string _headerText;
        private ConfigurationCurvesViewModel _curvesViewModel;
        private ConfigurationEditorViewModel _motionProfileViewModel;

        /// <summary>An embedded viewmodel for the configuration part of motion profiles.</summary>
        public ConfigurationEditorViewModel MotionProfileViewModel
        {
            get => _motionProfileViewModel;
            set => SetProperty(ref _motionProfileViewModel, value);
        }

        /// <summary>An embedded viewmodel for the curves part of motion profiles.</summary>
        public ConfigurationCurvesViewModel CurvesViewModel
        {
            get => _curvesViewModel;
            set => SetProperty(ref _curvesViewModel, value);
        }

        /// <summary>
        /// Sets the header of ViewGroup.
        /// </summary>
        public string HeaderText
        {
            get => _headerText;
            set => SetProperty(ref _headerText, value);
        }

        /// <summary>
        /// Works on the backing fields, so a child set through a property setter is the one
        /// initialized; both children must be non-null by now or this throws.
        /// </summary>
        public override void Initialize()
        {
            _motionProfileViewModel.Initialize();
            _curvesViewModel.Initialize();

            // Set only after both children are initialized; the string is stored as given, with no
            // lookup in this class.
            HeaderText = "ID_MotionProfile_Header";
        }

        /// <summary>
        /// HeaderText is left as is here; the next Initialize sets it again.
        /// </summary>
        public override void Deinitialize()
        {
            _motionProfileViewModel.Deinitialize();
            _curvesViewModel.Deinitialize();
        }
    }
}
