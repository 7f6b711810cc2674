/*
 * Defines string constants as dotted keys, most starting with "Limits.", for limit figures such as
 * currents, address space, module counts, dimensions, motion load and failsafe reaction times.
 * Many topics come as a pair ending in ".Current" and ".Max", for example
 * "Limits.ModuleCount.Current" and "Limits.ModuleCount.Max". The Detailed constants hold the
 * parent key of such pairs. Some constant names differ from their values, and some values repeat.
 * Because these are const, C# copies each value into the assemblies that use it at compile time,
 * so a changed value only takes effect once those assemblies are rebuilt.
 */
namespace Cyravex.SelectionTool.Business.Calculation
{
    /// <summary>
    /// The struct has only const members, so an instance carries no data; members are read through
    /// the type name, as in LimitsConstants.Mlfb.
    /// </summary>
    public struct LimitsConstants
    {
        public const string Mlfb = "Limits.OrderNumber";
        public const string ModuleDescription = "Limits.ModuleDescription";
        /// <summary>
        /// This value starts with "MDC.CO." instead of "Limits.", so a search on the Limits prefix
        /// will not find it.
        /// </summary>
        public const string Slot = "MDC.CO.Slot";
        public const string Device = "Limits.Device";
        public const string LoadGroup = "Limits.Loadgroup";
        /// <summary>
        /// "Limits.Powersegments" is a different string from LimitsPowerSegments
        /// ("Limist.PowerSegments") and LimitsPowerSegmentTableCount ("Limits.Powersegment"),
        /// despite the similar names.
        /// </summary>
        public const string PowerSegments = "Limits.Powersegments";

        public const string ActiveBackplaneBus = "Limits.ActiveBackplaneBus";

        public const string CurrentConsumptionSumColumn = "Limits.CurrentConsumptionSumColumn";
        public const string PowerSegmentSumColumn = "Limits.PowerSegmentSumColumn";
        public const string CurrentConsumptionNominal = "Limits.CurrentConsumptionNominal";
        public const string SumCurrent = "Limits.SumCurrent";

        public const string LimitsMaxText = "Limits.MaximumText";
        public const string LimitsCurrentText = "Limits.CurrentText";

        public const string LimitsBackplaneBusCurrentSource = "Limits.BackplaneBusCurrentSource";
        /// <summary>
        /// This value is also DetailedLimitsBackplaneBusCurrent and is the parent of the ".Current"
        /// and ".Max" keys further down, so two constant names give one identical string.
        /// </summary>
        public const string LimitsBackplaneBusCurrent = "Limits.BackplaneBusCurrent";

        public const string LimitsParametersCurrent = "Limits.Parameters.Current";

        /// <summary>
        /// The matching maxima below put "Max" right after "Limits." instead of adding ".Max" at
        /// the end, as most pairs do.
        /// </summary>
        public const string LimitsDigitalInput = "Limits.DigitalInput";
        public const string LimitsDigitalOutput = "Limits.DigitalOutput";
        public const string LimitsAnalogInput = "Limits.AnalogInput";
        public const string LimitsAnalogOutput = "Limits.AnalogOutput";

        public const string LimitsWeightCurrent = "Limits.Weight.Current";

        public const string LimitsMaxDigitalInput = "Limits.MaxDigitalInput";
        public const string LimitsMaxDigitalOutput = "Limits.MaxDigitalOutput";
        public const string LimitsMaxAnalogInput = "Limits.MaxAnalogInput";
        public const string LimitsMaxAnalogOutput = "Limits.MaxAnalogOutput";

        /// <summary>
        /// This value equals DetailedLimitsAdressSpace; the four keys after it split the topic into
        /// In and Out, each with a Max and a Current key.
        /// </summary>
        public const string LimitsAdressSpace = "Limits.AdressSpace";
        public const string LimitsAdressSpaceInMax = "Limits.AdressSpaceIn.Max";
        public const string LimitsAdressSpaceInCurrent = "Limits.AdressSpaceIn.Current";
        public const string LimitsAdressSpaceOutMax = "Limits.AdressSpaceOut.Max";
        public const string LimitsAdressSpaceOutCurrent = "Limits.AdressSpaceOut.Current";

        /// <summary>
        /// The parent "Limits.ModuleCount" is DetailedLimitsModuleCount. The same parent-plus-pair
        /// pattern holds for backplane bus width and current, power supply current, CurrentL1,
        /// CurrentL2 and extension rack count.
        /// </summary>
        public const string LimitsModuleCountMax = "Limits.ModuleCount.Max";
        public const string LimitsModuleCountCurrent = "Limits.ModuleCount.Current";

        public const string LimitsBackplaneBusWidthMax = "Limits.BackplaneBusWidth.Max";
        public const string LimitsBackplaneBusWidthCurrent = "Limits.BackplaneBusWidth.Current";

        /// <summary>
        /// The doubled word is the topic "BackplaneBusCurrent" plus the ".Current" reading, giving
        /// "Limits.BackplaneBusCurrent.Current".
        /// </summary>
        public const string LimitsBackplaneBusCurrentCurrent = "Limits.BackplaneBusCurrent.Current";
        public const string LimitsBackplaneBusCurrentMax = "Limits.BackplaneBusCurrent.Max";

        public const string LimitsBackplaneBusPowerCurrent = "Limits.BackplaneBusPower.Current";
        public const string LimitsBackplaneBusPowerMax = "Limits.BackplaneBusPower.Max";

        /// <summary>
        /// Height, Width and Depth sit under "Limits.DeviceDimension", the value of
        /// DetailedLimitsDeviceDimension. The two module widths sit under the separate segment
        /// "Limits.DeviceDimensionModules".
        /// </summary>
        public const string LimitsDeviceDimensionHeight = "Limits.DeviceDimension.Height";
        public const string LimitsDeviceDimensionWidth = "Limits.DeviceDimension.Width";
        public const string LimitsDeviceDimensionActiveBackplaneWidth = "Limits.DeviceDimensionModules.ActiveBackplaneWidth";
        public const string LimitsDeviceDimensionDepth = "Limits.DeviceDimension.Depth";
        public const string LimitsDeviceDimensionModulesWidth = "Limits.DeviceDimensionModules.Width";

        /// <summary>
        /// The value reads "ConfigurationControlsFlag" although the name says Options. Only the
        /// Warning key uses a dotted sub-segment; the two Selected keys do not.
        /// </summary>
        public const string LimitsConfigurationOptionsFlag = "Limits.ConfigurationControlsFlag";
        public const string LimitsConfigurationOptionsWarning = "Limits.ConfigurationOptions.Warning";
        public const string LimitsConfigurationOptionsSelected = "Limits.ConfigurationOptionsSelected";
        public const string LimitsConfigurationOptionsSelectedModules = "Limits.ConfigurationOptionsSelectedModules";
        /// <summary>
        /// These two are plain words with no "Limits." prefix, unlike the keys around them.
        /// </summary>
        public const string LimitsConfigurationOptionsYes = "Yes";
        public const string LimitsConfigurationOptionsNo = "No";

        public const string LimitsLoadGroupTableCount = "Limits.LoadGroupTable.Count";
        public const string LimitsLoadGroupTableConcurrencyFactor = "Limits.LoadGroupTable.ConcurrencyFactor";
        public const string LimitsLoadGroupTableCurrent = "Limits.LoadGroupTable.Current";
        public const string LimitsLoadGroupTableMax = "Limits.LoadGroupTable.Max";
        public const string LimitsLoadGroupTableLoadVoltage = "Limits.LoadGroupTable.LoadVoltage";
        public const string LimitsLoadGroupTableAdviceNoLoadGroup = "Limits.LoadGroupTable.AdviceNoLoadGroup";

        /// <summary>
        /// Current and Max each have a general key plus ForEt200Mp and ForS71500 variants, so there
        /// are three separate literal keys per reading.
        /// </summary>
        public const string LimitsPowerSegmentsTableCurrent = "Limits.PowerSegmentsTable.Current";
        public const string LimitsPowerSegmentsTableCurrentForEt200Mp = "Limits.PowerSegmentsTable.CurrentForEt200Mp";
        public const string LimitsPowerSegmentsTableCurrentForS71500 = "Limits.PowerSegmentsTable.CurrentForS71500";
        public const string LimitsPowerSegmentsTableMax = "Limits.PowerSegmentsTable.Max";
        public const string LimitsPowerSegmentsTableMaxForEt200Mp = "Limits.PowerSegmentsTable.MaxForEt200Mp";
        public const string LimitsPowerSegmentsTableMaxForS71500 = "Limits.PowerSegmentsTable.MaxForS71500";

        public const string LimitsLoadPowerCurrent = "Limits.LoadPower.Current";
        public const string LimitsLoadPowerMax = "Limits.LoadPower.Max";

        public const string LimitsPowerLossTypic = "Limits.PowerLoss.Typic";

        /// <summary>
        /// The value starts with "Limist." and is shared with DetailedLimitsPowerSegments, so it
        /// lies outside the "Limits." prefix.
        /// </summary>
        public const string LimitsPowerSegments = "Limist.PowerSegments";

        public const string LimitsPowerSegmentTableCount = "Limits.Powersegment";
        /// <summary>
        /// The value ends in "NoPowerSegment" although the name ends in NoLoadGroup.
        /// </summary>
        public const string LimitsPowerSegmentTableAdviceNoLoadGroup = "Limits.PowerSegmentTableAdviceNoPowerSegment";

        public const string LimitsPowerSupplyCurrentCurrent = "Limits.PowerSupplyCurrent.Current";
        public const string LimitsPowerSupplyCurrentMax = "Limits.PowerSupplyCurrent.Max";

        public const string LimitsReferenceDataAdressSpaceMax = "Limits.ReferenceDataAdressSpace.Max";
        public const string LimitsReferenceDataAdressSpaceCurrent = "Limits.ReferenceDataAdressSpace.Current";

        public const string LimitsDataUpdateTime = "Limits.DataUpdateTime.Current";

        /// <summary>
        /// These three values equal DetailedLimitsLoadGroupCurrent and its 400V and 500V variants,
        /// so each pair of names yields one string.
        /// </summary>
        public const string LimitsLoadGroupCurrent = "Limits.LoadGroupCurrent";
        public const string LimitsLoadGroupCurrent400V = "Limits.LoadGroupCurrent400V";
        public const string LimitsLoadGroupCurrent500V = "Limits.LoadGroupCurrent500V";

        public const string LimitsCurrentL1Current = "Limits.CurrentL1.Current";
        public const string LimitsCurrentL1Max = "Limits.CurrentL1.Max";

        /// <summary>
        /// CurrentL2 has a LoadGroup key next to its Current/Max pair, which CurrentL1 does not
        /// have.
        /// </summary>
        public const string LimitsCurrentL2LoadGroup = "Limits.CurrentL2.LoadGroup";
        public const string LimitsCurrentL2Current = "Limits.CurrentL2.Current";
        public const string LimitsCurrentL2Max = "Limits.CurrentL2.Max";

        public const string LimitsInputOutputSignals = "Limits.InputOutputSignals";

        public const string LimitsExtensionRackName = "Limits.ExtensionRackName";
        public const string LimitsExtensionRackCountCurrent = "Limits.ExtensionRackCount.Current";
        public const string LimitsExtensionRackCountMax = "Limits.ExtensionRackCount.Max";

        /// <summary>
        /// "Limits.MotionCpuLoad.Typic" is a child of LimitsMotionCpuLoad and the parent of
        /// MotionCpuLoad (".Typic.Load") and MotionPercent (".Typic.Percent") below.
        /// </summary>
        public const string LimitsMotionCpuLoadTypic = "Limits.MotionCpuLoad.Typic";
        public const string LimitsMotionProcessingTimeTypic = "Limits.MotionProcessingTime.Typic";

        public const string CycleTimesSelectionCriteria = "CycleTimes.SelectionCriteria.Title";
        public const string CycleTimesSelectionCriteriaValue = "CycleTimes.SelectionCriteria.Value";

        /// <summary>
        /// Both resource topics pair Used with Max instead of Current with Max, and the bare key is
        /// the parent of each pair.
        /// </summary>
        public const string LimitsMotionResourcesUsed = "Limits.MotionResources.Used";
        public const string LimitsMotionResourcesMax = "Limits.MotionResources.Max";
        public const string LimitsMotionResources = "Limits.MotionResources";

        public const string LimitsMotionExtendedResourcesUsed = "Limits.MotionExtendedResources.Used";
        public const string LimitsMotionExtendedResourcesMax = "Limits.MotionExtendedResources.Max";
        public const string LimitsMotionExtendedResources = "Limits.MotionExtendedResources";

        public const string LimitsCurrentConsumption = "Limits.CurrentConsumption";
        /// <summary>
        /// The last segment repeats "Limits", so "Limits.LimitsSumCurrentConsumption" is not a
        /// child of LimitsCurrentConsumption's key.
        /// </summary>
        public const string LimitsSumCurrentConsumption = "Limits.LimitsSumCurrentConsumption";

        /// <summary>
        /// "Limits.SafetyReactionRuntime" is its own segment. The other safety keys here sit under
        /// "Limits.SafetyReactionTime", the value of LimitsSafetyReactionTime.
        /// </summary>
        public const string LimitsSafetyReactionRuntime = "Limits.SafetyReactionRuntime";
        public const string LimitsSafetyReactionTimeMax = "Limits.SafetyReactionTime.Max";
        public const string LimitsSafetyReactionTime = "Limits.SafetyReactionTime";
        public const string LimitsSafetyReactionUnit = "Limits.SafetyReactionTime.Unit";
        public const string LimitsSafetyReactionTotalMax = "Limits.SafetyReactionTime.TotalMax";
        public const string LimitsSafetyInvalidCalculationText = "Limits.SafetyReactionTime.InvalidCalculation";

        /// <summary>
        /// The last segments of these five keys parallel fields of IFailsafeDeviceTimingData, such
        /// as InputReactionTimeMax, InputBusRuntime, CpuTotalRuntime and FailsafeCycleTime.
        /// </summary>
        public const string LimitsSafetyReactionTimeMaxInput = "Limits.SafetyReactionTime.MaxInput";
        public const string LimitsSafetyReactionTimeMaxOutput = "Limits.SafetyReactionTime.MaxOutput";
        public const string LimitsSafetyReactionTimeBustime = "Limits.SafetyReactionTime.Bustime";
        public const string LimitsSafetyReactionTimeCpuRuntime = "Limits.SafetyReactionTime.CpuRuntime";
        public const string LimitsSafetyReactionCycleTime = "Limits.SafetyReactionTime.CycleTime";

        public const string LimitsFailsafeRuntime = "Limits.FailsafeRuntime";

        public const string LimitsFailsafeExtendedRuntime = "Limits.FailsafeExtendedRuntime";
        /// <summary>
        /// The MotionDisabled key is its own segment, and its Description key sits one level below
        /// it, not under "Limits.FailsafeExtendedRuntime".
        /// </summary>
        public const string LimitsFailsafeExtendedRuntimeMotionDisabled = "Limits.FailsafeExtendedRuntimeMotionDisabled";
        public const string LimitsFailsafeExtendedRuntimeMotionDisabledDescription = "Limits.FailsafeExtendedRuntimeMotionDisabled.Description";


        /// <summary>
        /// The Detailed keys hold parent segments only; the constant named DetailedLimitsWeigth
        /// yields "Limits.Weight", the parent of LimitsWeightCurrent.
        /// </summary>
        public const string DetailedLimitsWeigth = "Limits.Weight";
        public const string DetailedLimitsDeviceDimension = "Limits.DeviceDimension";
        public const string DetailedLimitsPowerLoss = "Limits.PowerLoss";
        public const string DetailedLimitsAdressSpace = "Limits.AdressSpace";
        public const string DetailedLimitsModuleCount = "Limits.ModuleCount";
        public const string DetailedLimitsInputOutputSignals = "Limits.InputOutputSignals";
        public const string DetailedLimitsBackplaneBusCurrent = "Limits.BackplaneBusCurrent";
        public const string DetailedLimitsBackplaneBusWidth = "Limits.BackplaneBusWidth";
        public const string DetailedLimitsPowerSupplyCurrent = "Limits.PowerSupplyCurrent";
        public const string DetailedLimitsPowerSegments = "Limist.PowerSegments";
        public const string DetailedLimitsCurrentL1 = "Limits.CurrentL1";
        public const string DetailedLimitsCurrentL2 = "Limits.CurrentL2";
        public const string DetailedLimitsLoadGroupCurrent = "Limits.LoadGroupCurrent";
        public const string DetailedLimitsLoadGroupCurrent400V = "Limits.LoadGroupCurrent400V";
        public const string DetailedLimitsLoadGroupCurrent500V = "Limits.LoadGroupCurrent500V";
        /// <summary>
        /// These two parents are separate from the flat LimitsDigitalInput and LimitsAnalogInput
        /// keys above, which are not their children.
        /// </summary>
        public const string DetailedLimitsDigitalInputsOutputs = "Limits.DigitalInputsOutputs";
        public const string DetailedLimitsAnalogInputsOutputs = "Limits.AnalogInputsOutputs";
        public const string DetailedLimitsExtensionRackCount = "Limits.ExtensionRackCount";

        /// <summary>
        /// These two values have no prefix at all and stand outside the dotted hierarchy.
        /// </summary>
        public const string PowerOutputModulesDerating = "PowerOutputModulesDerating";
        public const string MaxPowerCapacity = "MaxPowerCapacity";

        public const string LimitsMotionCpuLoad = "Limits.MotionCpuLoad";
        /// <summary>
        /// "Limits.Motion" is the parent of the MainOb, Sum, Projected, Available and
        /// "Communictation" keys below.
        /// </summary>
        public const string Motion = "Limits.Motion";

        public const string MotionCpuLoad = "Limits.MotionCpuLoad.Typic.Load";
        public const string MotionPercent = "Limits.MotionCpuLoad.Typic.Percent";
        public const string MotionCommunication = "Limits.Motion.Communictation";

        public const string Failsafe = "Limits.Failsafe";

        public const string MotionMainOb = "Limits.Motion.MainOb";
        public const string MotionSum = "Limits.Motion.Sum";
        public const string MotionProjected = "Limits.Motion.Projected";
        public const string MotionAvailable = "Limits.Motion.Available";

        /// <summary>
        /// The CpuLoad keys form their own segment, separate from "Limits.MotionCpuLoad".
        /// </summary>
        public const string CpuLoadFailSafeRuntime = "Limits.CpuLoad.FailsafeRuntime";
        public const string CpuLoadMotionControl = "Limits.CpuLoad.MotionControl";
        public const string CpuLoadUtilization = "Limits.CpuLoad.Utilization";

        public const string SketchWidth = "Limits.Sketch.Width";
        public const string SketchHeight = "Limits.Sketch.Height";

        public const string LimitsEmptyColumnHeader = "Limits.ColumnHeader.Empty";
    }
}
