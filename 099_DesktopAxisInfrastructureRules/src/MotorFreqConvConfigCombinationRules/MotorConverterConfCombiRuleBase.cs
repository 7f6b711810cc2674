/*
 * Turns the stored outcome of the motor/converter combination validation on an axis group into
 * status results on that group's motor and converter devices. When reacts to storage changes of
 * the combination validation state. Then takes each changed axis group and finds its first motor
 * and first converter, then reads the stored state. A pending state marks both devices pending.
 * Otherwise it deserializes the stored entries, keeps those matching the subclass's Severity,
 * joins their translated texts and posts one result to both devices. Subclasses supply RuleId,
 * Severity and GetCustomResult, so the same stored entries feed one result per severity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Desktop.Motor.PlugIn.Types;
using Desktop.Motor.PlugIn.Types.Alien;
using Cyravex.Plugin;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Severity = Shared.Common.DomainModel.Commons.Enums.Severity;
using ValidationState = Shared.Common.Infrastructure.Commons.ValidationState;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Axis.Infrastructure.Rules.MotorFreqConvConfigCombinationRules
{
    /// <summary>
    /// The shared Then logic picks only stored entries whose MessageSeverity equals the subclass's
    /// Severity, so each subclass reports its own slice of the same validation result.
    /// </summary>
    public abstract class MotorConverterConfCombiRuleBase : IStorageTriggeredRule
    {
        /// <summary>
        /// Serves as the title of every result built here, and also as the message of the Ok result
        /// when no entry matches.
        /// </summary>
        protected const string Title = "ID_ValidationMotorFreqConvConfigCombination";
        /// <summary>
        /// Translates each matching entry's MessageText before the entries are joined into one
        /// message.
        /// </summary>
        private readonly ISizerGlobalization _globalization;

        public abstract Guid RuleId { get; }

        public abstract string Name { get; }

        public abstract Severity Severity { get; }

        public Guid[] DeviceorGroupTypeGuid
        {
            // A new array is built on each read, and it names only the axis group type.
            get { return new Guid[] { AxisGroupType.AxisGroupTypeId }; }
        }

        public ExtensibleGroupType ExtGroupType
        {
            get { return AxisGroupType.GetInstance(); }
        }

        public IReadOnlyList<string> RelevantStoragePropertyNames
        {
            // This key must match the state key read in Then; a new list is built on each read.
            get { return new List<string> { "MotorFreqConvConfigCombinations_ValidationState"}; }
        }

        public MotorConverterConfCombiRuleBase(ISizerGlobalization globalization)
        {
            _globalization = globalization;
        }

        public bool When(IEnumerable<PersistentStorageChange> changeSet)
        {
            // With no change set the rule reports itself as triggered, but Then returns at once on
            // null, so nothing is updated in that case.
            if (changeSet == null)
            {                
                return true;
            }

            return StorageChangeHelper.DoChangesContainRelevantChanges(changeSet, relevantBusinessObjectId: null, RelevantStoragePropertyNames);
        }

        public void Then(IStatusCalculationService statusCalculationService,
                         IPersistentStorage storage,
                         IReadOnlyGraph graph,
                         IEnumerable<PersistentStorageChange> changeSet)
        {
            if (changeSet == null)
            {                
                return;
            }

            IReadOnlyExtensibleGroup axisGroup;
            string motorId;
            string converterID;
            IReadOnlyDevice motorDevice;
            IReadOnlyDevice converterDevice;
            ValidationState currentValidationState;
            string currentValidationResult;

            // Get changes relevant to this rule
            // and get the group IDs from them
            foreach (var axisGroupID in StorageChangeHelper.GetRelevantBusinessObjectIds(
                changeSet,
                RelevantStoragePropertyNames))
            {
                // IDs that do not resolve to an extensible group in the graph are skipped.
                if (graph.GetExtensibleGroup(axisGroupID) != null)
                {
                    // Get the groups of that ID
                    axisGroup = graph.GetExtensibleGroup(axisGroupID);
                    motorId = string.Empty;
                    converterID = string.Empty;
                    var axisGroupDevices = axisGroup.GetDevices();
                    // Only the first motor is used, whether rotary or alien; a further motor in
                    // the same group receives no result from this rule.
                    motorDevice = axisGroupDevices.FirstOrDefault(
                        device => device.DeviceType.DeviceTypeId == RotaryMotorDeviceType.SizerDeviceTypeId.ToString() ||
                        device.DeviceType.DeviceTypeId == AlienMotorDeviceType.SizerDeviceTypeId.ToString());
                    if (motorDevice != null)
                    {
                        motorId = motorDevice.Id;
                    }

                    // Likewise only the first frequency converter or motor module is used.
                    converterDevice = axisGroupDevices.FirstOrDefault(
                        device => device.DeviceType.DeviceTypeId == FrequencyConverterDeviceType.SizerDeviceTypeId.ToString() ||
                                  device.DeviceType.DeviceTypeId == MotorModuleDeviceType.SizerDeviceTypeId.ToString());
                    if (converterDevice != null)
                    {
                        converterID = converterDevice.Id;
                    }

                    // A group with neither device is skipped before storage is read; when only one
                    // of the two is present, only that one is updated below.
                    if (string.IsNullOrEmpty(converterID) && string.IsNullOrEmpty(motorId))
                    {
                        continue;
                    }

                    storage.TryGetValue(
                        axisGroup,
                        "MotorFreqConvConfigCombinations_ValidationState",
                        out currentValidationState);

                    // *****************************************
                    // Check what the conditions are based on
                    // *****************************************
                    if (ValidationState.Pending == currentValidationState)
                    {
                        // The combination result is pending which means
                        // the corresponding rule needs to be executed first.
                        // This rule cannot set a result now, but rather
                        // sets the current status to pending.
                        if (!string.IsNullOrEmpty(motorId))
                        {
                            // Pending is set per device under this RuleId, so the error and info
                            // rules each keep their own pending entry on the same device.
                            statusCalculationService.SetPending(motorId, RuleId);
                        }

                        if (!string.IsNullOrEmpty(converterID))
                        {
                            statusCalculationService.SetPending(converterID, RuleId);
                        }
                    }
                    else
                    {
                        // The validation is done (Valid is the same state),
                        // failed, or an exception happened.
                        storage.TryGetValue(
                            axisGroup,
                            "MotorFreqConvConfigCombinations_ValidationResult",
                            out currentValidationResult);

                        // If the stored text deserializes to null, neither branch below runs,
                        // result stays null, and that null is what both devices receive.
                        var results = SerializationHelperCommons.DeserializeData<List<MotorConverterConfCombination>>(currentValidationResult);
                        TstCalculationResult result = null;

                        // Example: under the error rule, entries with severities Info and Warning
                        // give no match, so the result is Ok with Title as its message; a non-Done
                        // state still becomes an error type in CreateTstCalculationResult.
                        if (results!=null && !results.Any(x => x.MessageSeverity == Severity))
                        {                            
                            result = CreateTstCalculationResult(Title, currentValidationState, ValidationResult.Ok);

                        }
                        else if (results != null)
                        {
                            // Example: two matching entries with texts A and B become translated
                            // A, a blank line, then translated B, since the separator is two CRLF
                            // pairs.
                            var resultString = string.Join("\r\n\r\n", results
                                .Where(x => x.MessageSeverity == Severity)
                                .Select(s => _globalization.GetTranslatedText(s.MessageText,true)));
                            result = GetCustomResult(resultString,currentValidationState);
                        }

                        if (!string.IsNullOrEmpty(converterID))
                        {
                            // The same result object is posted to the converter and to the motor.
                            statusCalculationService.UpdateResult(
                            converterID,
                            RuleId,
                            result);
                        }

                        if (!string.IsNullOrEmpty(motorId))
                        {
                            statusCalculationService.UpdateResult(
                                motorId,
                                RuleId,
                                result);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only Done (Valid) uses the validation result; Pending gives Pending, and every other
        /// state gives Exception.
        /// </summary>
        protected TstCalculationResult CreateTstCalculationResult(string message, ValidationState validationState, ValidationResult validationResult)
        {
            CalculationResultType calculationResultType;
            if (ValidationState.Pending == validationState)
            {
                calculationResultType = CalculationResultType.Pending;                
            }
            else if(ValidationState.Done != validationState)
            {
                calculationResultType = CalculationResultType.CalculationError;               
            }
            else
            {
                // Only a Done state reaches the shared mapping from ValidationResult to result
                // type.
                calculationResultType = ValidationTriggeredRuleBase.GetTstCalculationResultTypeForValidationResult(validationResult);                
            }
           
            return new TstCalculationResult(Title, message, calculationResultType);
        }

        /// <summary>
        /// Called only when at least one entry matches Severity, with the joined translated text as
        /// the message and the stored state passed through.
        /// </summary>
        protected abstract TstCalculationResult GetCustomResult(string message, ValidationState validationState);
    }
}
