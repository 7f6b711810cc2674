/*
 * Mirrors an axis's technology settings (fieldbus, motion control, regenerative brake, speed
 * control, numerical control type and a text of the safety functions) for the UI and saves the
 * user's choices. Initialize reads every value from the portfolio settings and then subscribes to
 * three axis notifications. Notify re-reads the affected group and raises TechnologyChanged. The
 * Save methods only apply and save a transform; the properties change when the resulting
 * notification comes back through Notify.
 */
using Shared.Common.Infrastructure.Commons.CommonUIPrinting;
using Desktop.Axis.UI.Backend.PortfolioControllers.Helpers;
using Desktop.Axis.UI.Backend.PortfolioControllers.Interfaces;
using Desktop.Axis.UI.Backend.PortfolioModels;
using Desktop.Common.Infrastructure.Commons.Observer;
using static Shared.Axis.DomainModel.Transformation.Descriptors.PortfolioTransforms;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using static Shared.Axis.DomainModel.AxisKindExtensions;

namespace Desktop.Axis.UI.Backend.PortfolioControllers
{
    public sealed class TechnologyController : ITechnologyController, IChangeNotifiable
    {
        private readonly IAxis _axis;
        private readonly IPortfolioSettings _portfolioSettings;
        private readonly IAxisTransformController _transformController;
        private readonly IChangeObserver _changeObserver;

        /// <summary>
        /// Notification ids watched on the axis; FieldBusChanged and TechnologyChanged are handled
        /// alike, SafetyChanged separately.
        /// </summary>
        private readonly HashSet<int> _portfolioNotifications =
        [
            (int)AxisNotifications.FieldBusChanged,
            (int)AxisNotifications.SafetyChanged,
            (int)AxisNotifications.TechnologyChanged
        ];

        public event EventHandler? TechnologyChanged;

        public TechnologyFieldbus FieldBus { get; private set; }
        public TechnologyMotionControl MotionControl { get; private set; }
        public TechnologyRegenerativeBrake RegenerativeBrake { get; private set; }
        public TechnologySpeedControlMode SpeedControl { get; private set; }
        public TechnologyNumericalControlType NumericalControlType { get; private set; }
        public string SafetyOptionsString { get; private set; }

        /// <summary>
        /// Created once per controller and never replaced.
        /// </summary>
        public TechnologyPossibleValues PossibleValues { get; }

        /// <summary>
        /// Evaluated on each access from the axis kind, so it follows changes to the axis without a
        /// notification.
        /// </summary>
        public bool IsItUnderMultiAxis => _axis.GetAxisKind().IsCoupledSingleOrMulti();

        public TechnologyController(IAxis axis, IAxisTransformController transformController, IChangeObserver changeObserver)
        {
            _axis = axis;
            _transformController = transformController;
            _changeObserver = changeObserver;
            _portfolioSettings = _axis.GetPortfolioSettings();
            PossibleValues = new TechnologyPossibleValues();
        }

        public void Deinitialize()
        {
            // Removes only the registration made for the axis id in Initialize.
            _changeObserver.UnRegister(this, _axis.Id);
        }

        public void Initialize()
        {
            // Values are read before registering, so the properties are filled even if no
            // notification ever arrives.
            FieldBus = _portfolioSettings.GetPortfolioFieldbus();
            MotionControl = _portfolioSettings.GetPortfolioMotionControl();
            RegenerativeBrake = _portfolioSettings.GetPortfolioRegenerativeBrake();
            NumericalControlType = _portfolioSettings.GetPortfolioNumericalControlType();
            SpeedControl = _portfolioSettings.GetPortfolioSpeedControl();
            var safetyOptions = _portfolioSettings.GetSafetyFunctions();
            // noEmptyValue: false makes the zero entry appear in the text as well.
            SafetyOptionsString = safetyOptions.ValuesAsStringWithDescription(noEmptyValue: false);

            _changeObserver.Register(this, _axis.Id, _portfolioNotifications);
        }

        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            // A fieldbus change refreshes all technology values, not just the fieldbus; if a
            // safety change arrives in the same batch, TechnologyChanged is raised twice, once per
            // group.
            if (notifications.Any(x => x.GetNotificationIds().Contains((int)AxisNotifications.FieldBusChanged)
                    || x.GetNotificationIds().Contains((int)AxisNotifications.TechnologyChanged)))
            {
                TechnologyChanges(this, EventArgs.Empty);
            }

            if (notifications.Any(x => x.GetNotificationIds().Contains((int)AxisNotifications.SafetyChanged)))
            {
                SafetyChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Refreshes every technology value except the safety text, which SafetyChanged handles.
        /// </summary>
        private void TechnologyChanges(object? sender, EventArgs e)
        {
            FieldBus = _portfolioSettings.GetPortfolioFieldbus();
            MotionControl = _portfolioSettings.GetPortfolioMotionControl();
            RegenerativeBrake = _portfolioSettings.GetPortfolioRegenerativeBrake();
            SpeedControl = _portfolioSettings.GetPortfolioSpeedControl();
            NumericalControlType = _portfolioSettings.GetPortfolioNumericalControlType();
            TechnologyChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Rebuilds only the safety text, using the same formatting as Initialize.
        /// </summary>
        private void SafetyChanged(object? sender, EventArgs e)
        {
            SafetyFunctions safetyOptions = _portfolioSettings.GetSafetyFunctions();
            SafetyOptionsString = safetyOptions.ValuesAsStringWithDescription(noEmptyValue: false);
            TechnologyChanged?.Invoke(this, EventArgs.Empty);
        }

        public void SaveFieldbus(TechnologyFieldbus value)
        {
            // FieldBus is not updated here; it is re-read when FieldBusChanged arrives through
            // Notify.
            var latestVersionTransformFieldBus = new ChangeFieldBus(value);
            _transformController.TransformAllInScope(_axis.Id, latestVersionTransformFieldBus)
                .Save();
        }

        public void SaveMotionControl(TechnologyMotionControl value)
        {
            var latestVersionTransformMotionControl = new ChangeMotionControl(value);
            _transformController.TransformAllInScope(_axis.Id, latestVersionTransformMotionControl)
                .Save();
        }

        public void SaveNumericalControlType(TechnologyNumericalControlType value)
        {
            var latestVersionTransformNumericalControlType = new ChangeNumericalControlType(value);
            _transformController.TransformAllInScope(_axis.Id, latestVersionTransformNumericalControlType)
                .Save();
        }

        public void SaveRegenerativeBrake(TechnologyRegenerativeBrake value)
        {
            var latestVersionTransformRegenerativeBrake = new ChangeRegenerativeBrake(value);
            _transformController.TransformAllInScope(_axis.Id, latestVersionTransformRegenerativeBrake)
                .Save();
        }

        public void SaveSpeedControlMode(TechnologySpeedControlMode value)
        {
            var transform = new ChangeSpeedControl(value);
            _transformController.TransformAllInScope(_axis.Id, transform)
                .Save();
        }

        /// <summary>
        /// Explicit interface implementation that returns the runtime type of this controller.
        /// </summary>
        Type IChangeNotifiable.GetType()
        {
            return GetType();
        }
    }
}
