/*
 * Flat, mutable property bags for one row of a motor base-type list, plus an identifier that pairs
 * the product data id with the converter it was dimensioned with. The fields fall into three
 * groups: input descriptors, numeric outputs wrapped as NumericOutputValue, and gearbox outputs.
 * Icon and tooltip fields sit alongside them for display. Per the trailing comments, the linear
 * motor path reuses several rotary fields for its thrust, speed and power values. UIMotorProductId
 * derives a display order number from its data id on each read.
 */
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel;
using System.Windows.Media;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Siemens.Sizer.Significance;
using Shared.Motor.DomainModel.ProductData;
using Desktop.Motor.UI.Backend.Common;

namespace Desktop.Motor.UI.Frontend.Common.Models.Factory.Product
{
    /// <summary>
    /// Every member is a public auto-property with no validation, so unset reference fields stay
    /// null and value fields keep their defaults.
    /// </summary>
    public class UIBaseTypeModel
    {
        public ISizerGlobalization Globalization { get; set; }

        public UIModelAccessFlags Flags { get; set; }
        /// <summary>
        /// The nullable bool has three states: null is different from false and means no value was
        /// set.
        /// </summary>
        public bool? ProductAvailableInDatabase { get; set; }
        public bool IsOperationalDataAvailable { get; set; } // checking whether operational data available in data base, currently used for LinearMotor

        public bool HasSuccessorProduct { get; set; }

        // Input

        public UIMotorProductId UiMotorProductId { get; set; }  // DataId with Converter
        public string OrderNumber { get; set; }
		public string Series { get; set; }

        public string DeviceVersion { get; set; }
        public string InternalMotorType { get; set; }
        public string InverterMounting { get; set; }
        public string SpeedRange { get; set; }
        public string EfficiencyClass { get; set; }
        public string CoolingMethod { get; set; }
        public string MotorConnection { get; set; }
        /// <summary>
        /// The value is nullable, so it can be absent rather than zero.
        /// </summary>
        public SZDouble? MotorFrequency { get; set; }

        // Output

        public NumericOutputValue ShaftHeight { get; set; }  // LinearMotor: Line Height

        public NumericOutputValue RatedTorque { get; set; }
        public NumericOutputValue MaxTorque { get; set; }   // LinearMotor: MaxThrustForce (THDYN) max thrust force without considering stall torque
        public NumericOutputValue StallTorque { get; set; } // LinearMotor: StallThrustForce (TML)
        public NumericOutputValue RatedCurrent { get; set; }
        public NumericOutputValue MaxCurrent { get; set; }
        public NumericOutputValue StallCurrent { get; set; }
        public NumericOutputValue RatedSpeed { get; set; }  // LinearMotor: ConstantThrustSpeed (VKonst)
        public NumericOutputValue MaxSpeed { get; set; }    // LinearMotor: ThrustAtMaxSpeed (VMax)
        /// <summary>
        /// This is held as a string, not a NumericOutputValue, so it is shown as given with no unit
        /// handling.
        /// </summary>
        public string NumberOfPoles { get; set; }
        public NumericOutputValue Inertia { get; set; }
        public NumericOutputValue InertiaRatio { get; set; }
        public NumericOutputValue RatedPowerCatalog { get; set; } // LinearMotor: PNCatalog (not considering of the over temperature and torque limitations)
        public NumericOutputValue DisplayRatedPower { get; set; } // LinearMotor: PN" (Power maximum without consideration of the thrust limit and the extra torque, because this overestimates the achievable power)

        public ImageSource DimensioningStateIcon { get; set; }

        public string StateIconTooltipTextId { get; set; }
        public NumericOutputValue ServiceFactor { get; set; }

        // Gearbox

        public string GearBoxShortType { get; set; }
        /// <summary>
        /// The default is 0 when the model has no gearbox data.
        /// </summary>
        public long GearboxStages { get; set; }
        public NumericOutputValue GearBoxEmergencyStopOutputTorque { get; set; }
        public NumericOutputValue GearBoxDynamicMaxOutputTorque { get; set; }
        public NumericOutputValue GearBoxStallOutputTorque { get; set; }

        public NumericOutputValue MaxRequiredSpeed { get; set; }

        public NumericOutputValue GearBoxRatio { get; set; }
        public NumericOutputValue RatedGearBoxOutputTorque { get; set; }
        public NumericOutputValue MaxGearBoxOutputTorque { get; set; }

        public NumericOutputValue GearBoxOutputSpeed { get; set; }
        public NumericOutputValue GearBoxOutputTorque { get; set; }
        public NumericOutputValue MaxGearBoxOutputSpeed { get; set; }

        /// <summary>
        /// Each ModifiedByConfig flag pairs with the tooltip string that follows it and shows
        /// whether the value above was altered by configuration.
        /// </summary>
        public bool MaxSpeedModifiedByConfig { get; set; }
        public string MaxSpeedModifiedByConfigTooltip { get; set; }

        public bool InertiaModifiedByConfig { get; set; }
        public string InertiaModifiedByConfigTooltip { get; set; }
    }

    public class UIMotorProductId
    {
        /// <summary>
        /// Both arguments are stored as given, with no null checks. A null dataId only makes
        /// OrderNumberFromDataId return an empty string.
        /// </summary>
        public UIMotorProductId(MotorProductDataId dataId, ConverterSeriesInfo dimensionedWithFrequencyConverter)
        {
            DataId = dataId;
            DimensionedWithFrequencyConverter = dimensionedWithFrequencyConverter;
        }

        /// <summary>
        /// The value is recomputed on every get. If DataId is null it returns string.Empty.
        /// Otherwise it adds hyphens to the base-type order number and then combines it with the
        /// base-type short options through OrderNumberOperations.
        /// </summary>
        public string OrderNumberFromDataId
        {
            get
            {
                return DataId != null
                    ? OrderNumberOperations.GetOrderNumberAndShortOptions(ArticleWithQuantity.AddHyphens(DataId?.GetBaseTypeOrderNumber()), DataId?.GetBaseTypeShortOptions())
                    : string.Empty;
            }
        }

        /// <summary>
        /// This is get-only and set only in the constructor, so the pair cannot be reassigned after
        /// creation.
        /// </summary>
        public MotorProductDataId DataId { get; }
        public ConverterSeriesInfo DimensionedWithFrequencyConverter { get; }
    }
}
