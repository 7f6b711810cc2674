using HydraCalc.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace HydraCalc
{
    /// <summary>
    /// This exception class is the base class for all exceptions which can occure while performing a calculation with <c>Hydra Calc</c>.
    /// If any exception inherited from <c>EHydraCalcException</c> is raised, all following calculations with <c>Hydra Calc</c> will fail.
    /// </summary>
    public class EHydraCalcExeption : Exception
    {
        /// <summary>
        /// Every calculation error in this library derives from this type, so one catch clause
        /// covers all of them.
        /// </summary>
        public EHydraCalcExeption(string message) : base(message)
        {

        }
    }

    /// <summary>
    /// This Exception is raised, when no data can be found in <c>Hydra Calc</c>'s internal database with respect to thermal utilization calculation.
    /// This Exception means, that the gear for which a calculation was request is not modeled.
    /// A reason for this exception is probably that the given gear is currently under development and not ready for evaluation.
    /// If this exception is thrown, all following calculations with <c>Hydra Calc</c> will fail.
    /// </summary>
    public class ENoGearDataFoundThermalUtilization : EHydraCalcExeption
    {
        /// <summary>
        /// Carries the descriptor that had no matching row, so a caller can report which gear is
        /// missing.
        /// </summary>
        public Hydra_GearboxDescriptor GearMissing { get; set; }
        /// <summary>
        /// Raised when the regression lookup for the thermal model returns no row, which the caller
        /// detects as a zero constant term.
        /// </summary>
        public ENoGearDataFoundThermalUtilization(Hydra_GearboxDescriptor gearMissing) : base("No Data in Hydra Database for this gear")
        {
            this.GearMissing = gearMissing;
        }
    }

    /// <summary>
    /// This Exception is raised, when no data can be found in <c>Hydra Calc</c>'s internal database with respect to mechanical utilization calculation.
    /// This Exception means, that the gear for which a calculation was request is not modeled.
    /// A reason for this exception is probably that the given gear is currently under development and not ready for evaluation.
    /// If this exception is thrown, all following calculations with <c>Hydra Calc</c> will fail.
    /// </summary>
    public class ENoGearDataFoundMechanicalUtilization : EHydraCalcExeption
    {
        public Hydra_GearboxDescriptor GearMissing { get; set; }
        /// <summary>
        /// Raised when no nominal torque row matches. The torque lookup reports that case as zero.
        /// </summary>
        public ENoGearDataFoundMechanicalUtilization(Hydra_GearboxDescriptor gearMissing) : base("No Data in Hydra Database for this gear")
        {
            this.GearMissing = gearMissing;
        }
    }

    /// <summary>
    /// This Exception occurs if a <c>Hydra_LoadCycle</c> was given, which contains only a single load element.
    /// Load cycles for lifetime calculations are supposed to contain two or more Load elements.
    /// If users want to run a calculation with a single load, they must encapsulate the respective load in a List before handing it over to <c>Hydra Calc</c>.
    /// </summary>
    public class ELoadCycleWithOneElement : EHydraCalcExeption
    {
        /// <summary>
        /// Holds the descriptor of the gear whose load cycle was rejected.
        /// </summary>
        public Hydra_GearboxDescriptor GearMissing { get; set; }
        /// <summary>
        /// Signals a load cycle with fewer than two elements. A single load must be wrapped in a
        /// list first.
        /// </summary>
        public ELoadCycleWithOneElement(Hydra_GearboxDescriptor gearMissing) : base("Load Cycle must contain a minimum of two elements")
        {
            this.GearMissing = gearMissing;
        }
    }
}
