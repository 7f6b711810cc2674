/*
 * Bundles the arguments of the frequency converter details service into one immutable value with
 * copy and equality support. The constructor stores each argument as given. Clone builds a new
 * instance from a copy of every member. Equals and GetHashCode both use the same ten members, so
 * two inputs count as equal when their members are equal, even when the instances are different. A
 * new member has to be added to the constructor, to Clone (in constructor order), to Equals and to
 * GetHashCode together, or copies and comparisons will silently ignore it.
 */
using System;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Internal;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetFreqConvDetails
{
    /// <summary>
    ///     This class holds all input data required by the SS_GetFreqConvDetails service.
    /// </summary>
    public class GetFreqConvDetailsInput : ConverterInputBase<GetFreqConvDetailsInput>
    {
        #region Properties

        public FreqConvProductId ProductId { get; }
        public IFreqConvData FreqConvData { get; }
        public DimensioningSpecifications DimensioningSpecifications { get; }
        public ConverterSettings ConverterSettings { get; }
        public IConfigInputBuilder ConfigInputBuilder { get; }
        public FreqConvPortfolioSelectionSettings FreqConvPortfolioSelectionSettings { get; }
        public IMotorData4ConverterDimensioning MotorData4ConverterDimensioning { get; }
        public SimpleLoadCurrents SimpleLoadCurrents { get; }
        /// <summary>
        /// The element names exist only on this property; the constructor takes an unnamed pair, so
        /// the caller's first element becomes gantryOldState and the second becomes gantryNewState.
        /// </summary>
        public (IOrderNumbers gantryOldState, IOrderNumbers gantryNewState) GantryConverterOrderNumbers { get; }
        /// <summary>
        /// Same positional mapping as the gantry pair: the first element is read as mainNewState
        /// and the second as subNewState.
        /// </summary>
        public (IOrderNumbers mainNewState, IOrderNumbers subNewState) MainSubConverterOrderNumbers { get; }

        #endregion

        #region Constructor

        /// <summary>
        /// The parameter order differs from the property order: configInputBuilder comes third here
        /// but fifth among the properties. Any positional call, Clone included, must follow this
        /// order, or arguments of the same type could be swapped without a compile error.
        /// </summary>
        public GetFreqConvDetailsInput(FreqConvProductId productId,
                                       IFreqConvData freqConvData,
                                       IConfigInputBuilder configInputBuilder,
                                       DimensioningSpecifications dimensioningSpecifications,
                                       ConverterSettings converterSettings,
                                       FreqConvPortfolioSelectionSettings freqConvPortfolioSelectionSettings,
                                       IMotorData4ConverterDimensioning motorData4ConverterDimensioning,
                                       SimpleLoadCurrents simpleLoadCurrents,
                                       (IOrderNumbers, IOrderNumbers) gantryConverterOrderNumbers,
                                       (IOrderNumbers, IOrderNumbers) mainSubConverterOrderNumbers)
        {
            // No argument is checked; null values are stored as they arrive, and later members are
            // read without guards.
            ProductId = productId;
            FreqConvData = freqConvData;
            DimensioningSpecifications = dimensioningSpecifications;
            ConverterSettings = converterSettings;
            ConfigInputBuilder = configInputBuilder;
            FreqConvPortfolioSelectionSettings = freqConvPortfolioSelectionSettings;
            MotorData4ConverterDimensioning = motorData4ConverterDimensioning;
            SimpleLoadCurrents = simpleLoadCurrents;
            GantryConverterOrderNumbers = gantryConverterOrderNumbers;
            MainSubConverterOrderNumbers = mainSubConverterOrderNumbers;
        }

        #endregion

        #region ICloneable<GetFreqConvDetailsInput> interface

        public override GetFreqConvDetailsInput Clone()
        {
            // ProductId and the four order-number elements are copied through ?., so a null stays
            // null in the copy; for example a gantry pair of (old, null) is cloned as (copy of
            // old, null).
            var clone = new GetFreqConvDetailsInput(ProductId?.Clone(),
                                                    FreqConvData.CloneSafe(),
                                                    ConfigInputBuilder.CloneSafe(),
                                                    DimensioningSpecifications.CloneSafe(),
                                                    ConverterSettings.CloneSafe(),
                                                    FreqConvPortfolioSelectionSettings.CloneSafe(),
                                                    MotorData4ConverterDimensioning.CloneSafe<IMotorData4ConverterDimensioning>(),
                                                    SimpleLoadCurrents.CloneSafe(),
                                                    (GantryConverterOrderNumbers.gantryOldState?.Clone(), GantryConverterOrderNumbers.gantryNewState?.Clone()),
                                                    (MainSubConverterOrderNumbers.mainNewState?.Clone(), MainSubConverterOrderNumbers.subNewState?.Clone()));
            return clone;
        }

        #endregion

        #region Equals / GetHashCode

        /// <summary>
        /// Compares member by member and returns false at the first difference, so the order of the
        /// checks affects only how early it stops, never the result.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is GetFreqConvDetailsInput other))
            {
                return false;
            }

            if (!ObjectExtensions.ObjectsEqual(ProductId, other.ProductId))
            {
                return false;
            }

            if (!ObjectExtensions.ObjectsEqual(FreqConvData, other.FreqConvData))
            {
                return false;
            }

            if (!ObjectExtensions.ObjectsEqual(DimensioningSpecifications, other.DimensioningSpecifications))
            {
                return false;
            }

            if (!ObjectExtensions.ObjectsEqual(ConverterSettings, other.ConverterSettings))
            {
                return false;
            }

            if (!ObjectExtensions.ObjectsEqual(ConfigInputBuilder, other.ConfigInputBuilder))
            {
                return false;
            }

            if (!ObjectExtensions.ObjectsEqual(FreqConvPortfolioSelectionSettings, other.FreqConvPortfolioSelectionSettings))
            {
                return false;
            }

            if (!ObjectExtensions.ObjectsEqual(MotorData4ConverterDimensioning, other.MotorData4ConverterDimensioning))
            {
                return false;
            }

            if (!ObjectExtensions.ObjectsEqual(SimpleLoadCurrents, other.SimpleLoadCurrents))
            {
                return false;
            }

            // The order-number pairs are compared as whole tuples, so both the old-state and
            // new-state elements must match.
            if (!ObjectExtensions.ObjectsEqual(GantryConverterOrderNumbers, other.GantryConverterOrderNumbers))
            {
                return false;
            }

            if (!ObjectExtensions.ObjectsEqual(MainSubConverterOrderNumbers, other.MainSubConverterOrderNumbers))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Mixes exactly the members Equals compares, which keeps equal inputs on equal hashes.
        /// System.HashCode is seeded per process, so these values differ between runs and must not
        /// be stored or compared across runs.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = default(HashCode);
            hash.Add(ProductId);
            hash.Add(FreqConvData);
            hash.Add(DimensioningSpecifications);
            hash.Add(ConverterSettings);
            hash.Add(ConfigInputBuilder);
            hash.Add(FreqConvPortfolioSelectionSettings);
            hash.Add(MotorData4ConverterDimensioning);
            hash.Add(SimpleLoadCurrents);
            // A value tuple's hash combines both of its elements, so a change to either
            // order-number entry changes the result.
            hash.Add(GantryConverterOrderNumbers);
            hash.Add(MainSubConverterOrderNumbers);

            return hash.ToHashCode();
        }

        #endregion
    }
}
