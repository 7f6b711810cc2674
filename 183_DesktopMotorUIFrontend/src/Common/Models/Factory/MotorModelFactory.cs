/*
 * Turns motor data into a display model (UIBaseTypeModel) holding formatted numeric output values,
 * text ids, a state icon and config-change tooltips. Each constructor fills one of two sources: a
 * GetMotorDetailsResult or a MotorBaseTypeData record. CreateMotorModel first builds from the
 * details, if any, through BuildModelWithDetails, then overwrites the fields from the base-type
 * data, if any. Both paths use the same rule for rated power at 87 or 104 Hz. Both paths also use
 * the same connection-text and efficiency-class helpers. Only the details path reads configuration
 * changes into modified-by-config flags and tooltips.
 */
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Motor.Infrastructure.Globalization;
using Desktop.Motor.UI.Backend.Common;
using Desktop.Motor.UI.Frontend.Common.Models.Factory.Product;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.SS_GetMotorDetails;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Desktop.Motor.UI.Frontend.Common.Models.Factory
{
    /// <summary>
    /// Factory bound to a single motor source. The access flags, dimensioning efficiency class and
    /// globalization passed in are used for every model it creates.
    /// </summary>
    public class MotorModelFactory : UIModelFactory
    {
        private readonly MotorBaseTypeData _baseTypeData;
        private readonly GetMotorDetailsResult _motorDetails;
        private readonly ISizerGlobalization _globalization;
        private readonly UIModelAccessFlags _uiFlags;
        private readonly EfficiencyClass _dimSpecEfficiencyClass;

        /// <summary>
        /// Leaves _motorDetails unassigned, so it stays null. CreateMotorModel then skips
        /// BuildModelWithDetails and fills the model from the base-type data alone.
        /// </summary>
        public MotorModelFactory(
            MotorBaseTypeData baseTypeData, 
            UIModelAccessFlags itemsUiFlags, 
            EfficiencyClass dimSpecEfficiencyClass, 
            ISizerGlobalization globalization)
        {
            _baseTypeData = baseTypeData;
            _globalization = globalization;
            _dimSpecEfficiencyClass = dimSpecEfficiencyClass;
            _uiFlags = itemsUiFlags;
        }

        /// <summary>
        /// Sets _baseTypeData to null, so CreateMotorModel returns right after
        /// BuildModelWithDetails and the base-type overwrite never runs.
        /// </summary>
        public MotorModelFactory(
            GetMotorDetailsResult details, 
            UIModelAccessFlags itemsUiFlags, 
            EfficiencyClass dimSpecEfficiencyClass, 
            ISizerGlobalization globalization)
        {
            _motorDetails = details;
            _baseTypeData = null;
            _globalization = globalization;
            _dimSpecEfficiencyClass = dimSpecEfficiencyClass;
            _uiFlags = itemsUiFlags;
        }
        
        /// <summary>
        /// Needs a non-null _motorDetails: the first condition dereferences it with no null check.
        /// The model starts with identity fields, and numeric values are added only when catalog
        /// data exists.
        /// </summary>
        private UIBaseTypeModel BuildModelWithDetails()
        {
            var res = new UIBaseTypeModel {Flags = _uiFlags};
            // When the product is not in the database, the product id is built with no converter
            // series info, and the series comes from the details' own Series.
            // IsOperationalDataAvailable is never assigned on this branch, so the operational
            // block further down is skipped.
            if (!_motorDetails.ProductAvailableInDatabase == true)
            {
                res.ProductAvailableInDatabase = false;
                res.UiMotorProductId = new UIMotorProductId(_motorDetails.DataId, null);
                res.OrderNumber = _motorDetails.OrderNumber.AddHyphens();
                res.Series = _motorDetails?.Series;
            }
            else
            {
                // A product found in the database takes its converter series info from the voltage
                // data and its series name from the product's basic data. The operational-data
                // flag is copied so the next steps can test it.
                res.UiMotorProductId = new UIMotorProductId(_motorDetails.DataId, _motorDetails.MotorVoltageData.AssumedOrSelectedFreqConvSeriesInfo);
                res.OrderNumber = _motorDetails.OrderNumber.AddHyphens();
                res.Series = _motorDetails.MotorProductData?.BasicData?.SeriesName;
                res.ProductAvailableInDatabase = _motorDetails.ProductAvailableInDatabase;
                res.IsOperationalDataAvailable = _motorDetails.IsOperationalDataAvailable;
            }

            // Without catalog data the model carries only identity and availability. It has no
            // numeric values, icon or config tooltips.
            if (_motorDetails?.CatalogData == null)
            {
                return res;
            }

            // All locals start as null and the efficiency class starts as the None text id. If
            // operational data is missing, every NumericOutputValue below is built from null and
            // the efficiency column shows the None text.
            res.MotorFrequency = null;
            SZDouble? ratedPowerCatalog = null;
            SZDouble? ratedPowerInt = null;
            SZDouble? ratedTorque = null;
            SZDouble? maxTorque = null;
            SZDouble? stallTorque = null;
            SZDouble? ratedSpeed = null;
            SZDouble? maxSpeed = null;
            double? ratedCurrent = null;
            double? maxCurrent = null;
            SZDouble? stallCurrent = null;
            var efficiencyClass = EfficiencyClass.None.GetTextId();

            if (res.IsOperationalDataAvailable)
            {
                res.MotorFrequency = _motorDetails.CompleteDimensioningData.ProductData.OperationalData.Frequency;
                ratedPowerCatalog = _motorDetails.CompleteDimensioningData.ProductData.OperationalData.RatedPowerCatalog;
                ratedPowerInt = _motorDetails.CompleteDimensioningData.ProductData.OperationalData.RatedPower;
                ratedTorque = _motorDetails.CompleteDimensioningData.ProductData.OperationalData.RatedTorque;
                // Rated values, stall values and frequency come from the product's operational
                // data. Max torque, max speed and both rated and max current come from the
                // adjusted data, so they reflect the dimensioning rather than the catalog.
                maxTorque = _motorDetails.CompleteDimensioningData.AdjustedData.MaxTorque;
                stallTorque = _motorDetails.CompleteDimensioningData.ProductData.OperationalData.StallTorque;
                ratedSpeed = _motorDetails.CompleteDimensioningData.ProductData.OperationalData.RatedSpeed;
                maxSpeed = _motorDetails.CompleteDimensioningData.AdjustedData.MaxSpeedWithVpm;
                ratedCurrent = _motorDetails.CompleteDimensioningData.AdjustedData.RatedCurrentAdjusted;
                maxCurrent = _motorDetails.CompleteDimensioningData.AdjustedData.MaxCurrentAdjusted;
                stallCurrent = _motorDetails.CompleteDimensioningData.ProductData.OperationalData.StallCurrent;
                // One short text covers the EU, US and China efficiency classes, evaluated against
                // the efficiency class of the dimensioning spec.
                efficiencyClass = _dimSpecEfficiencyClass.GetShortTextForAllClassSystems(
                    _motorDetails.MotorProductData.OperationalData.EfficiencyClassEu,
                    _motorDetails.MotorProductData.OperationalData.EfficiencyClassUs,
                    _motorDetails.MotorProductData.OperationalData.EfficiencyClassChina,
                    _globalization);
            }

            res.RatedPowerCatalog = new NumericOutputValue(ratedPowerCatalog, UnitGroupId.Power);
            // At 87 or 104 Hz, compared with tolerance via Compare.Double, and only when a catalog
            // rating exists, the display shows catalog power and internal rated power joined by a
            // forward slash. At any other frequency, such as 50, only the internal rated power is
            // shown.
            if (res.RatedPowerCatalog.DomainValue != null &&
                (Compare.Double.IsEqual(res.MotorFrequency?.Value, 87) || Compare.Double.IsEqual(res.MotorFrequency?.Value, 104)))
            {
                res.DisplayRatedPower = new NumericOutputValue(
                    ratedPowerCatalog, 
                    ratedPowerInt, 
                    UnitGroupId.Power, Separator.ForwardSlash,
                    null);
            }
            else
            {
                res.DisplayRatedPower = new NumericOutputValue(ratedPowerInt, UnitGroupId.Power);
            }
            
            res.RatedTorque = new NumericOutputValue(ratedTorque, UnitGroupId.Torque);
            res.MaxTorque = new NumericOutputValue(maxTorque, UnitGroupId.Torque);
            res.StallTorque = new NumericOutputValue(stallTorque, UnitGroupId.Torque);         
            res.RatedSpeed = new NumericOutputValue(ratedSpeed, UnitGroupId.RotationalSpeed);
            res.MaxSpeed = new NumericOutputValue(maxSpeed, UnitGroupId.RotationalSpeed);
            // Rated and max current are plain nullable doubles here, unlike the SZDouble values,
            // but they are wrapped the same way.
            res.RatedCurrent = new NumericOutputValue(ratedCurrent, UnitGroupId.Current);
            res.MaxCurrent = new NumericOutputValue(maxCurrent, UnitGroupId.Current);
            res.StallCurrent = new NumericOutputValue(stallCurrent, UnitGroupId.Current);
            res.DeviceVersion = _motorDetails.MotorProductData?.BasicData?.DeviceVersion;
            res.CoolingMethod = _motorDetails.MotorProductData?.BasicData?.CoolingMethod.GetTextId();
            // The connection text depends on catalog technology and type. It is empty for motors
            // that are neither converter-duty nor synchronous.
            res.MotorConnection = GetMotorConnectionTextId(_motorDetails.CatalogData.MotorTechnology, _motorDetails.CatalogData.Type, _motorDetails.CatalogData.Connection);
            res.EfficiencyClass = efficiencyClass;
            res.NumberOfPoles = _motorDetails.CatalogData.NumberOfPoles.ToString();
            res.MaxRequiredSpeed = new NumericOutputValue(_motorDetails.DimensioningResults?.MaxLoadSpeed, UnitGroupId.RotationalSpeed);
            // Inertia is shown in kgcm² regardless of unit settings. Inertia ratio has no unit
            // group.
            res.Inertia = new NumericOutputValue(_motorDetails.CompleteDimensioningData?.SumOfInternalInertia, UnitGroupId.Inertia, null, UnitId.Kgcm2);
            res.InertiaRatio = new NumericOutputValue(_motorDetails.DimensioningResults?.InertiaRatio, UnitGroupId.None);
            // Next, the state icon and its tooltip text id come from MotorImageProvider. Braking
            // applicability and current calculability fall back to Unknown when their parent
            // objects are missing.
            res.ShaftHeight = new NumericOutputValue(_motorDetails.MotorProductData?.BasicData?.ShaftHeight, UnitGroupId.Length);
            
            (res.DimensioningStateIcon, res.StateIconTooltipTextId) = new MotorImageProvider(_globalization).GetDimensioningIcon4MotorState(
                _motorDetails.Ok_SumStatus, 
                _motorDetails.DimensioningStatus, 
                _motorDetails.CompleteDimensioningData?.ElectricalBrakingChecksResult?.Ok_Applicability ?? ValidationResult.Unknown,
                _motorDetails.CompleteDimensioningData?.MotorCurrents?.CurrentsForLoad?.Ok_CurrentCalculable ?? ValidationResult.Unknown);

            // Config-change flags and tooltips are set only on this details path.
            SetChangedByConfigInfos(res);

            res.HasSuccessorProduct = _motorDetails.HasSuccessorProduct;

            res.Flags = _uiFlags;
            return res;
        }

        /// <summary>
        /// The model starts with just the flags. The details path, when present, replaces it
        /// entirely, and the base-type path then writes its fields over whatever is there.
        /// </summary>
        public override UIBaseTypeModel CreateMotorModel()
        {            
            var res = new UIBaseTypeModel {Flags = _uiFlags};
            if (_motorDetails != null)
            {
                res = BuildModelWithDetails();
            }

            // From here every field comes from the base-type record. Fields the details path
            // filled and this path does not touch are kept.
            if (_baseTypeData == null) return res;
            res.UiMotorProductId = new UIMotorProductId(_baseTypeData.DataId, _baseTypeData.AssumedFcSeriesInfo);
            res.OrderNumber = _baseTypeData.OrderNumber.AddHyphens();
            res.Series = _baseTypeData.Series;
            res.DeviceVersion = _baseTypeData.DeviceVersion;
            res.CoolingMethod = _baseTypeData.CoolingMethod.GetTextId();
            res.MotorConnection = GetMotorConnectionTextId(_baseTypeData.MotorTechnology, _baseTypeData.Type, _baseTypeData.DataId.MotorConnection);
            res.EfficiencyClass = _dimSpecEfficiencyClass.GetShortTextForAllClassSystems(
                _baseTypeData.EfficiencyClassEu, 
                _baseTypeData.EfficiencyClassUs, 
                _baseTypeData.EfficiencyClassChina,
                _globalization);
            res.ProductAvailableInDatabase = _baseTypeData.ProductAvailableInDatabase;
            // Globalization is stored on the model only on this path. It feeds the
            // MotorImageProvider used for the icon below.
            res.Globalization = _globalization;

            res.RatedPowerCatalog = new NumericOutputValue(_baseTypeData.RatedPowerCatalog, UnitGroupId.Power);
            res.MotorFrequency = _baseTypeData.MotorFrequency;
            // Same 87/104 Hz rule as the details path, applied to the record's catalog and
            // internal rated power.
            if (res.RatedPowerCatalog.DomainValue != null &&
                (Compare.Double.IsEqual(res.MotorFrequency?.Value, 87) || Compare.Double.IsEqual(res.MotorFrequency?.Value, 104)))
            {
                res.DisplayRatedPower = new NumericOutputValue(
                    _baseTypeData.RatedPowerCatalog,
                    _baseTypeData.RatedPower,
                    UnitGroupId.Power, Separator.ForwardSlash,
                    null);
            }
            else
            {
                res.DisplayRatedPower = new NumericOutputValue(_baseTypeData.RatedPower, UnitGroupId.Power);
            }
           
            res.RatedTorque = new NumericOutputValue(_baseTypeData.RatedTorque, UnitGroupId.Torque);
            res.MaxTorque = new NumericOutputValue(_baseTypeData.MaxTorque, UnitGroupId.Torque);
            res.StallTorque = new NumericOutputValue(_baseTypeData.StallTorque, UnitGroupId.Torque);
            // Max required speed and inertia ratio come from the record's dimensioning results and
            // are built from null when those results are absent.
            res.MaxRequiredSpeed = new NumericOutputValue(_baseTypeData.DimensioningResults?.MaxLoadSpeed, UnitGroupId.RotationalSpeed);
            res.RatedSpeed = new NumericOutputValue(_baseTypeData.RatedSpeed, UnitGroupId.RotationalSpeed);
            res.MaxSpeed = new NumericOutputValue(_baseTypeData.MaxSpeed, UnitGroupId.RotationalSpeed);
            res.NumberOfPoles = _baseTypeData.NumberOfPoles.ToString();
            res.RatedCurrent = new NumericOutputValue(_baseTypeData.RatedCurrent, UnitGroupId.Current);
            res.MaxCurrent = new NumericOutputValue(_baseTypeData.MaxCurrent, UnitGroupId.Current);
            res.StallCurrent = new NumericOutputValue(_baseTypeData.StallCurrent, UnitGroupId.Current);
            res.Inertia = new NumericOutputValue(_baseTypeData.Inertia, UnitGroupId.Inertia, null, UnitId.Kgcm2);
            res.InertiaRatio = new NumericOutputValue(_baseTypeData.DimensioningResults?.InertiaRatio, UnitGroupId.None);
            res.ShaftHeight = new NumericOutputValue(_baseTypeData.ShaftHeight, UnitGroupId.Length);
            (res.DimensioningStateIcon, res.StateIconTooltipTextId) = 
                new MotorImageProvider(res.Globalization).GetDimensioningIcon4MotorState(
                    _baseTypeData.Ok_SumStatus, 
                    _baseTypeData.DimensioningStatus, 
                    _baseTypeData.BrakingCheckResults?.Ok_Applicability ?? ValidationResult.Unknown,
                    ValidationResult.Unknown);
    
            // With the base-type constructor _motorDetails is null, so this is false.
            res.HasSuccessorProduct = _motorDetails?.HasSuccessorProduct ?? false;
    
            return res;
        }

        /// <summary>
        /// Returns a text id only for motors whose type has the ConverterDutyMotor flag or whose
        /// technology is Synchron. For example, a non-converter-duty, non-synchronous motor gets an
        /// empty string. A qualifying motor with a null connection also gets an empty string.
        /// </summary>
        private string GetMotorConnectionTextId(MotorTechnology motorTechnology, Shared.Motor.DomainModel.Enums.Type motorType, Connection? motorConnection)
        {
            if ((!motorType.HasFlag(Shared.Motor.DomainModel.Enums.Type.ConverterDutyMotor)) && (motorTechnology != MotorTechnology.Synchron))
            {
                return string.Empty;
            }

            var connText = string.Empty;
            if (motorConnection != null)
            {
                connText = ((Connection)motorConnection).GetTextId();
            }

            return connText;
        }

        /// <summary>
        /// Clears both flags and tooltips before anything else, so the model never keeps stale
        /// values when no configuration changes exist.
        /// </summary>
        private void SetChangedByConfigInfos(UIBaseTypeModel res)
        {
            res.MaxSpeedModifiedByConfig = false;
            res.MaxSpeedModifiedByConfigTooltip = null;
            res.InertiaModifiedByConfig = false;
            res.InertiaModifiedByConfigTooltip = null;
            var configChanges = _motorDetails?.ConfigurationChanges ?? _motorDetails?.ConfigurationChanges;
            if (configChanges == null)
            {
                return;
            }

            // Max speed is described in rpm. Inertia goes through the helper that converts units,
            // with kgcm² as its unit in the inertia group.
            var unitGlobalization = Desktop.Common.Infrastructure.Globalization.UnitGlobalizationFactory.MakeUnitGlobalization();
            (res.MaxSpeedModifiedByConfig, res.MaxSpeedModifiedByConfigTooltip) = ModifiedByConfigTooltipHelper.GetChangedByConfigInformation(
                configChanges.MaxSpeedChangeByConfigInfo, UnitId.Rpm, _globalization, unitGlobalization);
            (res.InertiaModifiedByConfig, res.InertiaModifiedByConfigTooltip) = ModifiedByConfigTooltipHelper.GetChangedByConfigInformationWithUnitConversion(
                configChanges.InertiaChangeByConfigInfo, UnitId.Kgcm2, UnitGroupId.Inertia, _globalization, unitGlobalization);
        }
    }
}
