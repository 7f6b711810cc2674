/*
 * Computes CPU load figures for one device and one CPU MLFB: runtimes, cycle times and load
 * percentages for communication, failsafe, main OB and motion control, plus motion control
 * credits. Plain values are read from device properties as null-aware ValueWithUnit, or delegated
 * to the runtime calculators, failsafe analyzer and credit calculator wired up in the constructor.
 * The "extended" figures instead come from a load schedule that is computed on a worker thread
 * under a lock and reused while its configuration stays equal. These figures are returned as
 * LoadCalculatorTaskWrapper values whose validity flag is cleared when the scheduler reached its
 * maximum calculation time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Logging;
using Cyravex.SelectionTool.Business.Calculation.Failsafe;
using Cyravex.SelectionTool.Business.Calculation.MotionControl;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation.Runtime;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation.Runtime.Failsafe;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation.Schedule;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation.Status;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation
{
    /// <summary>
    ///     The <see cref="CpuLoadCalculator" /> provides functionality for calculating the different aspects of the CPU load.
    /// </summary>
    internal class CpuLoadCalculator : ICpuLoadCalculator
    {
        private readonly Device _device;
        private readonly IFailsafeDeviceAnalyzer _failsafeAnalyzer;
        private readonly ConfigurationFactory _loadConfigurationFactory;
        private readonly IScheduler _loadScheduler;
        private readonly MotionControlCreditCalculator _motionControlCreditCalculator;

        private readonly StatusCalculatorFactory _statusCalculatorFactory;

        /// <summary>
        /// Serializes Schedule so that the cached configuration and cached schedule are only read
        /// and written by one thread at a time.
        /// </summary>
        private readonly object _mutexLock = new object();

        /// <summary>
        ///     Fixed communication cycle time in milliseconds.
        /// </summary>
        private const int FixedCommunicationCycleTime = 1;

        /// <summary>
        /// Configuration of the last successful or attempted scheduling run; compared with Equals
        /// to decide whether _cachedSchedule can be returned instead of rescheduling.
        /// </summary>
        private IScheduleConfiguration _cachedLoadTaskConfig;
        private ISchedule _cachedSchedule;
        /// <summary>
        /// Runtime calculators built once in the constructor for this MLFB and device; later device
        /// changes reach them only through the device object they hold.
        /// </summary>
        private readonly ICpuRuntimeCalculator _failsafeRuntimeCalculator;
        private readonly ICpuRuntimeCalculator _motionControlRuntimePlcCalculator;
        private readonly ICpuRuntimeCalculator _motionControlRuntimeMcCalculator;

        /// <summary>
        ///     Gets the <see cref="IStatusCalculator" />.
        /// </summary>
        private IStatusCalculator StatusCalculator => _statusCalculatorFactory.Create(this, _device);

        /// <summary>
        ///     Creates a new <see cref="CpuLoadCalculator" />.
        /// </summary>
        /// <param name="forCpuMlfb"></param>
        /// <param name="device">Active <see cref="Device" />.</param>
        /// <param name="statusCalculatorFactory"><see cref="StatusCalculatorFactory" /></param>
        /// <param name="runtimeCalculatorFactory"><see cref="CpuRuntimeCalculatorFactory" /></param>
        /// <param name="motionControlCreditCalculator"><see cref="MotionControlCreditCalculator" /></param>
        /// <param name="loadScheduler"><see cref="IScheduler" /> to use</param>
        /// <param name="failsafeAnalyzer"><see cref="IFailsafeDeviceAnalyzer" /> to use</param>
        public CpuLoadCalculator(
            string forCpuMlfb,
            Device device,
            StatusCalculatorFactory statusCalculatorFactory,
            CpuRuntimeCalculatorFactory runtimeCalculatorFactory,
            MotionControlCreditCalculator motionControlCreditCalculator,
            IScheduler loadScheduler,
            IFailsafeDeviceAnalyzer failsafeAnalyzer)
        {
            _device = device;
            // CpuMlfb must be assigned before the runtime calculators are created, because each
            // factory call below reads it.
            CpuMlfb = forCpuMlfb;
            _statusCalculatorFactory = statusCalculatorFactory;
            _motionControlCreditCalculator = motionControlCreditCalculator;
            _motionControlRuntimeMcCalculator = runtimeCalculatorFactory.CreateMotionMcCalculator(CpuMlfb, _device);
            _motionControlRuntimePlcCalculator = runtimeCalculatorFactory.CreateMotionPlcCalculator(CpuMlfb, _device);
            _failsafeAnalyzer = failsafeAnalyzer;
            // _failsafeAnalyzer is assigned first because the failsafe runtime calculator receives
            // it.
            _failsafeRuntimeCalculator = runtimeCalculatorFactory.CreateFailsafeCalculator(CpuMlfb, _device, _failsafeAnalyzer);
            _loadScheduler = loadScheduler;
            _loadConfigurationFactory = new ConfigurationFactory();
        }

        /// <summary>
        /// MLFB used for every analyzer, credit and runtime call; the factory may pass a different
        /// MLFB than the one requested.
        /// </summary>
        public string CpuMlfb { get; }

        /// <summary>
        ///     <see cref="ICpuLoadCalculator.SafeKinematicsCapable" />
        /// </summary>
        public bool SafeKinematicsCapable => _failsafeAnalyzer.IsSafeKinematicsCapable(CpuMlfb);

        /// <summary>
        ///     <see cref="ICpuLoadCalculator.SafeKinematicsEnabled" />
        /// </summary>
        public bool SafeKinematicsEnabled => _failsafeAnalyzer.IsSafeKinematicsEnabled(_device);

        /// <summary>
        ///     <see cref="ICpuLoadCalculator.MultiCarrierSystemsUnsupportedOrExceeded" />
        /// </summary>
        public bool MultiCarrierSystemsUnsupportedOrExceeded => _failsafeAnalyzer.MultiCarrierSystemsUnsupportedOrExceeded(CpuMlfb, _device);

        /// <summary>
        ///     <see cref="ICpuLoadCalculator.SuperTrakUnsupportedOrExceeded" />
        /// </summary>
        public bool SuperTrakUnsupportedOrExceeded => _failsafeAnalyzer.SuperTrakUnsupportedOrExceeded(CpuMlfb, _device);

        /// <summary>
        ///     <see cref="ICpuLoadCalculator.SafeKinematicsDefaultAdditionalRuntime" />
        /// </summary>
        public ValueWithUnit SafeKinematicsDefaultAdditionalRuntime => _failsafeAnalyzer.SafeKinematicsDefaultAdditionalRuntime(_device);

        /// <summary>
        ///     <see cref="ICpuLoadCalculator.SafeKinematicsAdditionalRuntime" />
        /// </summary>
        public ValueWithUnit SafeKinematicsAdditionalRuntime
        {
            // Returns a null millisecond value when the device has no such property.
            get => GetDeviceProperty("AdditionalRuntimeSafeKinematics", Unit.MilliSecond);
            set
            {
                // A null value removes the property rather than storing anything, so the getter
                // yields a null value again afterwards.
                if (value.IsNull)
                {
                    _device.RemoveProperty("AdditionalRuntimeSafeKinematics");
                    return;
                }
                // Converted to milliseconds first, because only the bare number is stored and the
                // getter reinterprets it as milliseconds; for example 0.002 s is stored as 2.
                double runtimeValue = value.AsUnit(Unit.MilliSecond).AsDouble();
                _device.SetProperty("AdditionalRuntimeSafeKinematics", runtimeValue, true);
            }
        }

        /// <summary>
        ///     Returns the limit on which an error occurs.
        /// </summary>
        public ValueWithUnit LoadLimitCritical => StatusCalculator.LoadLimitCritical;

        /// <summary>
        ///     Returns the limit on which a warning occurs.
        /// </summary>
        public ValueWithUnit LoadLimitExceeded => StatusCalculator.LoadLimitExceeded;

        /// <summary>
        ///     <see cref="ICpuLoadCalculator.CommunicationRuntime()" />
        /// </summary>
        public ValueWithUnit CommunicationRuntime()
        {
            // Scales the fixed 1 ms communication cycle by the CommunicationLoad device property
            // read as a percentage.
            return CommunicationCycleTime() * CommunicationLoadPercentage();
        }

        /// <summary>
        ///     <see cref="ICpuLoadCalculator.CommunicationCycleTime()" />
        /// </summary>
        public ValueWithUnit CommunicationCycleTime()
        {
            return ValueWithUnit.Create(FixedCommunicationCycleTime, Unit.MilliSecond);
        }

        /// <summary>
        ///     <see cref="ICpuLoadCalculator.CommunicationLoadPercentage()" />
        /// </summary>
        public ValueWithUnit CommunicationLoadPercentage()
        {
            return GetDeviceProperty("CommunicationLoad", Unit.Percent);
        }

        /// <summary>
        ///     <see cref="ICpuLoadCalculator.FailsafeRuntime()" />
        /// </summary>
        public ValueWithUnit FailsafeRuntime()
        {
            return _failsafeRuntimeCalculator.RuntimeMilliseconds();
        }

        /// <summary>
        ///     Calculates the extended Failsafe Runtime.
        ///     Takes the Failsafe runtime from the calculated load schedule.
        /// </summary>
        /// <returns></returns>
        public LoadCalculatorTaskWrapper<ValueWithUnit> FailsafeExtendedRuntime()
        {
            return new LoadCalculatorTaskWrapper<ValueWithUnit>(
                t =>
                {
                    // Schedule runs on the thread pool; reading Result blocks the caller until the
                    // schedule is available.
                    var scheduleTask = Schedule();
                    var schedule = scheduleTask.Result;
                    // The result is marked invalid when the scheduler stopped at its maximum
                    // calculation time, so the runtime may be incomplete.
                    t.IsResultValid = !schedule.HasReachedMaxCalculationTime;
                    // Takes the first netto runtime of the "Failsafe" task, or 0 ms when the
                    // schedule holds none, as with the empty schedule returned after an exception.
                    return scheduleTask.Result.NettoRunTimes("Failsafe").FirstOrDefault() ?? (0).As(Unit.MilliSecond);
                });
        }

        /// <summary>
        ///     <see cref="ICpuLoadCalculator.FailsafeReactionTimeMax" />
        /// </summary>
        /// <returns>Resulting reaction time</returns>
        public ValueWithUnit FailsafeReactionTimeMax()
        {
            var timingData = _failsafeAnalyzer.TimingData(_device, CpuMlfb);
            return timingData.TotalReactionTimeMax;
        }

        /// <summary>
        ///     <see cref="ICpuLoadCalculator.FailsafeExtendedReactionTimeMax" />
        /// </summary>
        /// <returns></returns>
        public LoadCalculatorTaskWrapper<ValueWithUnit> FailsafeExtendedReactionTimeMax()
        {
            return new LoadCalculatorTaskWrapper<ValueWithUnit>(
                t =>
                {
                    // The extension is the scheduled failsafe runtime minus the standalone
                    // failsafe runtime.
                    var extendedRunTimeTask = FailsafeRuntimeExtension();
                    var failsafeRunTimeExtension = extendedRunTimeTask.Result;
                    var failsafeReactionTime = FailsafeReactionTimeMax();

                    // Validity is inherited from the schedule-based extension; the analyzer's
                    // reaction time carries no validity of its own.
                    t.IsResultValid = extendedRunTimeTask.IsResultValid;

                    // Increase the maximal reaction time by the additional Failsafe runtime.
                    return failsafeReactionTime + failsafeRunTimeExtension;
                });
        }

        /// <summary>
        ///     <see cref="ICpuLoadCalculator.FailsafeCycleTime()" />
        /// </summary>
        public ValueWithUnit FailsafeCycleTime()
        {
            return GetDeviceProperty("SafetyCycleRuntime", Unit.MilliSecond);
        }

        /// <summary>
        ///     <see cref="ICpuLoadCalculator.FailsafeLoadPercentage()" />
        /// </summary>
        public ValueWithUnit FailsafeLoadPercentage()
        {
            // Yields a null percentage when either the runtime or the SafetyCycleRuntime property
            // is missing.
            return CalculateLoadPercentage(FailsafeRuntime(), FailsafeCycleTime());
        }

        /// <summary>
        ///     <see cref="ICpuLoadCalculator.MainObAsFactor()" />
        /// </summary>
        public ValueWithUnit MainObAsFactor()
        {
            // Ratio of scheduled to base main OB runtime as a plain number, e.g. 15 ms / 10 ms
            // gives 1.5; the wrapper's validity flag is not consulted here.
            return (MainObExtendedRuntime().Result.AsUnit(Unit.MilliSecond) / MainObBaseRuntime()).AsUnit(Unit.Number);
        }


        /// <summary>
        ///     <see cref="ICpuLoadCalculator.MainObRuntime()" />
        /// </summary>
        public ValueWithUnit MainObRuntime()
        {
            // Base cycle runtime from the device property plus the PLC-side motion control
            // runtime.
            return MainObBaseRuntime() + MainObAdditionalPlcRuntime();
        }

        /// <summary>
        ///     <see cref="ICpuLoadCalculator.MainObExtendedRuntime()" />
        /// </summary>
        public LoadCalculatorTaskWrapper<ValueWithUnit> MainObExtendedRuntime()
        {
            return new LoadCalculatorTaskWrapper<ValueWithUnit>(
                t =>
                {
                    var scheduleTask = Schedule();
                    var schedule = scheduleTask.Result;
                    t.IsResultValid = !schedule.HasReachedMaxCalculationTime;
                    // Netto runtime of the "CpuLoad" task in the schedule, queried with the
                    // arguments as given.
                    return scheduleTask.Result.NettoRunTime("CpuLoad", 1, 2);
                });
        }

        /// <summary>
        ///     <see cref="ICpuLoadCalculator.MainObExtensionPercentage()" />
        /// </summary>
        public LoadCalculatorTaskWrapper<ValueWithUnit> MainObExtensionPercentage()
        {
            return new LoadCalculatorTaskWrapper<ValueWithUnit>(
                t =>
                {
                    // Validity is taken from the extended runtime wrapper, since this percentage
                    // depends only on that scheduled value and the base runtime.
                    var loadTask = MainObExtendedRuntime();
                    var load = loadTask.Result;
                    t.IsResultValid = loadTask.IsResultValid;
                    // Example: 15 ms scheduled against a 10 ms base runtime gives 150 %.
                    return CalculateLoadPercentage(load, MainObBaseRuntime());
                });
        }

        /// <summary>
        ///     <see cref="ICpuLoadCalculator.MainObBaseRuntime()" />
        /// </summary>
        public ValueWithUnit MainObBaseRuntime()
        {
            return GetDeviceProperty("ObMainCycleRuntime", Unit.MilliSecond);
        }

        /// <summary>
        ///     <see cref="ICpuLoadCalculator.MainObAdditionalPlcRuntime()" />
        /// </summary>
        public ValueWithUnit MainObAdditionalPlcRuntime()
        {
            // Motion control share that runs in the PLC and is added to the main OB runtime,
            // unlike MotionControlRuntime, which covers the motion control cycle.
            return _motionControlRuntimePlcCalculator.RuntimeMilliseconds();
        }

        /// <summary>
        ///     <see cref="ICpuLoadCalculator.MotionControlLoadPercentage()" />
        /// </summary>
        public ValueWithUnit MotionControlLoadPercentage()
        {
            // Motion control runtime relative to the MotionTakt property; null if either value is
            // missing.
            return CalculateLoadPercentage(MotionControlRuntime(), MotionControlCycleTime());
        }

        /// <summary>
        ///     <see cref="ICpuLoadCalculator.MotionControlRuntime()" />
        /// </summary>
        public ValueWithUnit MotionControlRuntime()
        {
            return _motionControlRuntimeMcCalculator.RuntimeMilliseconds();
        }

        /// <summary>
        ///     <see cref="ICpuLoadCalculator.MotionControlCycleTime()" />
        /// </summary>
        public ValueWithUnit MotionControlCycleTime()
        {
            return GetDeviceProperty("MotionTakt", Unit.MilliSecond);
        }

        /// <summary>
        ///     <see cref="ICpuLoadCalculator.MotionControlCreditsStandardUsed()" />
        /// </summary>
        public ValueWithUnit MotionControlCreditsStandardUsed()
        {
            // The credit queries below pass through to the shared credit calculator with this
            // device and MLFB; the maximum values depend on the MLFB alone.
            return _motionControlCreditCalculator.CreditsStandardUsed(_device, CpuMlfb);
        }

        /// <summary>
        ///     <see cref="ICpuLoadCalculator.MotionControlCreditsStandardMax()" />
        /// </summary>
        public ValueWithUnit MotionControlCreditsStandardMax()
        {
            return _motionControlCreditCalculator.CreditsStandardMax(CpuMlfb);
        }

        /// <summary>
        ///     <see cref="ICpuLoadCalculator.MotionControlCreditsStandardPerTechnology()" />
        /// </summary>
        public IEnumerable<TechnologyConfiguration> MotionControlCreditsStandardPerTechnology()
        {
            return _motionControlCreditCalculator.CreditsStandardPerTechnology(_device, CpuMlfb);
        }

        /// <summary>
        ///     <see cref="ICpuLoadCalculator.MotionControlCreditsExtendedPerTechnology()" />
        /// </summary>
        public IEnumerable<TechnologyConfiguration> MotionControlCreditsExtendedPerTechnology()
        {
            return _motionControlCreditCalculator.CreditsExtendedPerTechnology(_device, CpuMlfb);
        }

        /// <summary>
        ///     <see cref="ICpuLoadCalculator.MotionControlCreditsExtendedUsed()" />
        /// </summary>
        public ValueWithUnit MotionControlCreditsExtendedUsed()
        {
            return _motionControlCreditCalculator.CreditsExtendedUsed(_device, CpuMlfb);
        }

        /// <summary>
        ///     <see cref="ICpuLoadCalculator.MotionControlCreditsExtendedMax()" />
        /// </summary>
        public ValueWithUnit MotionControlCreditsExtendedMax()
        {
            return _motionControlCreditCalculator.CreditsExtendedMax(CpuMlfb);
        }

        /// <summary>
        /// Builds the schedule configuration from this calculator's current values, returns the
        /// cached schedule when that configuration equals the previous one, and otherwise runs the
        /// scheduler and caches its result.
        /// </summary>
        private async Task<ISchedule> Schedule()
        {
            return await Task.Run(() =>
            {
                lock (_mutexLock)
                {
                    try
                    {
                        // The configuration includes the MaxObMainCycleCalculationTime property,
                        // so changing it also forces a new schedule.
                        var maxObMainCalculationTime = GetDeviceProperty("MaxObMainCycleCalculationTime", Unit.MilliSecond);
                        var taskConfiguration = _loadConfigurationFactory.CreateConfiguration(this, maxObMainCalculationTime);

                        // The null check covers the first call, when nothing has been scheduled
                        // yet.
                        if (_cachedSchedule != null && taskConfiguration.Equals(_cachedLoadTaskConfig))
                        {
                            return _cachedSchedule;
                        }

                        _cachedLoadTaskConfig = taskConfiguration;
                        var result = _loadScheduler.Schedule(taskConfiguration);
                        _cachedSchedule = result;
                        return _cachedSchedule;
                    }
                    catch (Exception exception)
                    {
                        GLog.Error(this, exception);
                        // Any exception is logged and answered with an empty schedule that is not
                        // cached, so the next call tries scheduling again.
                        return new Schedule.Schedule(Enumerable.Empty<ITimeSlice>(), false);
                    }
                }
            });
        }

        /// <summary>
        ///     <see cref="ICpuLoadCalculator.LoadSchedule()" />
        /// </summary>
        public Task<ISchedule> LoadSchedule()
        {
            // Shares the same cache and lock as the extended runtime calculations.
            return Schedule();
        }

        /// <summary>
        ///     <see cref="ICpuLoadCalculator.LoadStatus()" />
        /// </summary>
        public CpuLoadStatus LoadStatus()
        {
            return StatusCalculator.StatusOverall();
        }

        /// <summary>
        ///     <see cref="ICpuLoadCalculator.LoadPercentages()" />
        /// </summary>
        public CpuLoads LoadPercentages()
        {
            // Argument order is motion control, communication, failsafe; each entry may be a null
            // percentage.
            return new CpuLoads(MotionControlLoadPercentage(), CommunicationLoadPercentage(), FailsafeLoadPercentage());
        }

        //Private

        private ValueWithUnit GetDeviceProperty(string propertyKey, Unit asUnit)
        {
            var value = _device.GetKeyValueAsDouble(propertyKey);
            // Missing properties become null values that still carry the requested unit, so
            // callers can test IsNull rather than null references.
            return value.HasValue ? ValueWithUnit.Create(value.Value, asUnit) : (ValueWithUnit.CreateNull(asUnit));
        }

        /// <summary>
        /// Difference between the failsafe runtime from the schedule and the standalone failsafe
        /// runtime, e.g. 12 ms - 10 ms = 2 ms, carrying the schedule's validity.
        /// </summary>
        private LoadCalculatorTaskWrapper<ValueWithUnit> FailsafeRuntimeExtension()
        {
            return new LoadCalculatorTaskWrapper<ValueWithUnit>(
                t =>
                {
                    var extendedRunTimeTask = FailsafeExtendedRuntime();
                    var failsafeTotalRunTime = extendedRunTimeTask.Result;
                    var extendedFailsafeRunTime = failsafeTotalRunTime - FailsafeRuntime();

                    t.IsResultValid = extendedRunTimeTask.IsResultValid;
                    return extendedFailsafeRunTime;
                });
        }

        private static ValueWithUnit CalculateLoadPercentage(ValueWithUnit runtime, ValueWithUnit cycleTime)
        {
            // Both values must be present; for example, 3 ms runtime in a 4 ms cycle gives 75 %.
            if (!runtime.IsNull && !cycleTime.IsNull)
            {
                return (runtime / cycleTime).AsUnit(Unit.Percent);
            }

            return ValueWithUnit.CreateNull(Unit.Percent);
        }
    }
}
