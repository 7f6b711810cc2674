/*
 * Shows a frequency converter base type in the UI. It extends ConverterBasetype4UI with
 * product-identity fields and adjusted current values. After the base constructor runs, the
 * constructor copies fields from FreqConvBasetypeData and hands the adjusted data to
 * SetAdjustedCurrentValues. That method fills each Adjusted property only when the adjusted
 * current differs from the matching catalog current, so a null property means "no change".
 * GetSelectedBasetype4UI builds the FreqConvBasetypeData from a details result, using defaults
 * where catalog or dimensioning data is absent.
 */
using System;
using System.Globalization;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Converter.Infrastructure.Globalization;
using Desktop.Converter.UI.Frontend.Common.Models;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetFreqConvDetails;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;
using UnitGroup = Siemens.Sizer.UnitHandling.Ids.UnitGroupId;

namespace Desktop.Converter.UI.Frontend.FrequencyConverter.Models
{
    public class FrequencyConverterBasetype4UI : ConverterBasetype4UI
    {
        public string ShortOptions { get; }
        public int IpProtection { get; }
        public int MainPhases { get; }
        public int? MainsFrequency { get; }
        public SZDouble ReferenceVoltage { get; }

        public NumericOutputValue AdjustedRatedCurrent { get; private set; }
        public NumericOutputValue AdjustedMaxCurrent { get; private set; }
        public NumericOutputValue AdjustedLowOverload { get; private set; }
        public NumericOutputValue AdjustedHighOverload { get; private set; }

        public FrequencyConverterBasetype4UI(
            FreqConvBasetypeData baseTypeSolution, 
            string formattedOrderNumber,
            ISizerGlobalization globalization, 
            CultureInfo currentCulture) 
            : base(baseTypeSolution, formattedOrderNumber, globalization, currentCulture)
        {
            // With a null solution, the properties in this class keep their defaults: null
            // strings, zero integers and a null MainsFrequency.
            if (baseTypeSolution != null)
            {
                Configuration = baseTypeSolution.Configuration.GetTextId();
                DataId = baseTypeSolution.DataId;
                TypeOfConstruction = baseTypeSolution.TypeOfConstruction.ToString();
                // SetAdjustedCurrentValues dereferences the inherited RatedCurrent and MaxCurrent,
                // so those must already hold domain values when this line runs.
                SetAdjustedCurrentValues(baseTypeSolution.AdjustedData);
                ShortOptions = baseTypeSolution.ShortOptions;
                IpProtection = baseTypeSolution.IpProtection;
                MainPhases = baseTypeSolution.MainPhases;
                MainsFrequency = baseTypeSolution.MainsFrequency;
                ReferenceVoltage = baseTypeSolution.ReferenceVoltage;
            }
        }

        /// <summary>
        /// Null adjusted data returns early and leaves every Adjusted property unchanged. A later
        /// call can set a property but never clears one set earlier.
        /// </summary>
        internal void SetAdjustedCurrentValues(Shared.Converter.DomainModel.Common.ProductData.ConverterAdjustedData adjustedData)
        {
            if (adjustedData == null)
            {
                return;
            }

            // Worked example: a catalog rated current of 10.0 and an adjusted current of 9.5 set
            // AdjustedRatedCurrent to 9.5, while equal values leave it null. The null-forgiving
            // access throws if RatedCurrent has no domain value.
            if (!Compare.Double.IsEqual(RatedCurrent.DomainValue!.Value.Value, adjustedData.AdjustedRatedCurrent, 3))
            {
                AdjustedRatedCurrent = new NumericOutputValue(adjustedData.AdjustedRatedCurrent, UnitGroup.Current, string.Empty);
            }

            if (!Compare.Double.IsEqual(MaxCurrent.DomainValue!.Value.Value, adjustedData.AdjustedMaxCurrent, 3))
            {
                AdjustedMaxCurrent = new NumericOutputValue(adjustedData.AdjustedMaxCurrent, UnitGroup.Current, string.Empty);
            }

            // The overload currents are optional. An adjusted overload is shown only when both the
            // adjusted value and the catalog overload with a domain value exist. Otherwise the
            // property stays null without any exception.
            if (adjustedData.AdjustedLowOverloadCurrent != null)
            {
                if (LowOverload is { DomainValue: not null })
                {
                    if (!Compare.Double.IsEqual(LowOverload.DomainValue.Value.Value, adjustedData.AdjustedLowOverloadCurrent.Value, 3))
                    {
                        AdjustedLowOverload = new NumericOutputValue(adjustedData.AdjustedLowOverloadCurrent, UnitGroup.Current, string.Empty);
                    }
                }
            }

            if (adjustedData.AdjustedHighOverloadCurrent != null)
            {
                if (HighOverload is { DomainValue: not null })
                {
                    if (!Compare.Double.IsEqual(HighOverload.DomainValue.Value.Value, adjustedData.AdjustedHighOverloadCurrent.Value, 3))
                    {
                        AdjustedHighOverload = new NumericOutputValue(adjustedData.AdjustedHighOverloadCurrent, UnitGroup.Current, string.Empty);
                    }
                }
            }
        }
        
        /// <summary>
        /// The stall check and the rated-current check each get their own translated tooltip text
        /// ID.
        /// </summary>
        internal override void SetCurrentCheckIconToolTip(bool isStallCheck, ISizerGlobalization globalization, CultureInfo currentCulture)
        {
            CurrentCheckIconToolTip = isStallCheck
                ? globalization.GetTranslatedText("ID_FrequencyConverter_MotorStallCurrentCheckTooltip", currentCulture, true)
                : globalization.GetTranslatedText("ID_FrequencyConverter_MotorRatedCurrentCheckTooltip", currentCulture, true);
        }

        /// <summary>
        /// freqConvDetails and its ProductId are dereferenced without null checks. Only CatalogData
        /// and CompleteDimensioningData may be null.
        /// </summary>
        public static FrequencyConverterBasetype4UI GetSelectedBasetype4UI(GetFreqConvDetailsResult freqConvDetails,
            string orderNumber, ISizerGlobalization globalization, CultureInfo cultureInfo)
        {
            // Missing catalog data maps to the Unknown enums and to default SZDouble currents and
            // power. The "as" cast gives a null status when the dimensioning status is not a
            // FreqConvDimensioningStatus. A null ProductAvailableInDatabase becomes false. A null
            // orderNumber falls back to the product's own order number.
            return new FrequencyConverterBasetype4UI(new FreqConvBasetypeData(
                    freqConvDetails.DataId, freqConvDetails.Series, freqConvDetails.ProductId.SeriesId,
                    freqConvDetails.CatalogData?.Configuration.GetTextId(), freqConvDetails.ProductId.OrderNumber,
                    freqConvDetails.CatalogData?.TypeOfConstruction ?? Shared.Common.DomainModel.Commons.Enums.TypeOfConstruction.Unknown,
                    freqConvDetails.CatalogData?.Configuration ?? Shared.Converter.DomainModel.Common.Enums.Configuration.UNKNOWN,
                    freqConvDetails.CatalogData?.CoolingMethod ?? Shared.Converter.DomainModel.Common.Enums.CoolingMethod.UNKNOWN,
                    freqConvDetails.CatalogData?.MaxCurrent ?? default(SZDouble),
                    freqConvDetails.CatalogData?.RatedCurrent ?? default(SZDouble),
                    freqConvDetails.CatalogData?.RatedPower ?? default(SZDouble),
                    0.0, 
                    freqConvDetails.CompleteDimensioningData?.DimensioningStatus as FreqConvDimensioningStatus,
                    freqConvDetails.CompleteDimensioningData?.DimensioningResults,
                    freqConvDetails.CompleteDimensioningData?.AdjustedData,
                    freqConvDetails.CompleteDimensioningData?.DeratingFactors,
                    freqConvDetails.CurrentCheckForMotor,
                    freqConvDetails.ProductAvailableInDatabase.GetValueOrDefault(),
                    freqConvDetails.CatalogData?.FrameSize,
                    freqConvDetails.ProductId.ShortOptions,
                    freqConvDetails.ProductId.IpProtection,
                    freqConvDetails.ProductId.MainPhases,
                    freqConvDetails.ProductId.MainsFrequency,
                    freqConvDetails.ProductId.ReferenceVoltage,
                    freqConvDetails.CatalogData?.FieldBus),
                orderNumber ?? freqConvDetails.ProductId.OrderNumber, globalization, cultureInfo);
        }
    }
}
