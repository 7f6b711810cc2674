// The input-item builders of the alien motor data provider (the half of the class missing from the first commit).
using Desktop.Common.UI.Backend.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Motor.DomainModel.AlienMotor;
using Shared.Motor.DomainModel.Enums.AlienMotor;
using Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;

namespace Desktop.Motor.UI.Backend.Alien;

public partial class MotorDataProvider
{
    /// <summary>
    /// A numeric motor data item: read from and stored to the motor's attribute, shown when the item
    /// dependencies count it as relevant, valid when relevant only if it holds a value above zero and
    /// passes its own check.
    /// </summary>
    private SingleNumericInputItem<AlienMotorAttributeId> HandleNumericItem(AlienMotorAttributeId id, AlienMotorDataItem dataItem,
        bool checkPassed = true)
    {
        // The setter closure captures id, so each item writes back to the same attribute it was
        // read from.
        var value = Motor.GetAttributeValue(id);
        // Relevance decides both whether the item is shown and whether its validity is checked at
        // all.
        var isRelevant = ItemDependencies.IsMotorDataItemRelevant(dataItem);
        // An irrelevant item is always valid, whatever its value. A relevant one needs
        // CheckNumericValue to pass and checkPassed to be true. For example, a relevant MaxTorque
        // whose value passes but whose MotorChecker rule returns false is invalid. checkPassed is
        // evaluated by the caller before this call, so the checker runs even for irrelevant items.
        return new SingleNumericInputItem<AlienMotorAttributeId>(value, newValue => Motor.SetAttributeValue(id, newValue),
            isAvailable: isRelevant, isValid: !isRelevant || (CheckNumericValue(value) && checkPassed));
    }

    private SingleInputItem<string?> HandleOrderNumber()
    {
        // The checker's order-number rule applies only while the motor's brand flag, the bool item
        // built by HandleIsSiemens, is set. Otherwise isValid is true here and GetStringItemInfo
        // alone decides.
        var isValid = !Motor.GetIsSiemens() || MotorChecker.IsValidOrderNumber().isOk;
        // Unlike the numeric items, validity here does not depend on relevance, so an order number
        // that is not shown can still be invalid.
        return new SingleInputItem<string?>(Motor.GetOrderNumber(), Motor.SetOrderNumber,
            isAvailable: ItemDependencies.IsMotorDataItemRelevant(AlienMotorDataItem.OrderNumber),
            isValid: GetStringItemInfo(Motor.GetOrderNumber()) && isValid);
    }

    /// <summary>
    /// This item and the brand-flag and manufacturer items pass no isValid, so they take whatever
    /// default the item type has.
    /// </summary>
    private SingleInputItem<string?> HandleShortName() =>
        new(Motor.GetShortName(), Motor.SetShortName,
            isAvailable: ItemDependencies.IsMotorDataItemRelevant(AlienMotorDataItem.ShortName));

    /// <summary>
    /// Writes through this class's own setter rather than straight to the motor, unlike the
    /// neighbouring items.
    /// </summary>
    private SingleInputItem<bool> HandleIsSiemens() =>
        new(Motor.GetIsSiemens(), SetIsSiemens,
            isAvailable: ItemDependencies.IsMotorDataItemRelevant(AlienMotorDataItem.IsSiemens));

    private SingleInputItem<string?> HandleManufacturer() =>
        new(Motor.GetManufacturer(), Motor.SetManufacturer,
            isAvailable: ItemDependencies.IsMotorDataItemRelevant(AlienMotorDataItem.Manufacturer));

    private SingleNumericInputItem<AlienMotorAttributeId> HandleRatedPower() =>
        HandleNumericItem(AlienMotorAttributeId.RatedPower, AlienMotorDataItem.RatedPower);

    private SingleNumericInputItem<AlienMotorAttributeId> HandleRatedTorque() =>
        HandleNumericItem(AlienMotorAttributeId.RatedTorque, AlienMotorDataItem.RatedTorque);

    private SingleNumericInputItem<AlienMotorAttributeId> HandleRatedForce() =>
        HandleNumericItem(AlienMotorAttributeId.RatedForce, AlienMotorDataItem.RatedForce);

    /// <summary>
    /// The checker's rule for maximum torque is passed as checkPassed. A relevant value is then
    /// invalid if either CheckNumericValue or that rule fails; the same holds for the other Max
    /// items and MinPulseFrequency.
    /// </summary>
    private SingleNumericInputItem<AlienMotorAttributeId> HandleMaxTorque() =>
        HandleNumericItem(AlienMotorAttributeId.MaxTorque, AlienMotorDataItem.MaxTorque, MotorChecker.IsMaxTorqueValid());

    private SingleNumericInputItem<AlienMotorAttributeId> HandleMaxForce() =>
        HandleNumericItem(AlienMotorAttributeId.MaxForce, AlienMotorDataItem.MaxForce, MotorChecker.IsMaxForceValid());

    private SingleNumericInputItem<AlienMotorAttributeId> HandleStaticTorque() =>
        HandleNumericItem(AlienMotorAttributeId.StaticTorque, AlienMotorDataItem.StaticTorque);

    private SingleNumericInputItem<AlienMotorAttributeId> HandleStaticForce() =>
        HandleNumericItem(AlienMotorAttributeId.StaticForce, AlienMotorDataItem.StaticForce);

    private SingleNumericInputItem<AlienMotorAttributeId> HandleRatedSpeed() =>
        HandleNumericItem(AlienMotorAttributeId.RatedSpeed, AlienMotorDataItem.RatedSpeed);

    private SingleNumericInputItem<AlienMotorAttributeId> HandleVelocityAtRatedForce() =>
        HandleNumericItem(AlienMotorAttributeId.VelocityAtRatedForce, AlienMotorDataItem.VelocityAtRatedForce);

    private SingleNumericInputItem<AlienMotorAttributeId> HandleMaxSpeed() =>
        HandleNumericItem(AlienMotorAttributeId.MaxSpeed, AlienMotorDataItem.MaxSpeed, MotorChecker.IsMaxSpeedValid());

    private SingleNumericInputItem<AlienMotorAttributeId> HandleVelocityAtMaxForce() =>
        HandleNumericItem(AlienMotorAttributeId.VelocityAtMaxForce, AlienMotorDataItem.VelocityAtMaxForce);

    private SingleNumericInputItem<AlienMotorAttributeId> HandleMaxVelocity() =>
        HandleNumericItem(AlienMotorAttributeId.MaxVelocity, AlienMotorDataItem.MaxVelocity, MotorChecker.IsMaxVelocityValid());

    private SingleNumericInputItem<AlienMotorAttributeId> HandleRatedCurrent() =>
        HandleNumericItem(AlienMotorAttributeId.RatedCurrent, AlienMotorDataItem.RatedCurrent);

    private SingleNumericInputItem<AlienMotorAttributeId> HandleMaxCurrent() =>
        HandleNumericItem(AlienMotorAttributeId.MaxCurrent, AlienMotorDataItem.MaxCurrent, MotorChecker.IsMaxCurrentValid());

    private SingleNumericInputItem<AlienMotorAttributeId> HandleEfficiency() =>
        HandleNumericItem(AlienMotorAttributeId.Efficiency, AlienMotorDataItem.Efficiency);

    private SingleNumericInputItem<AlienMotorAttributeId> HandleStallCurrent() =>
        HandleNumericItem(AlienMotorAttributeId.StallCurrent, AlienMotorDataItem.StallCurrent);

    /// <summary>
    /// Uses a plain input item of NumericInputValue? instead of HandleNumericItem, so
    /// CheckNumericValue is skipped and a relevant pole count rests only on IsPoleCountValid.
    /// </summary>
    private SingleInputItem<NumericInputValue?> HandlePoleCount()
    {
        var isRelevant = ItemDependencies.IsMotorDataItemRelevant(AlienMotorDataItem.PoleCount);
        return new SingleInputItem<NumericInputValue?>(Motor.GetPoleCount(), Motor.SetPoleCount, isAvailable: isRelevant,
            isValid: !isRelevant || MotorChecker.IsPoleCountValid());
    }

    private SingleNumericInputItem<AlienMotorAttributeId> HandlePolePitch() =>
        HandleNumericItem(AlienMotorAttributeId.PolePitch, AlienMotorDataItem.PolePitch);

    private SingleNumericInputItem<AlienMotorAttributeId> HandleRatedFrequency() =>
        HandleNumericItem(AlienMotorAttributeId.RatedFrequency, AlienMotorDataItem.RatedFrequency);

    private SingleNumericInputItem<AlienMotorAttributeId> HandleStrandResistanceCold() =>
        HandleNumericItem(AlienMotorAttributeId.StrandResistanceCold, AlienMotorDataItem.StrandResistanceCold);

    private SingleNumericInputItem<AlienMotorAttributeId> HandleVoltageConstantAtColdMotorRotary() =>
        HandleNumericItem(AlienMotorAttributeId.VoltageConstantAtColdMotorRotary, AlienMotorDataItem.VoltageConstantAtColdMotorRotary);

    private SingleNumericInputItem<AlienMotorAttributeId> HandleVoltageConstantAtColdMotorLinear() =>
        HandleNumericItem(AlienMotorAttributeId.VoltageConstantAtColdMotorLinear, AlienMotorDataItem.VoltageConstantAtColdMotorLinear);

    private SingleNumericInputItem<AlienMotorAttributeId> HandleMinPulseFrequency() =>
        HandleNumericItem(AlienMotorAttributeId.MinPulseFrequency, AlienMotorDataItem.MinPulseFrequency,
            MotorChecker.IsMinPulseFrequencyValid());

    /// <summary>
    /// Editable only where the selected signal type allows single-encoder safety at all.
    /// </summary>
    private SingleInputItem<bool> HandleUsableAsSingleSafetyEncoder()
    {
        // The selected signal type is read once, so value and enabling below use the same
        // selection.
        var signalType = SignalTypeItem.SelectedValue;
        // Availability follows whether the signal connector is active, while enabling follows the
        // encoder type; a shown item can therefore be disabled.
        return new SingleInputItem<bool>(GetUsableAsSingleSafetyEncoder(signalType), Motor.SetUsableAsSingleSafetyEncoder,
            isAvailable: SelectedFeaturesController.GetSignalConnectorIsActive(),
            isEnabled: signalType.ToEncoderType().CanBeUsedForSingleEncoderSafety());
    }

    /// <summary>
    /// Single-encoder safety implies dual, so the dual item is locked while the single one holds.
    /// </summary>
    private SingleInputItem<bool> HandleUsableForDualEncoderSafety()
    {
        var signalType = SignalTypeItem.SelectedValue;
        // The type is read again here, separately from the single-encoder item, but from the same
        // SignalTypeItem selection.
        return new SingleInputItem<bool>(GetUsableForDualEncoderSafety(signalType), Motor.SetUsableForDualEncoderSafety,
            isAvailable: SelectedFeaturesController.GetSignalConnectorIsActive(),
            isEnabled: !GetUsableAsSingleSafetyEncoder(signalType) && signalType.ToEncoderType().CanBeUsedForDualEncoderSafety());
    }
}
