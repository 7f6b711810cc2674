/*
 * Shows developer details and a set of motor characteristic curves for a motor product data id, as
 * a bindable view model. It wraps its own DeveloperInfoController, built from the injected
 * services: DataId goes to the controller, Initialize and Deinitialize delegate to it, and its
 * DeveloperInfoInformationChanged event rebuilds DeveloperInfos and Curves. Each rebuild first
 * clears both and fills them only when the controller's information is neither pending nor in
 * error. CreatePowerCurves decides whether the curves stay as torque or are converted with
 * PowerFromTorque, and it also sets the resource keys for the vertical axis name and unit.
 */
using Desktop.Common.UI.Frontend;
using Desktop.Motor.UI.Backend;
using Cyravex.Base.Ui.Controls;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Motor.ApplicationServices.SS_DEV_GetDetails4Developer;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;


namespace Desktop.Motor.UI.Frontend.GearViewModels
{
    public class DeveloperInfoViewModel : BindableBase, IViewModel
    {
        /// <summary>
        /// Owned by this view model; its DeveloperInfoInformation is read on every rebuild.
        /// </summary>
        private readonly DeveloperInfoController _controller;
        /// <summary>
        /// Starts true, so curves are converted to power until this is set to false.
        /// </summary>
        private bool _createPowerCurves = true;

        private ObservableCollection<PointSeries> _curves;
        private string _message;

        public DeveloperInfoViewModel(IServiceBase<DEV_GetDetails4DeveloperInput, DEV_GetDetails4DeveloperResult> getDetails4DeveloperService, IReadOnlyAxis axis, IConverterDataProviderFactory converterDataProviderFactory, IAxisDataForMotorFactory axisDataForMotorFactory)
        {
            // Each view model builds its own controller from the same four dependencies it
            // receives.
            _controller = new DeveloperInfoController(getDetails4DeveloperService, axis, converterDataProviderFactory, axisDataForMotorFactory);
            // The handler reads the controller's state directly, so it must be subscribed before
            // Initialize lets the controller raise the event.
            _controller.DeveloperInfoInformationChanged += OnDeveloperInfoInformationChanged;

            OkCommand = new DelegateCommand(OnOkExecute, OnOkCanExecute);
            CancelCommand = new DelegateCommand(OnCancelExecute, OnCancelCanExecute);
        }


        /// <summary>
        /// The getter builds a new two-item list on every read: the torque-over-speed key first and
        /// the power-over-speed key second.
        /// </summary>
        public List<string> PowerComboItemList => new List<string> { "ID_Chart_TorqueOverSpeed", "ID_Chart_PowerOverSpeed" };

        /// <summary>
        /// Setting it always rebuilds the lists through the change handler, even when the value is
        /// unchanged, and then refreshes the axis labels. The setter raises no change notification
        /// for CreatePowerCurves itself.
        /// </summary>
        public bool CreatePowerCurves
        {
            get { return _createPowerCurves; }
            set
            {
                _createPowerCurves = value;
                OnDeveloperInfoInformationChanged(this, EventArgs.Empty);
                UpdateVerticalAxis();
            }
        }

        private void UpdateVerticalAxis()
        {
            // For example, true gives "ID_Power" and "ID_kW", and false gives "ID_Torque" and
            // "ID_Nm".
            AxisName = CreatePowerCurves ? "ID_Power" : "ID_Torque";
            AxisUnit = CreatePowerCurves ? "ID_kW" : "ID_Nm";
        }

        /// <summary>
        /// Stays empty until CreatePowerCurves is first assigned, because the constructor does not
        /// call UpdateVerticalAxis.
        /// </summary>
        private string _axisName = String.Empty;
        public string AxisName
        {
            get => _axisName;
            set => SetProperty(ref _axisName, value);
        }

        private string _axisUnit = String.Empty;
        public string AxisUnit
        {
            get => _axisUnit;
            set => SetProperty(ref _axisUnit, value);
        }

        /// <summary>
        /// Null before the first successful update, while a request is pending and after an error.
        /// </summary>
        private List<DeveloperInfo> _developerInfos;
        public List<DeveloperInfo> DeveloperInfos
        {
            get => _developerInfos;
            private set => SetProperty(ref _developerInfos, value);
        }

        /// <summary>
        /// Each successful rebuild assigns a new collection, which CreateCurves then fills in
        /// place. It is null in every other case.
        /// </summary>
        public ObservableCollection<PointSeries> Curves
        {
            get { return _curves; }
            set
            {
                SetProperty(ref _curves, value);
            }
        }

        /// <summary>
        /// Write-only: the id is stored only in the controller.
        /// </summary>
        public MotorProductDataId DataId
        {
            set { _controller.DataId = value; }
        }

        public string Message
        {
            get { return _message; }
            set
            {
                SetProperty(ref _message, value);
            }
        }

        /// <summary>
        /// Delegates to the controller, which owns any loading of data.
        /// </summary>
        public void Initialize()
        {
            _controller.Initialize();
        }

        /// <summary>
        /// Also run by both the Ok and Cancel commands.
        /// </summary>
        public void Deinitialize()
        {
            _controller.Deinitialize();
        }

        public ICommand OkCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }

        /// <summary>
        /// Runs on controller events and also directly from the CreatePowerCurves setter, where the
        /// sender is this view model.
        /// </summary>
        private void OnDeveloperInfoInformationChanged(object sender, EventArgs e)
        {
            if (_controller == null)
            {
                return;
            }

            // Clear first so that a pending or failed request leaves no stale data from an earlier
            // motor.
            DeveloperInfos = null;
            // Clearing first means a rebuild that stops at the check below leaves both properties
            // null rather than showing old values.
            Curves = null;
            // Data is used only when both flags are false. A pending result or one with an error
            // leaves the view empty.
            if (_controller.DeveloperInfoInformation.Pending == false && _controller.DeveloperInfoInformation.ErrorOccurred == false)
            {
                DeveloperInfos = _controller.DeveloperInfoInformation.DeveloperInfo.GetDeveloperInfos();

                // A fresh collection is needed here because CreateCurves calls Clear and Add on
                // Curves, and those would fail on the null set just above.
                Curves = new ObservableCollection<PointSeries>();
                CreateCurves(_controller.DeveloperInfoInformation.DeveloperInfo.Curves);
            }
        }

        /// <summary>
        /// Always true, so neither button is ever disabled by the command.
        /// </summary>
        private bool OnOkCanExecute()
        {
            return true;
        }

        /// <summary>
        /// Ok and Cancel behave the same: each only deinitializes the controller.
        /// </summary>
        private void OnOkExecute()
        {
            Deinitialize();
        }

        private bool OnCancelCanExecute()
        {
            return true;
        }

        private void OnCancelExecute()
        {
            Deinitialize();
        }

        /// <summary>
        /// Turns each non-empty curve of the controller's curve set into a PointSeries on the "Y0"
        /// axis. When power is selected, it first converts the curves on a copy. The order of the
        /// Add calls sets the order of the series in Curves.
        /// </summary>
        private void CreateCurves(DEV_Curves4DeveloperDetails curves)
        {
            // Curves is always a new, empty collection when called from the change handler, so
            // this Clear only matters for other callers.
            Curves.Clear();

            // A missing curve set leaves Curves empty but not null, so the chart shows no series.
            if (curves == null)
            {
                return;
            }

            // The reassignments below go to the clone, so the controller's object keeps its own
            // curve properties. This lets a later toggle start again from torque instead of
            // converting already-converted values.
            DEV_Curves4DeveloperDetails displayedCurve = curves.Clone();

            // Twelve curve properties are passed through PowerFromTorque: max, continuous and
            // voltage limit in the dimensioning, original and secondary variants, plus the three
            // alternative continuous curves. Any null property stays null.
            if (CreatePowerCurves)
            {
                displayedCurve.MaxCurve_Dimensioning = displayedCurve.MaxCurve_Dimensioning != null ? Shared.Common.DomainModel.Commons.SZMath.PowerFromTorque(displayedCurve.MaxCurve_Dimensioning) : null;
                displayedCurve.ContinuousCurve_Dimensioning = displayedCurve.ContinuousCurve_Dimensioning != null ? Shared.Common.DomainModel.Commons.SZMath.PowerFromTorque(displayedCurve.ContinuousCurve_Dimensioning) : null;
                displayedCurve.VoltageLimitCurve_Dimensioning = displayedCurve.VoltageLimitCurve_Dimensioning != null ? Shared.Common.DomainModel.Commons.SZMath.PowerFromTorque(displayedCurve.VoltageLimitCurve_Dimensioning) : null;

                displayedCurve.MaxCurve_Original = displayedCurve.MaxCurve_Original != null ? Shared.Common.DomainModel.Commons.SZMath.PowerFromTorque(displayedCurve.MaxCurve_Original) : null;
                displayedCurve.ContinuousCurve_Original = displayedCurve.ContinuousCurve_Original != null ? Shared.Common.DomainModel.Commons.SZMath.PowerFromTorque(displayedCurve.ContinuousCurve_Original) : null;
                displayedCurve.VoltageLimitCurve_Original = displayedCurve.VoltageLimitCurve_Original != null ? Shared.Common.DomainModel.Commons.SZMath.PowerFromTorque(displayedCurve.VoltageLimitCurve_Original) : null;

                displayedCurve.MaxCurve_Secondary4Interpol = displayedCurve.MaxCurve_Secondary4Interpol != null ? Shared.Common.DomainModel.Commons.SZMath.PowerFromTorque(displayedCurve.MaxCurve_Secondary4Interpol) : null;
                displayedCurve.ContinuousCurve_Secondary4Interpol = displayedCurve.ContinuousCurve_Secondary4Interpol != null ? Shared.Common.DomainModel.Commons.SZMath.PowerFromTorque(displayedCurve.ContinuousCurve_Secondary4Interpol) : null;
                displayedCurve.VoltageLimitCurve_Secondary4Interpol = displayedCurve.VoltageLimitCurve_Secondary4Interpol != null ? Shared.Common.DomainModel.Commons.SZMath.PowerFromTorque(displayedCurve.VoltageLimitCurve_Secondary4Interpol) : null;

                displayedCurve.AlternativeContinuousCurve_Dimensioning = displayedCurve.AlternativeContinuousCurve_Dimensioning != null ? Shared.Common.DomainModel.Commons.SZMath.PowerFromTorque(displayedCurve.AlternativeContinuousCurve_Dimensioning) : null;
                displayedCurve.AlternativeContinuousCurve_Original = displayedCurve.AlternativeContinuousCurve_Original != null ? Shared.Common.DomainModel.Commons.SZMath.PowerFromTorque(displayedCurve.AlternativeContinuousCurve_Original) : null;
                displayedCurve.AlternativeContinuousCurve_Secondary4Interpol = displayedCurve.AlternativeContinuousCurve_Secondary4Interpol != null ? Shared.Common.DomainModel.Commons.SZMath.PowerFromTorque(displayedCurve.AlternativeContinuousCurve_Secondary4Interpol) : null;
            }

            // The null-conditional Count yields null for a missing curve, and null > 0 is false,
            // so both null and empty curves are skipped.
            if (displayedCurve.ContinuousCurve_Dimensioning?.Count > 0)
            {
                // The capacity is preset to the curve length, and each CurvePoint2D is copied as a
                // DataPoint with the same X and Y.
                var contDimCurve = new List<DataPoint>(displayedCurve.ContinuousCurve_Dimensioning.Count);
                foreach (CurvePoint2D p in displayedCurve.ContinuousCurve_Dimensioning)
                {
                    var dp = new DataPoint(p.X, p.Y);
                    contDimCurve.Add(dp);
                }
                // Id and Kind carry the same key, and each series starts visible on the shared
                // "Y0" axis.
                Curves.Add(new PointSeries { Id = "ContinuousCurve_Dimensioning", IsVisible = true, Points = contDimCurve, Kind = "ContinuousCurve_Dimensioning", AssociatedAxis = "Y0" });
            }
            // Same copy pattern as above, for the max dimensioning curve.
            if (displayedCurve.MaxCurve_Dimensioning?.Count > 0)
            {
                var maxDimCurve = new List<DataPoint>(displayedCurve.MaxCurve_Dimensioning.Count);
                foreach (CurvePoint2D p in displayedCurve.MaxCurve_Dimensioning)
                {
                    var dp = new DataPoint(p.X, p.Y);
                    maxDimCurve.Add(dp);
                }
                Curves.Add(new PointSeries { Id = "MaxCurve_Dimensioning", IsVisible = true, Points = maxDimCurve, Kind = "MaxCurve_Dimensioning", AssociatedAxis = "Y0" });
            }
            // Voltage limit dimensioning curve, added third.
            if (displayedCurve.VoltageLimitCurve_Dimensioning?.Count > 0)
            {
                var voltLimDimCurve = new List<DataPoint>(displayedCurve.VoltageLimitCurve_Dimensioning.Count);
                foreach (CurvePoint2D p in displayedCurve.VoltageLimitCurve_Dimensioning)
                {
                    var dp = new DataPoint(p.X, p.Y);
                    voltLimDimCurve.Add(dp);
                }
                Curves.Add(new PointSeries { Id = "VoltageLimitCurve_Dimensioning", IsVisible = true, Points = voltLimDimCurve, Kind = "VoltageLimitCurve_Dimensioning", AssociatedAxis = "Y0" });
            }

            // The original and secondary variants follow, continuous first, then max, then voltage
            // limit.
            if (displayedCurve.ContinuousCurve_Original?.Count > 0)
            {
                var contOriginalCurve = new List<DataPoint>(displayedCurve.ContinuousCurve_Original.Count);
                foreach (CurvePoint2D p in displayedCurve.ContinuousCurve_Original)
                {
                    var dp = new DataPoint(p.X, p.Y);
                    contOriginalCurve.Add(dp);
                }
                Curves.Add(new PointSeries { Id = "ContinuousCurve_Original", IsVisible = true, Points = contOriginalCurve, Kind = "ContinuousCurve_Original", AssociatedAxis = "Y0" });
            }

            if (displayedCurve.ContinuousCurve_Secondary4Interpol?.Count > 0)
            {
                var contSec4IntpCurve = new List<DataPoint>(displayedCurve.ContinuousCurve_Secondary4Interpol.Count);
                foreach (CurvePoint2D p in displayedCurve.ContinuousCurve_Secondary4Interpol)
                {
                    var dp = new DataPoint(p.X, p.Y);
                    contSec4IntpCurve.Add(dp);
                }
                Curves.Add(new PointSeries { Id = "ContinuousCurve_Secondary4Interpol", IsVisible = true, Points = contSec4IntpCurve, Kind = "ContinuousCurve_Secondary4Interpol", AssociatedAxis = "Y0" });
            }

            // Max original curve, copied point by point like the others.
            if (displayedCurve.MaxCurve_Original?.Count > 0)
            {
                var maxOriginalCurve = new List<DataPoint>(displayedCurve.MaxCurve_Original.Count);
                foreach (CurvePoint2D p in displayedCurve.MaxCurve_Original)
                {
                    var dp = new DataPoint(p.X, p.Y);
                    maxOriginalCurve.Add(dp);
                }
                Curves.Add(new PointSeries { Id = "MaxCurve_Original", IsVisible = true, Points = maxOriginalCurve, Kind = "MaxCurve_Original", AssociatedAxis = "Y0" });
            }

            if (displayedCurve.MaxCurve_Secondary4Interpol?.Count > 0)
            {
                var maxSec4IntpCurve = new List<DataPoint>(displayedCurve.MaxCurve_Secondary4Interpol.Count);
                foreach (CurvePoint2D p in displayedCurve.MaxCurve_Secondary4Interpol)
                {
                    var dp = new DataPoint(p.X, p.Y);
                    maxSec4IntpCurve.Add(dp);
                }
                Curves.Add(new PointSeries { Id = "MaxCurve_Secondary4Interpol", IsVisible = true, Points = maxSec4IntpCurve, Kind = "MaxCurve_Secondary4Interpol", AssociatedAxis = "Y0" });
            }

            // Voltage limit original curve.
            if (displayedCurve.VoltageLimitCurve_Original?.Count > 0)
            {
                var voltLimOriginalCurve = new List<DataPoint>(displayedCurve.VoltageLimitCurve_Original.Count);
                foreach (CurvePoint2D p in displayedCurve.VoltageLimitCurve_Original)
                {
                    var dp = new DataPoint(p.X, p.Y);
                    voltLimOriginalCurve.Add(dp);
                }
                Curves.Add(new PointSeries { Id = "VoltageLimitCurve_Original", IsVisible = true, Points = voltLimOriginalCurve, Kind = "VoltageLimitCurve_Original", AssociatedAxis = "Y0" });
            }

            // Voltage limit secondary curve, the last of the nine main series.
            if (displayedCurve.VoltageLimitCurve_Secondary4Interpol?.Count > 0)
            {
                var voltLimSec4IntpCurve = new List<DataPoint>(displayedCurve.VoltageLimitCurve_Secondary4Interpol.Count);
                foreach (CurvePoint2D p in displayedCurve.VoltageLimitCurve_Secondary4Interpol)
                {
                    var dp = new DataPoint(p.X, p.Y);
                    voltLimSec4IntpCurve.Add(dp);
                }
                Curves.Add(new PointSeries { Id = "VoltageLimitCurve_Secondary4Interpol", IsVisible = true, Points = voltLimSec4IntpCurve, Kind = "VoltageLimitCurve_Secondary4Interpol", AssociatedAxis = "Y0" });
            }

            // The alternative continuous curves come last.
            if (displayedCurve.AlternativeContinuousCurve_Dimensioning?.Count > 0)
            {
                var altContinDimCurve = new List<DataPoint>(displayedCurve.AlternativeContinuousCurve_Dimensioning.Count);
                foreach (CurvePoint2D p in displayedCurve.AlternativeContinuousCurve_Dimensioning)
                {
                    var dp = new DataPoint(p.X, p.Y);
                    altContinDimCurve.Add(dp);
                }
                // The Id and Kind use "AlternativeCurve_Dimensioning", which is shorter than the
                // property name. Anything that looks up this series must use this key.
                Curves.Add(new PointSeries { Id = "AlternativeCurve_Dimensioning", IsVisible = true, Points = altContinDimCurve, Kind = "AlternativeCurve_Dimensioning", AssociatedAxis = "Y0" });
            }
            if (displayedCurve.AlternativeContinuousCurve_Original?.Count > 0)
            {
                var altContinOriginalCurve = new List<DataPoint>(displayedCurve.AlternativeContinuousCurve_Original.Count);
                foreach (CurvePoint2D p in displayedCurve.AlternativeContinuousCurve_Original)
                {
                    var dp = new DataPoint(p.X, p.Y);
                    altContinOriginalCurve.Add(dp);
                }
                // Same shortened key form, "AlternativeCurve_Original", for the original variant.
                Curves.Add(new PointSeries { Id = "AlternativeCurve_Original", IsVisible = true, Points = altContinOriginalCurve, Kind = "AlternativeCurve_Original", AssociatedAxis = "Y0" });
            }
        }
    }
}
