/*
 * Exposes the data of one IAlienMotor as UI input items, and writes user choices back to that
 * motor. The constructor assigns its collaborators, builds the checkers and then creates every
 * item once; Update rebuilds the checkers and refreshes each existing item with a freshly created
 * one, in the same order. Numeric and text items come from Handle methods, and the cable and
 * signal selections come from Create methods. The power cable items form a chain: connector
 * choices depend on the selected variant, and cross-section choices depend on both. The signal
 * items chain the same way, and the two safety encoder flags are recomputed whenever the signal
 * type or connector is written.
 */
using Desktop.Common.UI.Backend.Controller.InputItems;
using Desktop.Motor.Infrastructure.Factories;
using Desktop.Motor.Infrastructure.Factories.Alien;
using Desktop.Motor.UI.Backend.Interfaces.Alien;
using Desktop.Common.UI.Backend.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.DomainModel.AlienMotor.Data;
using Shared.Motor.DomainModel.Enums.AlienMotor;
using Shared.Motor.DomainServices.AlienMotor;
using Shared.Motor.DomainServices.AlienMotor.ConnectionHelper;
using Shared.Motor.DomainServices.AlienMotor.MotorCalculations;
using Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;
using Siemens.Sizer.Significance;
using ServiceInputFactories = Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Desktop.Motor.UI.Backend.Alien;

public partial class MotorDataProvider : IMotorDataProvider
{
    /// <summary>
    /// Source of the technology returned by GetTechnology and of the flags that decide whether each
    /// connection selector is active.
    /// </summary>
    private ISelectedFeaturesController SelectedFeaturesController { get; }
    /// <summary>
    /// Built once in the constructor from the database adapter; supplies the allowed value lists,
    /// validity checks and replacement choices for every cable and signal selection.
    /// </summary>
    private ConnectionHelper ConnectionHelper { get; }

    /// <summary>
    /// Replaced on every CreateCheckers call, so it always reflects the motor's technology and
    /// product data at the time of the last constructor run or Update.
    /// </summary>
    private AlienMotorInputDataChecker MotorChecker { get; set; }

    /// <summary>
    /// Rebuilt from Motor together with MotorChecker; it is not shared between calls.
    /// </summary>
    private IAlienMotorItemDependencies

        ItemDependencies
    {
        get;
        set;
    }

    /// <summary>
    /// The single data object that every getter here reads and every setter here writes.
    /// </summary>
    public IAlienMotor Motor { get; }

    public ISizerGlobalization Globalization { get; }

    #region Update

    /// <summary>
    /// The checkers are rebuilt first so that the item builders see the motor's current state. The
    /// order of the cable lines matters: the connector builder reads
    /// PowerCableVariantItem.SelectedValue, and the cross-section builder reads both the variant
    /// and connector items. The signal connector builder likewise reads
    /// SignalTypeItem.SelectedValue, so each item is refreshed after the items it depends on.
    /// </summary>
    public void Update()
    {
        CreateCheckers();
        OrderNumber.Update(HandleOrderNumber());
        ShortName.Update(HandleShortName());
        IsSiemens.Update(HandleIsSiemens());
        Manufacturer.Update(HandleManufacturer());
        RatedPower.Update(HandleRatedPower());
        RatedTorque.Update(HandleRatedTorque());
        RatedForce.Update(HandleRatedForce());
        MaxTorque.Update(HandleMaxTorque());
        MaxForce.Update(HandleMaxForce());
        StaticTorque.Update(HandleStaticTorque());
        StaticForce.Update(HandleStaticForce());
        RatedSpeed.Update(HandleRatedSpeed());
        VelocityAtRatedForce.Update(HandleVelocityAtRatedForce());
        MaxSpeed.Update(HandleMaxSpeed());
        VelocityAtMaxForce.Update(HandleVelocityAtMaxForce());
        MaxVelocity.Update(HandleMaxVelocity());
        RatedCurrent.Update(HandleRatedCurrent());
        MaxCurrent.Update(HandleMaxCurrent());
        Efficiency.Update(HandleEfficiency());
        StallCurrent.Update(HandleStallCurrent());
        PoleCount.Update(HandlePoleCount());
        PolePitch.Update(HandlePolePitch());
        RatedFrequency.Update(HandleRatedFrequency());
        StrandResistanceCold.Update(HandleStrandResistanceCold());
        VoltageConstantAtColdMotorRotary.Update(HandleVoltageConstantAtColdMotorRotary());
        VoltageConstantAtColdMotorLinear.Update(HandleVoltageConstantAtColdMotorLinear());
        MinPulseFrequency.Update(HandleMinPulseFrequency());
        PowerCableVariantItem.Update(CreatePowerCableVariantItem());
        PowerCableConnectorItem.Update(CreatePowerCableConnectorItem());
        PowerCableCrossSectionItem.Update(CreatePowerCableCrossSectionItem());
        SignalTypeItem.Update(CreateSignalTypeItem());
        SignalConnectorItem.Update(CreateSignalConnectorItem());
        UsableAsSingleSafetyEncoder.Update(HandleUsableAsSingleSafetyEncoder());
        UsableForDualEncoderSafety.Update(HandleUsableForDualEncoderSafety());
    }

    private void CreateCheckers()
    {
        CreateMotorChecker();
        CreateDependencyChecker();
    }

    private void CreateMotorChecker()
    {
        // Product data is derived from the motor itself and passed to the checker alongside the
        // technology.
        var iRModel = ServiceInputFactories.AlienServiceInputFactory.GetProductData(Motor);
        // An unset technology falls back to the enum's default value instead of being passed on as
        // null.
        var technology = Motor.GetTechnology().GetValueOrDefault();
        MotorChecker = new AlienMotorInputDataChecker(technology, iRModel);
    }

    private void CreateDependencyChecker()
    {
        ItemDependencies = new AlienMotorItemDependenciesFactory().Create(Motor);
    }

    #endregion Update

    /// <summary>
    /// Assignment order is required. ConnectionHelper and Motor must be set before any Create
    /// method runs, because those methods use them. PowerCableVariantItem must exist before the
    /// connector and cross-section items are built, since their builders dereference it; in the
    /// wrong order it would still be null and throw. The same holds for SignalTypeItem and
    /// SignalConnectorItem.
    /// </summary>
    public MotorDataProvider(IDBAdapterForOtherMotors dBAdapterForOtherMotors,
        ISelectedFeaturesController selectedFeaturesController, IAlienMotor motor,
        ISizerGlobalization globalization)
    {
        SelectedFeaturesController = selectedFeaturesController;
        Motor = motor;
        Globalization = globalization;
        ConnectionHelper = new ConnectionHelper(dBAdapterForOtherMotors);
        CreateCheckers();
        OrderNumber = HandleOrderNumber();
        ShortName = HandleShortName();
        IsSiemens = HandleIsSiemens();
        Manufacturer = HandleManufacturer();
        RatedPower = HandleRatedPower();
        RatedTorque = HandleRatedTorque();
        RatedForce = HandleRatedForce();
        MaxTorque = HandleMaxTorque();
        MaxForce = HandleMaxForce();
        StaticTorque = HandleStaticTorque();
        StaticForce = HandleStaticForce();
        RatedSpeed = HandleRatedSpeed();
        VelocityAtRatedForce = HandleVelocityAtRatedForce();
        MaxSpeed = HandleMaxSpeed();
        VelocityAtMaxForce = HandleVelocityAtMaxForce();
        MaxVelocity = HandleMaxVelocity();
        RatedCurrent = HandleRatedCurrent();
        MaxCurrent = HandleMaxCurrent();
        Efficiency = HandleEfficiency();
        StallCurrent = HandleStallCurrent();
        PoleCount = HandlePoleCount();
        PolePitch = HandlePolePitch();
        RatedFrequency = HandleRatedFrequency();
        StrandResistanceCold = HandleStrandResistanceCold();
        VoltageConstantAtColdMotorRotary = HandleVoltageConstantAtColdMotorRotary();
        VoltageConstantAtColdMotorLinear = HandleVoltageConstantAtColdMotorLinear();
        MinPulseFrequency = HandleMinPulseFrequency();
        PowerCableVariantItem = CreatePowerCableVariantItem();
        PowerCableConnectorItem = CreatePowerCableConnectorItem();
        PowerCableCrossSectionItem = CreatePowerCableCrossSectionItem();
        SignalTypeItem = CreateSignalTypeItem();
        SignalConnectorItem = CreateSignalConnectorItem();
        UsableAsSingleSafetyEncoder = HandleUsableAsSingleSafetyEncoder();
        UsableForDualEncoderSafety = HandleUsableForDualEncoderSafety();
    }

    /// <summary>
    /// Treats null and the empty string alike: both give false, and any other text gives true.
    /// </summary>
    private static bool GetStringItemInfo(string? storedValue) => !string.IsNullOrEmpty(storedValue);

    /// <summary>
    /// Builds the help text for the order number. For a non-Siemens motor it always returns the
    /// generic article number text and ignores the arguments. Example: invalidOrderNumber "X" and
    /// short options ["A","B"] give "&lt;invalid order number text&gt;: \nX\n&lt;invalid short
    /// options text&gt;: \nA\nB". If nothing is invalid, the Siemens article number text is
    /// returned.
    /// </summary>
    private string
        GetOrderNumberDescription(string? invalidOrderNumber, List<string>? invalidShortOptions,
            List<string>? invalidELines)
    {
        if (!Motor.GetIsSiemens())
        {
            return Globalization.GetTranslatedText("Sizer_ID_AnyArticleNumber");
        }

        var description = string.Empty;

        if (!string.IsNullOrEmpty(invalidOrderNumber))
        {
            description += Globalization.GetTranslatedText("Sizer_ID_InvalidSiemensOrderNumber") + ": \n" +
                           invalidOrderNumber;
        }

        // A null list and an empty list are both skipped.
        if (invalidShortOptions != null && invalidShortOptions.Any())
        {
            // A newline separator is added only when an earlier section has already written text,
            // so the result never starts with a blank line.
            if (!string.IsNullOrEmpty(description))
            {
                description += "\n";
            }

            description += Globalization.GetTranslatedText("Sizer_ID_InvalidShortOptions") + ": ";
            invalidShortOptions.ForEach(shortOption => { description += "\n" + shortOption; });
        }

        if (invalidELines != null && invalidELines.Any())
        {
            if (!string.IsNullOrEmpty(description))
            {
                description += "\n";
            }

            // The e-line section is headed with the ID_Ordernumber text and lists each entry on
            // its own line.
            description += Globalization.GetTranslatedText("ID_Ordernumber") + ": ";
            invalidELines.ForEach(shortOption => { description += "\n" + shortOption; });
        }

        if (string.IsNullOrEmpty(description))
        {
            description = Globalization.GetTranslatedText("Sizer_ID_SiemensArticleNumber");
        }

        return description;
    }

    #region General
    
    /// <summary>
    /// Reads the technology from the features controller, whereas the item builders in this class
    /// read it from Motor.
    /// </summary>
    public Technology GetTechnology()
    {
        return SelectedFeaturesController.GetTechnology();
    }

    #region OrderNumber

    public SingleInputItem<string?> OrderNumber { get; }

    #endregion OrderNumber

    #region ShortName

    public SingleInputItem<string?> ShortName { get; }

    #endregion ShortName

    #region IsSiemens

    public SingleInputItem<bool> IsSiemens { get; }

    /// <summary>
    /// Writes straight to the motor without refreshing any items; callers must run Update for
    /// dependent lists to follow the change.
    /// </summary>
    private void SetIsSiemens(bool value)
    {
        Motor.SetIsSiemens(value);
    }

    #endregion  IsSiemens

    #region Manufacturer

    public SingleInputItem<string?> Manufacturer { get; }

    #endregion Manufacturer

    #region RatedPower

    public SingleNumericInputItem<AlienMotorAttributeId> RatedPower { get; }

    #endregion RatedPower

    #region RatedTorque

    public SingleNumericInputItem<AlienMotorAttributeId> RatedTorque { get; }

    #endregion RatedTorque

    #region RatedForce

    public SingleNumericInputItem<AlienMotorAttributeId> RatedForce { get; }

    #endregion RatedForce

    #region MaxTorque

    public SingleNumericInputItem<AlienMotorAttributeId> MaxTorque { get; }

    #endregion MaxTorque

    #region MaxForce

    public SingleNumericInputItem<AlienMotorAttributeId> MaxForce { get; }

    #endregion MaxForce

    #region StaticTorque

    public SingleNumericInputItem<AlienMotorAttributeId> StaticTorque { get; }

    #endregion StaticTorque

    #region StaticForce

    public SingleNumericInputItem<AlienMotorAttributeId> StaticForce { get; }

    #endregion StaticForce

    #region RatedSpeed

    public SingleNumericInputItem<AlienMotorAttributeId> RatedSpeed { get; }

    #endregion RatedSpeed

    #region RatedForceSpeed

    /// <summary> Linear (rated speed of the rated force) </summary>
    public SingleNumericInputItem<AlienMotorAttributeId> VelocityAtRatedForce { get; }

    #endregion RatedForceSpeed

    #region MaxSpeed

    public SingleNumericInputItem<AlienMotorAttributeId> MaxSpeed { get; }

    #endregion MaxSpeed

    #region MaxForceSpeed

    /// <summary> Linear (maximum speed at the maximum force) </summary>
    public SingleNumericInputItem<AlienMotorAttributeId> VelocityAtMaxForce { get; }

    #endregion MaxForceSpeed

    #region MaxVelocity

    public SingleNumericInputItem<AlienMotorAttributeId> MaxVelocity { get; }

    #endregion MaxVelocity

    #region RatedCurrent

    public SingleNumericInputItem<AlienMotorAttributeId> RatedCurrent { get; }

    #endregion RatedCurrent

    #region MaxCurrent

    public SingleNumericInputItem<AlienMotorAttributeId> MaxCurrent { get; }

    #endregion MaxCurrent

    #region Efficiency

    public SingleNumericInputItem<AlienMotorAttributeId> Efficiency { get; }

    #endregion Efficiency

    #region StallCurrent

    public SingleNumericInputItem<AlienMotorAttributeId> StallCurrent { get; }

    #endregion StallCurrent

    #region PoleCount

    /// <summary>
    /// Unlike its neighbours, this item holds a nullable NumericInputValue and is not keyed by an
    /// AlienMotorAttributeId.
    /// </summary>
    public SingleInputItem<NumericInputValue?> PoleCount { get; }

    #endregion PoleCount

    #region PolePitch

    public SingleNumericInputItem<AlienMotorAttributeId> PolePitch { get; }

    #endregion PolePitch

    #region RatedFrequency

    public SingleNumericInputItem<AlienMotorAttributeId> RatedFrequency { get; }

    #endregion RatedFrequency

    #region StrandResistanceCold

    public SingleNumericInputItem<AlienMotorAttributeId> StrandResistanceCold { get; }

    #endregion StrandResistanceCold

    #region VoltageConstantAtColdMotorRotary

    public SingleNumericInputItem<AlienMotorAttributeId> VoltageConstantAtColdMotorRotary { get; }

    #endregion VoltageConstantAtColdMotorRotary

    #region VoltageConstantAtColdMotorLinear

    public SingleNumericInputItem<AlienMotorAttributeId> VoltageConstantAtColdMotorLinear { get; }

    #endregion VoltageConstantAtColdMotorLinear

    #region MinPulseFrequency

    public SingleNumericInputItem<AlienMotorAttributeId> MinPulseFrequency { get; }

    #endregion MinPulseFrequency

    #endregion General
    
    #region PowerCable

    /// <summary>
    /// Variant, connector and cross section are always written to the motor together through
    /// SetPowerCableData.
    /// </summary>
    public SingleSelectInputItem<PowerCableVariant> PowerCableVariantItem { get; }
    public SingleSelectInputItem<PowerCableConnector> PowerCableConnectorItem { get; }
    public SingleSelectStringInputItem PowerCableCrossSectionItem { get; }

    /// <summary>
    /// The active flag comes from the features controller. The choices depend on whether the motor
    /// is Siemens and on its technology, and the getter and setter bind the item to the motor.
    /// </summary>
    private SingleSelectInputItem<PowerCableVariant> CreatePowerCableVariantItem()
    {
        var isSiemens = Motor.GetIsSiemens();
        var technology = Motor.GetTechnology();
        return new SingleSelectInputItem<PowerCableVariant>(
            SelectedFeaturesController.GetPowerConnIsActive(),
            ConnectionHelper.GetValueList4PowerCableVariant(isSiemens, technology).ToList(),
            GetPowerCableVariantIfValid, SetPowerCableVariant);
    }

    /// <summary>
    /// Returns null when the stored variant is not valid for the current Siemens flag and
    /// technology, so the item receives no value instead of an invalid one.
    /// </summary>
    private PowerCableVariant? GetPowerCableVariantIfValid()
    {
        var isSiemens = Motor.GetIsSiemens();
        var technology = Motor.GetTechnology();
        var value = Motor.GetPowerCableVariant();
        if (!ConnectionHelper.IsValueValid4PowerCableVariant(value, isSiemens, technology))
        {
            return null;
        }

        return value;
    }

    /// <summary>
    /// Changing the variant re-derives the dependent fields. The connector is chosen from the
    /// stored one and the new variant. The cross section is then chosen with the new connector, not
    /// the old one, so that it matches the connector actually written. All three values are saved
    /// in one call.
    /// </summary>
    private void SetPowerCableVariant(PowerCableVariant value)
    {
        var technology = Motor.GetTechnology();
        var cableConnector = Motor.GetPowerCableConnector();
        var crossSection = Motor.GetPowerCableCrossSection();
        var newCableConnector = ConnectionHelper.GetPersistedOrFirstPowerCableConnector(cableConnector, value, technology);
        var newCrossSection = ConnectionHelper.GetPersistedOrFirstPowerCableCrossSection(crossSection, value,
            newCableConnector, technology);
        Motor.SetPowerCableData(value, newCableConnector, newCrossSection);
    }

    /// <summary>
    /// The connector choices are filtered by the variant item's current selection, which is why the
    /// variant item must be built first.
    /// </summary>
    private SingleSelectInputItem<PowerCableConnector> CreatePowerCableConnectorItem()
    {
        var technology = Motor.GetTechnology();
        return new SingleSelectInputItem<PowerCableConnector>(
            SelectedFeaturesController.GetPowerCableConnectorIsActive(),
            ConnectionHelper.GetValueList4PowerCableConnector(PowerCableVariantItem.SelectedValue, technology).ToList(),
            GetPowerCableConnectorIfValid, SetPowerCableConnector);
    }

    /// <summary>
    /// The stored connector is checked against the variant item's selection, not against the
    /// motor's stored variant.
    /// </summary>
    private PowerCableConnector? GetPowerCableConnectorIfValid()
    {
        var technology = Motor.GetTechnology();
        var value = Motor.GetPowerCableConnector();
        if (!ConnectionHelper.IsValueValid4PowerCableConnector(value, PowerCableVariantItem.SelectedValue, technology))
        {
            return null;
        }

        return value;
    }

    /// <summary>
    /// The variant is kept as selected, and only the cross section is re-derived for the new
    /// connector.
    /// </summary>
    private void SetPowerCableConnector(PowerCableConnector value)
    {
        var technology = Motor.GetTechnology();
        var crossSection = Motor.GetPowerCableCrossSection();
        var newCrossSection = ConnectionHelper.GetPersistedOrFirstPowerCableCrossSection(crossSection,
            PowerCableVariantItem.SelectedValue, value, technology);
        Motor.SetPowerCableData(PowerCableVariantItem.SelectedValue, value, newCrossSection);
    }

    /// <summary>
    /// The cross-section choices depend on both the variant and connector selections, so this item
    /// is built last in the chain.
    /// </summary>
    private SingleSelectStringInputItem CreatePowerCableCrossSectionItem()
    {
        var technology = Motor.GetTechnology();
        return new SingleSelectStringInputItem(SelectedFeaturesController.GetPowerCableCrossSectionIsActive(),
            ConnectionHelper
                .GetValueList4PowerCableCrossSection(PowerCableVariantItem.SelectedValue,
                    PowerCableConnectorItem.SelectedValue, technology).ToList(),
            GetPowerCableCrossSectionIfValid, SetPowerCableCrossSection);
    }

    private string? GetPowerCableCrossSectionIfValid()
    {
        var technology = Motor.GetTechnology();
        var value = Motor.GetPowerCableCrossSection();
        if (!ConnectionHelper.IsValueValid4PowerCableCrossSection(value, PowerCableVariantItem.SelectedValue,
                PowerCableConnectorItem.SelectedValue, technology))
        {
            return null;
        }

        return value;
    }

    /// <summary>
    /// Only the cross section changes; the variant and connector are taken from the current
    /// selections of their items.
    /// </summary>
    private void SetPowerCableCrossSection(string value)
    {
        {
            Motor.SetPowerCableData(PowerCableVariantItem.SelectedValue, PowerCableConnectorItem.SelectedValue, value);
        }
    }

    #endregion PowerCable

    #region Signal

    public SingleSelectInputItem<SignalType> SignalTypeItem { get; }
    public SingleSelectInputItem<SignalConnector> SignalConnectorItem { get; }
    public SingleInputItem<bool> UsableAsSingleSafetyEncoder { get; }
    public SingleInputItem<bool> UsableForDualEncoderSafety { get; }

    /// <summary>
    /// Signal type choices depend on the Siemens flag and the technology, as with the power cable
    /// variant.
    /// </summary>
    private SingleSelectInputItem<SignalType> CreateSignalTypeItem()
    {
        var isSiemens = Motor.GetIsSiemens();
        var technology = Motor.GetTechnology();
        return new SingleSelectInputItem<SignalType>(SelectedFeaturesController.GetSignalConnIsActive(),
            ConnectionHelper.GetValueList4SignalType(isSiemens, technology).ToList(), GetSignalTypeIfValid,
            SetSignalType);
    }

    private SignalType? GetSignalTypeIfValid()
    {
        var isSiemens = Motor.GetIsSiemens();
        var technology = Motor.GetTechnology();
        var value = Motor.GetSignalType();
        if (!ConnectionHelper.IsValueValid4SignalType(value, isSiemens, technology))
        {
            return null;
        }

        return value;
    }

    /// <summary>
    /// The connector and both safety flags are derived from the new value passed in, so that they
    /// match the type being written. They are saved in one SetSignalCableData call.
    /// </summary>
    private void SetSignalType(SignalType value)
    {
        var technology = Motor.GetTechnology();
        var signalConnector = Motor.GetSignalConnector();
        var newSignalConnector = ConnectionHelper.GetPersistedOrFirstSignalConnector(signalConnector, value, technology);
        Motor.SetSignalCableData(value, newSignalConnector,
            GetUsableAsSingleSafetyEncoder(value),
            GetUsableForDualEncoderSafety(value));
    }

    /// <summary>
    /// The connector choices follow the signal type item's selection, so SignalTypeItem must exist
    /// first.
    /// </summary>
    private SingleSelectInputItem<SignalConnector> CreateSignalConnectorItem()
    {
        var technology = Motor.GetTechnology();
        return new SingleSelectInputItem<SignalConnector>(SelectedFeaturesController.GetSignalConnectorIsActive(),
            ConnectionHelper.GetValueList4SignalConnector(SignalTypeItem.SelectedValue, technology).ToList(),
            GetSignalConnectorIfValid, SetSignalConnector);
    }

    private SignalConnector? GetSignalConnectorIfValid()
    {
        var technology = Motor.GetTechnology();
        var value = Motor.GetSignalConnector();
        if (!ConnectionHelper.IsValueValid4SignalConnector(value, SignalTypeItem.SelectedValue, technology))
        {
            return null;
        }

        return value;
    }

    /// <summary>
    /// The safety flags are recomputed from the current signal type selection each time the
    /// connector is written.
    /// </summary>
    private void SetSignalConnector(SignalConnector value)
    {
        Motor.SetSignalCableData(SignalTypeItem.SelectedValue, value,
            GetUsableAsSingleSafetyEncoder(SignalTypeItem.SelectedValue),
            GetUsableForDualEncoderSafety(SignalTypeItem.SelectedValue));
    }

    /// <summary>
    /// True only when all of these hold: a signal type is given, it is neither Ssi nor SinCos, the
    /// signal connector selector is active, its encoder type allows single-encoder safety, and the
    /// motor's stored flag is set. Example: SinCos always gives false, whatever the stored flag
    /// says.
    /// </summary>
    private bool GetUsableAsSingleSafetyEncoder(SignalType? signalType)
    {
        var isUnable = signalType is null or SignalType.Ssi or SignalType.SinCos
                       || (!SelectedFeaturesController.GetSignalConnectorIsActive());

        var canBeUsed = signalType.ToEncoderType().CanBeUsedForSingleEncoderSafety();

        return !isUnable && canBeUsed && Motor.GetUsableAsSingleSafetyEncoder();
    }

    /// <summary>
    /// Any type that qualifies as a single safety encoder also counts as usable for dual encoder
    /// safety. Otherwise the same exclusions apply, and the encoder type must allow dual safety
    /// with the motor's stored dual flag set. Example: Ssi gives false for both checks, so the
    /// result is false.
    /// </summary>
    private bool GetUsableForDualEncoderSafety(SignalType? signalType)
    {
        var isUnable = signalType is null or SignalType.Ssi or SignalType.SinCos
                       || (!SelectedFeaturesController.GetSignalConnectorIsActive());

        var usableAsSingle = GetUsableAsSingleSafetyEncoder(signalType);
        var canBeUsed = signalType.ToEncoderType().CanBeUsedForDualEncoderSafety();

        return usableAsSingle || (!isUnable && canBeUsed && Motor.GetUsableForDualEncoderSafety());
    }

    #endregion Signal

    #region Check

    /// <summary>
    /// Accepts only a value with a domain value strictly greater than zero, as judged by
    /// Compare.Double.IsGreater. A null value, a value without a domain value, zero and negative
    /// numbers all give false. Example: 0.5 gives true, 0 gives false.
    /// </summary>
    private static bool CheckNumericValue(NumericInputValue? value)
    {
        return value != null && (value.DomainValue.HasValue &&
                                 Compare.Double.IsGreater(value.DomainValue.Value, 0));
    }

    #endregion Check
}
