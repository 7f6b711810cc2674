/*
 * Finds voltage data for linear motors, for a motor given by its base type id. Each public method
 * first maps the motor's order number to a motor series id through the linear-motor database
 * adapter. If no series id is found, the method returns null. Otherwise it hands the work to the
 * base class's converter-aware calculations, or it reads the terminal voltage of a converter
 * series directly from the converter data provider. Equality does not depend on instance state.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;

namespace Shared.Motor.DomainServices.MotorVoltage
{
	/// <summary>
	/// Represents the services to calculate the application specific voltage of the motor.
	/// </summary>
	public class MotorVoltageDeterminator4Linear : MotorVoltageDeterminatorBase, IMotorVoltageDeterminator4Linear
	{
		/// <summary>
		/// The <see cref="IDBAdapterForLinearMotors"/>.
		/// </summary>
		private IDBAdapterForLinearMotors DbAdapterForLinearMotor { get; }

		/// <summary>
		/// Initializes a new instance of the <see cref="MotorVoltageDeterminator4Linear"/> class.
		/// </summary>
		/// <param name="dbAdapterForMotor">The <see cref="IDBAdapterForLinearMotors"/>.</param>
		/// <param name="dbAdapterForSysConstr">The <see cref="IDBAdapterForSysConstr"/>.</param>
		public MotorVoltageDeterminator4Linear(IDBAdapterForLinearMotors dbAdapterForMotor, IDBAdapterForSysConstr dbAdapterForSysConstr)
			: base(dbAdapterForSysConstr)
		{
			// A null adapter is rejected here, so the methods below can use it without their own
			// checks.
			DbAdapterForLinearMotor = dbAdapterForMotor
				?? throw new ArgumentNullException(nameof(DbAdapterForLinearMotor) + " must not be null");
		}

		/// <inheritdoc />
		public MotorVoltageData GetRelevantMotorVoltageData(MotorBaseTypeId motorBaseTypeId,
			int converterSeriesId2Use,
			IConverterDataProvider converterDataProvider,
			CancellationToken cancelToken)
		{
			ArgumentNullException.ThrowIfNull(motorBaseTypeId);
			ArgumentNullException.ThrowIfNull(converterDataProvider);

			// A null series id means the order number has no linear motor series, and the result
			// is null rather than an exception.
			int? motorSeriesId = DbAdapterForLinearMotor.GetSeriesIdForMotor(motorBaseTypeId.ProductId.OrderNumber);
			if (motorSeriesId == null)
			{
				return null;
			}

			// If the given id is -1, the base takes the first computed combination. If the id is a
			// series the provider reports as unavailable, the base returns zero voltages that
			// carry only that series id.
			return CalculateMotorVoltageDataUsingFreqConv(motorSeriesId.Value, converterSeriesId2Use, converterDataProvider);
		}

		/// <inheritdoc />
		public MotorVoltageData GetRelevantMotorVoltageData(MotorBaseTypeId motorBaseTypeId,
			IConverterDataProvider converterDataProvider,
			CancellationToken cancelToken)
		{
			ArgumentNullException.ThrowIfNull(motorBaseTypeId);
			ArgumentNullException.ThrowIfNull(converterDataProvider);

			int? motorSeriesId = DbAdapterForLinearMotor.GetSeriesIdForMotor(motorBaseTypeId.ProductId.OrderNumber);
			if (motorSeriesId == null)
			{
				return null;
			}

			// -1 is the base class's marker for no selected converter series. With nothing
			// selected, every fitting converter series is calculated and the first result is
			// returned.
			int converterSeriesIdOrMinusOne = converterDataProvider.GetSelectedConverterSeriesId() ?? -1;
			return CalculateMotorVoltageDataUsingFreqConv(motorSeriesId.Value, converterSeriesIdOrMinusOne, converterDataProvider);
		}

		/// <inheritdoc />
		public IMotorOrDriveSystemVoltageInformation GetRelevantMotorVoltageInformation(
			MotorBaseTypeId motorBaseTypeId,
			IConverterDataProvider converterDataProvider,
			CancellationToken cancelToken)
		{
			ArgumentNullException.ThrowIfNull(motorBaseTypeId);
			ArgumentNullException.ThrowIfNull(converterDataProvider);

			int? motorSeriesId = DbAdapterForLinearMotor.GetSeriesIdForMotor(motorBaseTypeId.ProductId.OrderNumber);
			if (motorSeriesId == null)
			{
				return null;
			}

			var selConvSeriesIdOrNull = converterDataProvider.GetSelectedConverterSeriesId();
			// With a selection, only that series' terminal voltage and id are reported, with an
			// empty combination list. Without one, both are null and all combinations are listed
			// instead.
			if (selConvSeriesIdOrNull != null)
			{
				// Converter series was selected
				return new MotorVoltageInformation(converterDataProvider.GetVoltagesForConverterSeriesId(selConvSeriesIdOrNull.Value)
						.TerminalVoltage,
					selConvSeriesIdOrNull,
					new List<MotorVoltageData>());
			}

			// Passing -1 lists every converter series allowed for this motor series. If none fits,
			// it falls back to one entry built from the supply voltage.
			var motorVoltageData = CalculateMotorVoltageDataForMotorSeriesId(motorSeriesId.Value, -1, converterDataProvider);

			return new MotorVoltageInformation(null, null, motorVoltageData);
		}

		/// <inheritdoc />
		public IMotorOrDriveSystemVoltageInformation GetRelevantMotorVoltageInformation(MotorBaseTypeId motorBaseTypeId,
			int converterSeriesId2Use,
			IConverterDataProvider converterDataProvider,
			CancellationToken cancelToken)
		{
			ArgumentNullException.ThrowIfNull(motorBaseTypeId);
			ArgumentNullException.ThrowIfNull(converterDataProvider);

			int? motorSeriesId = DbAdapterForLinearMotor.GetSeriesIdForMotor(motorBaseTypeId.ProductId.OrderNumber);
			if (motorSeriesId == null)
			{
				return null;
			}

			// The given converter series id is used as is. It is not checked against the
			// provider's availability or against the motor series.
			return new MotorVoltageInformation(converterDataProvider.GetVoltagesForConverterSeriesId(converterSeriesId2Use)
					.TerminalVoltage,
				converterSeriesId2Use,
				new List<MotorVoltageData>());
		}

		#region Overrides of EqualityComparerBase<MotorVoltageDeterminator>

		/// <inheritdoc />
		public override bool Equals(object obj)
		{
			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			if (ReferenceEquals(null, obj))
			{
				return false;
			}

			// Any two instances of this type compare equal, whatever adapters they hold.
			if (obj is not MotorVoltageDeterminator4Linear)
			{
				return false;
			}

			return true;
		}

		/// <inheritdoc />
		public override int GetHashCode()
		{
			// A constant hash keeps hashing consistent with the type-only equality above.
			return 0;
		}
		#endregion
	}
}
