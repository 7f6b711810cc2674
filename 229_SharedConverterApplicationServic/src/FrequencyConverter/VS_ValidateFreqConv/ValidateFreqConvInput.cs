/*
 * Bundles everything one validation of a chosen frequency converter and its dimensioning needs:
 * product id, converter data, dimensioning specifications, settings, portfolio selection settings,
 * motor data, load currents, a group-drive flag and two pairs of order numbers. All properties are
 * get-only, and the constructor only stores its arguments. Clone rebuilds an instance from copies,
 * using CloneSafe for most members and a null-conditional Clone for the product id and each order
 * number, so null members stay null. Equals and GetHashCode both cover the same eleven values, in
 * declaration order.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Internal;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Converter.ApplicationServices.FrequencyConverter.VS_ValidateFreqConv
{
    /// <summary>
    /// The input for the validation of the converter types and dimensioning.
    /// </summary>
    public class ValidateFreqConvInput : ConverterInputBase<ValidateFreqConvInput>
    {
        /// <summary>
        /// FreqConv product chosen.
        /// </summary>
        public FreqConvProductId ProductId { get; }

        /// <summary>
        /// The freq conv data.
        /// </summary>
        public IFreqConvData FreqConvData { get; }

        /// <summary>
        /// The dimensioning specifications.
        /// </summary>
        public DimensioningSpecifications DimensioningSpecifications { get; }

        /// <summary>
        /// The converter settings.
        /// </summary>
        public ConverterSettings ConverterSettings { get; }

        /// <summary>
        /// The optional configuration input builder.
        /// </summary>
        public IConfigInputBuilder ConfigInputBuilder { get; }

        /// <summary>
        /// The freq conv portfolio selection settings.
        /// </summary>
        public FreqConvPortfolioSelectionSettings FreqConvPortfolioSelectionSettings { get; }

        /// <summary>
        /// The motor data needed for the converter dimensioning.
        /// </summary>
        public IMotorData4ConverterDimensioning MotorData4ConverterDimensioning { get; }

        /// <summary>
        /// Gets the simple load currents.
        /// </summary>
        public SimpleLoadCurrents SimpleLoadCurrents { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is group drive.
        /// </summary>
        public bool IsGroupDrive { get; }

        /// <summary>
        /// Gets the order numbers for the gantry converter.
        /// </summary>
        public (IOrderNumbers GantryConverter, IOrderNumbers FreqConv) GantryConverterOrderNumbers { get; }
        
        /// <summary>
        /// Pair of order numbers for a main and a sub converter; Clone copies each side on its own
        /// with a null-conditional Clone, so either side may be null, and Equals compares the pair
        /// as one tuple value.
        /// </summary>
        public (IOrderNumbers Main, IOrderNumbers Sub) MainSubConverterOrderNumbers { get; }

        /// <inheritdoc />
        public ValidateFreqConvInput(
            FreqConvProductId productId,
            IFreqConvData freqConvData,
            IConfigInputBuilder configInputBuilder,
            DimensioningSpecifications dimensioningSpecifications,
            ConverterSettings converterSettings,
            FreqConvPortfolioSelectionSettings freqConvPortfolioSelectionSettings,
            IMotorData4ConverterDimensioning motorData4ConverterDimensioning,
            SimpleLoadCurrents simpleLoadCurrents,
            bool isGroupDrive,
            (IOrderNumbers Gantry, IOrderNumbers FreqCon) gantryConverterOrderNumbers,
            (IOrderNumbers Main, IOrderNumbers Sub) mainSubConverterOrderNumbers
        )
        {
            // Arguments are stored exactly as passed, with no null checks. The assignment order
            // differs from the parameter order, where the configuration input builder is the third
            // parameter, so any caller such as Clone must go by parameter position. The tuple
            // element names in the parameter (Gantry, FreqCon) differ from the property's
            // (GantryConverter, FreqConv); C# converts tuples by position, so only the order of
            // the two items matters.
            this.ProductId = productId;
            this.FreqConvData = freqConvData;
            this.DimensioningSpecifications = dimensioningSpecifications;
            this.ConverterSettings = converterSettings;
            this.ConfigInputBuilder = configInputBuilder;
            this.FreqConvPortfolioSelectionSettings = freqConvPortfolioSelectionSettings;
            this.MotorData4ConverterDimensioning = motorData4ConverterDimensioning;
            this.SimpleLoadCurrents = simpleLoadCurrents;
            this.IsGroupDrive = isGroupDrive;
            this.GantryConverterOrderNumbers = gantryConverterOrderNumbers;
            this.MainSubConverterOrderNumbers = mainSubConverterOrderNumbers;
        }

        /// <inheritdoc />
        public override ValidateFreqConvInput
            Clone() => new(
                this.ProductId?.Clone(),
                this.FreqConvData.CloneSafe(),
                this.ConfigInputBuilder.CloneSafe(),
                this.DimensioningSpecifications.CloneSafe(),
                this.ConverterSettings.CloneSafe(),
                this.FreqConvPortfolioSelectionSettings.CloneSafe(),
                this.MotorData4ConverterDimensioning.CloneSafe<IMotorData4ConverterDimensioning>(),
                this.SimpleLoadCurrents.CloneSafe(),
                this.IsGroupDrive,
                (this.GantryConverterOrderNumbers.GantryConverter?.Clone(), this.GantryConverterOrderNumbers.FreqConv?.Clone()),
                (this.MainSubConverterOrderNumbers.Main?.Clone(), this.MainSubConverterOrderNumbers.Sub?.Clone())
            );


        /// <inheritdoc />
        public override bool Equals(
            object obj)
        {
            // A null argument can never equal an existing instance.
            if (obj == null)
            {
                return false;
            }

            // The same reference short-cuts all member comparisons.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The pattern also accepts instances of derived types, since the class is not sealed;
            // any other type is unequal.
            if (obj is not ValidateFreqConvInput comp)
            {
                return false;
            }

            // From here each member is checked in declaration order, and the first mismatch
            // returns false without looking at the rest.
            if (!this.ProductId.ObjectsEqual(comp.ProductId))
            {
                return false;
            }

            if (!this.FreqConvData.ObjectsEqual(comp.FreqConvData))
            {
                return false;
            }

            if (!this.DimensioningSpecifications.ObjectsEqual(comp.DimensioningSpecifications))
            {
                return false;
            }

            if (!this.ConverterSettings.ObjectsEqual(comp.ConverterSettings))
            {
                return false;
            }

            if (!this.ConfigInputBuilder.ObjectsEqual(comp.ConfigInputBuilder))
            {
                return false;
            }

            if (!this.FreqConvPortfolioSelectionSettings.ObjectsEqual(comp.FreqConvPortfolioSelectionSettings))
            {
                return false;
            }

            if (!this.MotorData4ConverterDimensioning.ObjectsEqual(comp.MotorData4ConverterDimensioning))
            {
                return false;
            }

            if (!this.SimpleLoadCurrents.ObjectsEqual(comp.SimpleLoadCurrents))
            {
                return false;
            }

            // The flag is a value type, so a plain inequality test is enough.
            if (this.IsGroupDrive != comp.IsGroupDrive)
            {
                return false;
            }
            
            // The whole tuple is passed as one value, so the gantry and the converter order
            // numbers are judged in a single comparison.
            if (!this.GantryConverterOrderNumbers.ObjectsEqual(comp.GantryConverterOrderNumbers))
            {
                return false;
            }

            if (!this.MainSubConverterOrderNumbers.ObjectsEqual(comp.MainSubConverterOrderNumbers))
            {
                return false;
            }

            // Reached only when all eleven members matched.
            return true;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // HashCode accumulates the same members Equals checks, in the same order; each Add
            // uses the value's default equality comparer hash, and a null member adds a fixed
            // value instead of throwing.
            HashCode hash = new();

            hash.Add(this.ProductId);
            hash.Add(this.FreqConvData);
            hash.Add(this.DimensioningSpecifications);
            hash.Add(this.ConverterSettings);
            hash.Add(this.ConfigInputBuilder);
            hash.Add(this.FreqConvPortfolioSelectionSettings);
            hash.Add(this.MotorData4ConverterDimensioning);
            hash.Add(this.SimpleLoadCurrents);
            hash.Add(this.IsGroupDrive);
            // A value tuple hashes by combining the hashes of its two items, so both order-number
            // sides affect the result.
            hash.Add(this.GantryConverterOrderNumbers);
            hash.Add(this.MainSubConverterOrderNumbers);

            // ToHashCode finalises the mix; HashCode is seeded per process, so the number must not
            // be stored or compared across runs.
            return hash.ToHashCode();
        }
    }
}
