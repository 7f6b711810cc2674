using System;
using System.Linq;

using Siemens.Sizer.ConfigurationEngineInterface.Implementation;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainModel.Commons.Validation;

using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.MagicFuzzyDimensioningSpecifications;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.AdoptMagicFuzzyDimensioningSpecifications;
using Shared.Motor.DomainServices.Filter;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.PowerCalculations;

namespace Shared.Motor.ApplicationServices.Common
{
    /// <summary>
    /// Common functions for handling services.
    /// </summary>
    public static class CommonFunctions
    {
        /// <summary>
        /// Determines the product filter settings for the specified motor.
        /// </summary>
        /// <param name="productFilterSettings">The product filter settings from the UI.</param>
        /// <param name="motorSeries">The motor series filter.</param>
        /// <returns>The product filter settings.</returns>
        public static ProductFilterSettings DetermineProductFilterSettings(ProductFilterSettings productFilterSettings,
            System.Collections.Generic.List<SeriesInformation> motorSeries)
        {
            return Helper.DetermineMotorProductFilterSettings(productFilterSettings, motorSeries);
        }

        /// <summary>
        /// Determines and returns the gearbox product filter settings based on the provided product filter settings and gearbox series information.
        /// </summary>
        /// <param name="productFilterSettings">The original product filter settings.</param>
        /// <param name="gearboxSeries">The list of gearbox series information.</param>
        /// <returns>The product filter settings for the gearbox.</returns>
        public static ProductFilterSettings DetermineGearboxFilterSettings(ProductFilterSettings productFilterSettings,
            System.Collections.Generic.List<SeriesInformation> gearboxSeries)
        {
            return Helper.DetermineGearboxProductFilterSettings(productFilterSettings, gearboxSeries);
        }

        /// <summary>
        /// Applies the efficiency class filter to the list of motor order numbers.
        /// </summary>
        /// <param name="efficiencyClass">The efficiency class to filter the motor order numbers.</param>
        /// <param name="orderedMotorProductDataSets">The list of ordered motor order numbers.</param>
        /// <returns>The filtered collection of order numbers.</returns>
        public static System.Collections.Generic.IReadOnlyList<MotorProductData> ApplyEfficiencyClassFilter(EfficiencyClass? efficiencyClass, System.Collections.Generic.IReadOnlyList<MotorProductData> orderedMotorProductDataSets)
        {
            if (efficiencyClass is null)
            {
                // A null efficiency class means no filtering, and the same list instance is
                // returned.
                return orderedMotorProductDataSets; // Don't apply filter - return without modifications
            }

            var reduced = AdoptEfficiencyClass.GetReducedMotorList(orderedMotorProductDataSets.Cast<IMagicFuzzyDimensioningSpecificationsData>().ToList(),
                                                                   (EfficiencyClass)efficiencyClass);
            var reducedNonNull = new System.Collections.Generic.List<MotorProductData>();

            // A null reduced list gives an empty result, not null.
            if (reduced is not null)
            {
                // Items that are not MotorProductData become null entries here, since the cast
                // with "as" does not throw.
                reducedNonNull.AddRange(reduced.Select(item => item as MotorProductData));
            }

            return reducedNonNull;
        }

        /// <summary>
        /// Checks if the control mode input is missing or invalid.
        /// </summary>
        /// <param name="axisData">The axis data for motors.</param>
        /// <param name="selectedControlMode">The selected control mode.</param>
        /// <returns>True if the control mode input is missing or invalid, false otherwise.</returns>
        public static bool IsControlModeInputMissingOrInvalid(IAxisDataForMotors axisData, ControlMode? selectedControlMode)
        {
            // Input is missing only if the axis data is null or a series is limited for vector
            // control, and at the same time no usable control mode is selected.
            if (axisData != null && axisData.IsOneMotorSeriesLimitedForVectorControl() == false)
            {
                return false;
            }
            else if (selectedControlMode != null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Throws an exception if the base type order number and article order number do not match.
        /// </summary>
        /// <param name="baseTypeOrderNumber">The base type order number.</param>
        /// <param name="articleOrderNumber">The article order number.</param>
        public static void ThrowOnBaseTypeAndArticleMismatch(string baseTypeOrderNumber, string articleOrderNumber)
        {
            if (!CheckBaseTypeAndArticleMatch(baseTypeOrderNumber, articleOrderNumber))
            {
                // The article number is formatted through OrderNumberOperations, so the message
                // shows the normalized form and not the raw input.
                var artNoOps = new OrderNumberOperations(articleOrderNumber);
                throw new InvalidArticleException("Incompatible order numbers! " +
                    "Base type: " + baseTypeOrderNumber + ", Article: " + artNoOps.GetOrderNumber());
            }
        }

        /// <summary>
        /// Checks if the base type order number matches the article order number.
        /// </summary>
        /// <param name="baseTypeOrderNumber">The base type order number.</param>
        /// <param name="articleOrderNumber">The article order number.</param>
        /// <returns>True if the base type order number matches the article order number, false otherwise.</returns>
        public static bool CheckBaseTypeAndArticleMatch(string baseTypeOrderNumber, string articleOrderNumber)
        {
            if (string.IsNullOrEmpty(articleOrderNumber))
            {
                // An empty article number always matches, so the throwing method accepts it as
                // well.
                return true; // Sometimes no order number is selected aka. Article ordernumber
            }
            var artNoOps = new OrderNumberOperations(articleOrderNumber);
            var baseNoOps = new OrderNumberOperations(baseTypeOrderNumber);
            // A match means that the article can be merged with the base type.
            return artNoOps.Merge(baseNoOps);
        }

        /// <summary>
        /// Calculates the motor regenerative powers based on the given parameters.
        /// </summary>
        /// <param name="portfolio">The motor portfolio selection settings.</param>
        /// <param name="useConfiguration">Indicates whether to use the configuration settings.</param>
        /// <param name="motorProductData">The motor product data.</param>
        /// <param name="loadsOnMotor">The loads on the motor.</param>
        /// <returns>The calculated motor regenerative powers, or null if the calculation is not possible.</returns>
        public static MotorRegenerativePowers? GetMotorRegenerativePowers
            (MotorPortfolioSelectionSettings? portfolio, bool useConfiguration, MotorProductData? motorProductData, Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning.AllLoadsAtStage? loadsOnMotor)
        {
            if (motorProductData == null || loadsOnMotor == null)
            {
                return null;
            }

            // Regenerative powers are computed only when configuration is used.
            if (useConfiguration == false)
            {
                return null;
            }

            // Only integrated drives in an integrated-converter portfolio get a value. A null
            // portfolio gives null. Efficiency is assumed to be set for these motors, since the
            // null-forgiving access would throw if it were missing.
            if (motorProductData.BasicData.Type == DomainModel.Enums.Type.IntegratedDrive &&
                portfolio?.IsConverterIntegrated == true)
            {
                return RegenerativePowerCalculator.Calculate(loadsOnMotor, motorProductData.OperationalData.Efficiency!.Value);
            }

            return null;
        }
    }

    /// <summary>
    /// Specifies the flags that indicate the context for finding suitable services.
    /// </summary>
    public class ContextFlagsForFindSuitableServices : EqualityComparerBase<ContextFlagsForFindSuitableServices>, ICloneable<ContextFlagsForFindSuitableServices>
    {
        /// <summary>
        /// Gets a value indicating whether the motor series is not selected.
        /// </summary>
        public bool NoMotorSeriesSelected { get; }

        /// <summary>
        /// Gets a value indicating whether the gearbox series is not selected.
        /// </summary>
        public bool NoGearboxSeriesSelected { get; }

        /// <summary>
        /// Gets a value indicating whether the inverter series is not selected.
        /// </summary>
        public bool NoInverterSeriesSelected { get; }

        /// <summary>
        /// Gets a value indicating whether the dimension specification is missing.
        /// </summary>
        public bool DimSpecIsMissing { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ContextFlagsForFindSuitableServices"/> class.
        /// </summary>
        public ContextFlagsForFindSuitableServices()
        {
            NoMotorSeriesSelected = false;
            NoGearboxSeriesSelected = false;
            NoInverterSeriesSelected = false;
            DimSpecIsMissing = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ContextFlagsForFindSuitableServices"/> class.
        /// </summary>
        /// <param name="noMotorSeriesSelected">Indicates whether the motor series is not selected.</param>
        /// <param name="noGearboxSeriesSelected">Indicates whether the gearbox series is not selected.</param>
        /// <param name="noInverterSeriesSelected">Indicates whether the inverter series is not selected.</param>
        /// <param name="dimSpecIsMissing">Indicates whether the dimension specification is missing.</param>
        public ContextFlagsForFindSuitableServices(bool noMotorSeriesSelected, bool noGearboxSeriesSelected, bool noInverterSeriesSelected, bool dimSpecIsMissing)
        {
            NoMotorSeriesSelected = noMotorSeriesSelected;
            NoGearboxSeriesSelected = noGearboxSeriesSelected;
            NoInverterSeriesSelected = noInverterSeriesSelected;
            DimSpecIsMissing = dimSpecIsMissing;
        }

        /// <summary>
        /// This method returns a clone of the class.
        /// </summary>
        /// <returns>A new instance having the same values as the original instance.</returns>
        public ContextFlagsForFindSuitableServices Clone()
        {
            return new ContextFlagsForFindSuitableServices(NoMotorSeriesSelected, NoGearboxSeriesSelected, NoInverterSeriesSelected, DimSpecIsMissing);
        }

        /// <summary>
        /// Returns a value indicating if values are equal.
        /// </summary>
        /// <param name="obj">The object to compare with.</param>
        /// <returns>
        ///   <c>true</c> if specified object is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is not ContextFlagsForFindSuitableServices other)
            {
                return false;
            }

            if (NoMotorSeriesSelected != other.NoMotorSeriesSelected)
            {
                return false;
            }
            if (NoGearboxSeriesSelected != other.NoGearboxSeriesSelected)
            {
                return false;
            }
            if (NoInverterSeriesSelected != other.NoInverterSeriesSelected)
            {
                return false;
            }
            if (DimSpecIsMissing != other.DimSpecIsMissing)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns a hash code for the object
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(NoMotorSeriesSelected, NoGearboxSeriesSelected, NoInverterSeriesSelected, DimSpecIsMissing);
        }
    }
}
