using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Motor.Infrastructure.Globalization;
using Desktop.Motor.UI.Frontend.Common;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDetails;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.ProductDataLinear;
using Siemens.Sizer.UnitHandling.Ids;
using System;
using System.Windows.Media;

namespace Desktop.Motor.UI.Frontend.LinearMotor.Models
{
    /// <summary>
    /// The model for the linear motor base type
    /// </summary>
    public class LinearMotorUiBaseTypeModel
    {

        /// <summary>
        ///     Initializes a new instance of the <see cref="LinearMotorUiBaseTypeModel" /> class.
        /// </summary>
        /// <param name="linearMotorBaseTypeData">Initial information</param>
        /// <param name="globalization">global globalization</param>
        public LinearMotorUiBaseTypeModel(LinearMotorBaseTypeData linearMotorBaseTypeData,
            ISizerGlobalization globalization)
        {
            // This constructor does not check nested data for null; for example,
            // AssumedFcSeriesInfo is dereferenced directly below.
            ArgumentNullException.ThrowIfNull(linearMotorBaseTypeData);

            ProductAvailableInDatabase = linearMotorBaseTypeData.ProductAvailableInDatabase;
            // Search data is always treated as having operational data and no successor product,
            // unlike the details constructor, which reads both from the result.
            IsOperationalDataAvailable = true;
            HasSuccessorProduct = false;
            DataId = linearMotorBaseTypeData.DataId;
            // The stored order number has no hyphens; hyphens are added for display only.
            OrderNumber = ArticleWithQuantity.AddHyphens(linearMotorBaseTypeData.OrderNumber);
            SeriesName = linearMotorBaseTypeData.SeriesName;
            AssumedFreqConvSeriesName = linearMotorBaseTypeData.AssumedFcSeriesInfo.SeriesName;
            AssumedFreqConvSeriesId = linearMotorBaseTypeData.AssumedFcSeriesInfo.SeriesId;
            RatedPower = new NumericOutputValue(linearMotorBaseTypeData.RatedPower, UnitGroupId.MotorPower); // get the value in preferred units
            Width = new NumericOutputValue(linearMotorBaseTypeData.Width, UnitGroupId.Length); // get the value in preferred units
            Length = new NumericOutputValue(linearMotorBaseTypeData.Length, UnitGroupId.Length); // get the value in preferred units
            RatedForce = new NumericOutputValue(linearMotorBaseTypeData.RatedForce, UnitGroupId.Force); // get the value in preferred units
            MaxForce = new NumericOutputValue(linearMotorBaseTypeData.MaxForce, UnitGroupId.Force); // get the value in preferred units
            StallForce = new NumericOutputValue(linearMotorBaseTypeData.StallForceThermal, UnitGroupId.Force); // get the value in preferred units
            VelocityAtRatedForce = new NumericOutputValue(linearMotorBaseTypeData.VelocityAtRatedForce, UnitGroupId.LinearVelocity); // get the value in preferred units
            VelocityAtMaxForce = new NumericOutputValue(linearMotorBaseTypeData.VelocityAtMaxForce, UnitGroupId.LinearVelocity); // get the value in preferred units
            MaxVelocity = new NumericOutputValue(linearMotorBaseTypeData.MaxVelocity, UnitGroupId.LinearVelocity); // get the value in preferred units
            DeviceVersion = linearMotorBaseTypeData.DeviceVersion; //it is a string value
            CoolingMethod = linearMotorBaseTypeData.CoolingMethod.GetTextId();  //it is a string value
            RatedCurrent = new NumericOutputValue(linearMotorBaseTypeData.RatedCurrent, UnitGroupId.Current); // get the value in preferred units
            MaxCurrent = new NumericOutputValue(linearMotorBaseTypeData.MaxCurrent, UnitGroupId.Current); // get the value in preferred units
            NominalAirFGap = new NumericOutputValue(linearMotorBaseTypeData.AirGap, UnitGroupId.AirGap); // get the value in preferred units
            AttractionForce = new NumericOutputValue(linearMotorBaseTypeData.AttractionForce, UnitGroupId.Force); // get the value in preferred units

            // The icon is always shown, even when the status values produce the default icon.
            ShowDimensioningStateIcon = true;

            (ImageSource image, string tooltipTextId) = new MotorImageProvider(globalization).GetDimensioningIcon4LinearMotorState(
                linearMotorBaseTypeData.Ok_SumStatus, 
                linearMotorBaseTypeData.DimensioningStatus, 
                ValidationResult.Unknown,
                ValidationResult.Unknown);

            DimensioningStateIcon = image;
            DimensioningStateIconTooltipTextId = tooltipTextId;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="LinearMotorUiBaseTypeModel" /> class from the motor details.
        /// </summary>
        /// <param name="detailsResult">The details of the linear motor</param>
        /// <param name="globalization">global globalization</param>
        public LinearMotorUiBaseTypeModel(GetLinearMotorDetailsResult detailsResult,
            ISizerGlobalization globalization)
        {
            ArgumentNullException.ThrowIfNull(detailsResult);

            // The details may carry no complete dimensioning data; every value taken from
            // basicData or opData must then fall back to empty or null.
            LinearMotorPrimaryBasicData basicData = detailsResult.CompleteDimensioningData?.ProductData.BasicData;
            LinearMotorPrimaryOpData opData = detailsResult.CompleteDimensioningData?.ProductData.OpData;

            // A missing availability flag counts as not available (false).
            ProductAvailableInDatabase = detailsResult.ProductAvailableInDatabase.GetValueOrDefault();
            IsOperationalDataAvailable = detailsResult.IsOperationalDataAvailable;
            HasSuccessorProduct = detailsResult.HasSuccessorProduct;
            // The data id is built from the order number itself, because the details result
            // carries no separate id.
            DataId = new LinearMotorProductDataId(detailsResult.OrderNumber);
            OrderNumber = ArticleWithQuantity.AddHyphens(detailsResult.OrderNumber);
            SeriesName = basicData?.SeriesName ?? string.Empty;
            AssumedFreqConvSeriesName = detailsResult.MotorVoltageData?.AssumedOrSelectedFreqConvSeriesInfo?.SeriesName ?? string.Empty;
            // -1 stands for no converter series when the voltage data or series info is missing.
            AssumedFreqConvSeriesId = detailsResult.MotorVoltageData?.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId ?? -1;
            // A null value from a missing opData or basicData is passed on to NumericOutputValue
            // rather than replaced by zero.
            RatedPower = new NumericOutputValue(opData?.P_Rated, UnitGroupId.MotorPower); // get the value in preferred units
            Width = new NumericOutputValue(basicData?.Width, UnitGroupId.Length); // get the value in preferred units
            Length = new NumericOutputValue(basicData?.Length, UnitGroupId.Length); // get the value in preferred units
            RatedForce = new NumericOutputValue(opData?.F_Rated, UnitGroupId.Force); // get the value in preferred units
            MaxForce = new NumericOutputValue(opData?.F_Max, UnitGroupId.Force); // get the value in preferred units
            StallForce = new NumericOutputValue(opData?.F_0_Thermal, UnitGroupId.Force); // get the value in preferred units
            VelocityAtRatedForce = new NumericOutputValue(opData?.V_at_FRated, UnitGroupId.LinearVelocity); // get the value in preferred units
            VelocityAtMaxForce = new NumericOutputValue(opData?.V_at_FMax, UnitGroupId.LinearVelocity); // get the value in preferred units
            MaxVelocity = new NumericOutputValue(opData?.V_Max, UnitGroupId.LinearVelocity); // get the value in preferred units
            DeviceVersion = basicData?.Version ?? string.Empty; //it is a string value
            // With no operational data the cooling method text id is empty.
            CoolingMethod = opData?.CoolingMethod.GetTextId() ?? string.Empty; //it is a string value
            RatedCurrent = new NumericOutputValue(opData?.I_Rated, UnitGroupId.Current); // get the value in preferred units
            MaxCurrent = new NumericOutputValue(opData?.I_Max, UnitGroupId.Current); // get the value in preferred units
            NominalAirFGap = new NumericOutputValue(basicData?.AirGap, UnitGroupId.AirGap); // get the value in preferred units
            AttractionForce = new NumericOutputValue(opData?.F_Attr, UnitGroupId.Force); // get the value in preferred units

            ShowDimensioningStateIcon = true;

            // Missing braking or current check results count as NotExecuted, the same state the
            // search data constructor uses for both.
            ValidationResult brakingSumState = detailsResult.CompleteDimensioningData?.ElectricalBrakingChecksResult?.SumState ?? ValidationResult.Unknown;
            ValidationResult currentCalculableState = detailsResult.CompleteDimensioningData?.MotorCurrents?.CurrentsForLoad?.Ok_CurrentCalculable ?? ValidationResult.Unknown;

            (ImageSource image, string tooltipTextId) = new MotorImageProvider(globalization).GetDimensioningIcon4LinearMotorState(
                detailsResult.Ok_SumStatus,
                detailsResult.DimensioningStatus,
                brakingSumState,
                currentCalculableState);

            DimensioningStateIcon = image;
            DimensioningStateIconTooltipTextId = tooltipTextId;
        }

        /// <summary>
        /// Gets a value indicating whether the data of this article is available in product database.
        /// </summary>
        public bool ProductAvailableInDatabase { get; }

        /// <summary>
        /// Gets a value indicating whether this instance has operational data.
        /// </summary>
        public bool IsOperationalDataAvailable { get; }

        /// <summary>
        /// Gets a value indicating whether this instance has the successor product
        /// </summary>
        public bool HasSuccessorProduct { get; set; }

        /// <summary>
        /// Gets the ID of this motor base type data instance.
        /// </summary>
        public LinearMotorProductDataId DataId { get; }

        /// <summary>
        /// Gets the order number of this motor base type.
        /// </summary>
        public string OrderNumber { get; }

        /// <summary>
        /// Gets the type of the motor (from product database).
        /// </summary>
        public string SeriesName { get; }

        /// <summary>
        /// Gets the series name of the assumed or selected frequency converter series for the motor voltage
        /// </summary>
        public string AssumedFreqConvSeriesName { get; }

        /// <summary>
        /// Gets the series Id of the assumed or selected frequency converter series for the motor voltage
        /// </summary>
        public int AssumedFreqConvSeriesId { get; }

        /// <summary>
        /// Gets the rated power in preferred units
        /// </summary>
        public NumericOutputValue RatedPower { get; }

        /// <summary>
        /// Gets the width (in preferred units)
        /// </summary>
        public NumericOutputValue Width { get; }

        /// <summary>
        /// Gets the length (in preferred units)
        /// </summary>
        public NumericOutputValue Length { get; }

        /// <summary>
        /// Gets the rated force (in preferred units)
        /// </summary>
        public NumericOutputValue RatedForce { get; }

        /// <summary>
        /// Gets the MaxForce (in preferred units)
        /// </summary>
        public NumericOutputValue MaxForce { get; }


        /// <summary>
        /// Gets the StallForceThermal (in preferred units)
        /// </summary>
        public NumericOutputValue StallForce { get; }

        /// <summary>
        /// Gets the velocity at rated force (in preferred units)
        /// </summary>
        public NumericOutputValue VelocityAtRatedForce { get; }

        /// <summary>
        /// Gets the velocity at max force (in preferred units)
        /// </summary>
        public NumericOutputValue VelocityAtMaxForce { get; }

        /// <summary>
        /// Gets the max velocity (in preferred units)
        /// </summary>
        public NumericOutputValue MaxVelocity { get; }         

        /// <summary>
        /// Gets the device version as string
        /// </summary>
        public string DeviceVersion { get; }

        /// <summary>
        /// Gets the text id of the cooling method
        /// </summary>
        public string CoolingMethod { get; }

        /// <summary>
        /// Gets the rated current (in preferred units)
        /// </summary>
        public NumericOutputValue RatedCurrent { get; }

        /// <summary>
        /// Gets the MaxCurrent (in preferred units)
        /// </summary>
        public NumericOutputValue MaxCurrent { get; }   

        /// <summary>
        /// Gets the nominal air gap (in preferred units)
        /// </summary>
        public NumericOutputValue NominalAirFGap { get; }

        /// <summary>
        /// Gets the Attraction force (in preferred units)
        /// </summary>
        public NumericOutputValue AttractionForce { get; }

        /// <summary>
        /// The flag so that the UI will update the icon perfectly
        /// </summary>
        public bool ShowDimensioningStateIcon { get; }

        /// <summary>
        /// Gets or sets the icon showing the dimensioning state
        /// </summary>
        public ImageSource DimensioningStateIcon { get; set; }

        /// <summary>
        /// Gets or sets the text id of the tooltip of the dimensioning state icon
        /// </summary>
        public string DimensioningStateIconTooltipTextId { get; set; }
    }
}
