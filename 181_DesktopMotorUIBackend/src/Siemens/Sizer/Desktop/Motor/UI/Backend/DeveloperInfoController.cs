using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.UI.Backend.Common;
using Desktop.Motor.UI.Backend.Interfaces;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.UI.Backend
{
    /// <summary>
    ///     This controller is used to obtain additional information about a selected motor. The information is for developers or demo purposes only
    /// </summary>
    public class DeveloperInfoController :IController
    {
        #region private fields

        private readonly IReadOnlyAxis _axis;
        private IReadOnlyMotor _motor;
        /// <summary>
        /// Called synchronously from InitData. It is never called asynchronously here.
        /// </summary>
        private readonly IServiceBase<Shared.Motor.ApplicationServices.SS_DEV_GetDetails4Developer.DEV_GetDetails4DeveloperInput, Shared.Motor.ApplicationServices.SS_DEV_GetDetails4Developer.DEV_GetDetails4DeveloperResult> _getDetails4DeveloperService;
        private readonly IConverterDataProviderFactory _converterDataProviderFactory;
        private readonly IAxisDataForMotorFactory _axisDataForMotorFactory;
        private DeveloperInfoInformation _developerInfoInformation;

        /// <summary>
        ///     Stores the developer info information.
        /// </summary>
        public DeveloperInfoInformation DeveloperInfoInformation
        {
            get => _developerInfoInformation;
            private set
            {
                _developerInfoInformation = value;
                // Raised on every assignment, even when the new value equals the old one.
                DeveloperInfoInformationChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        #endregion

        #region public properties

        /// <summary>
        ///     The developer data id.
        /// </summary>
        public MotorProductDataId DataId { get; set; }

        #endregion

        #region public events

        /// <summary>
        ///     The event fires when the developer info was changed.
        /// </summary>
        public event System.EventHandler DeveloperInfoInformationChanged;

        #endregion

        #region constructor

        /// <summary>
        ///     Creates a new instance for a <see cref="DeveloperInfoController"/>.
        /// </summary>
        /// <param name="getDetails4DeveloperService">The service for getting the obtained data information.</param>
        /// <param name="axis">The selected axis.</param>
        /// <param name="converterDataProviderFactory">The factory for <see cref="IConverterDataProvider"/>.</param>
        public DeveloperInfoController
        (
            IServiceBase<Shared.Motor.ApplicationServices.SS_DEV_GetDetails4Developer.DEV_GetDetails4DeveloperInput, Shared.Motor.ApplicationServices.SS_DEV_GetDetails4Developer.DEV_GetDetails4DeveloperResult> getDetails4DeveloperService,
            IReadOnlyAxis axis,
            IConverterDataProviderFactory converterDataProviderFactory,
            IAxisDataForMotorFactory axisDataForMotorFactory
        )
        {
            _getDetails4DeveloperService = getDetails4DeveloperService;
            _axis = axis;
            _converterDataProviderFactory = converterDataProviderFactory;
            _axisDataForMotorFactory = axisDataForMotorFactory;
        }

        #endregion

        #region public methods

        /// <summary>
        ///     Initializes the <see cref="DeveloperInfoController"/>.
        /// </summary>
        public void Initialize()
        {
            // The motor must be read before InitData, which falls back to it for DataId.
            // Initialize blocks until the developer service returns.
            _motor = _axis.GetMotor();
            InitData();
        }

        /// <summary>
        ///     Deinitializes the <see cref="DeveloperInfoController"/>.
        /// </summary>
        public void Deinitialize()
        {
            // Only the motor is cleared. DataId and DeveloperInfoInformation persist, so a later
            // Initialize reuses the earlier DataId.
            _motor = null;
        }

        #endregion

        #region private methods

        private void InitData()
        {
            // The selected base type is used only when no DataId was set beforehand. Once set, it
            // survives repeated Initialize calls.
            if (DataId == null)
            {
                DataId = _motor.GetSelectedBaseTypeDataId();
            }

            // Defaults sent to the service when there is no axis: no ambient conditions, no
            // dimensioning specifications and MotorSolution.MotorSolutionInvalid.
            AmbientConditionsMotor ambientAmbientConditionsMotor = null;
            MotorDimensioningSpecifications motorDimensioningSpecifications = null;
            MotorSolution motorSolution = MotorSolution.MotorSolutionInvalid;


            if (_axis != null)
            {
                ambientAmbientConditionsMotor = _axis.GetPortfolioSettings().GetAmbientConditions4Motor();
                motorDimensioningSpecifications = new ServiceInputReaderFromAdapter(_axis, _motor).ReadDimensioningSpecifications();
                motorSolution = _axis.GetPortfolioSettings().GetMotorSolution();
            }

            var converterDataProvider = _converterDataProviderFactory.GetConverterDataProvider(_axis.Id);
            var axisDataForMotors = _axisDataForMotorFactory.GetAxisDataForMotor(_axis?.Id);

            var serviceInput = new Shared.Motor.ApplicationServices.SS_DEV_GetDetails4Developer.DEV_GetDetails4DeveloperInput(
                DataId,
                ambientAmbientConditionsMotor,
                motorDimensioningSpecifications,
                motorSolution,
                converterDataProvider,
                axisDataForMotors);

            // Blocks until the service returns. A null result is the only failure signal here;
            // exceptions from the call propagate to the caller.
            var resultObject = _getDetails4DeveloperService.RequestSync(serviceInput);
            var errorOccured = resultObject == null;

            // Pending is always false because the request has already completed synchronously.
            DeveloperInfoInformation = new DeveloperInfoInformation(false, errorOccured, resultObject);
        }

        #endregion
    }

    /// <summary>
    ///     Stores all obtained data informations for <see cref="DeveloperInfoController"/>.
    /// </summary>
    public class DeveloperInfoInformation
    {
        /// <summary>
        ///     Returns if the service is pending.
        /// </summary>
        public bool Pending { get; }

        /// <summary>
        ///     Returns if an error occured during calculation or not.
        /// </summary>
        public bool ErrorOccurred { get; }

        /// <summary>
        ///     Returns the result for the info for developers.
        /// </summary>
        public Shared.Motor.ApplicationServices.SS_DEV_GetDetails4Developer.DEV_GetDetails4DeveloperResult DeveloperInfo { get; }

        /// <summary>
        ///     Creates a new instance for the <see cref="DeveloperInfoInformation"/>.
        /// </summary>
        /// <param name="pending">If an operation is pending or not.</param>
        /// <param name="errorOccurred">If an error occures during calculation or not.</param>
        /// <param name="developerInfo">The obtained developer info data.</param>
        public DeveloperInfoInformation(bool pending, bool errorOccurred, Shared.Motor.ApplicationServices.SS_DEV_GetDetails4Developer.DEV_GetDetails4DeveloperResult developerInfo)
        {
            Pending = pending;
            ErrorOccurred = errorOccurred;
            DeveloperInfo = developerInfo;
        }
    }
}
