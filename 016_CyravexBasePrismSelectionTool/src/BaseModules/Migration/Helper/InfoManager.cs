/*
 * Collects migration messages (errors, warnings, infos and logging entries), grouped first by
 * target device and then by the identifiable they concern. Every Add call files its entry under
 * CurrentMigrationTarget, so that property must be set before any entry is added. Reads name the
 * device explicitly and leave out logging entries. Reset drops everything, while ResetForDevices
 * drops only the listed devices.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper
{
    public class InfoManager
    {
        /// <summary>
        /// Decides which device's bucket new entries go into; while it is null every Add method
        /// throws a MigrationException.
        /// </summary>
        public Device CurrentMigrationTarget { get; set; }
        public Dictionary<Device, DeviceInfoEntry> DeviceInfos { get; private set; }

        public InfoManager()
        {
            DeviceInfos = new Dictionary<Device, DeviceInfoEntry>();
        }

        public void AddError(Identifiable identifiable, string textId, Identifiable sourceIdentifiable = null)
        {
            AddEntryForIdentifiable(identifiable, new InfoEntry(MigrationInformationType.Error, textId, sourceIdentifiable, null));
        }

        public void AddInfo(Identifiable identifiable, string textId, Identifiable sourceIdentifiable = null, string[] involvedObjects = null)
        {
            AddEntryForIdentifiable(identifiable, new InfoEntry(MigrationInformationType.Info, textId, sourceIdentifiable, involvedObjects));
        }

        public void AddLogging(Identifiable identifiable, Identifiable sourceIdentifiable)
        {
            // Logging entries get an empty text id because they are never shown:
            // InfoEntriesForIdentifiable filters them out.
            AddEntryForIdentifiable(identifiable, new InfoEntry(MigrationInformationType.Logging, string.Empty, sourceIdentifiable, null));
        }

        public void AddWarning(Identifiable identifiable, string textId, Identifiable sourceIdentifiable = null)
        {
            AddEntryForIdentifiable(identifiable, new InfoEntry(MigrationInformationType.Warning, textId, sourceIdentifiable, null));
        }

        /// <summary>
        /// Returns an empty sequence when either the device or the identifiable has no entries yet;
        /// only a null device is an error.
        /// </summary>
        public IEnumerable<InfoEntry> InfoEntriesForIdentifiable(Device migratedDevice, Identifiable identifiable)
        {
            if (null == migratedDevice)
            {
                throw new MigrationException("Migrated device not specified");
            }

            if (DeviceInfos.ContainsKey(migratedDevice) && DeviceInfos[migratedDevice].Infos.ContainsKey(identifiable))
            {
                // The filter is lazy, so entries added to the same list later still show up when
                // the result is enumerated.
                return DeviceInfos[migratedDevice].Infos[identifiable].Where(entry => entry.Level != MigrationInformationType.Logging);
            }

            return Enumerable.Empty<InfoEntry>();
        }

        public void Reset()
        {
            DeviceInfos.Clear();
        }

        public void ResetForDevices(IEnumerable<Identifiable> identifiables)
        {
            // Cast<Device> throws an InvalidCastException as soon as an element is not a Device;
            // devices without entries are skipped.
            foreach (Device device in identifiables.Cast<Device>())
            {
                if (DeviceInfos.ContainsKey(device))
                {
                    DeviceInfos.Remove(device);
                }
            }
        }

        private void AddEntryForIdentifiable(Identifiable identifiable, InfoEntry infoEntry)
        {
            if (null == CurrentMigrationTarget)
            {
                throw new MigrationException("Migration target device not set");
            }

            // The device's DeviceInfoEntry is created on its first message, so a device with no
            // messages has no key in DeviceInfos.
            if (!DeviceInfos.ContainsKey(CurrentMigrationTarget))
            {
                DeviceInfos[CurrentMigrationTarget] = new DeviceInfoEntry(CurrentMigrationTarget);
            }

            DeviceInfos[CurrentMigrationTarget].AddEntryForIdentifiable(identifiable, infoEntry);
        }
    }
}
