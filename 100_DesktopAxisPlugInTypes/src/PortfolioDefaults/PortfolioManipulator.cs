/*
 * Fills a target axis's portfolio settings from a source axis key by key, falling back to fixed
 * defaults where the source lacks a value. CopyAllPortfolio first applies the multi-axis subset,
 * then the axis-specific keys; both methods reject non-axis groups before writing.
 * UpdatePortfolioLastModifiedTimes stamps a list of axes under the key AxisPortfolioFinder reads.
 */
using System;
using System.Collections.Generic;
using Desktop.Axis.PlugIn.Interfaces;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Cyravex.Plugin;
using Shared.Axis.Infrastructure.Interfaces.Portfolio;
using Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;

namespace Desktop.Axis.PlugIn.Types.PortfolioDefaults;

/// <summary>
/// Copies portfolio values.
/// </summary>
public class PortfolioManipulator : IPortfolioManipulator
{
	/// <inheritdoc />
	public void CopyAllPortfolio(IReadOnlyExtensibleGroup source, IExtensibleGroup target)
	{
		Guards.EnsureThatItsAxis(source);
		Guards.EnsureThatItsAxis(target);
		// Shared keys are written first; PortfolioSelectionVisited is written in both passes with
		// the same default, so its final value does not change.
		CopyMultiAxisRelevantPortfolio(source, target);

		// copy all axis-related options
		source.CopyBool(target,
			"PortfolioSelectionVisited", false);
		source.CopyEnum(target,
			"MotCoolantTempSelection",
			CoolantTemperatureSelection.CatalogValue);
		// The coolant temperature is copied only when the source explicitly selects Manually. With
		// a null default, CopySZDouble writes nothing if the source has no temperature, so the
		// target keeps its current value.
		if (source.RestoreEnum<CoolantTemperatureSelection>(
			"MotCoolantTempSelection") == CoolantTemperatureSelection.Manually)
		{
			source.CopySZDouble(target,"MotCoolantTemp", null);
		}
		source.CopyEnum(target,
			"ExplosionProtectionDust", ExplosionProtectionDustPortfolio.None);
		source.CopyEnum(target,
			"ExplosionProtectionGas", ExplosionProtectionGasPortfolio.None);
		source.CopyEnum(target,
			"GearboxCoupling", Shared.Common.DomainModel.Commons.Enums.GearboxCoupling.Direct);
		source.CopyEnum(target,
			"GearboxCategory", GearboxCategory.Standard);
		source.CopyEnum(target,
			"GearboxOutputDirection", GearboxOutputDirection.Any);
		source.CopyEnum(target,
			"GearboxPlanetaryCategory", GearboxPlanetaryCategory.Any);
		source.CopyBool(target,
			"GearboxPlanetaryRequired", false);
		source.CopyEnum(target,
			"MotorSolution", MotorSolution.ConverterDutyMotor);
		source.CopyBool(target,
			"GearboxRequired", false);
		source.CopyEnum(target,
			"ProductCertificates", ProductCertificates.CE);
		source.CopyEnum(target,
			"TechSpeedControl", TechnologySpeedControlMode.Any);
		source.CopyEnum(target,
			"SafetyFunctions", SafetyFunctions.None);
		// These keys hold ints, so the enum defaults are converted with
		// PortfolioPersistenceMapper.ToPersisted before they are stored.
		source.CopyInt(target,
			"SafetyActualValueSensing", PortfolioPersistenceMapper
				.ToPersisted(SafetyActualValueSensing.None));
		source.CopyInt(target,
			"SafetyIntegrityLevel", PortfolioPersistenceMapper
				.ToPersisted(SILLevel.SIL2));
		// The control mode default is derived from ConverterDutyMotor, the same motor solution
		// used as the default above, and is cast to int for storage.
		source.CopyInt(target,
			"ControlMode",
			(int)Shared.Common.DomainModel.Commons.Enums.MotorSolutionExtensions.GetDefaultControlMode(
				MotorSolution.ConverterDutyMotor));
		// String keys have no default: when the source lacks one, nothing is written and the
		// target keeps its own value. An empty source string is still copied, because only null is
		// skipped.
		source.CopyString(target,
			"GearboxOptions");
		source.CopyString(target,
			"MotorOptions");
		source.CopyString(target,
			"FrequencyConverterOptions");
		source.CopyString(target,
			"MotorFreqConvCombinations");
		source.CopyString(target,
			"MotorGearboxCombinations");
	}
	
	/// <inheritdoc />
	public void CopyMultiAxisRelevantPortfolio(IReadOnlyExtensibleGroup source, IExtensibleGroup target)
	{
		Guards.EnsureThatItsAxis(source);
		Guards.EnsureThatItsAxis(target);
		source.CopyEnum(target,
			"Installation", PortfolioInstallation.CentralCabinetMounted);
		source.CopyEnum(target,
			"FcMounting", PortfolioFcMounting.Irrelevant);
		// Missing drive type defaults to SingleAxis, which AxisPortfolioFinder excludes from its
		// per-group search.
		source.CopyEnum(target, "AxisDriveType",
			AxisDriveType.SingleAxis);
		source.CopyEnum(target,
			"PortfolioLineModule", LineModule.Irrelevant);
		source.CopyEnum(target,
			"AlmRegulationMode", AlmRegulationMode.Smart);
		// Both supply voltages default to SZDouble(400, 3); since that default is non-null,
		// CopySZDouble always writes these two keys.
		SZDouble stdDCVoltage = new SZDouble(400, 3);
		SZDouble divergentDCVoltage = new SZDouble(400, 3);
		source.CopySZDouble(target,
			"StandardVoltageOfSupplySystem", stdDCVoltage);
		source.CopySZDouble(target,
			"PermanentlyDivergentSupplyVoltage", divergentDCVoltage);
		source.CopyInt(target,
			"MainsPhases", 3);
		source.CopyInt(target,
			"MainsFrequency", 50);
		source.CopyString(target, "CountryPreselectionId");
		source.CopyBool(target,
			"Fluctoations", false);
		source.CopyInt(target,
			"FluctionsPercent", 15);
		source.CopyEnum(target,
			"TechFieldbus", TechnologyFieldbus.Any);
		source.CopyEnum(target,
			"TechRegenerativeBrake", TechnologyRegenerativeBrake.Any);
		source.CopyEnum(target,
			"TechMotionControl", TechnologyMotionControl.Any);
		source.CopyEnum(target,
			"TechnologyNumericalControl", TechnologyNumericalControlType.CNCSolution);
		source.CopyInt(target,
			"MotInstAlt", 1000);
		source.CopyInt(target,
			"FreqConvInstAlt", 1000);
		source.CopyBool(target,
			"CombInstAlt", true);
		source.CopyInt(target,
			"MotAmbTemp", 40);
		source.CopyInt(target,
			"FreqConvAmbTemp", 40);
		source.CopyBool(target,
			"CombAmbTemp", true);
		source.CopyBool(target,
			"PortfolioSelectionVisited", false);
	}

	/// <inheritdoc />
	public void UpdatePortfolioLastModifiedTimes(IPersistentStorage storage, IReadOnlyList<string> axisIds,
		string sourceAxisId)
	{
		// One timestamp is shared by all listed axes, while the source axis reads the clock again,
		// which normally gives it the latest stamp. For ids A and B with source B, A gets now and
		// B gets the fresh reading, so B ranks first in AxisPortfolioFinder's descending order.
		DateTime now = DateTime.Now;
		long value = now.ToBinary();
		List<PersistentStorageChange> operations = new List<PersistentStorageChange>();
		foreach (string id in axisIds)
		{
			long v = (id == sourceAxisId) ? DateTime.Now.ToBinary() : value;
			operations.Add(PersistentStorageChange.SetValue(id,
				"LastPortfolioModificationDate", v));
		}

		// All changes reach storage in a single MakeBatchChanges call; an empty id list produces
		// an empty batch.
		storage.MakeBatchChanges(operations);
	}
}
