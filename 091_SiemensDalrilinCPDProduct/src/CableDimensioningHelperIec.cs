/*
 * Decides whether an IEC feeder's cables can be dimensioned, runs the calculation when they can,
 * and reports the outcome as a saving result carrying separate status flags for the inside and
 * outside cable sections. TryCalculate first screens the load and feeder with
 * IsCalculationNotSupported and HasMissingDevices, then with the load validator and the data
 * provider. Only when every check passes does DoCalculation build an arg factory, chosen by the
 * feeder's switching technology, check its curve data and pass the args to the controller created
 * in the constructor. Messages from the controller's logger are forwarded to CPDLogger at debug
 * level.
 */
using System;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Logger;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Common.FeatureFlags;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CableDimensioning.Common.Exceptions;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.CableDimensioningCalculation;

namespace Siemens.Dalrilin.CPD.Product
{
	public class CableDimensioningHelperIec : ICableDimensioningHelperIec
	{
		private readonly CableDimensioningController m_Controller;
		private readonly ICpdDataProvider m_DataProvider;
		private readonly ILoadIecValidator m_LoadIecValidator;
		private readonly ICpdFeatureService m_FeatureService;

		public CableDimensioningHelperIec(
			ICpdDataProvider dataProvider,
			ICableDimensioningSettings cableDimensioningSettings,
			ILoadIecValidator loadIecValidator,
			ICpdFeatureService featureService
		)
		{
			m_DataProvider = dataProvider;
			m_LoadIecValidator = loadIecValidator;
			m_FeatureService = featureService;
			m_Controller = new CableDimensioningController(cableDimensioningSettings);
			// Every message raised by the controller's logger is passed on to
			// Logger_LogMessageCreated for as long as this helper's controller exists.
			m_Controller.Logger.LogMessageCreated += Logger_LogMessageCreated;
		}

		/// <summary>
		/// Returns true only when the controller calculation succeeded; results is assigned on
		/// every path, including null inputs, starting from the Failed default.
		/// </summary>
		public bool TryCalculate(IElectricalLoadIec load, IFeederIec feeder, IInfeedIec infeed, out CableDimensioningSavingResult results)
		{
			var calculationResult = CableDimensioningResults.Failed;
			var outsideCalculationStatus = CalculationStatus.Ok;
			var insideCalculationStatus = CalculationStatus.Ok;
			var isSoftStarter = false;

			if (feeder != null && load != null)
			{
				// Unsupported configurations are split in two: with missing devices both statuses
				// become NotSupported, otherwise NotCalculated; both are plain assignments that
				// replace Ok.
				if (IsCalculationNotSupported(load, feeder))
				{
					if (HasMissingDevices(feeder))
					{
						outsideCalculationStatus = CalculationStatus.NotSupported;
						insideCalculationStatus = CalculationStatus.NotSupported;
					}
					else
					{
						outsideCalculationStatus = CalculationStatus.NotCalculated;
						insideCalculationStatus = CalculationStatus.NotCalculated;
					}
				}
				else if (m_LoadIecValidator.Validate(load) == LoadStatus.Ok
				         && !m_DataProvider.HasFeederMissingDevices(feeder))
				{
					// Reached only when the configuration is supported, the load validates as Ok
					// and the data provider reports no missing devices.
					calculationResult = DoCalculation(feeder, infeed, m_DataProvider, ref outsideCalculationStatus, ref insideCalculationStatus);
				}
				else
				{
					// A failed load validation or missing devices flags both sections NotSupported
					// without attempting a calculation.
					insideCalculationStatus = insideCalculationStatus.SetFlag(CalculationStatus.NotSupported);
					outsideCalculationStatus = outsideCalculationStatus.SetFlag(CalculationStatus.NotSupported);
				}

				// Worked out whenever the feeder is present, whether or not a calculation ran,
				// because MapToSavingResult needs it.
				isSoftStarter = feeder.StartType == Cyravex.Plugin.Product.LoadFeeder.StartType.SoftStarter
				                || feeder.IsSoftStarterInsideDelta();
			}
			else
			{
				// A null load or feeder cannot be screened at all, so both sections are flagged
				// NotSupported.
				insideCalculationStatus = insideCalculationStatus.SetFlag(CalculationStatus.NotSupported);
				outsideCalculationStatus = outsideCalculationStatus.SetFlag(CalculationStatus.NotSupported);
			}

			results = calculationResult.MapToSavingResult(isSoftStarter);
			// The statuses collected above are assigned after mapping, so they are what the caller
			// sees.
			results.InsideCalculationStatus = insideCalculationStatus;
			results.OutsideCalculationStatus = outsideCalculationStatus;
			return calculationResult.Success;
		}

		/// <summary>
		/// Missing or invalid curve data flags MissingCurveData and skips the controller. Otherwise
		/// a failed calculation, thrown or returned, flags NotSupported, and a successful one gets
		/// the let-through-energy curve model appended to its curve data.
		/// </summary>
		private CableDimensioningResults DoCalculation(IFeederIec feeder, IInfeedIec infeed, ICpdDataProvider dataProvider,
			ref CalculationStatus outsideCalculationStatus, ref CalculationStatus insideCalculationStatus)
		{
			var calculationResult = CableDimensioningResults.Failed;
			var argFactory = GetArgFactory(dataProvider, feeder, infeed);

			argFactory.LogConfiguration();

			if (argFactory.IsCurveDataMissing || !argFactory.CurveDataIsValid)
			{
				outsideCalculationStatus = outsideCalculationStatus.SetFlag(CalculationStatus.MissingCurveData);
				insideCalculationStatus = insideCalculationStatus.SetFlag(CalculationStatus.MissingCurveData);
			}
			else
			{
				argFactory.CurveDataValidator?.LogCurveInfos();
				// Only these two exception types are caught and logged, leaving calculationResult
				// as Failed; any other exception propagates out of TryCalculate.
				try
				{
					var args = argFactory.GetArgs();
					calculationResult = m_Controller.Calculate(args);
				}
				catch (CableDimensioningException ex)
				{
					CPDLogger.Error(ex, $"Error during Calculation (devices: {argFactory.Configuration}");
				}
				catch (NotSupportedException ex)
				{
					CPDLogger.Error(ex, $"Calculation not supported (devices: {argFactory.Configuration}");
				}

				if (!calculationResult.Success)
				{
					outsideCalculationStatus = outsideCalculationStatus.SetFlag(CalculationStatus.NotSupported);
					insideCalculationStatus = insideCalculationStatus.SetFlag(CalculationStatus.NotSupported);
				}
				else
				{
					calculationResult.CurveData.Add(argFactory.CurveDataValidator?.CurveData?.LetThroughEnergy?.Curve.Model);
				}
			}

			return calculationResult;
		}

		/// <summary>
		/// Hybrid switching technology selects the ET200SP factory and every other technology the
		/// default one. The type is resolved by its full name and must offer a constructor taking
		/// (dataProvider, feeder, infeed); the as cast yields null if the created object does not
		/// implement IArgFactory.
		/// </summary>
		private static IArgFactory GetArgFactory(ICpdDataProvider dataProvider, IFeederIec feeder, IInfeedIec infeed)
		{
			var argFactoryName = "Siemens.Dalrilin.CPD.Product.ArgFactoryDefault";
			if (feeder.SwitchingTechnology == CPD.Common.FeederSwitchingTechnology.Hybrid)
			{
				argFactoryName = "Siemens.Dalrilin.CPD.Product.ArgFactoryET200SP";
			}
			return Activator.CreateInstance(Type.GetType(argFactoryName), dataProvider, feeder, infeed) as IArgFactory;
		}

		private void Logger_LogMessageCreated(object sender, LogMessageCreatedEventArgs e)
		{
			CPDLogger.Debug(e.Message.CompleteLine);
		}

		/// <summary>
		/// Applies only to protected feeders. User-defined loads without a short-circuit protection
		/// device, and hybrid starters without a tripping class, count as not missing, so
		/// TryCalculate reports them as NotCalculated instead of NotSupported.
		/// </summary>
		private bool HasMissingDevices(IFeederIec feeder)
		{
			if (feeder.ProtectionType != Cyravex.Plugin.Product.LoadFeeder.ProtectionType.None)
			{
				if (feeder.AssociatedLoad?.IsUserDefinedLoad == true && feeder.UserDefinedConfig?.ShortCircuitProtectionDeviceType == ShortCircuitProtectionDeviceType.None)
				{
					return false;
				}
				if (IsHybridStarterWithoutTrippingClass(feeder))
				{
					return false;
				}
				return m_DataProvider.HasFeederMissingDevices(feeder);
			}

			return false;
		}

		/// <summary>
		/// True when the feeder has no protection, for a user-defined load without a short-circuit
		/// protection device, for a soft starter that is not current limiting, or for a power
		/// socket while the feature flag is off. Otherwise it is true only for a FeederIecModel
		/// whose OverloadClass is None. Example: a protected motor feeder modelled as
		/// FeederIecModel with OverloadClass None gives true, while any other ICpdFeeder
		/// implementation gives false.
		/// </summary>
		private bool IsCalculationNotSupported(ICpdElectricalLoad load, ICpdFeeder feeder)
		{
			if (feeder.ProtectionType != Cyravex.Plugin.Product.LoadFeeder.ProtectionType.None)
			{
				if (load.IsUserDefinedLoad
					&& feeder.UserDefinedConfig?.ShortCircuitProtectionDeviceType == ShortCircuitProtectionDeviceType.None)
				{
					return true;
				}
				if (!IsCalculationNotSupportedForSoftStarters(feeder)
					&& !IsCalculationNotSupportedForPowerSocket(load))
				{
					return feeder is FeederIecModel { OverloadClass: CpdOverloadClass.None };
				}
			}

			return true;
		}

		private static bool IsCalculationNotSupportedForSoftStarters(ICpdFeeder feeder)
		{
			// Without an associated load there is no load type to test, so the feeder is not
			// excluded here.
			if (feeder.AssociatedLoad == null)
			{
				return false;
			}
			// Soft-started motor loads are unsupported unless the simulation marks them as current
			// limiting.
			if (feeder.AssociatedLoad.LoadType == CpdElectricalLoadType.MotorSoftStarted
				&& !feeder.AssociatedLoad.StsSimulationState.ApplicationParameters.IsCurrentLimiting)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Power-socket loads become supported only once the
		/// EnablePowerSocketCableDimensioningFeatureFlag is enabled.
		/// </summary>
		private bool IsCalculationNotSupportedForPowerSocket(ICpdElectricalLoad load)
		{
			return load.IsPowerSocketLoad && !m_FeatureService.IsEnabled<EnablePowerSocketCableDimensioningFeatureFlag>();
		}

		private static bool IsHybridStarterWithoutTrippingClass(IFeederIec feeder)
		{
			if (feeder.SwitchingTechnology == FeederSwitchingTechnology.Hybrid && feeder.OverloadClass == CpdOverloadClass.None)
			{
				return true;
			}
			return false;
		}
	}
}
