/*
 * Turns the alien-motor controller's details service state and result into bindable collections
 * for a details view: operating points, maximum operating frequency, suitability checks and
 * electrical currents. Initialize subscribes to the details strategy's ResultChanged event and
 * runs Update once, and every later event reruns Update until Deinitialize removes the handler.
 * Update first derives IsPending and ErrorOccurred from the service state and caches the service
 * result in DetailsResult. The four section builders then read those three values, so they must
 * run after those assignments. Each builder replaces its whole collection instead of editing it,
 * which raises one property change per section.
 */
using System.Collections.ObjectModel;
using System.Windows.Media;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Frontend;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.DomainModel.Enums.AlienMotor;
using Desktop.Motor.UI.Backend.Interfaces.Alien;
using Shared.Motor.ApplicationServices.Alien.SS_GetAlienMotorDetails;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using System;

namespace Desktop.Motor.UI.Frontend.Alien.ViewModels
{
    public class DetailsDataViewModel : BindableBase, IViewModel
    {
        private readonly IAlienMotorController _alienMotorController;
        private readonly ISizerGlobalization _globalization;

        /// <summary>
        /// Created once per instance by the factory and used only to convert a measured value and
        /// its limit into one shared display unit.
        /// </summary>
        private IUnitGlobalization UnitGlobalization { get; } = UnitGlobalizationFactory.MakeUnitGlobalization();


        private bool _isPending;
        private bool _errorOccurred;
        private ObservableCollection<DetailModel> _motorOperationPointsCollection;
        private DetailModel _operatingFrequency;
        private bool _showOperatingFrequency;
        private ObservableCollection<SuitabilityDetailModel> _suitabilityCollection;
        private ObservableCollection<DetailModel> _electricalDataCollection;


        public DetailsDataViewModel(IAlienMotorController alienMotorController, ISizerGlobalization globalization)
        {
            _alienMotorController = alienMotorController;
            _globalization = globalization;
        }

        /// <summary>
        /// Holds the last ServiceResult read in Update and can be null. UpdateSuitabilityData and
        /// UpdateElectricalData test for null; the other builders read it only when the state is
        /// neither pending nor failed.
        /// </summary>
        private GetAlienMotorDetailsResult DetailsResult { get; set; }

        public bool IsPending { get => _isPending; set => SetProperty(ref _isPending, value); }
        public bool ErrorOccurred { get => _errorOccurred; set => SetProperty(ref _errorOccurred, value); }


        public ObservableCollection<DetailModel> MotorOperationPointsCollection
        {
            get => _motorOperationPointsCollection;
            set => SetProperty(ref _motorOperationPointsCollection, value);
        }

        public DetailModel OperatingFrequency { get => _operatingFrequency; set => SetProperty(ref _operatingFrequency, value); }
        public bool ShowOperatingFrequency { get => _showOperatingFrequency; set => SetProperty(ref _showOperatingFrequency, value); }

        public ObservableCollection<SuitabilityDetailModel> SuitabilityCollection
        {
            get => _suitabilityCollection;
            set => SetProperty(ref _suitabilityCollection, value);
        }
        public ObservableCollection<DetailModel> ElectricalDataCollection
        {
            get => _electricalDataCollection;
            set => SetProperty(ref _electricalDataCollection, value);
        }

        public void Initialize()
        {
            _alienMotorController.GetDetailsControllerStrategy.ResultChanged += OnDetailsChanged;
            Update();
        }

        public void Deinitialize()
        {
            _alienMotorController.GetDetailsControllerStrategy.ResultChanged -= OnDetailsChanged;
        }

        private void OnDetailsChanged(object? sender, EventArgs? eventArgs)
        {
            Update();
        }

        private void Update()
        {
            var state = _alienMotorController.GetDetailsControllerStrategy.ServiceState;
            // Any state other than succeeded or failed counts as pending, so the two flags are
            // never both true. For example, a failed service gives IsPending false and
            // ErrorOccurred true, and a succeeded one gives both false.
            IsPending = state is not SearchServiceState.ServiceSucceeded && state is not SearchServiceState.ServiceFailed;
            ErrorOccurred = state is SearchServiceState.ServiceFailed;

            DetailsResult = _alienMotorController.GetDetailsControllerStrategy.ServiceResult;

            // These builders read IsPending, ErrorOccurred and DetailsResult, which is why they
            // come after the assignments above.
            UpdateOperatingPoints();
            UpdateFrequency();
            UpdateSuitabilityData();
            UpdateElectricalData();
        }

        private void UpdateOperatingPoints()
        {
            // The empty defaults are what the view shows while the service is pending or has
            // failed.
            var basePoint = new NumericOutputValue();
            var overloadPoint = new NumericOutputValue();

            if (!IsPending && !ErrorOccurred)
            {
                // Torque is the default unit group; linear synchronous motors report force, so
                // their points switch to the force unit group.
                var unit = UnitGroupId.absoluteTorqueCmmaParameter;

                if (DetailsResult.ActiveFeatureInfo.Technology is Technology.LinearSynchronous)
                {
                    unit = UnitGroupId.forceCmmaParameter;
                }

                basePoint = new NumericOutputValue(DetailsResult.OperatingPoints.BaseLoadPoint, unit);
                overloadPoint = new NumericOutputValue(DetailsResult.OperatingPoints.OverloadPoint, unit);
            }

            // Always two rows, base load point first and overload point second, with empty labels.
            // The _isPending field passed here already holds the value set through IsPending in
            // Update.
            MotorOperationPointsCollection = new ObservableCollection<DetailModel>
            {
                 new DetailModel(String.Empty, basePoint, null, _isPending, true),
                 new DetailModel(String.Empty, overloadPoint, null, _isPending, true)
            };
        }

        private void UpdateFrequency()
        {
            var frequency = new NumericOutputValue();
            bool showFrequency = false;

            if (!IsPending && !ErrorOccurred)
            {
                // A missing maximum frequency leaves the value empty, but visibility below depends
                // only on the pulse-frequency feature, so the row can be shown with no value.
                if (DetailsResult.OperatingPoints.MaxFrequency is not null)
                {
                    frequency = new NumericOutputValue(DetailsResult.OperatingPoints.MaxFrequency, UnitGroupId.frequencyCmmaParameter);
                }

                showFrequency = DetailsResult.ActiveFeatureInfo.IsOutputPulseFrequencyFeatureActive();
            }

            OperatingFrequency = new DetailModel("ID_MaximumOperatingFrequency", frequency, _isPending);

            ShowOperatingFrequency = showFrequency;
        }

        private void UpdateSuitabilityData()
        {
            var suitability = new ObservableCollection<SuitabilityDetailModel>();

            // Rows are built whenever a result exists, even while pending or failed, so
            // placeholder rows can appear; a null result yields an empty collection.
            if (DetailsResult is not null)
            {
                if (DetailsResult.ActiveFeatureInfo.Technology is Technology.LinearSynchronous)
                {
                    suitability = HandleSuitabilityDataLinear();
                }
                else
                {
                    suitability = HandleSuitabilityDataRotary();
                }

                // The 2 kV row depends only on the speed-limit feature, so it is added after the
                // technology rows even while pending or failed.
                if (DetailsResult.ActiveFeatureInfo.IsSpeedLimitFeatureActive())
                {
                    HandleSimpleStatus(suitability, DetailsResult.DimensioningStatus.Ok_VoltageLimit2k, "Sizer_ID_2kV_LimitSecured");
                }

                // The four remaining status rows appear only for a successful result, in this
                // order: motor data, load data, drive system, safety encoder.
                if (!IsPending && !ErrorOccurred)
                {
                    HandleSimpleStatus(suitability, DetailsResult.DimensioningStatus.Ok_MotorDataComplete, "Sizer_ID_MotorDataComplete");
                    HandleSimpleStatus(suitability, DetailsResult.DimensioningStatus.Ok_LoadDataComplete, "Sizer_ID_LoadValuesComplete");
                    HandleSimpleStatus(suitability, DetailsResult.DimensioningStatus.Ok_DriveSystem, "ID_MotorConverterCombination");
                    HandleSimpleStatus(suitability, DetailsResult.DimensioningStatus.Ok_SafetyEncoder, "Sizer_ID_MotorEncoderSafetyChecks");
                }
            }

            SuitabilityCollection = suitability;
        }

        /// <summary>
        /// While pending or failed, it returns placeholder rows marked not available with a warning
        /// icon; the row for speed without VPM is added only when the speed-limit feature is
        /// active. Otherwise it builds torque and speed rows from the result, and the without-VPM
        /// builder adds nothing when that feature is off.
        /// </summary>
        private ObservableCollection<SuitabilityDetailModel> HandleSuitabilityDataRotary()
        {
            ObservableCollection<SuitabilityDetailModel> suitability = new ObservableCollection<SuitabilityDetailModel>();

            if (IsPending || ErrorOccurred)
            {
                ImageProvider imageProvider = new ImageProvider(_globalization);
                var warning = imageProvider.GetDimensioningIcon4Result(ValidationResult.Warning);

                suitability.Add(new SuitabilityDetailModel("ID_MaxMechanicalTorque", string.Empty, string.Empty, "ID_NotAvailable", warning, IsPending, true));
                if ((DetailsResult?.ActiveFeatureInfo.IsSpeedLimitFeatureActive()) ?? false)
                {
                    suitability.Add(new SuitabilityDetailModel("ID_MaxSpeedWithoutVPM", string.Empty, string.Empty, "ID_NotAvailable", warning, IsPending, true));
                }
                suitability.Add(new SuitabilityDetailModel("ID_MaxMotorSpeed", string.Empty, string.Empty, "ID_NotAvailable", warning, IsPending, true));
                return suitability;
            }

            HandleMaxMechWorkload(suitability, "ID_MaxMechanicalTorque", UnitGroupId.absoluteTorqueCmmaParameter);
            HandleMaxWorkSpeedWithoutVpm(suitability, "ID_MaxSpeedWithoutVPM", UnitGroupId.speedCmmaParameter);
            HandleMaxMotorWorkSpeed(suitability, "ID_MaxMotorSpeed", UnitGroupId.speedCmmaParameter);

            return suitability;
        }

        /// <summary>
        /// Linear counterpart of the rotary builder, using force and velocity labels and unit
        /// groups. Its placeholder row for velocity without VPM carries no icon.
        /// </summary>
        private ObservableCollection<SuitabilityDetailModel> HandleSuitabilityDataLinear()
        {
            ObservableCollection<SuitabilityDetailModel> suitability = new ObservableCollection<SuitabilityDetailModel>();

            if (IsPending || ErrorOccurred)
            {
                ImageProvider imageProvider = new ImageProvider(_globalization);
                var warning = imageProvider.GetDimensioningIcon4Result(ValidationResult.Warning);

                suitability.Add(new SuitabilityDetailModel("ID_MaxMechanicalForce", string.Empty, string.Empty, "ID_NotAvailable", warning, IsPending, true));
                if ((DetailsResult.ActiveFeatureInfo.IsSpeedLimitFeatureActive()))
                {
                    suitability.Add(new SuitabilityDetailModel("Sizer_ID_MaxVelocityWithoutVpm", string.Empty, string.Empty, "ID_NotAvailable", null, IsPending, true));
                }
                suitability.Add(new SuitabilityDetailModel("ID_MaxMotorVelocity", string.Empty, string.Empty, "ID_NotAvailable", warning, IsPending, true));
                return suitability;
            }

            HandleMaxMechWorkload(suitability, "ID_MaxMechanicalForce", UnitGroupId.forceCmmaParameter);
            HandleMaxWorkSpeedWithoutVpm(suitability, "Sizer_ID_MaxVelocityWithoutVpm", UnitGroupId.velocityCmmaParameter);
            HandleMaxMotorWorkSpeed(suitability, "ID_MaxMotorVelocity", UnitGroupId.velocityCmmaParameter);

            return suitability;
        }

        /// <summary>
        /// Adds one row comparing the relevant workload against the maximum mechanical workload the
        /// motor offers, with the icon taken from the Ok_MaxMechWorkload status. If either value is
        /// missing, the row keeps empty value and unit strings but still shows the status icon. The
        /// row is always marked not pending.
        /// </summary>
        private void HandleMaxMechWorkload(ObservableCollection<SuitabilityDetailModel> detailModels, string label, UnitGroupId unitGroupId)
        {
            double? workLoad = DetailsResult.OperatingPoints.RelevantWorkLoad4MaxWorkLoadCheck;
            double? available = DetailsResult.AvailableValues.MaxMechMotorWorkload;
            var result = DetailsResult.DimensioningStatus.Ok_MaxMechWorkload;

            ImageProvider imageProvider = new ImageProvider(_globalization);
            var icon = imageProvider.GetDimensioningIcon4Result(result);
            string workLoadProjectedValue = string.Empty;
            string availableProjectedValue = string.Empty;
            string unit = string.Empty;

            // Both values are converted in one call, so the two strings come back in the single
            // unit string returned alongside them.
            if (workLoad.HasValue && available.HasValue)
            {
                (workLoadProjectedValue, availableProjectedValue, unit) = UnitGlobalization.ConvertValuesToOptimalUnit(new SZDouble(workLoad.Value), new SZDouble(available.Value), unitGroupId);
            }

            detailModels.Add(new SuitabilityDetailModel(label, workLoadProjectedValue, availableProjectedValue,
                     unit, icon, false, true));
        }

        /// <summary>
        /// Adds one row comparing the maximum work speed against the maximum available work speed,
        /// with the icon taken from the Ok_MaxMotorWorkspeed status. Missing values leave the
        /// strings empty, as for the workload row.
        /// </summary>
        private void HandleMaxMotorWorkSpeed(ObservableCollection<SuitabilityDetailModel> detailModels, string label, UnitGroupId unitGroupId)
        {
            double? operatingSpeed = DetailsResult.OperatingPoints.MaxWorkSpeed;
            double? maxWorkspeedAvailable = DetailsResult.AvailableValues.MaxWorkSpeedAvailable;
            var result = DetailsResult.DimensioningStatus.Ok_MaxMotorWorkspeed;

            ImageProvider imageProvider = new ImageProvider(_globalization);
            var icon = imageProvider.GetDimensioningIcon4Result(result);

            string operatingProjectedSpeed = string.Empty;
            string availableProjectedSpeed = string.Empty;
            string unit = string.Empty;

            if (operatingSpeed.HasValue && maxWorkspeedAvailable.HasValue)
            {
                (operatingProjectedSpeed, availableProjectedSpeed, unit) = UnitGlobalization.ConvertValuesToOptimalUnit(new SZDouble(operatingSpeed.Value), new SZDouble(maxWorkspeedAvailable.Value), unitGroupId);
            }

            detailModels.Add(new SuitabilityDetailModel(label, operatingProjectedSpeed, availableProjectedSpeed,
                unit, icon, false, true));
        }

        /// <summary>
        /// Adds no row at all when the speed-limit feature is inactive. Otherwise it compares the
        /// same maximum work speed used by the motor-speed row against the limit without VPM, and
        /// passes no icon because no status is read for this row.
        /// </summary>
        private void HandleMaxWorkSpeedWithoutVpm(ObservableCollection<SuitabilityDetailModel> detailModels, string label, UnitGroupId unitGroupId)
        {
            if (!DetailsResult.ActiveFeatureInfo.IsSpeedLimitFeatureActive())
            {
                return;
            }

            double? operatingSpeed = DetailsResult.OperatingPoints.MaxWorkSpeed;
            double? maxWorkSpeedWithoutVpm = DetailsResult.AvailableValues.MaxWorkSpeedWithoutVpm;

            string operatingProjectedSpeed = string.Empty;
            string availableProjectedSpeed = string.Empty;
            string unit = string.Empty;

            if(operatingSpeed.HasValue && maxWorkSpeedWithoutVpm.HasValue)
            {
                (operatingProjectedSpeed, availableProjectedSpeed, unit) = UnitGlobalization.ConvertValuesToOptimalUnit(new SZDouble(operatingSpeed.Value), new SZDouble(maxWorkSpeedWithoutVpm.Value), unitGroupId);
            }

            detailModels.Add(new SuitabilityDetailModel(label, operatingProjectedSpeed, availableProjectedSpeed,
            unit, null, false, true));
        }


        /// <summary>
        /// Adds a row made only of a label and a status icon, with empty value and unit strings.
        /// </summary>
        private void HandleSimpleStatus(ObservableCollection<SuitabilityDetailModel> detailModels, ValidationResult status, string name)
        {
            ImageProvider imageProvider = new ImageProvider(_globalization);

            ImageSource icon = imageProvider.GetDimensioningIcon4Result(status);

            detailModels.Add(new SuitabilityDetailModel(name, string.Empty, string.Empty, string.Empty, icon, false, true));
        }

        /// <summary>
        /// Always adds the three current rows in this order: RMS, maximum, maximum regenerative. A
        /// fourth stall-current row is added only for linear synchronous motors. All values stay
        /// empty while pending or failed.
        /// </summary>
        private void UpdateElectricalData()
        {
            var rmsCurrent = new NumericOutputValue();
            var maxCurrent = new NumericOutputValue();
            var maxRegCurrent = new NumericOutputValue();
            var stallCurrent = new NumericOutputValue();

            if (!IsPending && !ErrorOccurred)
            {
                rmsCurrent = new NumericOutputValue(DetailsResult.Currents.RmsCurrent, UnitGroupId.electricCurrentRmsCmmaParameter);
                maxCurrent = new NumericOutputValue(DetailsResult.Currents.MaxCurrent, UnitGroupId.electricCurrentRmsCmmaParameter);
                maxRegCurrent = new NumericOutputValue(DetailsResult.Currents.MaxRegenCurrent, UnitGroupId.electricCurrentRmsCmmaParameter);

                if (DetailsResult.ActiveFeatureInfo.Technology is Technology.LinearSynchronous)
                {
                    stallCurrent = new NumericOutputValue(DetailsResult.Currents.StallCurrent, UnitGroupId.electricCurrentRmsCmmaParameter);
                }
            }

            var electricalData = new ObservableCollection<DetailModel>
            {
                 new DetailModel("ID_EffectiveCurrent", rmsCurrent, _isPending),
                 new DetailModel("ID_MaximumCurrent", maxCurrent, _isPending),
                 new DetailModel("ID_MaximumRegenerativeCurrent", maxRegCurrent, _isPending)
            };

            // The null-conditional chain lets this run with no result. The stall row is still
            // added while pending if a linear result exists, and then shows the empty default
            // value.
            if (DetailsResult?.ActiveFeatureInfo?.Technology is Technology.LinearSynchronous)
            {
                electricalData.Add(new DetailModel("ID_MotorStallCurrent", stallCurrent, _isPending));
            }

            ElectricalDataCollection = electricalData;
        }
    }
}
