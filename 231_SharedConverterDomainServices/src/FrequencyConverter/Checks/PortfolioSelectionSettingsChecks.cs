/*
 * Compares a converter's product and portfolio data with the user's portfolio selection and
 * reports technology, series and certificate results as ValidationResult values.
 * CheckAgainstAllPortfolioSettings runs the three checks in turn and packs them into a status
 * object; a null selection makes all three Irrelevant. Each technology criterion set to Any or
 * None is skipped. Missing product data yields Error, except for certificates, where missing data
 * passes.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Converter.DomainModel.Common.Validation;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Converter.DomainServices.FrequencyConverter.Checks
{
	/// <summary>
	/// Implementation of the checks on the portfolio selection settings for frequency converters.
	/// </summary>
	public static class PortfolioSelectionSettingsChecks
	{
		#region public static methods

		/// <summary>
		/// Checks if the provided project engineering settings match the possible variations of the frequency converter and the chosen portfolio.
		/// </summary>
		/// <param name="freqConvProductData">The product and portfolio data of the frequency converter.</param>
		/// <param name="portfolioSelectionSettings">The chosen portfolio settings.</param>
		/// <param name="ignoreCheckSeries">The series check ignored.</param>
		/// <returns>The results of the checks of the portfolio selection settings in comparison to all possible options of the frequency converter.</returns>
		public static DimensioningStatusPortfolioSettings CheckAgainstAllPortfolioSettings(FreqConvProductData freqConvProductData, FreqConvPortfolioSelectionSettings portfolioSelectionSettings, bool ignoreCheckSeries)
		{
			if (portfolioSelectionSettings == null)
			{
				return new DimensioningStatusPortfolioSettings(ValidationResult.Irrelevant, ValidationResult.Irrelevant, ValidationResult.Irrelevant);
			}

			// Null portfolio data gives Error here rather than an exception.
			var okTechnology = CheckTechnology(freqConvProductData?.PortfolioData, portfolioSelectionSettings);

			var okSeries = ValidationResult.Ok;
			// When ignoreCheckSeries is set, the series result is Ok without looking at the
			// product.
			if (!ignoreCheckSeries)
			{
				okSeries = CheckSeries(freqConvProductData, portfolioSelectionSettings.Series);
			}

			var okProductCertificates = 
				CheckProductCertificates(
					freqConvProductData?.PortfolioData?.Certificates, 
					portfolioSelectionSettings.Certificates
				);

			return new DimensioningStatusPortfolioSettings(okTechnology, okSeries, okProductCertificates);
		}

		/// <summary>
		/// Combines five independent criteria, and a single failing one makes the whole technology
		/// result Error.
		/// </summary>
		private static ValidationResult CheckTechnology(ProductPortfolioData freqConvPortfolioData, FreqConvPortfolioSelectionSettings portfolioSelectionSettings)
		{
			if (freqConvPortfolioData == null)
			{
				return ValidationResult.Error;
			}

			var okFieldbus = true;
			// Any accepts every fieldbus; otherwise the chosen one must be in the converter's
			// list.
			if (portfolioSelectionSettings.Fieldbus != TechnologyFieldbus.Any)
			{
				okFieldbus = freqConvPortfolioData.Fieldbus.Contains(portfolioSelectionSettings.Fieldbus);
			}

			var okRegenerativeBrake = true;
			if (portfolioSelectionSettings.RegenerativeBrake != TechnologyRegenerativeBrake.Any)
			{
				// The regenerative brake must match exactly, since it is a single value, not a
				// list.
				okRegenerativeBrake = (freqConvPortfolioData.RegenerativeBrake ==
									   portfolioSelectionSettings.RegenerativeBrake);
			}

			var okSafety = true;
			if (portfolioSelectionSettings.Safety != SafetyFunctions.None)
			{
				// Both flag values are turned into their comma-separated names with spaces removed
				// and compared as sets. The choice passes only when every chosen name is among the
				// available ones, e.g. available A, B, C and chosen A, C give an intersection of
				// 2, equal to the chosen count.
				var availableSafety = freqConvPortfolioData.SafetyFunctions.ToString().Replace(" ", "").Split(',');
				var chosenSafety = portfolioSelectionSettings.Safety.ToString().Replace(" ", "").Split(',');
				okSafety = availableSafety.Intersect(chosenSafety).Count() == chosenSafety.Length;
			}

			var okMotionControl = true;
			if (portfolioSelectionSettings.MotionControl != TechnologyMotionControl.Any)
			{
				okMotionControl = freqConvPortfolioData.MotionControl.Contains(portfolioSelectionSettings.MotionControl);
			}

			var okControlModeBySpeed = true;
			switch (portfolioSelectionSettings.SpeedControlMode)
			{
				// speed control without any limitations.
				case TechnologySpeedControlMode.Any:
					okControlModeBySpeed = true;
					break;
				// speed control as only V/f.
				case TechnologySpeedControlMode.FrequencyControlled:
					okControlModeBySpeed = freqConvPortfolioData.SpeedControlMode.Contains(ControlMode.V_f);
					break;
				case TechnologySpeedControlMode.SpeedControlWithEncoder:
				case TechnologySpeedControlMode.SpeedControlWithEncoderVector:
				case TechnologySpeedControlMode.SpeedControlWithEncoderServo:
					// Encoder-based modes accept either Vector or V_f support.
					okControlModeBySpeed = freqConvPortfolioData.SpeedControlMode.Contains(ControlMode.Vector)||
										   freqConvPortfolioData.SpeedControlMode.Contains(ControlMode.V_f);
					break;
				case TechnologySpeedControlMode.SensorlessSpeedControl:
					// Sensorless control also accepts a converter listing ControlMode.None.
					okControlModeBySpeed = freqConvPortfolioData.SpeedControlMode.Contains(ControlMode.None)||
										   freqConvPortfolioData.SpeedControlMode.Contains(ControlMode.Vector) ||
										   freqConvPortfolioData.SpeedControlMode.Contains(ControlMode.V_f);
					break;
				default:
					// A new enum value without a case here throws rather than passing silently.
					throw new System.InvalidOperationException("Unknown TechnologySpeedControlMode.");
			}

			if (!(okFieldbus && okRegenerativeBrake && okSafety && okMotionControl && okControlModeBySpeed))
			{
				return ValidationResult.Error; // selected portfolio technology is not possible
			}

			return ValidationResult.Ok;
		}

		private static ValidationResult CheckSeries(FreqConvProductData freqConvProductData, IReadOnlyList<int> freqConvSeries)
		{
			// Missing general data, or a null or empty series selection, is an Error, so an empty
			// selection matches no converter.
			if (freqConvProductData?.GeneralData == null ||
				freqConvSeries == null ||
				freqConvSeries.Count == 0)
			{
				return ValidationResult.Error;
			}

			return !freqConvSeries.Contains(freqConvProductData.GeneralData.SeriesId) 
				? ValidationResult.Error 
				: ValidationResult.Ok;
		}

		public static ValidationResult CheckProductCertificates(ProductCertificates? freqConvProductCertificates, ProductCertificates portfolioProductCertificates)
		{
			// Null or None converter certificates pass whatever the selection is.
			if (freqConvProductCertificates.HasValue)
			{
				if ((ProductCertificates.None != freqConvProductCertificates.Value))
				{
					var freqConvCertificate = (uint)freqConvProductCertificates.Value;
					var portfolioSelectionCertificate = (uint)portfolioProductCertificates;
					// Every selected certificate bit must be set on the converter. Selection
					// 0b0101 against converter 0b0111 gives 0b0101 and passes; against 0b0011 it
					// gives 0b0001 and fails. A selection of 0 always passes.
					var result = (portfolioSelectionCertificate & freqConvCertificate);
					if (result != portfolioSelectionCertificate)
					{
						return ValidationResult.Error;
					}
				}
			}
			return ValidationResult.Ok;
		}

		#endregion
	}
}
