/*
 * Carries the inputs for looking up a geared motor by its order number and gives them value
 * semantics. All eight values are set once in the constructor and exposed read-only. Clone builds
 * a new instance from copies of the nested objects. Equals and GetHashCode work over those same
 * eight values, so two inputs with equal contents count as equal.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainServices.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;


namespace Shared.Motor.ApplicationServices.SS_FindGearedMotorByOrderNumber
{
    /// <summary>
    /// Value-based equality and typed cloning come from the base class and interface closed over
    /// this type. Equals below checks every property.
    /// </summary>
    public class FindGearedMotorByOrderNumberInput : EqualityComparerBase<FindGearedMotorByOrderNumberInput>, ICloneable<FindGearedMotorByOrderNumberInput>
    {
        /// <summary>
        /// No argument is checked here, so each property holds exactly what the caller passed, null
        /// included.
        /// </summary>
        public FindGearedMotorByOrderNumberInput(string motorOrderNumber, IList<string> shortOptions, MotorPortfolioSelectionSettings motorPortfolioSettings,
           GearedDimensioningSpecifications motorDimensioningSpecifications, IConfigInputBuilder configInputBuilder, CultureInfo cultureInfo,
           IConverterDataProvider converterDataProvider, IAxisDataForMotors axisDataForMotors)
        {
            MotorOrderNumber = motorOrderNumber;
            ShortOptions = shortOptions;
            MotorPortfolioSettings = motorPortfolioSettings;
            MotorDimensioningSpecifications = motorDimensioningSpecifications;
            ConfigInputBuilder = configInputBuilder;
            CultureInfo = cultureInfo;
            ConverterDataProvider = converterDataProvider;
            this.AxisDataForMotors = axisDataForMotors;

        }

        public string MotorOrderNumber { get; }
        
        public IList<string> ShortOptions { get; }


        public MotorPortfolioSelectionSettings MotorPortfolioSettings { get; }

        public GearedDimensioningSpecifications MotorDimensioningSpecifications { get; }

        public IConverterDataProvider ConverterDataProvider { get; }


        public IAxisDataForMotors AxisDataForMotors { get; }
        public IConfigInputBuilder ConfigInputBuilder { get; }

        public CultureInfo CultureInfo { get; }

        public FindGearedMotorByOrderNumberInput Clone()
        {
            // Each nested object is cloned only when present, so a null property stays null in the
            // copy instead of throwing.
            var clonedMotorPortfolioSettings = MotorPortfolioSettings == null ? null : MotorPortfolioSettings.Clone();
            var clonedMotorDimensioningspecifications = MotorDimensioningSpecifications == null ? null : MotorDimensioningSpecifications.Clone();
            // CultureInfo.Clone returns object, so the result is cast back to CultureInfo.
            var clonedCultureInfo = CultureInfo == null ? null : CultureInfo.Clone() as CultureInfo;

            // The order number string and the ShortOptions list are passed as the same references,
            // so the clone and this instance share one list; a change to it shows in both.
            return new FindGearedMotorByOrderNumberInput(MotorOrderNumber,
                ShortOptions,
                clonedMotorPortfolioSettings,
                clonedMotorDimensioningspecifications,
                ConfigInputBuilder?.Clone(),
                clonedCultureInfo,
                ConverterDataProvider?.Clone(),
                AxisDataForMotors?.Clone());
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            // The same reference returns true at once and skips every property check.
            if (ReferenceEquals(this, obj)) return true;

            // A null argument or one of another type fails the type test and returns false.
            if (!(obj is FindGearedMotorByOrderNumberInput))
            {
                return false;
            }

            var compareData2 = (FindGearedMotorByOrderNumberInput)obj;

            // MotorOrderNumber
            if (MotorOrderNumber != compareData2.MotorOrderNumber)
            {
                return false;
            }

            // ShortOptions
            if (!ShortOptions.SequenceEqualSafe(compareData2.ShortOptions))
            {
                return false;
            }

            // MotorPortfolioSettings
            if (!EqualityComparer<MotorPortfolioSelectionSettings>.Default.Equals(MotorPortfolioSettings, compareData2.MotorPortfolioSettings))
            {
                return false;
            }

            // MotorDimensioningSpecifications
            if (!EqualityComparer<GearedDimensioningSpecifications>.Default.Equals(MotorDimensioningSpecifications, compareData2.MotorDimensioningSpecifications))
            {
                return false;
            }

            // ConfigInputBuilder
            if (!EqualityComparer<IConfigInputBuilder>.Default.Equals(ConfigInputBuilder, compareData2.ConfigInputBuilder))
            {
                return false;
            }

            // CultureInfo
            if (CultureInfo == null && compareData2.CultureInfo != null || CultureInfo != null && compareData2.CultureInfo == null)
            {
                return false;
            }
            // Reached only when both cultures are null or both are set. For two set cultures,
            // CultureInfo.Equals decides; for example, en-US against de-DE returns false.
            if (CultureInfo != null && !CultureInfo.Equals(compareData2.CultureInfo))
            {
                return false;
            }

            // ConverterDataProvider
            if (!EqualityComparer<IConverterDataProvider>.Default.Equals(ConverterDataProvider, compareData2.ConverterDataProvider))
            {
                return false;
            }

            // AxisDataForMotors
            if (!EqualityComparer<IAxisDataForMotors>.Default.Equals(AxisDataForMotors, compareData2.AxisDataForMotors))
            {
                return false;
            }

            return true;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Hashes the same eight values that Equals compares, with the list going through
            // GetEnumerableHashCode, so that inputs Equals treats as equal land on the same hash.
            return HashCode.Combine(
                   MotorOrderNumber,
                   ShortOptions.GetEnumerableHashCode(),
                   MotorPortfolioSettings,
                   MotorDimensioningSpecifications,
                   ConfigInputBuilder,
                   CultureInfo,
                   EqualityComparer<IConverterDataProvider>.Default.GetHashCode(ConverterDataProvider),
                   EqualityComparer<IAxisDataForMotors>.Default.GetHashCode(AxisDataForMotors));
        }
    }
}
