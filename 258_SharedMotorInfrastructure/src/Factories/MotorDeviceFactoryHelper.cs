using System.Collections.Generic;
using System.Linq;
using Shared.Axis.Infrastructure.Interfaces.Axis.Persistence;
using Shared.Axis.Infrastructure.Interfaces.Navigators;
using Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels;
using Shared.Axis.Infrastructure.Interfaces.Portfolio.Persistence;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Motor.Infrastructure.Interfaces;

namespace Shared.Motor.Infrastructure.Factories;

/// <summary>
/// Provides helper methods for motor device factory operations, including motor series selection and control mode
/// adaptation for axes.
/// </summary>
public static class MotorDeviceFactoryHelper
{
	/// <summary>
	/// Gets the list of unique, selected motor series IDs for the specified axis.
	/// Considers the persistence state and filters duplicated IDs.
	/// </summary>
	/// <param name="axis">The axis for which to retrieve the selected motor series. </param>
	/// <param name="portfolioPersistence">The portfolio persistence.</param>
	/// <returns>A list of unique motor series IDs that are currently selected for the specified axis.</returns>
	public static IReadOnlyList<int> GetSelectedMotorSeries(SizerAxis axis, IReadOnlyPortfolioPersistence portfolioPersistence)
	{
		// Without a portfolio store nothing can be selected, so an empty list is returned instead
		// of failing.
		if (portfolioPersistence == null)
			return [];

		// Several selection entries may list the same series ID. Flattening and then Distinct
		// makes each ID appear once, in order of first appearance; for example, entries {3, 5} and
		// {5, 7} give [3, 5, 7].
		return portfolioPersistence
			.GetSelectedMotorSeriesInformation(axis)
			.SelectMany(x => x.SeriesIds)
			.Distinct()
			.ToList();
	}

	/// <summary>
	/// Gets the gearbox series selected in the GBX only option of the Port Selection Persistence.
	/// </summary>
	/// <param name="axis">The axis for which to retrieve the selected motor series. </param>
	/// <param name="portfolioPersistence">The portfolio persistence.</param>
	/// <returns>A list of unique gearbox series IDs that are currently selected for the specified axis.</returns>
	public static IReadOnlyList<int> GetSelectedGearboxSeries(SizerAxis axis, IReadOnlyPortfolioPersistence portfolioPersistence)
	{
		// Same null rule as for motor series: an empty list, never an exception.
		if (portfolioPersistence == null)
			return [];

		// Gearbox series IDs are flattened and deduplicated in the same way, so the same ID from
		// two entries counts once.
		return portfolioPersistence
			.GetSelectedGearboxSeriesInformation(axis)
			.SelectMany(x => x.SeriesIds)
			.Distinct()
			.ToList();
	}

	/// <summary>
	/// Gets the list of unique, selected converter series IDs for the specified axis.
	/// </summary>
	/// <param name="axis">The axis for which to retrieve the selected motor series. </param>
	/// <param name="portfolioPersistence">The portfolio persistence.</param>
	/// <returns>A list of unique converter series IDs that are currently selected for the specified axis.</returns>
	public static IReadOnlyList<int> GetSelectedConverterSeries(SizerAxis axis, IReadOnlyPortfolioPersistence portfolioPersistence)
	{
		// Same null rule: a missing portfolio store yields no converter series.
		if (portfolioPersistence == null)
			return [];

		// Converter series IDs are merged across entries with duplicates removed.
		return portfolioPersistence
			.GetSelectedConverterSeriesInformation(axis)
			.SelectMany(x => x.SeriesIds)
			.Distinct()
			.ToList();
	}

	/// <summary>
	/// Adapts the selected control mode for an axis based on the motor and converter supported control modes.<br />
	/// </summary>
	/// <param name="axis">The axis <see cref="SizerAxis"/>.</param>
	/// <param name="axisPersistence">The axis persistence.</param>
	/// <param name="portfolioPersistence">The portfolio persistence</param>
	/// <param name="motorSupportedControlModesProvider">The motor supported control modes.</param>
	/// <param name="converterSupportedControlModesProvider">The converter supported control modes.</param>
	public static void AdaptSelectedControlMode(
		SizerAxis axis,
		IAxisPersistence axisPersistence,
		IReadOnlyPortfolioPersistence portfolioPersistence,
		ISupportedControlModesProvider motorSupportedControlModesProvider,
		ISupportedControlModesProvider converterSupportedControlModesProvider)
	{
		// The current mode is read first so that a mode the hardware still supports is left
		// unchanged.
		var currentMode = axisPersistence.GetControlMode(axis);
		// Unlike the series getters, this dereferences portfolioPersistence directly, so it must
		// not be null here.
		var motorSolution = portfolioPersistence.GetMotorSolution(axis).ToDomain();

		var selectedMotors = MotorDeviceFactoryHelper.GetSelectedMotorSeries(axis, portfolioPersistence);
		var motorSupportedModes = motorSupportedControlModesProvider.GetSupportedControlModes(selectedMotors);

		var selectedConvSeries = MotorDeviceFactoryHelper.GetSelectedConverterSeries(axis, portfolioPersistence);
		var converterSupportedModes = converterSupportedControlModesProvider.GetSupportedControlModes(selectedConvSeries);

		// Only modes that both the selected motors and the selected converters support count. For
		// example, motor {Position, Speed} and converter {Speed, Torque} give {Speed}.
		var resultingSupported = motorSupportedModes.Intersect(converterSupportedModes).ToList();

		// If the current mode is still supported, the axis is not written, which keeps the user's
		// choice.
		if (resultingSupported.Contains(currentMode))
		{
			return;
		}

		// The fallback order depends on the motor solution: three-phase solutions prefer Position,
		// all others prefer Polygon.
		var defaultMode = IsMotorSolutionThreePhaseMotor(motorSolution)
			? GetControlModeForThreePhaseMotors(resultingSupported)
			: GetControlModeForNonThreePhaseMotors(resultingSupported);

		// This runs only when the current mode fell out of the supported set. If the intersection
		// is empty, Torque is written even though nothing supports it.
		axisPersistence.SetControlMode(axis, defaultMode);
	}

	#region AdaptSelectedControlMode-Helpers
	/// <summary>
	/// Only these two motor solutions take the three-phase order; every other value takes the
	/// non-three-phase order.
	/// </summary>
	private static bool IsMotorSolutionThreePhaseMotor(MotorSolution motorSolution)
		=> motorSolution is MotorSolution.MainsMotorAtConverter or MotorSolution.ConverterDutyMotor;

	/// <summary>
	/// The following text describes the logic for the case when the motor solution is
	/// not a three-phase motor solution.
	/// If POLYGON is supported, then default to POLYGON.
	/// If POSITION is supported, then default to POSITION.
	/// If SPEED is supported, then default to SPEED.
	/// If nothing is found, TORQUE is returned as a default.
	/// </summary>
	/// <remarks>
	/// If GetControlModeForNonThreePhaseMotors is called with an
	/// empty sequence or if it picks TORQUE as the default control mode even though its not present in the
	/// collection, then this is a bug introduced by MotorDeviceFactoryHelper.AdaptSelectedControlMode.
	/// </remarks>
	private static ControlMode GetControlModeForNonThreePhaseMotors(IReadOnlyList<ControlMode> supportedControlModes)
	{
		// Torque is the result whenever none of the preferred modes is present, including for an
		// empty list.
		var result = ControlMode.None;

		// The order of checks is the priority order: Polygon, then Position, then Speed. The first
		// match wins.
		if (supportedControlModes.Contains(ControlMode.V_f_programmable))
		{
			result = ControlMode.V_f_programmable;
		}
		else if (supportedControlModes.Contains(ControlMode.IPos))
		{
			result = ControlMode.IPos;
		}
		else if (supportedControlModes.Contains(ControlMode.Vector))
		{
			result = ControlMode.Vector;
		}

		return result;
	}

	/// <summary>
	/// The following text describes the logic for the case when the motor solution is
	/// MotorSolution.MainsMotorAtConverter or MotorSolution.ConverterDutyMotor.
	/// If POSITION is supported, then default to POSITION.
	/// If SPEED is supported, then default to SPEED.
	/// If POLYGON is supported, then default to POLYGON.
	/// If nothing is found, TORQUE is returned as a default.
	/// </summary>
	/// <remarks>
	/// If GetControlModeForThreePhaseMotors is called with an
	/// empty sequence or if it picks TORQUE as the default control mode even though its not present in the
	/// collection, then this is a bug introduced by MotorDeviceFactoryHelper.AdaptSelectedControlMode.
	/// </remarks>
	private static ControlMode GetControlModeForThreePhaseMotors(IReadOnlyList<ControlMode> supportedControlModes)
	{
		// Torque is the fallback when Position, Speed and Polygon are all missing.
		var result = ControlMode.None;
		// For three-phase motors the priority is Position, then Speed, then Polygon, so Polygon is
		// chosen only when the other two are missing.
		if (supportedControlModes.Contains(ControlMode.IPos))
		{
			result = ControlMode.IPos;
		}
		else if (supportedControlModes.Contains(ControlMode.Vector))
		{
			result = ControlMode.Vector;
		}
		else if (supportedControlModes.Contains(ControlMode.V_f_programmable))
		{
			result = ControlMode.V_f_programmable;
		}

		return result;
	}

	#endregion
}
