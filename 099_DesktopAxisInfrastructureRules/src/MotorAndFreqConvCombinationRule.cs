/*
 * Turns a stored motor/frequency-converter combination validation into status on the devices of an
 * axis. The rule is triggered by the MotorFreqConvCombi_VS storage property. For each changed
 * business object that is an axis group in the graph, Then finds the axis's rotary or alien motor
 * and its frequency converter and reads the stored validation state. It then either marks both
 * devices pending or writes a calculation result built from the stored validation result. An
 * Uninitialized state, which is also returned when nothing is stored, leaves the devices' status
 * untouched.
 */
using System;
using System.Collections.Generic;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Desktop.Motor.PlugIn.Types;
using Desktop.Motor.PlugIn.Types.Alien;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;

#pragma warning disable 1591

namespace Desktop.Axis.Infrastructure.Rules;

public class MotorAndFreqConvCombinationRule : IStorageTriggeredRule
{
    public string Name => GetType().Name;
    public Guid[] DeviceorGroupTypeGuid => new[] { AxisGroupType.AxisGroupTypeId };
    public ExtensibleGroupType ExtGroupType => AxisGroupType.GetInstance();

    public Guid RuleId => Guid.Parse("6c3a21b8-66f1-11e7-9598-0800200c9a66");

    public IReadOnlyList<string> RelevantStoragePropertyNames => new List<string>(1)
    {
        "MotorFreqConvCombi_VS"
    };

    private readonly IReadOnlyGraph _graph;

    public MotorAndFreqConvCombinationRule(IReadOnlyGraph graph)
    {
        _graph = graph;
    }

    /// <summary>
    /// A null change set counts as relevant; otherwise at least one change must name
    /// MotorFreqConvCombi_VS.
    /// </summary>
    public bool When(IEnumerable<PersistentStorageChange> changeSet)
    {
        if (changeSet == null)
            return true;

        return StorageChangeHelper.DoChangesContainRelevantChanges(changeSet, null, RelevantStoragePropertyNames);
    }

    public void Then(IStatusCalculationService statusCalculationService, IPersistentStorage? storage, IReadOnlyGraph graph, IEnumerable<PersistentStorageChange>? changeSet)
    {
        if (changeSet == null)
            return;

        // The argument checks run once per business object, so with no relevant ids nothing is
        // thrown even if the service or storage is null. An empty id throws, and an id that is not
        // an extensible group in the passed graph is skipped before storage is checked.
        foreach (var businessObjectId in StorageChangeHelper.GetRelevantBusinessObjectIds(changeSet, RelevantStoragePropertyNames))
        {
            if (statusCalculationService == null) throw new ArgumentNullException(nameof(statusCalculationService));

            if (string.IsNullOrEmpty(businessObjectId))
                throw new ArgumentException("An object ID is needed", "relevantAxisId");

            if (graph.GetExtensibleGroup(businessObjectId) == null)
                continue;

            if (storage == null)
                throw new ArgumentException("Setting an validation state to TST without a storage is not possible");


            // Devices are read from the graph given to the constructor, not from the graph
            // argument. If an axis holds several motors or converters, the last one enumerated is
            // used.
            var axis = this._graph.GetExtensibleGroup(businessObjectId);
            string rotaryMotorDeviceId = string.Empty;
            string freqConverterDeviceId = string.Empty;

            foreach (var dev in axis.GetDevices())
            {
                if (dev.DeviceType.DeviceTypeId == RotaryMotorDeviceType.GetInstance().DeviceTypeId ||
                    dev.DeviceType.DeviceTypeId == AlienMotorDeviceType.GetInstance().DeviceTypeId)
                {
                    rotaryMotorDeviceId = dev.Id;
                }
                else if (dev.DeviceType.DeviceTypeId == FrequencyConverterDeviceType.GetInstance().DeviceTypeId)
                {
                    freqConverterDeviceId = dev.Id;
                }
            }

            // Pending only flags the devices. Any state other than Pending and Uninitialized goes
            // on to CreateTstCalculationResult.
            var validationState = GetValidationState(storage, businessObjectId);
            if (validationState == ValidationState.Pending)
            {
                if (!string.IsNullOrEmpty(rotaryMotorDeviceId))
                    statusCalculationService.SetPending(rotaryMotorDeviceId, this.RuleId);

                if (!string.IsNullOrEmpty(freqConverterDeviceId))
                    statusCalculationService.SetPending(freqConverterDeviceId, this.RuleId);
            }
            else if (validationState != ValidationState.Uninitialized)
            {
                // If no stored result exists the TryGetValue out value is default, not Ok.
                var validationResult = ValidationResult.Ok;
                storage.TryGetValue<ValidationResult>(businessObjectId, "MotorFreqConvCombi_VR", out validationResult);

                if (!string.IsNullOrEmpty(rotaryMotorDeviceId))
                {
                    // Both devices get the same result type and message, built from the axis-level
                    // state and result.
                    var result = CreateTstCalculationResult(storage!, rotaryMotorDeviceId, validationState, validationResult);
                    statusCalculationService.UpdateResult(rotaryMotorDeviceId, this.RuleId, result);
                }
                if (!string.IsNullOrEmpty(freqConverterDeviceId))
                {
                    var result = CreateTstCalculationResult(storage!, freqConverterDeviceId, validationState, validationResult);
                    statusCalculationService.UpdateResult(freqConverterDeviceId, this.RuleId, result);
                }
            }
        }
    }

    /// <summary>
    /// The state is stored as an int and cast to ValidationState without a range check; a missing
    /// value yields Uninitialized.
    /// </summary>
    private ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
    {
        if (storage.TryGetValue<int>(businessObjectId, "MotorFreqConvCombi_VS", out var valueVs))
            return (ValidationState) valueVs;

        return ValidationState.Uninitialized;
    }

    /// <summary>
    /// For Done, the validation result is mapped through the shared base helper. Warning and Error
    /// get their own message ids, and any other result type keeps an empty message.
    /// </summary>
    private TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string deviceId, ValidationState validationState, ValidationResult validationResult)
    {
        string txtid = "ID_ValidationMotorFreqConvCombination";
        string messagetxt = "";

        CalculationResultType calculationResultType;
        // Any state besides Done and the two handled above is reported as an internal error.
        if (ValidationState.Done == validationState)
        {
            calculationResultType = ValidationTriggeredRuleBase.GetTstCalculationResultTypeForValidationResult(validationResult);
            if (calculationResultType == CalculationResultType.Warning)
                messagetxt = "ID_MsgWarningValidationMotorFreqConvCombination";
            else if (calculationResultType == CalculationResultType.Error)
                messagetxt = "ID_MsgErrorValidationMotorFreqConvCombination";
        }
        else
        {
            messagetxt = "ID_ErrorValidationMotorFreqConvCombination";
            calculationResultType = CalculationResultType.CalculationError;
        }

        return new TstCalculationResult(txtid, messagetxt, calculationResultType);
    }
}
