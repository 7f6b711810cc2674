/*
 * Works out which safety-value fields the dialog shows and fills them from a use case when there
 * is one. The public CalculateFieldInformation is the entry point. It sets option visibility from
 * the selected standard, subsystem and fault-rate choice, then gets the field list from
 * RelevantFields and passes it to Dialog.UpdateOptions. With a use case, its part number,
 * manufacturer, subsystem and device-type parameters are written into the options and locked
 * against editing. A flag makes a nested call return at once while a pass is running.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Common.ViewModels;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels.Options;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels
{
	internal class SafetyValuesDialogFieldInformation : SafetyValuesDialogConsumerBase
	{
		private readonly UseCase _useCase;
		private readonly VdmaInfo _vdmaInfo;
		/// <summary>
		/// Set for the length of one public pass and cleared in finally, so an exception cannot
		/// leave later calls blocked.
		/// </summary>
		private bool _isCalculatingFieldInformation;

		public SafetyValuesDialogFieldInformation(ISafetyValuesDialog dialog, UseCase useCase, VdmaInfo vdmaInfo) : base(dialog)
		{
			_useCase = useCase;
			_vdmaInfo = vdmaInfo;
		}

		/// <summary>
		/// ISO path: the current subsystem and fault-rate selections are combined with the
		/// architecture and PL. The null-forgiving reads throw if either option has no selection.
		/// </summary>
		private IEnumerable<FieldInformation> CalculateFieldInformation(ArchitectureIso architecture, PerformanceLevel pl)
		{
			var faultrateOption = CalculationFaultRateOption.SelectedValue!.Value;

			return RelevantFields.For(SubsystemOption.SelectedValue!.Value, faultrateOption, architecture, pl);
		}

		/// <summary>
		/// IEC path: the same, with the diagnostic coverage passed as an int and SIL in place of
		/// PL.
		/// </summary>
		private IEnumerable<FieldInformation> CalculateFieldInformation(ArchitectureIec architecture, int dc, SafetyIntegrityLevel sil)
		{
			var faultrateOption = CalculationFaultRateOption.SelectedValue!.Value;

			return RelevantFields.For(SubsystemOption.SelectedValue!.Value, faultrateOption, architecture, dc, sil);
		}

		/// <summary>
		/// The sender is the option that changed; null asks for a full pass that is handled like a
		/// base-option change.
		/// </summary>
		public void CalculateFieldInformation(OptionViewModel sender)
		{
			// A call made while a pass is running is dropped, not queued.
			if (_isCalculatingFieldInformation)
			{
				return;
			}

			try
			{
				_isCalculatingFieldInformation = true;
				NormOption.IsVisible = true;

				var isBaseOption = sender is null || IsBaseOption(sender);

				if (isBaseOption)
				{
					// Without a use case the identification options are only made visible and stay
					// editable.
					if (_useCase == null)
					{
						SubsystemOption.IsVisible = true;
						CalculationFaultRateOption.IsVisible = true;
						OrderNumberOption.IsVisible = true;
						ManufacturerOption.IsVisible = true;
						DescriptionOption.IsVisible = true;
					}
					else
					{
						CalculateFieldInformationWithUseCase();
					}
				}

				var norm = NormOption.SelectedValue?.Value ?? default(SafetyStandard);
				// No subsystem selection counts as None, which hides both architecture pickers
				// below.
				var subsystemType = SubsystemOption.SelectedValue?.Value ?? SubsystemType.None;
				var faultrateOption = CalculationFaultRateOption.SelectedValue?.Value;

				DcOption.SubsystemType = subsystemType;

				if (subsystemType == SubsystemType.None)
				{
					IecArchitectureOption.IsVisible = false;
					IsoArchitectureOption.IsVisible = false;
				}
				else
				{
					// A picker shows only for its own standard, for a subsystem other than
					// Evaluation, and when the fault rate is not given directly as SIL or PL. For
					// example, ISO with Reaction and Mttfd shows only the ISO picker.
					IecArchitectureOption.IsVisible = norm == SafetyStandard.Iec62061 && subsystemType != SubsystemType.Evaluation && faultrateOption != CalculationFaultrate.Sil;
					IsoArchitectureOption.IsVisible = norm == SafetyStandard.Iso138491 && subsystemType != SubsystemType.Evaluation && faultrateOption != CalculationFaultrate.Pl;
				}

				// The fault-rate choices are rebuilt only when the standard or subsystem changed,
				// or on a full pass.
				if (sender is null || sender == NormOption || sender == SubsystemOption)
				{
					CalculationFaultRateOption.OnNormChanged(norm, subsystemType);
				}

				var fieldsInformation = new List<FieldInformation>();

				// Both branches need the architecture option and the PL or SIL option to have a
				// selection, even when the architecture picker is hidden.
				if (norm == SafetyStandard.Iso138491)
				{
					var architectureOption = IsoArchitectureOption.SelectedValue!.Value;
					fieldsInformation.AddRange(CalculateFieldInformation(architectureOption, PlOption.SelectedValue!.Value));
				}
				else if (norm == SafetyStandard.Iec62061)
				{
					var architectureOption = IecArchitectureOption.SelectedValue!.Value;
					var dcOption = DcOption.Value;
					fieldsInformation.AddRange(CalculateFieldInformation(architectureOption, (int)dcOption, SilOption.SelectedValue!.Value));
				}

				// With a use case, a base-option pass applies its values twice: once before the
				// selections are read, so they reflect the use case, and again after the
				// fault-rate choices may have been rebuilt.
				if (_useCase != null && isBaseOption)
				{
					CalculateFieldInformationWithUseCase();
				}

				// The list is empty when the standard is neither ISO nor IEC.
				Dialog.UpdateOptions(fieldsInformation);

				// The PFHD description follows SIL under IEC and PL under ISO.
				if (norm == SafetyStandard.Iec62061)
				{
					PfhdOption.UpdateDescription(SilOption);
				}
				else if (norm == SafetyStandard.Iso138491)
				{
					PfhdOption.UpdateDescription(PlOption);
				}
			}
			finally
			{
				_isCalculatingFieldInformation = false;
			}
		}

		/// <summary>
		/// Base options are the ones that decide which fields are relevant. Contains uses the
		/// default equality comparer.
		/// </summary>
		private bool IsBaseOption(OptionViewModel optionViewModel)
		{
			return GetBaseOptions().Contains(optionViewModel);
		}

		private IEnumerable<OptionViewModel> GetBaseOptions()
		{
			yield return NormOption;
			yield return IecArchitectureOption;
			yield return IsoArchitectureOption;
			yield return SubsystemOption;
			yield return CalculationFaultRateOption;
		}

		/// <summary>
		/// Device type 1 carries a finished rating: the fault rate is fixed to SIL or PL by
		/// standard, and the rating, PFHD and T1 are locked. It needs a standard to be selected.
		/// </summary>
		private void CalculateFieldInformationForDeviceType1()
		{
			if (NormOption.SelectedValue.Value == SafetyStandard.Iec62061)
			{
				SelectValue(CalculationFaultRateOption, CalculationFaultrate.Sil);
				SilOption.IsEnabled = false;
				SelectValue(SilOption, _useCase.DeviceType1Parameters.SilCl);
			}
			else if (NormOption.SelectedValue.Value == SafetyStandard.Iso138491)
			{
				SelectValue(CalculationFaultRateOption, CalculationFaultrate.Pl);
				PlOption.IsEnabled = false;
				SelectValue(PlOption, _useCase.DeviceType1Parameters.PL);
			}

			PfhdOption.IsEnabled = false;
			PfhdOption.Value = _useCase.DeviceType1Parameters.Pfhd;
			MaxServiceLifetimeT1Option.IsEnabled = false;
			// The cast drops any fraction of T1.
			MaxServiceLifetimeT1Option.Value = (long)_useCase.DeviceType1Parameters.TmT1;
		}

		/// <summary>
		/// The checks are not exclusive, so every present value is written and locked, but the last
		/// present one picks the fault rate. With LambdaD and Mttfd both set, Mttfd ends up
		/// selected.
		/// </summary>
		private void CalculateFieldInformationForDeviceType2()
		{
			if (!double.IsNaN(_useCase.DeviceType2Parameters.LambdaD))
			{
				SelectValue(CalculationFaultRateOption, CalculationFaultrate.LambdaD);
				LambdaDOption.IsEnabled = false;
				LambdaDOption.Value = _useCase.DeviceType2Parameters.LambdaD;
			}

			if (!double.IsNaN(_useCase.DeviceType2Parameters.Mtbf))
			{
				SelectValue(CalculationFaultRateOption, CalculationFaultrate.Mtbf);
				MtbfOption.IsEnabled = false;
				MtbfOption.Value = (long)_useCase.DeviceType2Parameters.Mtbf;
				RatioOfDangerousFailuresOption.IsEnabled = false;
				// The dangerous-failure ratio goes with Mtbf or Mttf only.
				RatioOfDangerousFailuresOption.Value = ValidateRatioOfDangerousFailure(_useCase.DeviceType2Parameters.Rdf);
			}

			if (!double.IsNaN(_useCase.DeviceType2Parameters.Mttf))
			{
				SelectValue(CalculationFaultRateOption, CalculationFaultrate.Mttf);
				MttfOption.IsEnabled = false;
				MttfOption.Value = (long)_useCase.DeviceType2Parameters.Mttf;
				RatioOfDangerousFailuresOption.IsEnabled = false;
				RatioOfDangerousFailuresOption.Value = ValidateRatioOfDangerousFailure(_useCase.DeviceType2Parameters.Rdf);
			}

			if (!double.IsNaN(_useCase.DeviceType2Parameters.Mttfd))
			{
				SelectValue(CalculationFaultRateOption, CalculationFaultrate.Mttfd);
				MttfdOption.IsEnabled = false;
				MttfdOption.Value = (long)_useCase.DeviceType2Parameters.Mttfd;
			}

			MaxServiceLifetimeT1Option.IsEnabled = false;
			MaxServiceLifetimeT1Option.Value = (long)_useCase.DeviceType2Parameters.TmT1;
		}

		/// <summary>
		/// Unlike type 2, B10 takes precedence and B10D is used only when B10 is NaN.
		/// </summary>
		private void CalculateFieldInformationForDeviceType3()
		{
			if (!double.IsNaN(_useCase.DeviceType3Parameters.B10))
			{
				SelectValue(CalculationFaultRateOption, CalculationFaultrate.B10);
				B10Option.IsEnabled = false;
				B10Option.Value = (long)_useCase.DeviceType3Parameters.B10;
				RatioOfDangerousFailuresOption.IsEnabled = false;
				RatioOfDangerousFailuresOption.Value = ValidateRatioOfDangerousFailure(_useCase.DeviceType3Parameters.Rdf);
			}
			else if (!double.IsNaN(_useCase.DeviceType3Parameters.B10D))
			{
				SelectValue(CalculationFaultRateOption, CalculationFaultrate.B10D);
				B10DOption.IsEnabled = false;
				B10DOption.Value = (long)_useCase.DeviceType3Parameters.B10D;
			}

			MaxServiceLifetimeT1Option.IsEnabled = false;
			MaxServiceLifetimeT1Option.Value = (long)_useCase.DeviceType3Parameters.TmT1;
		}

		/// <summary>
		/// NaN becomes 100; any other value is truncated, so 49.9 gives 49.
		/// </summary>
		private static long ValidateRatioOfDangerousFailure(double rdf)
		{
			if (!double.IsNaN(rdf))
			{
				return (long)rdf;
			}

			return 100;
		}

		private void CalculateFieldInformationWithUseCase()
		{
			OrderNumberOption.Value = _useCase.PartNumber;
			OrderNumberOption.IsEnabled = false;
			OrderNumberOption.IsVisible = true;

			ManufacturerOption.Value = _vdmaInfo.Name;
			ManufacturerOption.IsEnabled = false;
			ManufacturerOption.IsVisible = true;

			CalculateSubsystemWithUseCase();

			if (SubsystemOption.SelectedValue is not null)
			{
				CalculationFaultRateOption.OnNormChanged(NormOption.SelectedValue!.Value, SubsystemOption.SelectedValue!.Value);
			}

			// A built-in use case marks the component as well tried.
			if (_useCase is { IsBuiltIn: true })
			{
				WellTriedComponentsOption.Value = true;
			}

			// Only the first non-null parameter set is applied, checked in the order 1, 2, 3.
			if (_useCase.DeviceType1Parameters != null)
			{
				CalculateFieldInformationForDeviceType1();
			}
			else if (_useCase.DeviceType2Parameters != null)
			{
				CalculateFieldInformationForDeviceType2();
			}
			else if (_useCase.DeviceType3Parameters != null)
			{
				CalculateFieldInformationForDeviceType3();
			}
		}

		/// <summary>
		/// A current selection that matches the use case is kept. Otherwise a use case with several
		/// subsystem types prefers None, so the user must choose, and one with a single type
		/// prefers its match. For example, Detection plus Reaction with nothing selected gives
		/// None.
		/// </summary>
		private void CalculateSubsystemWithUseCase()
		{
			if (SubsystemOption.SelectedValue == null || !IsMatch(SubsystemOption.SelectedValue, _useCase))
			{
				if (_useCase.SubsystemTypes.Count() > 1)
				{
					SubsystemOption.SelectedValue = SubsystemOption.AvailableValues.FirstOrDefault(v => v.Value == SubsystemType.None) ??
													SubsystemOption.AvailableValues.FirstOrDefault(v => IsMatch(v, _useCase));
				}
				else
				{
					SubsystemOption.SelectedValue = SubsystemOption.AvailableValues.FirstOrDefault(v => IsMatch(v, _useCase)) ??
													SubsystemOption.AvailableValues.FirstOrDefault(v => v.Value == SubsystemType.None);
				}
			}

			// A use case with exactly one subsystem type locks the picker.
			SubsystemOption.IsEnabled = _useCase.SubsystemTypes.Count() != 1;
			SubsystemOption.IsVisible = true;
		}

		/// <summary>
		/// None and any unlisted value never match.
		/// </summary>
		private static bool IsMatch(EnumOptionValueViewModel<SubsystemType> value, UseCase useCase)
		{
			return value.Value switch
			{
				SubsystemType.Detection => useCase.IsDetection,
				SubsystemType.Evaluation => useCase.IsEvaluation,
				SubsystemType.Reaction => useCase.IsReaction,
				_ => false
			};
		}
	}
}
