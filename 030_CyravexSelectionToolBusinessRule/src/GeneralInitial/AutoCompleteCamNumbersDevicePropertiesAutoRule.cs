/*
 * Keeps a motion-enabled device's CamTrackNumber and CamOcNumber consistent, where one cam track
 * holds at most 32 cam OC numbers. When marks the rule done, and Then walks the motion-control
 * devices. A device is skipped if either value is missing or both are zero. If exactly one value
 * is zero and the current change-tracking transaction shows that the user replaced a positive
 * value, both are reset to zero. Otherwise the OC number is raised to at least the track number,
 * and the track number is raised to the number of tracks needed for the OC number.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.ComponentModel;
using Cyravex.Rule;
using Cyravex.Shared.Units;
using Cyravex.Transaction;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.GeneralInitial
{
    public class AutoCompleteCamNumbersDevicePropertiesAutoRule : BaseMotionControlAutoRule
    {
        private static readonly ValueWithUnit MaxCamOcNumberInCamTrack = ValueWithUnit.Create(32, Unit.Number);

        /// <summary>
        /// Looks only at the first recorded object and at the first Replace event it contains.
        /// Returns true when an old CamTrackNumber or CamOcNumber value parses to a positive
        /// integer. For example, an old CamOcNumber of "40" gives true. An old value that does not
        /// parse becomes 0, which gives false.
        /// </summary>
        private static bool CanResetUserSelectedValues(IList<object> recordedObjects)
        {
            if (!recordedObjects.Any()) { return false; }
            var transaction = recordedObjects.First() as IList<object>;
            if (transaction == null) { return false; }

            var updates = transaction.OfType<NotifyCollectionChangedEventArgs>()
                               .Where(args => args.Action == NotifyCollectionChangedAction.Replace).ToList();
            if (!updates.Any()) { return false; }

            var newValue = updates.First().NewItems;
            var oldValue = updates.First().OldItems;

            // The old and new item lists must be the same length, or the change is not treated as
            // a user edit.
            if (newValue.Count != oldValue.Count) { return false; }

            for (int p = 0; p < newValue.Count; p++)
            {
                var key = ((KeyValuePair<string, object>)oldValue[p]).Key;
                var value = ((KeyValuePair<string, object>)oldValue[p]).Value;

                if (key == "CamTrackNumber" || key == "CamOcNumber")
                {
                    int oldInt;
                    int.TryParse(Convert.ToString(value), out oldInt);
                    if (oldInt > 0) { return true; }
                }
            }
            return false;
        }

        /// <summary>
        /// Collects the recorded entries of the current transaction that contain a Device with the
        /// same Id as this device. Each entry is copied into its own list, so the matching entries
        /// come back in recorded order.
        /// </summary>
        private IEnumerable<object> GetDeviceRecordedObjects(Device device)
        {
            var manager = (ChangeTrackingManager<TransactionContext, IEnumerable<object>>)FactLocator.ResolveGlobal<IChangeTrackingService>().Manager;
            return manager.Transaction.RecordingStrategy.RecordedObjects
               .ToList()
               .Select(list => list.ToList())
               .Select(recordedObject => new { recordedObject, devices = recordedObject.OfType<Device>().ToList() })
               .Where(a => a.devices.Any(dev => dev.Id == device.Id))
               .Select(a => a.recordedObject)
               .Cast<object>()
               .ToList();
        }

        /// <summary>
        /// Ceiling division by 32. For example, 64 leaves no remainder and gives 2, 70 truncates
        /// 2.1875 to 2 and adds 1 to give 3, and 0 gives 0.
        /// </summary>
        private static ValueWithUnit GetMinimumCamTackNumber(ValueWithUnit camOcNumberValue)
        {
            if (camOcNumberValue % MaxCamOcNumberInCamTrack == ValueWithUnit.Create(0, Unit.Number))
                return camOcNumberValue / MaxCamOcNumberInCamTrack;

            return ValueWithUnit.Create(Math.Truncate((camOcNumberValue / MaxCamOcNumberInCamTrack).AsDouble()), Unit.Number)
                   + ValueWithUnit.Create(1, Unit.Number);
        }

        public override void Then()
        {
            base.Then();
            foreach (var device in GetMotionControlSupportedDevices())
            {
                var deviceMotionAnalyzer = new MotionControlDeviceAnalyzer();
                if (deviceMotionAnalyzer.IsMotionEnabled(device))
                {
                    var camTrackNumber = device.GetKeyValueAsInt(DeviceTypePropertyIdentifier.CamTrackNumber);
                    if (!camTrackNumber.HasValue)
                        continue;

                    var camOcNumber = device.GetKeyValueAsInt(DeviceTypePropertyIdentifier.CamOcNumber);
                    if (!camOcNumber.HasValue)
                        continue;

                    var camTrackNumberValue = ValueWithUnit.Create(camTrackNumber.Value, Unit.Number);
                    var camOcNumberValue = ValueWithUnit.Create(camOcNumber.Value, Unit.Number);

                    // When both values are zero there is nothing to complete, so the device is
                    // left as it is.
                    if (camTrackNumberValue == ValueWithUnit.Create(0, Unit.Number)
                        && camOcNumberValue == ValueWithUnit.Create(0, Unit.Number))
                        continue;

                    // test if the number values are user submitted changes, then we can reset them if something is wrong
                    var recordedObjects = GetDeviceRecordedObjects(device);
                    var canResetUserSelectedValues = CanResetUserSelectedValues(recordedObjects.ToList());

                    // Both-zero devices were skipped above, so this branch means exactly one value
                    // is zero, after the user has replaced a positive value.
                    if ((camTrackNumberValue == ValueWithUnit.Create(0, Unit.Number) || camOcNumberValue == ValueWithUnit.Create(0, Unit.Number))
                        && canResetUserSelectedValues)
                    {
                        device[DeviceTypePropertyIdentifier.CamOcNumber] = 0;
                        device[DeviceTypePropertyIdentifier.CamTrackNumber] = 0;
                        continue;
                    }

                    // For example, with a track number of 3 and an OC number of 2, the OC number
                    // is set to 3. The next check still uses the original OC number of 2, which
                    // needs 1 track, so the track number stays 3.
                    var camTrackNumberMinimumValue = camTrackNumberValue;
                    if (camOcNumberValue < camTrackNumberMinimumValue)
                        device[DeviceTypePropertyIdentifier.CamOcNumber] = camTrackNumberMinimumValue.AsInt();


                    // For example, with a track number of 1 and an OC number of 70, the OC number
                    // is left alone and the track number is raised to 3.
                    var camOcNumberMinimumValue = GetMinimumCamTackNumber(camOcNumberValue);
                    if (camTrackNumberValue < camOcNumberMinimumValue)
                        device[DeviceTypePropertyIdentifier.CamTrackNumber] = camOcNumberMinimumValue.AsInt();
                }
            }
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            // The rule is marked done before When returns true.
            MarkAsDone<AutoCompleteCamNumbersDevicePropertiesAutoRule>();
            return true;
        }
    }
}
