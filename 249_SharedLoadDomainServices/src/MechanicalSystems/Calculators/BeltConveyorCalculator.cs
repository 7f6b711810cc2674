/*
 * Reuses the feed-drive calculation for a belt conveyor, adds the gantry and main/sub
 * load-distribution scaling to Mass at construction, and computes the input inertia as the linear
 * masses reflected through the drive radius, plus the free-wheeling wheels and extra load inertia.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;

namespace Shared.Load.DomainServices.MechanicalSystems.Calculators
{
    public class BeltConveyorCalculator : FeedDriveCalculator
    {
        public BeltConveyorCalculator(IList<ParameterValue> parameterValues, Shared.Load.DomainModel.LoadDistribution loadDistribution) : base(parameterValues, loadDistribution)
        {
            // Only part of load is equally distributed on the symmetrical part of the asymmetrical load
            Mass = Mass * GantrySettings.LoadDistributionOfSymmetricLoad;
            // Both factors multiply Mass in turn. For example, 100 kg with 0.5 and 0.8 becomes 40
            // kg.
            Mass = Mass * MainSubSettings.LoadDistributionOfMovingLoad;
        }

        // J_drive
        protected override double GetInertiaOfMechanicsAtInput(LoadSegment loadSegment, double? motorWeight = null)
        {
            if (loadSegment == null)
                return 0;

            // Linear masses act at the drive radius as m·r². For example, 40 kg at r 0.05 m gives
            // 0.1 kg·m².
            var jMechanicalSystem = (Mass + Payload + CounterWeight + loadSegment.AddMass * GantrySettings.LoadDistributionOfAsymmetricPayload * MainSubSettings.LoadDistributionOfMovingLoad) * Math.Pow(RadiusDrive, 2);
            var jFreewheelingWheel = NumberOfWheels * InertiaWheel;
            var jAdditionalLoad = AdditionalInertiaLoadSide + loadSegment.AddInertia * GantrySettings.LoadDistributionOfSymmetricLoad * MainSubSettings.LoadDistributionOfMovingLoad;

            return jMechanicalSystem + jFreewheelingWheel + jAdditionalLoad;
        }
    }
}
