/*
 * Builds a UIBaseTypeModel for display from one of three sources of adapter-geared-motor data:
 * full dimensioning data, a flat base-type record, or a details result. The details-result
 * constructor also stores that result's embedded geared-motor data. CreateMotorModel picks a path
 * by checking the full data first, then the details result, then the base type. Values are wrapped
 * as NumericOutputValue with unit groups, efficiency classes become short text through the shared
 * globalization, and the dimensioning icon and tooltip come from MotorImageProvider.
 * GetConverterSeriesInfo follows the same source priority and throws when no source is present.
 */
using System;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Motor.Infrastructure.Globalization;
using Desktop.Motor.UI.Backend.Common;
using Desktop.Motor.UI.Frontend.Common.Models.Factory.Product;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.SS_GetAdapterGearedMotorDetails;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.GearedMotor.Adapter;
using Shared.Motor.DomainModel.ProductData;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Motor.UI.Frontend.Common.Models.Factory;

/// <summary>
/// All state is readonly and set once in a constructor, so CreateMotorModel always takes the same
/// path for a given instance.
/// </summary>
public class AdapterGearedModelFactory : UIModelFactory
{
   /// <summary>
   /// Full dimensioning data. The first constructor sets it, and so does the details-result
   /// constructor by chaining to it. When it is non-null, CreateMotorModel takes the
   /// dimensioning-data path.
   /// </summary>
   private readonly AdapterGearedMotorData _gearedMotorData;
   /// <summary>
   /// Flat base-type record, set only by the second constructor. It is used only when both other
   /// sources are null.
   /// </summary>
   private readonly AdapterGearedMotorBasetype _gearedMotorBaseData;
   private readonly ISizerGlobalization _globalization;
   /// <summary>
   /// Details result. It supplies the product id, the successor flag and the configuration changes,
   /// on top of the geared-motor data it hands to the chained constructor.
   /// </summary>
   private readonly GetAdapterGearedMotorDetailsResult _detailsResult;
   /// <summary>
   /// Copied onto every model this factory returns, including the flags-only fallback.
   /// </summary>
   private readonly UIModelAccessFlags _uiFlags;
   /// <summary>
   /// Receiver for building the short efficiency text from the EU, US and China classes.
   /// </summary>
   private readonly EfficiencyClass _dimSpecEfficiencyClass;

    public AdapterGearedModelFactory(
       AdapterGearedMotorData gearedMotorData,
       UIModelAccessFlags itemsUiFlags,
       EfficiencyClass dimSpecEfficiencyClass,
       ISizerGlobalization globalization)
   {
      this._globalization = globalization;
      this._gearedMotorData = gearedMotorData;
      this._detailsResult = null;
      this._gearedMotorBaseData = null;
      this._uiFlags = itemsUiFlags;
      this._dimSpecEfficiencyClass = dimSpecEfficiencyClass;
   }

   public AdapterGearedModelFactory(
       AdapterGearedMotorBasetype gearedMotorData,
       UIModelAccessFlags itemsUiFlags,
       EfficiencyClass dimSpecEfficiencyClass,
       ISizerGlobalization globalization)
   {
      this._globalization = globalization;
      this._gearedMotorData = null;
      this._gearedMotorBaseData = gearedMotorData;
      this._detailsResult = null;
      this._uiFlags = itemsUiFlags;
      this._dimSpecEfficiencyClass = dimSpecEfficiencyClass;
   }

   /// <summary>
   /// Chains to the AdapterGearedMotorData constructor with detailsResult.GearedMotorData, so a
   /// null detailsResult throws NullReferenceException before the body runs. The body then keeps
   /// the result, overwriting the null the chained constructor stored.
   /// </summary>
   public AdapterGearedModelFactory(
       GetAdapterGearedMotorDetailsResult detailsResult,
       UIModelAccessFlags itemsUiFlags,
       EfficiencyClass dimSpecEfficiencyClass,
       ISizerGlobalization globalization)
       : this(detailsResult.GearedMotorData, itemsUiFlags, dimSpecEfficiencyClass, globalization)
    {
       this._detailsResult = detailsResult;
    }

    /// <summary>
    /// Order matters here. The details constructor also sets _gearedMotorData, so a details result
    /// whose GearedMotorData is non-null goes through CreateWithAdapterGearedMotorData.
    /// CreateWithAdapterGearedMotorDetailsResult is reached only when that embedded data is null.
    /// With no source at all, the flags-only model built on the first line is returned.
    /// </summary>
    public override UIBaseTypeModel CreateMotorModel()
    {
       var res = new UIBaseTypeModel { Flags = this._uiFlags };

       if (this._gearedMotorData != null)
       {
          return this.CreateWithAdapterGearedMotorData();
       }

       if (this._detailsResult != null)
       {
          return this.CreateWithAdapterGearedMotorDetailsResult();
       }

       return this._gearedMotorBaseData != null
          ? this.CreateWithAdapterGearedMotorBasetype()
          : res;
    }

   /// <summary>
   /// Builds a minimal model from a details result that carried no geared-motor data. The product
   /// id is created with null converter series info here, unlike the other two paths.
   /// </summary>
   private UIBaseTypeModel CreateWithAdapterGearedMotorDetailsResult()
   {
      var res = new UIBaseTypeModel { Flags = this._uiFlags };

      if (this._detailsResult.ProductAvailableInDatabase ?? false)
         return res;

      res.ProductAvailableInDatabase = this._detailsResult.ProductAvailableInDatabase;
      res.UiMotorProductId = new UIMotorProductId(this._detailsResult.DataId, null);
      // AddHyphens formats the raw order number for display. The other paths apply it to their own
      // order-number fields as well.
      res.OrderNumber = ArticleWithQuantity.AddHyphens(this._detailsResult.MotorOrderNumber);
      res.Series = this._detailsResult.Series;

      return res;
   }

   /// <summary>
   /// Copies the flat base-type record field by field. Globalization is attached before anything
   /// else, and ProductAvailableInDatabase is set to true without consulting any validation result.
   /// </summary>
   private UIBaseTypeModel CreateWithAdapterGearedMotorBasetype()
   {
      var res = new UIBaseTypeModel {Flags = this._uiFlags};

      res.Globalization = this._globalization;

      if (this._gearedMotorBaseData == null)
         return res;

      res.ProductAvailableInDatabase = true;
      res.GearboxStages = this._gearedMotorBaseData.GearBoxStages;
      res.Series = this._gearedMotorBaseData.Series;
      res.OrderNumber = ArticleWithQuantity.AddHyphens(this._gearedMotorBaseData.MotorOrderNumberInclShortOptions);
      res.MotorFrequency = this._gearedMotorBaseData.MotorFrequency;
      res.RatedPowerCatalog = new NumericOutputValue(this._gearedMotorBaseData.RatedPowerCatalog, UnitGroupId.PowerMech);
      // In this path both other sources are null, so this returns the base record's
      // AssumedFcSeriesInfo. It is used only for the product id at the end.
      ConverterSeriesInfo converterSeriesInfo = this.GetConverterSeriesInfo();
      // When a catalog power exists and the frequency equals 87 or 104 by SZDouble.IsEqual, the
      // display joins catalog and rated power with a comma. Otherwise it shows only the rated
      // power. For example, a frequency of 50 falls to the else branch and shows RatedPower alone.
      if (res.RatedPowerCatalog.DomainValue != null && (res.MotorFrequency.IsEqual(new SZDouble(87.0)) || res.MotorFrequency.IsEqual(new SZDouble(104.0))))
         res.DisplayRatedPower = new NumericOutputValue(this._gearedMotorBaseData.RatedPowerCatalog, this._gearedMotorBaseData.RatedPower, UnitGroupId.PowerMech, Separator.Comma, null);
      else
         res.DisplayRatedPower = new NumericOutputValue(this._gearedMotorBaseData.RatedPower, UnitGroupId.PowerMech);
      res.ShaftHeight = new NumericOutputValue(this._gearedMotorBaseData.ShaftHeight, UnitGroupId.Length);
      res.RatedTorque = new NumericOutputValue(this._gearedMotorBaseData.RatedTorque, UnitGroupId.Torque);
      res.MaxTorque = new NumericOutputValue(this._gearedMotorBaseData.MaxTorque, UnitGroupId.Torque);
      res.StallTorque = new NumericOutputValue(this._gearedMotorBaseData.StaticTorque, UnitGroupId.Torque);
      res.RatedSpeed = new NumericOutputValue(this._gearedMotorBaseData.RatedSpeed, UnitGroupId.Speed);
      res.MaxSpeed = new NumericOutputValue(this._gearedMotorBaseData.MaxSpeed, UnitGroupId.Speed);
      // String interpolation turns a null pole count into an empty string instead of throwing.
      res.NumberOfPoles = $"{this._gearedMotorBaseData.NumberOfPoles}";
      res.DeviceVersion = this._gearedMotorBaseData.DeviceVersion;
      res.InternalMotorType = this._gearedMotorBaseData.InternalMotorType;
      // Stores a text id for the cooling method rather than display text. Motor connection below
      // is handled the same way.
      res.CoolingMethod = this._gearedMotorBaseData.CoolingMethod.GetTextId();
      res.MotorConnection = this._gearedMotorBaseData.DataId.MotorConnection.GetTextId();
      // Combines the three regional efficiency classes into one short string, using the
      // dimensioning-spec class as receiver and the factory's globalization.
      res.EfficiencyClass = this._dimSpecEfficiencyClass.GetShortTextForAllClassSystems(this._gearedMotorBaseData.EfficiencyClassEu, this._gearedMotorBaseData.EfficiencyClassUs, this._gearedMotorBaseData.EfficiencyClassChina, this._globalization);
      res.RatedCurrent = new NumericOutputValue(this._gearedMotorBaseData.RatedCurrent, UnitGroupId.Current);
      res.MaxCurrent = new NumericOutputValue(this._gearedMotorBaseData.MaxCurrent, UnitGroupId.Current);
      res.StallCurrent = new NumericOutputValue(this._gearedMotorBaseData.StallCurrent, UnitGroupId.Current);

      res.GearBoxShortType = this._gearedMotorBaseData.GearBoxShortType;
      // Target-typed new: the ratio and, further down, service factor and inertia ratio are passed
      // without a unit group, unlike the torque and speed values.
      res.GearBoxRatio = new(this._gearedMotorBaseData.GearboxRatio);
      res.GearBoxOutputTorque = new(this._gearedMotorBaseData.GearboxOutputTorque, UnitGroupId.Torque);
      res.RatedGearBoxOutputTorque = new(this._gearedMotorBaseData.GearBoxRatedOutputTorque, UnitGroupId.Torque);
      res.MaxGearBoxOutputTorque = new(this._gearedMotorBaseData.GearBoxMaxOutputTorque, UnitGroupId.Torque);
      res.GearBoxEmergencyStopOutputTorque = new(this._gearedMotorBaseData.GearBoxEmergencyStopOutputTorque, UnitGroupId.Torque);
      res.GearBoxDynamicMaxOutputTorque = new(this._gearedMotorBaseData.GearBoxDynamicMaxOutputTorque, UnitGroupId.Torque);
      res.GearBoxStallOutputTorque = new(this._gearedMotorBaseData.GearBoxStallOutputTorque, UnitGroupId.Torque);
      res.MaxRequiredSpeed = new(this._gearedMotorBaseData.MaxRequiredSpeed, UnitGroupId.Speed);
      res.ServiceFactor = new(this._gearedMotorBaseData.GearBoxServiceFactor);
      res.GearBoxOutputSpeed = new(this._gearedMotorBaseData.GearBoxOutputSpeed, UnitGroupId.Speed);
      res.MaxGearBoxOutputSpeed = new(this._gearedMotorBaseData.GearBoxMaxOutputSpeed, UnitGroupId.Speed);
      res.GearboxStages = this._gearedMotorBaseData.GearBoxStages;
      // Inertia leaves the third argument null and passes UnitId.kgm2_VisValue as the fourth. The
      // dimensioning-data path builds inertia the same way.
      res.Inertia = new(this._gearedMotorBaseData.SumOfInertia, UnitGroupId.Inertia, null, UnitId.kgm2_VisValue);
      res.InertiaRatio = new(this._gearedMotorBaseData.InertiaRatio);

      (res.DimensioningStateIcon, res.StateIconTooltipTextId) = new MotorImageProvider(res.Globalization).GetDimensioningIcon4MotorAndGearBoxState(this._gearedMotorBaseData.OkSumStatus, this._gearedMotorBaseData.MotorDimensioningStatus, this._gearedMotorBaseData.GearBoxDimensioningStatus, this._gearedMotorBaseData.OkApplicabilityElectricalBraking, ValidationResult.Irrelevant, this._gearedMotorBaseData.GearBoxDimensioningStatus.Mechanical.Ok_Gear_MechanicalUtilizationOutputShaft, ValidationResult.Irrelevant);

      // the UiMotorProductId also contains motor data but is used to load datasheets and other product information independent from the basic motor data above
      res.UiMotorProductId = new UIMotorProductId(this._gearedMotorBaseData.DataId, converterSeriesInfo);

      return res;
   }

   /// <summary>
   /// Main path. Globalization must be set before SetDimensioningState, which builds its
   /// MotorImageProvider from res.Globalization. The helpers fill separate groups of properties.
   /// SetMotorBasicData and SetGearboxData return early on missing data, leaving their properties
   /// at defaults. SetMotorOperationalData and SetDimensioningState need
   /// MotorCompleteDimensioningData, and for operational data its ProductData, to be non-null.
   /// </summary>
   private UIBaseTypeModel CreateWithAdapterGearedMotorData()
   {
      var res = new UIBaseTypeModel {Flags = this._uiFlags};

      res.Globalization = this._globalization;
      ConverterSeriesInfo converterSeriesInfo = this.GetConverterSeriesInfo();
      // _detailsResult is set only by the constructor that takes a details result; a factory built
      // directly from AdapterGearedMotorData reaches this line with it null and leaves the id unset.
      if (this._detailsResult != null)
         res.UiMotorProductId = new UIMotorProductId(this._detailsResult.DataId, converterSeriesInfo);
      // True only when the database-availability check is exactly ValidationResult.Ok. Any other
      // result, Irrelevant included, gives false.
      res.ProductAvailableInDatabase = this._gearedMotorData.MotorCompleteDimensioningData.DimensioningStatus.OkProductAvailableInDatabase == ValidationResult.Ok;

      SetMotorBasicData(res);
      SetMotorOperationalData(res);
      SetGearboxData(res);
      SetDimensioningState(res);
      SetChangedByConfigInfos(res);

      // Stays false when the factory was built without a details result.
      res.HasSuccessorProduct = this._detailsResult?.HasSuccessorProduct ?? false;

      return res;
   }

   /// <summary>
   /// Uses the same priority as CreateMotorModel. With the details constructor, the first branch
   /// wins whenever the embedded geared data is non-null. The details result's voltage data is read
   /// only when that data was null. The final throw is reached only when all three sources are
   /// null.
   /// </summary>
   private ConverterSeriesInfo GetConverterSeriesInfo()
   {
      if (this._gearedMotorData != null)
      {
         return this._gearedMotorData.AssumedFcSeriesInfo;
      }
      if (this._detailsResult != null)
      {
         return this._detailsResult.MotorVoltageData.AssumedOrSelectedFreqConvSeriesInfo;
      }
      if (this._gearedMotorBaseData != null)
      {
         return this._gearedMotorBaseData.AssumedFcSeriesInfo;
      }
      throw new InvalidOperationException("ConverterSeriesInfo is not available");
   }

   /// <summary>
   /// Walks to the basic data through a null-conditional chain and returns without changes if any
   /// link is null.
   /// </summary>
   private void SetMotorBasicData(UIBaseTypeModel res)
   {
      MotorBasicData motorBasicData = this._gearedMotorData?.MotorCompleteDimensioningData?.ProductData?.BasicData;
      if(motorBasicData == null) return;

      res.Series = motorBasicData.SeriesName;
      // The order number comes from the geared data's own field, including short options, not from
      // the basic data.
      res.OrderNumber = ArticleWithQuantity.AddHyphens(this._gearedMotorData.MotorOrdernumberInclShortOptions);
      res.ShaftHeight = new NumericOutputValue(motorBasicData.ShaftHeight, UnitGroupId.Length);
      res.NumberOfPoles = $"{motorBasicData.NumberOfPoles}";
      res.DeviceVersion = motorBasicData.DeviceVersion;
      res.InternalMotorType = motorBasicData.InternalMotorType;
      res.CoolingMethod = motorBasicData.CoolingMethod.GetTextId();
   }

   /// <summary>
   /// Starts every value as null and the efficiency text as the IE1 text id, and overwrites them
   /// only when operational data is available. Every output property is assigned either way.
   /// Missing operational data therefore yields null-valued outputs and an IE1 label instead of
   /// untouched properties.
   /// </summary>
   private void SetMotorOperationalData(UIBaseTypeModel res)
   {
      res.IsOperationalDataAvailable = this._gearedMotorData.MotorCompleteDimensioningData.ProductData.IsOperationalDataAvailable;
      SZDouble? motorFrequency = null;
      SZDouble? ratedPowerCatalog = null;
      SZDouble? ratedPower = null;
      SZDouble? ratedTorque = null;
      SZDouble? stallTorque = null;
      SZDouble? maxTorque = null;
      SZDouble? ratedSpeed = null;
      SZDouble? maxSpeed = null;
      Double? ratedCurrent = null;
      Double? maxCurrent = null;
      SZDouble? stallCurrent = null;
      // Fallback label: this is the plain text id of IE1, not a short text built from the three
      // class systems as in the available case.
      String efficiencyClass = EfficiencyClass.IE1.GetTextId();
      if (res.IsOperationalDataAvailable)
      {
         motorFrequency = this._gearedMotorData.MotorCompleteDimensioningData.ProductData.OperationalData.Frequency;
         ratedPowerCatalog = this._gearedMotorData.MotorCompleteDimensioningData.ProductData.OperationalData.RatedPowerCatalog;
         ratedPower = this._gearedMotorData.MotorCompleteDimensioningData.ProductData.OperationalData.RatedPower;
         ratedTorque = this._gearedMotorData.MotorCompleteDimensioningData.ProductData.OperationalData.RatedTorque;
         ratedSpeed = this._gearedMotorData.MotorCompleteDimensioningData.ProductData.OperationalData.RatedSpeed;
         // Rated current is unwrapped with .Value into a Double?, while stall current stays an
         // SZDouble?.
         ratedCurrent = this._gearedMotorData.MotorCompleteDimensioningData.ProductData.OperationalData.RatedCurrent.Value;
         stallTorque = this._gearedMotorData.MotorCompleteDimensioningData.ProductData.OperationalData.StallTorque;
         stallCurrent = this._gearedMotorData.MotorCompleteDimensioningData.ProductData.OperationalData.StallCurrent;
         // Max torque, speed and current come from AdjustedData rather than the catalog
         // operational data. Max speed is the value including Vpm.
         maxTorque = this._gearedMotorData.MotorCompleteDimensioningData.AdjustedData.MaxTorque;
         maxSpeed = this._gearedMotorData.MotorCompleteDimensioningData.AdjustedData.MaxSpeedWithVpm;
         maxCurrent = this._gearedMotorData.MotorCompleteDimensioningData.AdjustedData.MaxCurrentAdjusted;

         efficiencyClass = this._dimSpecEfficiencyClass.GetShortTextForAllClassSystems(this._gearedMotorData.MotorCompleteDimensioningData.ProductData.OperationalData.EfficiencyClassEu,
             this._gearedMotorData.MotorCompleteDimensioningData.ProductData.OperationalData.EfficiencyClassUs,
             this._gearedMotorData.MotorCompleteDimensioningData.ProductData.OperationalData.EfficiencyClassChina, this._globalization);
      }
      res.MotorFrequency = motorFrequency;
      res.RatedPowerCatalog = new NumericOutputValue(ratedPowerCatalog, UnitGroupId.PowerMech);
      // Same display rule as the base-type path, using the locals gathered above.
      if (res.RatedPowerCatalog.DomainValue != null && (res.MotorFrequency.IsEqual(new SZDouble(87.0)) || res.MotorFrequency.IsEqual(new SZDouble(104.0))))
         res.DisplayRatedPower = new NumericOutputValue(ratedPowerCatalog, ratedPower, UnitGroupId.PowerMech, Separator.Comma, null);
      else
         res.DisplayRatedPower = new NumericOutputValue(ratedPower, UnitGroupId.PowerMech);
      res.RatedTorque = new NumericOutputValue(ratedTorque, UnitGroupId.Torque);
      res.MaxTorque = new NumericOutputValue(maxTorque, UnitGroupId.Torque);
      res.StallTorque = new NumericOutputValue(stallTorque, UnitGroupId.Torque);
      res.RatedSpeed = new NumericOutputValue(ratedSpeed, UnitGroupId.Speed);
      res.MaxSpeed = new NumericOutputValue(maxSpeed, UnitGroupId.Speed);
      res.RatedCurrent = new NumericOutputValue(ratedCurrent, UnitGroupId.Current);
      res.MaxCurrent = new NumericOutputValue(maxCurrent, UnitGroupId.Current);
      res.StallCurrent = new NumericOutputValue(stallCurrent, UnitGroupId.Current);
      res.EfficiencyClass = efficiencyClass;
   }

   /// <summary>
   /// Needs both the gearbox data and the combined gearbox/adapter results. If either is missing,
   /// every gearbox property stays at its default.
   /// </summary>
   private void SetGearboxData(UIBaseTypeModel res)
   {
      GearBoxData gearBoxData = this._gearedMotorData?.GearBoxData;
      GearBoxAndAdapterCombinedDetailsResults gearBoxAndAdapterCombinedDetailsResults = this._gearedMotorData?.CombinedDetailsResults;
      if (gearBoxData == null || gearBoxAndAdapterCombinedDetailsResults == null)
      {
         return;
      }
      res.GearBoxStallOutputTorque = new NumericOutputValue(gearBoxData.StallOutputTorque, UnitGroupId.Torque);
      res.GearBoxDynamicMaxOutputTorque = new NumericOutputValue(gearBoxData.MaxDynamicOutputTorque, UnitGroupId.Torque);
      // Max required speed is the maximum load speed from the motor dimensioning results, not a
      // gearbox value.
      res.MaxRequiredSpeed = new NumericOutputValue(this._gearedMotorData.MotorCompleteDimensioningData
         .DimensioningResults.MaxLoadSpeed, UnitGroupId.Speed);
      res.GearBoxEmergencyStopOutputTorque = new NumericOutputValue(gearBoxData.EmergencyOutputTorque, UnitGroupId.Torque);
      res.GearBoxShortType = gearBoxData.ShortType;
      res.GearBoxRatio = new(gearBoxData.Ratio);
      res.GearBoxOutputTorque = new(gearBoxData.OutputTorque, UnitGroupId.Torque);
      // The rated output torque is taken from the combined gearbox/adapter results, while the
      // other torques come from the gearbox data alone.
      res.RatedGearBoxOutputTorque = new(gearBoxAndAdapterCombinedDetailsResults.CombinedRatedOutputTorque, UnitGroupId.Torque);
      res.MaxGearBoxOutputTorque = new(gearBoxData.MaxOutputTorque, UnitGroupId.Torque);
      res.ServiceFactor = new(gearBoxData.ServiceFactor);
      res.GearBoxOutputSpeed = new(gearBoxData.OutputSpeed, UnitGroupId.Speed);
      res.MaxGearBoxOutputSpeed = new(gearBoxData.MaxOutputSpeed, UnitGroupId.Speed);
      // Inertia is the motor dimensioning data's internal inertia sum, and the ratio comes from
      // its dimensioning results.
      res.Inertia = new(this._gearedMotorData.MotorCompleteDimensioningData.SumOfInternalInertia, UnitGroupId.Inertia, null, UnitId.kgm2_VisValue);
      res.InertiaRatio = new(this._gearedMotorData.MotorCompleteDimensioningData.DimensioningResults.InertiaRatio);
      res.GearboxStages = gearBoxData.Stages;
   }

   /// <summary>
   /// This path passes the current-calculable result and the service-factor check, where the
   /// base-type path passes Irrelevant for both. Missing electrical-braking or motor-current data
   /// falls back to Irrelevant through the null-conditionals.
   /// </summary>
   private void SetDimensioningState(UIBaseTypeModel res)
   {
      (res.DimensioningStateIcon, res.StateIconTooltipTextId) = new MotorImageProvider(res.Globalization).GetDimensioningIcon4MotorAndGearBoxState(this._gearedMotorData.Ok_SumStatus, this._gearedMotorData.MotorCompleteDimensioningData.DimensioningStatus, this._gearedMotorData.GearBoxDimensioningStatus, this._gearedMotorData.MotorCompleteDimensioningData?.ElectricalBrakingChecksResult?.Ok_Applicability ?? ValidationResult.Irrelevant, this._gearedMotorData.MotorCompleteDimensioningData?.MotorCurrents?.CurrentsForLoad?.Ok_CurrentCalculable ?? ValidationResult.Irrelevant, this._gearedMotorData.GearBoxDimensioningStatus.Mechanical.Ok_Gear_MechanicalUtilizationOutputShaft, this._gearedMotorData.OkServiceFactor);
   }

   /// <summary>
   /// Clears both modification markers first, so a model without configuration changes reports
   /// none. Changes come only from the details result, so a factory built from
   /// AdapterGearedMotorData alone always leaves them cleared.
   /// </summary>
   private void SetChangedByConfigInfos(UIBaseTypeModel res)
   {
      res.MaxSpeedModifiedByConfig = false;
      res.MaxSpeedModifiedByConfigTooltip = null;
      res.InertiaModifiedByConfig = false;
      res.InertiaModifiedByConfigTooltip = null;
      MotorConfigChanges motorConfigChanges = this._detailsResult?.ConfigurationChanges;
      if (motorConfigChanges == null)
      {
         return;
      }
      // A unit globalization is created on each call and shared by both helper calls. Max speed is
      // described in the speed visualisation unit, and inertia is converted into kgm2 within the
      // inertia unit group.
      IUnitGlobalization unitGlobalization = UnitGlobalizationFactory.MakeUnitGlobalization();
      (res.MaxSpeedModifiedByConfig, res.MaxSpeedModifiedByConfigTooltip) = ModifiedByConfigTooltipHelper.GetChangedByConfigInformation(motorConfigChanges.MaxSpeedChangeByConfigInfo, UnitId.SpeedOfRotationVisValue, this._globalization, unitGlobalization);
      (res.InertiaModifiedByConfig, res.InertiaModifiedByConfigTooltip) = ModifiedByConfigTooltipHelper.GetChangedByConfigInformationWithUnitConversion(motorConfigChanges.InertiaChangeByConfigInfo, UnitId.kgm2_VisValue, UnitGroupId.Inertia, this._globalization, unitGlobalization);
   }
}
