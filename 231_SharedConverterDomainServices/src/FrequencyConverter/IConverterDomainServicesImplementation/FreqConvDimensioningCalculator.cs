/*
 * Computes the derated ratings and currents of one frequency converter product and supplies the
 * data a DC link power calculation needs. Calculate is the core: it loads the product's catalog
 * data, derives the voltages, and resolves the control mode and pulse frequency. It can also query
 * the configurator, then runs the derating and current calculators. Each public method reruns
 * Calculate and picks parts of its result, so nothing is kept between calls. Equality, hashing and
 * cloning cover the nine input fields, while the database adapter and configurator are shared
 * as-is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Converter.DomainServices.Common.ConfigurationConsequences;
using Shared.Converter.DomainServices.Common.CurrentCalculation;
using Shared.Converter.DomainServices.Common.Derating;
using Shared.Converter.DomainServices.Common.VoltageCalculation;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.DCLink.DomainServices.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainServices.FrequencyConverter.IConverterDomainServicesImplementation
{
	/// <summary>
	/// Implements both the general dimensioning interface and the DC link one, so one instance can
	/// be used and cloned through either.
	/// </summary>
	public class FreqConvDimensioningCalculator : EqualityComparerBase<FreqConvDimensioningCalculator>, IConverterDimensioningCalculator, IConverterDimensioningCalculatorForDcLink
	{
		#region Constructor

		/// <summary>
		/// Stores every argument by reference without validation; configInputBuilder and
		/// simpleLoadCurrents may be null, and a null config input builder makes Calculate skip the
		/// configurator.
		/// </summary>
		public FreqConvDimensioningCalculator(
			IDBAdapterForFreqConv dBAdapterForFreqConv,
			IConfigurator configurator,
			IConfigInputBuilder? configInputBuilder,
			IMotorData4ConverterDimensioning motorData,
			ILowOutputFrequencyAndIgbtDataProvider lowOutputFrequencyAndIgbtDataProvider,
			FreqConvProductId productId,
			BasePortfolioSelectionSettings portfolioSelectionSettings,
			DimensioningSpecifications dimensioningSpecifications,
			ConverterSettings converterSettings,
			SimpleLoadCurrents? simpleLoadCurrents,
			SimplePowerSelection simplePowerSelection)
		{
			_dbAdapterForFreqConv = dBAdapterForFreqConv;
			_configurator = configurator;
			_configInputBuilder = configInputBuilder;
			_motorData = motorData;
			_lowOutputFrequencyAndIgbtDataProvider = lowOutputFrequencyAndIgbtDataProvider;
			_productId = productId;
			_portfolioSelectionSettings = portfolioSelectionSettings;
			_dimensioningSpecifications = dimensioningSpecifications;
			_converterSettings = converterSettings;
			_simpleLoadCurrents = simpleLoadCurrents;
			_simplePowerSelection = simplePowerSelection;
		}

		#endregion

		#region IConverterDimensioningCalculator - Public 

		/// <summary>
		/// Calculates the currents for this converter data
		/// </summary>
		/// <param name="cancelToken">Cancel token for EC requests</param>
		/// <returns>
		/// Tuple
		///		First item: Continuous current
		///		Second item: input rated current
		///		Third item: input maximum current
		/// </returns>
		public (double? motorCurrent, double? maxMotorCurrent, double? maxMotorRegenerativeCurrent) GetCurrents(CancellationToken cancelToken)
		{
			(var adjustedData, var currentData) = Calculate(cancelToken);
			// Maps the results by position: the first is the continuous current from the currents
			// data, the second the adjusted rated current and the third the adjusted maximum
			// current, each null when the product is unknown.
			return (currentData?.ContinuousCurrent, adjustedData?.AdjustedRatedCurrent, adjustedData?.AdjustedMaxCurrent);
		}

		/// <summary>
		/// Calculates the maximum currents of this converter data
		/// </summary>
		/// <param name="cancelToken">Cancel token for EC requests</param>
		/// <returns>
		/// Tuple
		///		First item: Adjusted maximum current
		///		Second item: Maximum regenerative current
		/// </returns>
		public (double? maxMotorCurrent, double? maxMotorRegenerativeCurrent) GetMaximumCurrents(CancellationToken cancelToken)
		{
			// Runs the full calculation even though only the adjusted data is used; for an unknown
			// product both values come back null.
			var adjustedData = Calculate(cancelToken).AdjustedData;
			return (adjustedData?.AdjustedMaxCurrent, adjustedData?.MaxRegenerativeCurrent);
		}

		/// <summary>
		/// Gets the converter data needed for DC link power calculation
		/// </summary>
		/// <returns>
		/// Converter data for the DC link power calculation, or null if the product is unknown
		/// </returns>
		public ConverterDataForDCLinkPowerCalculation? GetConverterDataForDCLinkPower()
		{
			// Returns null before any calculation when the product id has no catalog entry.
			var productData = _dbAdapterForFreqConv.GetConverter(_productId);
			if (productData == null)
			{
				return null;
			}
			// Uses the same voltage derivation as GetCalculatedVoltages, so terminal and DC link
			// voltages match those used inside Calculate.
			var motorVoltages = MotorVoltageCalculator.GetCalculatedMotorVoltages(
				_portfolioSelectionSettings.ConverterVoltageData.PermanentlyDivergentSupplyVoltage,
				productData.ElectricalData.ReferenceVoltage,
				productData.ElectricalData.OutputVoltageWithoutPulseEdgeModulation,
				productData.ElectricalData.DCLinkVoltage,
				_portfolioSelectionSettings.ConverterVoltageData.LineVoltageWithSTF,
				new ConverterSeriesInfo(productData.GeneralData.SeriesId, productData.GeneralData.Series));

			// Calculate runs here without a cancellation token and loads the product data a second
			// time; only its adjusted rated power is passed on together with the simple power
			// selection.
			var simplePowerValues = new ConverterPowerValuesForDcLink(Calculate(CancellationToken.None).AdjustedData.AdjustedRatedPower, _simplePowerSelection);


			// An efficiency missing from the electrical data falls back to 100.
			return new ConverterDataForDCLinkPowerCalculation(
				motorVoltages.TerminalVoltage,
				productData.GeneralData.SeriesId,
				motorVoltages.DcLinkVoltage,
				productData.ElectricalData?.Efficiency?.Value ?? 100,
				simplePowerValues);
		}

		#endregion

		#region IConverterDimensioningCalculator - Clone 
		/// <inheritdoc />
		public new IConverterDimensioningCalculator Clone()
		{
			// Both Clone overloads route through CloneInternal, so either interface yields an
			// equivalent copy.
			return CloneInternal();
		}
		/// <inheritdoc />
		IConverterDimensioningCalculatorForDcLink ICloneable<IConverterDimensioningCalculatorForDcLink>.Clone()
		{
			return CloneInternal();
		}

		/// <summary>
		/// Shares the database adapter and configurator with the copy, and clones every other input
		/// through CloneSafe; these are exactly the fields that Equals compares.
		/// </summary>
		private FreqConvDimensioningCalculator CloneInternal()
		{
			return new FreqConvDimensioningCalculator(
				_dbAdapterForFreqConv, 
				_configurator, 
				_configInputBuilder.CloneSafe(), 
				_motorData.CloneSafe<IMotorData4ConverterDimensioning>(), 
				_lowOutputFrequencyAndIgbtDataProvider.CloneSafe(), 
				_productId?.Clone(), 
				(_portfolioSelectionSettings as FreqConvPortfolioSelectionSettings).CloneSafe(),
				_dimensioningSpecifications.CloneSafe(),
				_converterSettings.CloneSafe(),
				_simpleLoadCurrents.CloneSafe(),
				_simplePowerSelection.CloneSafe());
		}

		#endregion

		#region EqualityComparerBase

		/// <summary>
		/// Compares the nine input fields with their default equality comparers and leaves the
		/// database adapter and configurator out. Two calculators built on different adapters can
		/// therefore still be equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is not FreqConvDimensioningCalculator other) return false;
			if (ReferenceEquals(this, other)) return true;

			if (!EqualityComparer<IConfigInputBuilder?>.Default.Equals(
				_configInputBuilder, other._configInputBuilder)) return false;
			if (!EqualityComparer<IMotorData4ConverterDimensioning>.Default.Equals(
				_motorData, other._motorData)) return false;
			if (!EqualityComparer<ILowOutputFrequencyAndIgbtDataProvider>.Default.Equals(
				_lowOutputFrequencyAndIgbtDataProvider, other._lowOutputFrequencyAndIgbtDataProvider)) return false;
			if (!EqualityComparer<FreqConvProductId>.Default.Equals(
				_productId, other._productId)) return false;
			if (!EqualityComparer<BasePortfolioSelectionSettings>.Default.Equals(
				_portfolioSelectionSettings, other._portfolioSelectionSettings)) return false;
			if (!EqualityComparer<DimensioningSpecifications>.Default.Equals(
				_dimensioningSpecifications, other._dimensioningSpecifications)) return false;
			if (!EqualityComparer<ConverterSettings>.Default.Equals(
				_converterSettings, other._converterSettings)) return false;
			if (!EqualityComparer<SimpleLoadCurrents?>.Default.Equals(
				_simpleLoadCurrents, other._simpleLoadCurrents)) return false;
			if (!EqualityComparer<SimplePowerSelection>.Default.Equals(
				_simplePowerSelection, other._simplePowerSelection)) return false;

			return true;
		}

		/// <summary>
		/// Hashes the same nine fields that Equals compares, keeping equal instances at equal hash
		/// codes.
		/// </summary>
		public override int GetHashCode()
		{
			var hash = new HashCode();
			hash.Add(_configInputBuilder);
			hash.Add(_motorData);
			hash.Add(_lowOutputFrequencyAndIgbtDataProvider);
			hash.Add(_productId);
			hash.Add(_portfolioSelectionSettings);
			hash.Add(_dimensioningSpecifications);
			hash.Add(_converterSettings);
			hash.Add(_simpleLoadCurrents);
			hash.Add(_simplePowerSelection);

			return hash.ToHashCode();
		}
		#endregion

		#region Private methods
		/// <summary>
		/// Calculate the adjusted properties and currents of this converter data according to the ambient conditions.
		/// </summary>
		/// <returns>Adjusted data objects</returns>
		private (ConverterAdjustedData? AdjustedData, ConverterCurrentsData? CurrentsData) Calculate(CancellationToken cancelToken)
		{
			// An unknown product ends the calculation with both results null, which the public
			// methods pass through as null values.
			var productData = _dbAdapterForFreqConv.GetConverter(_productId);
			if (productData == null)
			{
				return (null, null);
			}
			var externalVoltages = GetCalculatedVoltages(productData);
			// Stays null unless the configurator is consulted below, in which case it becomes its
			// maximum output frequency limit.
			SZDouble? maxOutputFrequreq = null;

			// A null builder yields a null config input, the simple selection path where no
			// configurator status and no pulse frequency choice exist.
			var configInput = _configInputBuilder?.CreateConfigInput();

			ConverterConfigurationConsequences configConsequence = null;

			var selectedControlMode = _converterSettings?.SelectedControlMode;
			var supportedControlModes = _dbAdapterForFreqConv.GetSupportedControlModes(productData.GeneralData.OrderNumber, productData.GeneralData.ShortOptions, productData.GeneralData.SeriesId);
			// Falls back to the lowest supported control mode by sort order when none is chosen or
			// the chosen one is not supported for this order number, options and series.
			if (selectedControlMode == null || !supportedControlModes.Contains(selectedControlMode.Value))
			{
				selectedControlMode = supportedControlModes.OrderBy(x => x).FirstOrDefault();
			}

			// PulseFrequency won't be available when using simple voltage selection; therefore using 0 as second parameter
			var converterSettings = new ConverterSettings(selectedControlMode.Value, configInput == null ? 0 : _converterSettings?.SelectedPulseFrequency);

			// Motor data is requested at the derived terminal voltage and the product's series,
			// and it provides the minimum permissible pulse frequency used in the next two steps.
			var motorDataForConverterDimensioning = _motorData.GetMotorDataForConverterDimensioning(externalVoltages.TerminalVoltage, productData.GeneralData.SeriesId, cancelToken);
			// Lists the catalog pulse frequencies for the resolved control mode, passing the
			// motor's minimum permissible pulse frequency to the lookup.
			var possiblePulseFrequencies = GetPossiblePulseFrequenciesByControlMode(productData, (double?)motorDataForConverterDimensioning?.MinimumPermissiblePulseFrequency, converterSettings.SelectedControlMode);
			// Combines the possible pulse frequencies, the settings, the factory pulse frequency
			// and the motor's frequency requirements into the required pulse frequency and
			// continuous output frequency.
			var frequencies = Common.CommonConverterCalculations.GetFrequencies(
				possiblePulseFrequencies,
				converterSettings,
				productData.GeneralData.PulseFrequencyFactorySetting,
				_motorData.GetMaximumRequiredOutputFrequency(externalVoltages.TerminalVoltage, productData.GeneralData.SeriesId),
				(double?)motorDataForConverterDimensioning?.MinimumPermissiblePulseFrequency,
				_motorData.GetFrequencyAtOperationPoint(externalVoltages.TerminalVoltage, productData.GeneralData.SeriesId),
				_motorData.IsSiemensMotor(),
				_motorData.HasMotorEncoder());

			if (configInput != null)
			{
				// Turns the configurator status for the order numbers into configuration
				// consequences, which supply pulse frequency bounds and an output frequency limit.
				configConsequence = ExtractConverterConfigurationConsequences.ExtractDimensioningData(
					_configurator?.GetStatus(
						configInput.OrderNumbers,
						configInput.ConfigContext,
						configInput.CultureInfo, cancelToken));

				maxOutputFrequreq = configConsequence?.MaxOutputFrequencyLimit;
			}

			// The last limit is always null; the configurator bounds are null whenever no config
			// input exists, leaving only the motor-derived limits.
			var frequencyLimits = new RelevantPulseFrequencyLimits((SZDouble?)frequencies.MinimumRequiredPulseFrequency, frequencies.MinimumPermissiblePulseFrequency, configConsequence?.MaxPulseFrequency, configConsequence?.MinPulseFrequency, null);
			// Picks the catalog pulse frequency entry that fits the selected pulse frequency and
			// all the limits above, for the resolved control mode.
			var selectedPulseFrequencyData = Common.CommonConverterCalculations.GetRelevantPulseFrequencyData(_dbAdapterForFreqConv, productData, converterSettings.SelectedPulseFrequency, frequencyLimits, converterSettings.SelectedControlMode);

			LowOutputFrequencyAndIgbtData? lowOutputFrequencyAndIgbtData = null;
			MotorCurrentsForConverterDimensioning? motorCurrents = null;

			// Without dimensioning specifications the IGBT derating curves and motor currents stay
			// null and the derating and current calculations receive nulls.
			if (_dimensioningSpecifications != null)
			{
				lowOutputFrequencyAndIgbtData = _lowOutputFrequencyAndIgbtDataProvider.GetLowOutputFrequencyAndIgbtData(productData.GeneralData.SeriesId,
					productData.GeneralData.IgbtType,
					_dimensioningSpecifications,
					externalVoltages);

				motorCurrents = _lowOutputFrequencyAndIgbtDataProvider.GetMotorCurrents(productData.GeneralData.SeriesId);
			}

			// Derating factors combine the product's curve data, ambient conditions, the supply
			// voltage (asserted non-null), IGBT curves, the selected catalog pulse frequency, the
			// catalog rated current and any power derating factor.
			DeratingFactors deratingFactors = ConverterDerating.GetDeratingFactors(
				productData.DeratingCurveData,
				_portfolioSelectionSettings.AmbientConditions,
				_portfolioSelectionSettings.ConverterVoltageData.PermanentlyDivergentSupplyVoltage!.Value,
				_dimensioningSpecifications,
				lowOutputFrequencyAndIgbtData?.IgbtDeratingCurves,
				motorCurrents,
				selectedPulseFrequencyData?.PulseFrequencyCatalogData?.PulseFrequency.Value,
				productData.ElectricalData.RatedCurrent.Value,
				productData.GeneralData.PowerDeratingFactor?.Value);

			// Reluctance motors may use a dedicated rated current, see GetRatedCurrent.
			var selectedRatedCurrent = GetRatedCurrent(productData);

			// Applies the derating factors to the catalog currents and power; the output frequency
			// is bounded by both the catalog pulse frequency entry and the configurator limit.
			// Only the adjusted data part of the result is used.
			var adjustedData = ConverterDerating.CalculateAdjustedData(
				selectedRatedCurrent,
				productData.ElectricalData.RatedPower,
				productData.ElectricalData.MaxCurrent,
				productData.ElectricalData.MaxRegenerativeCurrent,
				productData.ElectricalData.LowOverloadCurrent,
				productData.ElectricalData.HighOverloadCurrent,
				deratingFactors,
				selectedPulseFrequencyData?.PulseFrequencyCatalogData?.MaxOutputFrequency,
				maxOutputFrequreq,
				productData.GeneralData.TypeOfConstruction,
				_dimensioningSpecifications).AdjustedData;

			// Uses the catalog pulse frequency converted to int when one was selected, otherwise
			// the user's setting. Convert.ToInt32 rounds to nearest even, so 4.0 gives 4 and 2.5
			// gives 2.
			var selectedPulseFrequency = selectedPulseFrequencyData?.PulseFrequencyCatalogData?.PulseFrequency == null ? _converterSettings?.SelectedPulseFrequency : Convert.ToInt32(selectedPulseFrequencyData.PulseFrequencyCatalogData.PulseFrequency.Value);

			// Current calculation gets the derated rated and max currents, the continuous output
			// frequency, the thermal time constant (asserted non-null) and whether the motor is
			// synchronous.
			var currentsData = ConverterCurrentCalculator.CalculateCurrents(
				motorCurrents,
				_dimensioningSpecifications,
				lowOutputFrequencyAndIgbtData,
				_simpleLoadCurrents,
				frequencies.OutputFrequencyContinuous,
				adjustedData.AdjustedRatedCurrent,
				adjustedData.AdjustedMaxCurrent,
				productData.EnvironmentalConstraints!.ThermalTimeConstant,
				selectedPulseFrequency,
				_motorData.GetMotorTechnology() == MotorTechnology.Synchron);

			// Only the converter currents part of the calculator result is returned.
			return (adjustedData, currentsData.converterCurrentsData);
		}

		/// <summary>
		/// Gets the calculated external voltages for the specified product and portfolio selection settings
		/// </summary>
		/// <param name="productData">Product data from sdb</param>
		/// <returns>Calculated voltages</returns>
		private CalculatedVoltages GetCalculatedVoltages(FreqConvProductData productData)
		{
			// Terminal and DC link voltages follow from the divergent supply voltage, the catalog
			// reference, output and DC link voltages, the line voltage and the series.
			return MotorVoltageCalculator.GetCalculatedMotorVoltages(
				_portfolioSelectionSettings.ConverterVoltageData.PermanentlyDivergentSupplyVoltage,
				productData.ElectricalData.ReferenceVoltage,
				productData.ElectricalData.OutputVoltageWithoutPulseEdgeModulation,
				productData.ElectricalData.DCLinkVoltage,
				_portfolioSelectionSettings.ConverterVoltageData.LineVoltageWithSTF,
				new ConverterSeriesInfo(productData.GeneralData.SeriesId, productData.GeneralData.Series));
		}

		/// <summary>
		/// Returns the rated current
		/// </summary>
		/// <param name="productData">Product data from sdb</param>
		/// <returns>Rated current</returns>
		private SZDouble GetRatedCurrent(FreqConvProductData productData)
		{
			// The reluctance rated current is used only when the motor is a reluctance motor and
			// the catalog holds that value; otherwise the standard rated current applies.
			if (_motorData.IsReluctanceMotor() && productData.ElectricalData.RatedCurrent4ReluctanceSystem != null)
			{
				return productData.ElectricalData.RatedCurrent4ReluctanceSystem.Value;
			}
			return productData.ElectricalData.RatedCurrent;
		}

		private IEnumerable<int> GetPossiblePulseFrequenciesByControlMode(FreqConvProductData productData, double? minimumPermissiblePulseFrequency, ControlMode? controlMode)
		{
			// No control mode means no pulse frequencies, so the database is not queried.
			if (controlMode == null)
			{
				return Array.Empty<int>();
			}
			return _dbAdapterForFreqConv.GetPossiblePulseFrequenciesByControlMode(productData.GeneralData.OrderNumber, productData.GeneralData.ShortOptions, productData.GeneralData.SeriesId, controlMode, minimumPermissiblePulseFrequency);
		}
		#endregion

		#region field definitions

		/// <summary>
		/// Shared between clones and excluded from equality and hashing, like the configurator.
		/// </summary>
		private readonly IDBAdapterForFreqConv _dbAdapterForFreqConv;
		private readonly IConfigurator _configurator;
		/// <summary>
		/// Null selects the simple selection path in Calculate: no configurator query and pulse
		/// frequency 0.
		/// </summary>
		private readonly IConfigInputBuilder? _configInputBuilder;
		private readonly IMotorData4ConverterDimensioning _motorData;
		private readonly ILowOutputFrequencyAndIgbtDataProvider _lowOutputFrequencyAndIgbtDataProvider;
		/// <summary>
		/// Key for every catalog lookup; an unknown id makes all calculations return null.
		/// </summary>
		private readonly FreqConvProductId _productId;
		private readonly BasePortfolioSelectionSettings _portfolioSelectionSettings;
		private readonly DimensioningSpecifications _dimensioningSpecifications;
		/// <summary>
		/// Holds the user's choices; Calculate builds its own settings from them, replacing an
		/// unsupported control mode.
		/// </summary>
		private readonly ConverterSettings _converterSettings;
		/// <summary>
		/// Optional load currents passed straight to the current calculation.
		/// </summary>
		private readonly SimpleLoadCurrents? _simpleLoadCurrents;
		private readonly SimplePowerSelection _simplePowerSelection;
		#endregion
	}
}
