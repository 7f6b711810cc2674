/*
 * Extends the feed-drive calculation with sprockets for a chain conveyor. The constructor reads
 * the sprocket count and sprocket inertia and scales Mass by the gantry and main/sub
 * load-distribution factors, and the input inertia adds the sprockets' inertia to the base
 * feed-drive inertia.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Siemens.Sizer.Significance;

namespace Shared.Load.DomainServices.MechanicalSystems.Calculators
{
    public class ChainConveyorCalculator : FeedDriveCalculator
    {
        protected int NumberOfSprockets { get; init; }
        protected double SprocketMomentOfInertia { get; init; }

        public ChainConveyorCalculator(IList<ParameterValue> parameterValues, Shared.Load.DomainModel.LoadDistribution loadDistribution) : base(parameterValues, loadDistribution)
        {
            // A null list skips both the parameter reading and the Mass scaling, which leaves zero
            // sprockets.
            if (parameterValues == null) return;
            
            foreach (ParameterValue mechanicsValue in parameterValues)
            {
                switch (mechanicsValue.Name)
                {
                    case "NumberOfWheels":
                        // A missing count defaults to 2. A given value is converted with
                        // Convert.ToInt32, which rounds to the nearest integer.
                        NumberOfSprockets = mechanicsValue.Value is null ? 
                                2 : Convert.ToInt32(mechanicsValue.Value);
                        break;

                    case "InertiaSprocket":
                        // A missing or negative inertia is taken as 0.
                        SprocketMomentOfInertia =
                            mechanicsValue.Value.HasValue &&
                            Compare.Double.IsGreaterOrEqual(mechanicsValue.Value.Value, 0)
                                ? mechanicsValue.Value.Value
                                : 0;
                        break;

                    default:
                        break;
                }
            }

            // Only part of the load is equally distributed in gantry scenario
            Mass = Mass * GantrySettings.LoadDistributionOfSymmetricLoad;
            Mass = Mass * MainSubSettings.LoadDistributionOfMovingLoad;
        }

        // J_drive
        protected override double GetInertiaOfMechanicsAtInput(LoadSegment loadSegment, double? motorWeight = null)
        {
            // Every sprocket adds the same inertia. For example, 2 × 0.001 gives 0.002 kg·m².
            var jSprockets = NumberOfSprockets * SprocketMomentOfInertia;
            return base.GetInertiaOfMechanicsAtInput(loadSegment) + jSprockets;
       }
    }
}
