/*
 * Standard motor operating data built on MotorOperationalDbBase. It adds mounting, frequency,
 * optimization, efficiency classes and line module type, plus its own list of
 * StdMotorCombinationDb links to products.
 */
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.Motor;


     public class StdMotorOperationalDb : MotorOperationalDbBase
    {
        /// <summary>
        /// Starts both lists empty so entries can be added right away; Curves is inherited, and the
        /// base leaves it null.
        /// </summary>
        public StdMotorOperationalDb()
        {
            Curves = new List<MotorCurveCombinationDbBase>();
            MotorCombinations = new List<StdMotorCombinationDb>();
        }
        
        public InverterMountingDb? InverterMounting { get; set; }
        public double Frequency { get; set; }
        public MotorOptimizationDb? OptimizedFor { get; set; }
     
        public bool? IsPulseEdgeModulation { get; set; }
        public TemperatureClassDb TemperatureClassUtilization { get; set; }
        public double? WindingVoltage { get; set; }
        public double? ReferenceVoltage4RatedCurrent { get; set; }
        public double? CatalogPower { get; set; }
       
        /// <summary>
        /// A required double, unlike most of the fields this class adds, so it reads as 0 when
        /// unset.
        /// </summary>
        public double MaxCurveFactorY { get; set; }
        

        public bool IsDaisyChain { get; set; }
        
        public SpeedRangeDb? SpeedRange { get; set; }
        
        public MotorLineModuleTypeDb? LineModuleType { get; set; }
        public EfficiencyClassExtDb? EfficiencyClassEu { get; set; }
        public EfficiencyClassExtDb? EfficiencyClassUs { get; set; }
        public EfficiencyClassExtDb? EfficiencyClassChina { get; set; }

        /// <summary>
        /// Counterpart of StdMotorProductDb.MotorCombinations on the operational side; nothing here
        /// keeps the two sides in step.
        /// </summary>
        public IList<StdMotorCombinationDb> MotorCombinations { get; set; }
        
    }
