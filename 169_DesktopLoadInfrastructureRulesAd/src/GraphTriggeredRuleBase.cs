/*
 * Generic base for rules that react to graph changes on one device type and check a JSON property
 * of type T stored on each device. When and Then share the same filters: a device qualifies if
 * IdCheck matches ActualDeviceTypeId, and a change qualifies only if it also names
 * ActualPropertyName. Then collects the qualifying devices into a set and hands it to
 * StatusSetting, which deserializes the property and asks StoredValueCheck for a message and
 * result type. Subclasses supply the property name, device type and RuleId, and they override
 * StoredValueCheck to report anything.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Load.Infrastructure.Rules.AdapterRules
{
    public abstract class GraphTriggeredRuleBase<T> : IGraphTriggeredRule
    {
        #region IRuleBase

        public string Name => GetType().Name;

        /// <summary>
        /// The filter is lazy, so When and Then each enumerate the change set on their own.
        /// </summary>
        private IEnumerable<IReadOnlyDevice> CreatedDeviceCheck(GraphChangeSet changeSet)
        {
            return changeSet.CreatedDevices.Where(IdCheck);
        }

        private IEnumerable<IReadOnlyDevice> GetDevices(IReadOnlyGraph graph)
        {
            return graph.GetDevices().Where(IdCheck);
        }

        private IEnumerable<DeviceChange> DeviceChangesCheck(GraphChangeSet changeSet)
        {
            return changeSet.DeviceChanges
                .Where(change => IdCheck(change.Device) && change.PropertyName == ActualPropertyName);
        }

        /// <summary>
        /// Devices without the property, or whose JSON deserializes to null, get an empty message
        /// with None; displayName stays empty on every path here.
        /// </summary>
        protected virtual void StatusSetting(ISet<IReadOnlyDevice> DeviceToBeChecked, IStatusCalculationService statusCalculationService)
        {
            if (DeviceToBeChecked != null)
            {
                foreach (var device in DeviceToBeChecked)
                {
                    var displayName = string.Empty;
                    var displayMessage = string.Empty;
                    var calculationResult = CalculationResultType.None;

                    var storedData = device.GetProperty(ActualPropertyName);

                    if (storedData != null)
                    {
                        var deserialized = JsonConvert.DeserializeObject<T>(storedData);

                        if (deserialized != null)
                        {
                            displayMessage = StoredValueCheck(deserialized).Item1;
                            calculationResult = StoredValueCheck(deserialized).Item2;
                        }
                    }

                    // The null-conditional call skips the update without failing when no service
                    // is given.
                    statusCalculationService?.UpdateResult(device.Id, RuleId, new TstCalculationResult(displayName, displayMessage, calculationResult));
                }
            }
        }

        /// <summary>
        /// For a null device the null-conditional yields null, which never equals the type-id
        /// string, so null devices are excluded. The id is matched ordinally against the lowercase
        /// hyphenated Guid.ToString() form.
        /// </summary>
        public virtual bool IdCheck(IReadOnlyDevice device)
        {
            return device?.DeviceType.DeviceTypeId == ActualDeviceTypeId.ToString();
        }

        /// <summary>
        /// The default reports nothing, so a subclass that does not override it only ever produces
        /// None results.
        /// </summary>
        public virtual Tuple<string, CalculationResultType> StoredValueCheck(T readonlyDevice)
        {
            return new Tuple<string, CalculationResultType>(string.Empty, CalculationResultType.None);
        }

        public abstract string ActualPropertyName { get; }

        public abstract Guid RuleId { get; }

        public abstract Guid ActualDeviceTypeId { get; }

        protected abstract string Message { get; }

        protected abstract string DebugMessage { get; }

        #endregion

        #region Public Methods

        public bool When(GraphChangeSet changeSet)
        {
            if (changeSet == null)
            {
                // A null change set means re-check everything, which matches the full-graph scan
                // in Then.
                return true;
            }

            return CreatedDeviceCheck(changeSet).Any() || DeviceChangesCheck(changeSet).Any();
        }

        public void Then(IStatusCalculationService statusCalculationService, IReadOnlyGraph graph, GraphChangeSet changeSet)
        {
            // A set, so a device that is both created and changed is reported once.
            ISet<IReadOnlyDevice> updateSet = new HashSet<IReadOnlyDevice>();
            if (changeSet == null)
            {
                foreach (var device in GetDevices(graph))
                {
                    updateSet.Add(device);
                }
            }
            else
            {
                foreach (var newDevice in CreatedDeviceCheck(changeSet))
                {
                    updateSet.Add(newDevice);
                }

                foreach (var changedDevice in DeviceChangesCheck(changeSet))
                {
                    updateSet.Add(changedDevice.Device);
                }
            }

            StatusSetting(updateSet, statusCalculationService);
        }

        #endregion
    }
}
