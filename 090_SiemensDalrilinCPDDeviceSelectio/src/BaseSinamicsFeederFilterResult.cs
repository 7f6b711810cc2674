/*
 * Context result of a Sinamics feeder, carrying the drive data (MLFB, voltage range, phase count,
 * line-side currents) and the protection device results added during selection.
 * SetDeviceIndependentProperties fills phase and line-side current data from PMD by assignment
 * table entry id. The debug-log properties take the entry id and MLFB from the first active device
 * result and query Sinamics device data with it. They throw when that result is missing or a value
 * is empty or non-positive, so GetCsv and ToString(bool) work only after a device result with an
 * entry id has been added.
 */
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;
using System;
using System.Collections.Generic;
using System.Text;

#nullable enable

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class BaseSinamicsFeederFilterResult : BaseFeederFilterResult
    {
        public string SinamicsMlfb { get; set; }
        public int MinVoltage { get; set; }
        public int MaxVoltage { get; set; }
        public PhasesSinamicsProtDevices PhasesSinamics { get; set; }
        public int NumberOfPoles { get; set; }
        public double LineSideCurrentOnePhase { get; set; }
        public double LineSideCurrentThreePhase { get; set; }

        /// <summary>
        /// Reads the entry id of the active device result at index 0; a missing result and an empty
        /// id both end in the exception, so the getter never returns an empty string.
        /// </summary>
        public string EntryIdForDebugLog
        {
            get
            {
                string entryId = "";
                var dev = GetActiveDeviceResultAt(0);
                if (dev != null)
                {
                    entryId = dev.AssignmentTableEntryId;
                }
                if (string.IsNullOrEmpty(entryId))
                {
                    throw new InvalidOperationException("EntryId is empty");
                }
                return entryId;
            }
        }

        /// <summary>
        /// Same pattern as EntryIdForDebugLog, but returns the MLFB of that first active device
        /// result.
        /// </summary>
        public string ProtectionDeviceMlfbForDebugLog
        {
            get
            {
                string mlfb = "";
                var dev = GetActiveDeviceResultAt(0);
                if (dev != null)
                {
                    mlfb = dev.Mlfb;
                }
                if (string.IsNullOrEmpty(mlfb))
                {
                    throw new InvalidOperationException("Mlfb is empty");
                }
                return mlfb;
            }
        }

        public int BreakingCapacityIcuForDebugLog
        {
            get
            {
                DeviceDataSinamics deviceData = new DeviceDataSinamics();
                // NumberOfPoles 1 selects Poles.One; any other value, including the default 0
                // before SetDeviceIndependentProperties has set it, selects Poles.Three. The
                // voltage comes from the context's NetVoltage.
                int breakingCapacity = deviceData.GetBreakingCapacityIec(EntryIdForDebugLog, NetVoltage.EffectiveVoltage, NumberOfPoles == 1 ? Poles.One : Poles.Three);
                // A capacity of 0 or less is treated as a failed lookup and thrown, so the CSV and
                // debug text never show it.
                if (breakingCapacity <= 0)
                {
                    throw new InvalidOperationException($"breakingCapacity is {breakingCapacity}");
                }
                return breakingCapacity;
            }
        }

        public string FootNoteKeyForDebugLog
        {
            get
            {
                // Each access creates a new DeviceDataSinamics and queries again; nothing is
                // cached between calls.
                DeviceDataSinamics deviceData = new DeviceDataSinamics();
                return deviceData.GetNamedStringFromPmd(EntryIdForDebugLog, PmdName.SinamicsNote);
            }
        }


        public double MinEnclosureVolumeMeterForDebugLog
        {
            get
            {
                DeviceDataSinamics deviceData = new DeviceDataSinamics();
                return deviceData.GetNamedDoubleFromPmd(EntryIdForDebugLog, PmdName.SinamicsMinEnclosureVolumeM);
            }
        }

        public double MinEnclosureVolumeFeetForDebugLog
        {
            get
            {
                DeviceDataSinamics deviceData = new DeviceDataSinamics();
                return deviceData.GetNamedDoubleFromPmd(EntryIdForDebugLog, PmdName.SinamicsMinEnclosureVolumeFt);
            }
        }

        #region Constructor

        public BaseSinamicsFeederFilterResult(BaseInputArgs inputArgs)
            : base(inputArgs)
        {
        }
        #endregion

        /// <summary>
        /// Reads the properties that depend on the drive rather than on the chosen protection
        /// device, keyed by the assignment table entry id.
        /// </summary>
        public void SetDeviceIndependentProperties(string entryId)
        {
            // A null or empty entry id leaves all of these properties at their current values.
            if (!string.IsNullOrEmpty(entryId))
            {
                DeviceDataSinamics deviceData = new DeviceDataSinamics();
                LineSideCurrentOnePhase = deviceData.GetNamedDoubleFromPmd(entryId, PmdName.SinamicsInputCurrentOnePhase);
                LineSideCurrentThreePhase = deviceData.GetNamedDoubleFromPmd(entryId, PmdName.SinamicsInputCurrentThreePhase);
                var phasesSinamics = PhasesSinamicsProtDevices.None;
                // phasesSinamics starts as None and is passed by ref, so None is kept if the
                // lookup leaves it untouched.
                deviceData.GetNamedEnumFromPmd<PhasesSinamicsProtDevices>(entryId, PmdName.SinamicsCountPhase, ref phasesSinamics);
                PhasesSinamics = phasesSinamics;
                // PhasesSinamics One gives 1 pole; every other value, including None, gives 3.
                NumberOfPoles = PhasesSinamics == PhasesSinamicsProtDevices.One || PhasesSinamics == PhasesSinamicsProtDevices.One ? 1 : 3;
            }
        }

        #region SpecificResultImplementation

        public override IList<ResultItemList> GetResultItemLists()
        {
            return base.GetResultItemLists();
        }

        public override StringBuilder GetCsv()
        {
            StringBuilder csv = new StringBuilder();
            // Column order must match GetCsvHeader; the entry id, protection MLFB and breaking
            // capacity getters may throw here, so the row cannot be built without a valid first
            // device result.
            DeviceFilterUtilities.AddSeperatedItem(EntryIdForDebugLog, ref csv);
            DeviceFilterUtilities.AddSeperatedItem(SinamicsMlfb, ref csv);
            DeviceFilterUtilities.AddSeperatedItem(MinVoltage, ref csv);
            DeviceFilterUtilities.AddSeperatedItem(MaxVoltage, ref csv);
            DeviceFilterUtilities.AddSeperatedItem(PhasesSinamics, ref csv);
            DeviceFilterUtilities.AddSeperatedItem(LineSideCurrentOnePhase, ref csv);
            DeviceFilterUtilities.AddSeperatedItem(LineSideCurrentThreePhase, ref csv);
            DeviceFilterUtilities.AddSeperatedItem(ProtectionDeviceMlfbForDebugLog, ref csv);
            DeviceFilterUtilities.AddSeperatedItem(BreakingCapacityIcuForDebugLog, ref csv);
            DeviceFilterUtilities.AddSeperatedItem(MinEnclosureVolumeMeterForDebugLog, ref csv);
            DeviceFilterUtilities.AddSeperatedItem(FootNoteKeyForDebugLog, ref csv);
            // The base columns follow the Sinamics columns, mirroring the header built below.
            csv.Append(base.GetCsv());
            return csv;
        }

        public override StringBuilder GetCsvHeader()
        {
            StringBuilder csv = new StringBuilder();
            DeviceFilterUtilities.AddSeperatedItem("EntryId (device property)", ref csv);
            DeviceFilterUtilities.AddSeperatedItem("Mlfb (device property)", ref csv);
            DeviceFilterUtilities.AddSeperatedItem("MinVoltage (device property)", ref csv);
            DeviceFilterUtilities.AddSeperatedItem("MaxVoltage (device property)", ref csv);
            DeviceFilterUtilities.AddSeperatedItem("PhasesSinamics (device property)", ref csv);
            DeviceFilterUtilities.AddSeperatedItem("LineSideCurrentOnePhase (device property)", ref csv);
            DeviceFilterUtilities.AddSeperatedItem("LineSideCurrentThreePhase (device property)", ref csv);
            DeviceFilterUtilities.AddSeperatedItem("ProtectionDeviceMlfb (device property)", ref csv);
            DeviceFilterUtilities.AddSeperatedItem("BreakingCapacityIcu (device property)", ref csv);
            DeviceFilterUtilities.AddSeperatedItem("MinEnclosureVolumeMeter (device property); ", ref csv);
            DeviceFilterUtilities.AddSeperatedItem("FootNoteKey (device property)", ref csv);
            csv.Append(base.GetCsvHeader());
            return csv;
        }

        public override string ToString(bool deep)
        {
            // Evaluates the entry id and breaking capacity getters, so this also throws when they
            // do.
            var builder = new StringBuilder($"EntryId={EntryIdForDebugLog}, Mlfb={SinamicsMlfb}, Umin={MinVoltage}, Umax={MaxVoltage}, Phases={PhasesSinamics}" +
                $"Ils1={LineSideCurrentOnePhase},  Ils3={LineSideCurrentThreePhase},  Icu={BreakingCapacityIcuForDebugLog}, MinEncM={MinEnclosureVolumeMeterForDebugLog}; Protection Device: ");
            builder.Append(base.ToString(deep));
            return builder.ToString();
        }

        #endregion
    }
}
