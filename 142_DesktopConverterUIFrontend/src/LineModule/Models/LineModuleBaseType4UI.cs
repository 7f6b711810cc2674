/*
 * Prepares line module base type data for display. The constructor turns the data into power,
 * capacity and line-up output values, translates the construction type, and sets the derating icon
 * and tooltip from the line module derating factors. The static factory rebuilds a
 * LineModuleBaseTypeData from a details result, filling missing values with 0, default or false,
 * and decides how many parallel connections to show.
 */
using Siemens.Sizer.Significance;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Converter.Infrastructure.Globalization;
using Desktop.Converter.UI.Frontend.Common;
using Desktop.Converter.UI.Frontend.Common.Models;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.LineModule.SS_GetLineModuleDetails;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.LineModule;
using Shared.Converter.DomainModel.LineModule.Validation;
using Siemens.Sizer.UnitHandling.Ids;
using System.Windows;

namespace Desktop.Converter.UI.Frontend.LineModule.Models
{
    public class LineModuleBaseType4UI : BaseBasetype4UI
    {
        public NumericOutputValue MaxPower
        {
            get;
        }

        public string Regulation { get; }
        public NumericOutputValue MaxDriveLineUp { get; }
        public NumericOutputValue DcLinkCapacity { get; }
        public int NumberOfParallelConnections { get; }

        /// <summary>
        /// Only two or more parallel connections are worth showing; the factory passes 1 whenever
        /// no count applies.
        /// </summary>
        public bool IsNumberOfConnectionsRelevant => NumberOfParallelConnections > 1;

        public LineModuleBaseType4UI(BaseBaseTypeData baseTypeData, string formattedOrderNumber, int numberOfParallelConnections, ISizerGlobalization globalization) : base(baseTypeData, formattedOrderNumber, globalization)
        {
            // If the cast fails, the data is null, so the output values below wrap null and a null
            // text ID is passed for the construction type.
            var lineModuleBaseTypeData = baseTypeData as LineModuleBaseTypeData;

            NumberOfParallelConnections = numberOfParallelConnections;

            MaxPower = new NumericOutputValue(lineModuleBaseTypeData?.MaxPower, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Power);
            Regulation = baseTypeData?.SeriesDescription;
            TypeOfConstruction = globalization.GetTranslatedText(lineModuleBaseTypeData?.TypeOfConstruction.GetTextId(), globalization.GetCurrentCulture());
            // Both the DC link capacity and the maximum drive line-up use the Power2 unit group.
            DcLinkCapacity = new NumericOutputValue(lineModuleBaseTypeData?.DcLinkCapacity, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Power2);
            MaxDriveLineUp = new NumericOutputValue(lineModuleBaseTypeData?.MaxDriveLineUp, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Power2);
            var deratingFactors = (baseTypeData?.DimensioningStatus as LineModuleDimensioningStatus)?.DeratingFactors;
            // The icon is collapsed only when factors exist and their reason is None. Missing
            // factors, including those from a status of another type, leave it visible, so unlike
            // the combi version, null factors show the icon here.
            DeratingIconVisibility = deratingFactors != null && deratingFactors.Reason == Shared.Converter.DomainModel.Common.ProductData.DeratingReason.None ? Visibility.Collapsed : Visibility.Visible;
            SetDeratingIconTooltip4LineModule(deratingFactors, globalization, globalization.GetCurrentCulture());
        }

        public static LineModuleBaseType4UI GetSelectedBasetype4UI(GetLineModuleDetailsResult? converterDetails, string orderNumber, ISizerGlobalization globalization)
        {
            var lineModuleBaseTypeData = converterDetails?.BaseTypeData as LineModuleBaseTypeData;

            var lineModuleBaseTypeDataModel = new LineModuleBaseTypeData(
                converterDetails?.Series,
                converterDetails?.BaseTypeData?.SeriesId ?? 0,
                lineModuleBaseTypeData?.LineModuleType ?? default,
                converterDetails?.BaseTypeData?.SeriesDescription,
                converterDetails?.OrderNumber,
                lineModuleBaseTypeData?.TypeOfConstruction ?? default,
                converterDetails?.BaseTypeData?.FrameSize,
                converterDetails?.BaseTypeData?.CoolingMethod ?? default,
                converterDetails?.BaseTypeData?.RatedPower ?? new SZDouble(0),
                lineModuleBaseTypeData?.MaxPower ?? new SZDouble(0),
                lineModuleBaseTypeData?.DcLinkCapacity ?? new SZDouble(0),
                lineModuleBaseTypeData?.MaxDriveLineUp ?? new SZDouble(0),
                lineModuleBaseTypeData?.MaxCableLengthShielded ?? new SZDouble(0),
                converterDetails?.ProductAvailableInDatabase ?? false,
                converterDetails?.BaseTypeData?.DimensioningStatus as LineModuleDimensioningStatus,
                converterDetails?.BaseTypeData?.DimensioningResults,
                lineModuleBaseTypeData?.SeriesNameShort,
                lineModuleBaseTypeData?.MaxParallelConnection ?? 0
                );

            // The details' parallel connection count is used only when the line module max
            // parallel status is Warning. In every other case, including null details or null
            // dimensioning data, 1 is passed. For example, a Warning status with 3 connections
            // gives NumberOfParallelConnections 3 and IsNumberOfConnectionsRelevant true.
            bool numberOfParallelConnectionsSpecified = converterDetails != null
                && converterDetails.DimensioningData?.DimensioningStatus.DimensioningStatusMisc.LineModuleMaxParallelStatus == Shared.Common.DomainModel.Commons.Enums.ValidationResult.Warning;

            // A given order number takes precedence over the one in the details.
            return new LineModuleBaseType4UI(lineModuleBaseTypeDataModel, orderNumber ?? converterDetails?.OrderNumber, numberOfParallelConnectionsSpecified ? converterDetails!.NumberOfParallelConnections : 1, globalization);
        }
    }
}
