/*
 * Shows developer details for a motor product: a list of developer info entries and a chart of
 * speed curves plotted as torque or as power. The constructor builds a DeveloperInfoController and
 * listens to its DeveloperInfoInformationChanged event. Each time that event fires, or
 * CreatePowerCurves is set, DeveloperInfos and Curves are dropped and rebuilt from the
 * controller's current result, but only when that result is neither pending nor failed. Callers
 * pass the product through DataId and call Initialize, and both the OK and Cancel commands end
 * with Deinitialize. Curve data is cloned, optionally converted from torque to power, and turned
 * into one PointSeries per non-empty curve.
 */
#region Using directives

using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;

using Cyravex.Base.Ui.Controls;

using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;

using Shared.Common.ApplicationServices.Commons;
using Shared.Motor.DomainModel.ProductData;

using Desktop.Common.UI.Frontend;
using Desktop.Motor.UI.Backend;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Motor.Infrastructure.Interfaces.Factories;

#endregion

namespace Desktop.Motor.UI.Frontend.ViewModels
{
	#region Using directives

	using System.Collections.ObjectModel;

	using Shared.Axis.Infrastructure.Adapter.Interfaces;
	using Shared.Common.DomainModel.Commons;
	using Shared.Common.DomainModel.Commons.Curves;
	using Shared.Motor.ApplicationServices.SS_DEV_GetDetails4Developer;

	#endregion

	/// <summary>
	/// IViewModel is met by Initialize and Deinitialize, which only forward to the controller.
	/// </summary>
	public class DeveloperInfoViewModel : BindableBase, IViewModel
	{
		/// <summary>
		/// Assigned once in the constructor. It holds the loaded result and raises the event that
		/// triggers every rebuild here.
		/// </summary>
		private readonly DeveloperInfoController _controller;

		/// <summary>
		/// True by default, so the first rebuild converts every curve with PowerFromTorque; false
		/// plots the curves as delivered.
		/// </summary>
		private bool _createPowerCurves = true;

		private ObservableCollection<PointSeries> _curves;

		private string _message;

		/// <summary>
		/// AxisName and AxisUnit are only assigned by UpdateVerticalAxis, which runs from the
		/// CreatePowerCurves setter, so both stay empty until that setter is used.
		/// </summary>
		private string _axisName = string.Empty;

		private string _axisUnit = string.Empty;

		public DeveloperInfoViewModel(IServiceBase<DEV_GetDetails4DeveloperInput, DEV_GetDetails4DeveloperResult> getDetails4DeveloperService, IReadOnlyAxis axis, IConverterDataProviderFactory converterDataProviderFactory, IAxisDataForMotorFactory axisDataForMotorFactory)
		{
			this._controller = new DeveloperInfoController(getDetails4DeveloperService, axis, converterDataProviderFactory, axisDataForMotorFactory);
			// The handler is attached after the controller field is set, so any event it receives
			// finds a non-null controller.
			this._controller.DeveloperInfoInformationChanged += this.OnDeveloperInfoInformationChanged;

			// Both commands are always enabled and both only deinitialize the controller.
			this.OkCommand = new DelegateCommand(this.OnOkExecute, OnOkCanExecute);
			this.CancelCommand = new DelegateCommand(this.OnCancelExecute, OnCancelCanExecute);
		}

		/// <summary>
		/// A new list holding the same two resource keys is built on every read.
		/// </summary>
		public List<string> PowerComboItemList => new List<string> { "ID_Chart_TorqueOverSpeed", "ID_Chart_PowerOverSpeed" };
		public bool CreatePowerCurves
		{
			get => this._createPowerCurves;
			set
			{
				// The data is rebuilt before the axis is relabelled, so the curves and labels end
				// up in the same mode. The setter rebuilds even when the value is unchanged and
				// raises no change notification for CreatePowerCurves itself.
				this._createPowerCurves = value;
				this.OnDeveloperInfoInformationChanged(this, System.EventArgs.Empty);
				this.UpdateVerticalAxis();
			}
		}

		private void UpdateVerticalAxis()
		{
			// Power mode gives ID_Power with ID_kW, and torque mode gives ID_Torque with ID_Nm;
			// both pairs are resource keys, not display text.
			this.AxisName = this.CreatePowerCurves ? "ID_Power" : "ID_Torque";
			this.AxisUnit = this.CreatePowerCurves ? "ID_kW" : "ID_Nm";
		}

		public string AxisName
		{
			get => this._axisName;
			set => this.SetProperty(ref this._axisName, value);
		}

		public string AxisUnit
		{
			get => this._axisUnit;
			set => this.SetProperty(ref this._axisUnit, value);
		}

		private List<DeveloperInfo> _developerInfos;

		/// <summary>
		/// Set only by the rebuild handler, and null while the controller's result is pending or
		/// failed.
		/// </summary>
		public List<DeveloperInfo> DeveloperInfos { get => this._developerInfos; private set => this.SetProperty(ref this._developerInfos, value); }

		public ObservableCollection<PointSeries> Curves { get => this._curves; set => this.SetProperty(ref this._curves, value); }

		/// <summary>
		/// Write-only: the value goes straight to the controller, and this class keeps no copy.
		/// </summary>
		public MotorProductDataId DataId
		{
			set => this._controller.DataId = value;
		}

		public string Message { get => this._message; set => this.SetProperty(ref this._message, value); }

		public ICommand OkCommand { get; }
		public ICommand CancelCommand { get; }

		public void Initialize()
		{
			this._controller.Initialize();
		}

		public void Deinitialize()
		{
			this._controller.Deinitialize();
		}

		private void OnDeveloperInfoInformationChanged(object sender, System.EventArgs e)
		{
			if (this._controller == null)
			{
				return;
			}

			// Both are cleared before the check, so a pending or failed result leaves the view
			// empty rather than showing the previous product's data.
			this.DeveloperInfos = null;
			this.Curves = null;

			if (this._controller.DeveloperInfoInformation.Pending == false && this._controller.DeveloperInfoInformation.ErrorOccurred == false)
			{
				this.DeveloperInfos = this._controller.DeveloperInfoInformation.DeveloperInfo.GetDeveloperInfos();
				// A new collection is created on each rebuild, so bindings receive a new Curves
				// instance instead of changes made in place.
				this.Curves = new ObservableCollection<PointSeries>();
				this.CreateCurves(this._controller.DeveloperInfoInformation.DeveloperInfo.Curves);
			}
		}

		private static bool OnOkCanExecute()
		{
			return true;
		}

		/// <summary>
		/// OK and Cancel behave identically.
		/// </summary>
		private void OnOkExecute()
		{
			this.Deinitialize();
		}

		private static bool OnCancelCanExecute()
		{
			return true;
		}

		private void OnCancelExecute()
		{
			this.Deinitialize();
		}

		private void CreateCurves(DEV_Curves4DeveloperDetails curves)
		{
			// This relies on Curves being non-null, which the rebuild handler ensures by assigning
			// a new collection just before the call.
			this.Curves.Clear();
			// With no curve data, Curves stays as an empty, non-null collection.
			if (curves == null)
			{
				return;
			}

			// The conversions below are written onto the object returned by Clone. The
			// controller's curves stay in torque form, so switching modes later rebuilds from the
			// unconverted data.
			DEV_Curves4DeveloperDetails newCurves = curves.Clone();
			// Each of the twelve curve properties is converted on its own. A null curve stays null
			// and is skipped later.
			if (this.CreatePowerCurves)
			{
				newCurves.MaxCurve_Dimensioning = newCurves.MaxCurve_Dimensioning != null ? SZMath.PowerFromTorque(newCurves.MaxCurve_Dimensioning) : null;
				newCurves.ContinuousCurve_Dimensioning = newCurves.ContinuousCurve_Dimensioning != null ? SZMath.PowerFromTorque(newCurves.ContinuousCurve_Dimensioning) : null;
				newCurves.VoltageLimitCurve_Dimensioning = newCurves.VoltageLimitCurve_Dimensioning != null ? SZMath.PowerFromTorque(newCurves.VoltageLimitCurve_Dimensioning) : null;

				newCurves.MaxCurve_Original = newCurves.MaxCurve_Original != null ? SZMath.PowerFromTorque(newCurves.MaxCurve_Original) : null;
				newCurves.ContinuousCurve_Original = newCurves.ContinuousCurve_Original != null ? SZMath.PowerFromTorque(newCurves.ContinuousCurve_Original) : null;
				newCurves.VoltageLimitCurve_Original = newCurves.VoltageLimitCurve_Original != null ? SZMath.PowerFromTorque(newCurves.VoltageLimitCurve_Original) : null;

				newCurves.MaxCurve_Secondary4Interpol = newCurves.MaxCurve_Secondary4Interpol != null ? SZMath.PowerFromTorque(newCurves.MaxCurve_Secondary4Interpol) : null;
				newCurves.ContinuousCurve_Secondary4Interpol = newCurves.ContinuousCurve_Secondary4Interpol != null ? SZMath.PowerFromTorque(newCurves.ContinuousCurve_Secondary4Interpol) : null;
				newCurves.VoltageLimitCurve_Secondary4Interpol = newCurves.VoltageLimitCurve_Secondary4Interpol != null ? SZMath.PowerFromTorque(newCurves.VoltageLimitCurve_Secondary4Interpol) : null;

				newCurves.AlternativeContinuousCurve_Dimensioning = newCurves.AlternativeContinuousCurve_Dimensioning != null ? SZMath.PowerFromTorque(newCurves.AlternativeContinuousCurve_Dimensioning) : null;
				newCurves.AlternativeContinuousCurve_Original = newCurves.AlternativeContinuousCurve_Original != null ? SZMath.PowerFromTorque(newCurves.AlternativeContinuousCurve_Original) : null;
				newCurves.AlternativeContinuousCurve_Secondary4Interpol = newCurves.AlternativeContinuousCurve_Secondary4Interpol != null ? SZMath.PowerFromTorque(newCurves.AlternativeContinuousCurve_Secondary4Interpol) : null;
			}

			// A curve becomes a series only when it is non-null and has at least one point,
			// because null?.Count yields null and null > 0 is false. Each point's X and Y are
			// copied into a new DataPoint. Series are appended in a fixed order: the dimensioning
			// curves (continuous, max, voltage limit), then the original and secondary curves,
			// then the alternative ones. The order in Curves follows that sequence.
			if (newCurves.ContinuousCurve_Dimensioning?.Count > 0)
			{
				List<DataPoint> dataPoints = new List<DataPoint>(newCurves.ContinuousCurve_Dimensioning.Count);
				foreach (CurvePoint2D point in newCurves.ContinuousCurve_Dimensioning)
				{
					DataPoint dataPoint = new DataPoint(point.X, point.Y);
					dataPoints.Add(dataPoint);
				}

				// Id and Kind carry the same name, and every series is tied to axis Y0.
				this.Curves.Add(new PointSeries { Id = "ContinuousCurve_Dimensioning",
												  IsVisible = true,
												  Points = dataPoints,
												  Kind = "ContinuousCurve_Dimensioning",
												  AssociatedAxis = "Y0" });
			}

			if (newCurves.MaxCurve_Dimensioning?.Count > 0)
			{
				List<DataPoint> dataPoints = new List<DataPoint>(newCurves.MaxCurve_Dimensioning.Count);
				foreach (CurvePoint2D point in newCurves.MaxCurve_Dimensioning)
				{
					DataPoint dataPoint = new DataPoint(point.X, point.Y);
					dataPoints.Add(dataPoint);
				}

				this.Curves.Add(new PointSeries { Id = "MaxCurve_Dimensioning",
												  IsVisible = true,
												  Points = dataPoints,
												  Kind = "MaxCurve_Dimensioning",
												  AssociatedAxis = "Y0" });
			}

			if (newCurves.VoltageLimitCurve_Dimensioning?.Count > 0)
			{
				List<DataPoint> dataPoints = new List<DataPoint>(newCurves.VoltageLimitCurve_Dimensioning.Count);
				foreach (CurvePoint2D point in newCurves.VoltageLimitCurve_Dimensioning)
				{
					DataPoint dataPoint = new DataPoint(point.X, point.Y);
					dataPoints.Add(dataPoint);
				}

				this.Curves.Add(new PointSeries { Id = "VoltageLimitCurve_Dimensioning",
												  IsVisible = true,
												  Points = dataPoints,
												  Kind = "VoltageLimitCurve_Dimensioning",
												  AssociatedAxis = "Y0" });
			}

			if (newCurves.ContinuousCurve_Original?.Count > 0)
			{
				List<DataPoint> dataPoints = new List<DataPoint>(newCurves.ContinuousCurve_Original.Count);
				foreach (CurvePoint2D point in newCurves.ContinuousCurve_Original)
				{
					DataPoint dataPoint = new DataPoint(point.X, point.Y);
					dataPoints.Add(dataPoint);
				}

				this.Curves.Add(new PointSeries { Id = "ContinuousCurve_Original",
												  IsVisible = true,
												  Points = dataPoints,
												  Kind = "ContinuousCurve_Original",
												  AssociatedAxis = "Y0" });
			}

			// The secondary continuous curve is added right after the original continuous one,
			// ahead of the max curves' original and secondary versions.
			if (newCurves.ContinuousCurve_Secondary4Interpol?.Count > 0)
			{
				List<DataPoint> dataPoints = new List<DataPoint>(newCurves.ContinuousCurve_Secondary4Interpol.Count);
				foreach (CurvePoint2D point in newCurves.ContinuousCurve_Secondary4Interpol)
				{
					DataPoint dataPoint = new DataPoint(point.X, point.Y);
					dataPoints.Add(dataPoint);
				}

				this.Curves.Add(new PointSeries { Id = "ContinuousCurve_Secondary4Interpol",
												  IsVisible = true,
												  Points = dataPoints,
												  Kind = "ContinuousCurve_Secondary4Interpol",
												  AssociatedAxis = "Y0" });
			}

			if (newCurves.MaxCurve_Original?.Count > 0)
			{
				List<DataPoint> dataPoints = new List<DataPoint>(newCurves.MaxCurve_Original.Count);
				foreach (CurvePoint2D point in newCurves.MaxCurve_Original)
				{
					DataPoint dataPoint = new DataPoint(point.X, point.Y);
					dataPoints.Add(dataPoint);
				}

				this.Curves.Add(new PointSeries { Id = "MaxCurve_Original",
												  IsVisible = true,
												  Points = dataPoints,
												  Kind = "MaxCurve_Original",
												  AssociatedAxis = "Y0" });
			}

			if (newCurves.MaxCurve_Secondary4Interpol?.Count > 0)
			{
				List<DataPoint> dataPoints = new List<DataPoint>(newCurves.MaxCurve_Secondary4Interpol.Count);
				foreach (CurvePoint2D point in newCurves.MaxCurve_Secondary4Interpol)
				{
					DataPoint dataPoint = new DataPoint(point.X, point.Y);
					dataPoints.Add(dataPoint);
				}

				this.Curves.Add(new PointSeries { Id = "MaxCurve_Secondary4Interpol",
					IsVisible = true,
					Points = dataPoints,
					Kind = "MaxCurve_Secondary4Interpol",
					AssociatedAxis = "Y0" });
			}

			if (newCurves.VoltageLimitCurve_Original?.Count > 0)
			{
				List<DataPoint> dataPoints = new List<DataPoint>(newCurves.VoltageLimitCurve_Original.Count);
				foreach (CurvePoint2D point in newCurves.VoltageLimitCurve_Original)
				{
					DataPoint dataPoint = new DataPoint(point.X, point.Y);
					dataPoints.Add(dataPoint);
				}

				this.Curves.Add(new PointSeries { Id = "VoltageLimitCurve_Original",
					IsVisible = true,
					Points = dataPoints,
					Kind = "VoltageLimitCurve_Original",
					AssociatedAxis = "Y0" });
			}

			if (newCurves.VoltageLimitCurve_Secondary4Interpol?.Count > 0)
			{
				List<DataPoint> dataPoints = new List<DataPoint>(newCurves.VoltageLimitCurve_Secondary4Interpol.Count);
				foreach (CurvePoint2D point in newCurves.VoltageLimitCurve_Secondary4Interpol)
				{
					DataPoint dataPoint = new DataPoint(point.X, point.Y);
					dataPoints.Add(dataPoint);
				}

				this.Curves.Add(new PointSeries { Id = "VoltageLimitCurve_Secondary4Interpol",
					IsVisible = true,
					Points = dataPoints,
					Kind = "VoltageLimitCurve_Secondary4Interpol",
					AssociatedAxis = "Y0" });
			}

			// The alternative curves get Ids and Kinds that start with AlternativeCurve_, which
			// differ from their property names.
			if (newCurves.AlternativeContinuousCurve_Dimensioning?.Count > 0)
			{
				List<DataPoint> dataPoints = new List<DataPoint>(newCurves.AlternativeContinuousCurve_Dimensioning.Count);
				foreach (CurvePoint2D point in newCurves.AlternativeContinuousCurve_Dimensioning)
				{
					DataPoint dataPoint = new DataPoint(point.X, point.Y);
					dataPoints.Add(dataPoint);
				}

				this.Curves.Add(new PointSeries { Id = "AlternativeCurve_Dimensioning",
					IsVisible = true,
					Points = dataPoints,
					Kind = "AlternativeCurve_Dimensioning",
					AssociatedAxis = "Y0" });
			}

			// This is the last series added, so with every curve present Curves holds 11 series.
			if (newCurves.AlternativeContinuousCurve_Original?.Count > 0)
			{
				List<DataPoint> dataPoints = new List<DataPoint>(newCurves.AlternativeContinuousCurve_Original.Count);
				foreach (CurvePoint2D point in newCurves.AlternativeContinuousCurve_Original)
				{
					DataPoint dataPoint = new DataPoint(point.X, point.Y);
					dataPoints.Add(dataPoint);
				}

				this.Curves.Add(new PointSeries { Id = "AlternativeCurve_Original",
					IsVisible = true,
					Points = dataPoints,
					Kind = "AlternativeCurve_Original",
					AssociatedAxis = "Y0" });
			}

		}
	}
}
