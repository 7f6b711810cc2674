/*
 * Holds the shared parameters and force rules for linear mechanics. Parameter values are read by
 * name into mass, payload, counterweight and friction settings, then scaled once by the gantry and
 * main/sub load shares. The gravity and friction overrides, which the base class calls for each
 * segment, then use these values. Derived calculators can change which masses count by overriding
 * the mass getters, since both force methods go through them.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Load.DomainModel;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Siemens.Sizer.Significance;

namespace Shared.Load.DomainServices.MechanicalSystems.Calculators {
    public abstract class LinearMechanicsCalculatorBase : MechanicalCalculatorBase {
        protected double Mass { get; init; }
        protected double Angle { get; init; }
        protected double Payload { get; init; }
        protected double CounterWeight { get; init; }
        protected double WeightCompensation { get; init; }
        protected double AdditionalInertiaLoadSide { get; init; }
        protected double FrictionCoefficient { get; init; }
        protected double AdditionalCounterForce { get; init; }
        protected double AngleCounterWeight { get; init; }

        protected LinearMechanicsCalculatorBase() {}
        protected LinearMechanicsCalculatorBase(IList<ParameterValue> parameterValues,
            LoadDistribution loadDistribution) : base(parameterValues, loadDistribution) {
            // Set before the null check so that a missing parameter list still yields a 90 degree
            // counterweight angle; a null value below also falls back to 90.
            AngleCounterWeight = 90;
            if (parameterValues is null) {
                return;
            }

            foreach (ParameterValue parameterValue in parameterValues) {
                // Names are matched exactly and unknown names are ignored; a null value gives 0. A
                // repeated name overwrites the earlier value.
                switch (parameterValue.Name) {
                    case "Mass":
                        Mass = parameterValue.Value ?? 0;
                        break;
                    case "Angle":
                        Angle = parameterValue.Value ?? 0;
                        break;
                    case "AngleCounterWeight":
                        AngleCounterWeight = parameterValue.Value ?? 90;
                        break;
                    case "FrictionCoefficient":
                        FrictionCoefficient = parameterValue.Value ?? 0;
                        break;
                    case "WeightCompensation":
                        WeightCompensation = parameterValue.Value ?? 0;
                        break;
                    case "CounterWeight":
                        CounterWeight = parameterValue.Value ?? 0;
                        break;
                    case "PayLoad":
                        Payload = parameterValue.Value ?? 0;
                        break;
                    case "InertiaLoad":
                        // Negative or null inertia values are replaced by 0.
                        AdditionalInertiaLoadSide = (parameterValue.Value is not null && Compare.Double.IsGreaterOrEqual(parameterValue.Value.Value, 0)) ? parameterValue.Value.Value : 0;
                        break;
                    case "AdditionalCounterForce":
                        AdditionalCounterForce = parameterValue.Value ?? 0;
                        break;
                }
            }
            // Counterweight, weight compensation, inertia and counter force use the symmetric
            // gantry share, and payload uses the asymmetric one; all five then get the moving-load
            // share. Mass, angles and friction coefficient stay unscaled. Example: payload 100
            // with shares 0.6 and 0.5 becomes 30.
            CounterWeight *= GantrySettings.LoadDistributionOfSymmetricLoad;
            Payload *= GantrySettings.LoadDistributionOfAsymmetricPayload;
            WeightCompensation *= GantrySettings.LoadDistributionOfSymmetricLoad;
            AdditionalInertiaLoadSide *= GantrySettings.LoadDistributionOfSymmetricLoad;
            AdditionalCounterForce *= GantrySettings.LoadDistributionOfSymmetricLoad;
            CounterWeight *= MainSubSettings.LoadDistributionOfMovingLoad;
            Payload *= MainSubSettings.LoadDistributionOfMovingLoad;
            WeightCompensation *= MainSubSettings.LoadDistributionOfMovingLoad;
            AdditionalInertiaLoadSide *= MainSubSettings.LoadDistributionOfMovingLoad;
            AdditionalCounterForce *= MainSubSettings.LoadDistributionOfMovingLoad;
        }

        /// <summary>
        /// Masses that press on the guide for friction; the counterweight is left out.
        /// </summary>
        protected virtual double GetFrictionalMasses() {
            return Mass + Payload;
        }

        /// <summary>
        /// Unlike the frictional masses, this sum includes the counterweight.
        /// </summary>
        protected virtual double GetLinearMovingMasses() {
            return Mass + Payload + CounterWeight;
        }

        /// <summary>
        /// Only the payload counts toward gravity here, so Mass is not part of the gravitational
        /// force unless a derived class overrides this.
        /// </summary>
        protected virtual double GetGravitationalMasses() {
            return Payload;
        }

        protected override double CalculateGravitationalForce(LoadSegment loadSegment, double angle,
            double? motorWeight = null) {
            if (loadSegment is null) {
                return 0;
            }

            // The angle is in degrees: the mechanics angle plus the segment offset. Example:
            // payload 10, AddMass 0, angle 90, counterweight 4 at 90 degrees and no compensation
            // gives 10·9.80665 − 4·9.80665 ≈ 58.84.
            double gravitationalForceByMass = (GetGravitationalMasses() + loadSegment.AddMass * GantrySettings.LoadDistributionOfAsymmetricPayload * MainSubSettings.LoadDistributionOfMovingLoad) *
                                              Math.Sin(angle.AngleToRadian()) * GravitationalAcceleration;
            double gravitationalForceByCounterWeight = CounterWeight * Math.Sin(AngleCounterWeight.AngleToRadian()) * GravitationalAcceleration;
            return gravitationalForceByMass - gravitationalForceByCounterWeight - WeightCompensation;
        }

        protected override double CalculateFrictionForceByMasses(LoadSegment loadSegment, double angle,
            double? motorWeight = null, double? attractionForce = null) {
            if (loadSegment is null) {
                return 0;
            }

            // The normal force scales with the cosine of the angle, so friction is largest at 0
            // degrees and only AdditionalCounterForce remains at 90 degrees. The counter force is
            // added whatever the angle.
            return (GetFrictionalMasses() + loadSegment.AddMass * GantrySettings.LoadDistributionOfAsymmetricPayload * MainSubSettings.LoadDistributionOfMovingLoad) * GravitationalAcceleration * FrictionCoefficient * Math.Cos(angle.AngleToRadian()) + AdditionalCounterForce;
        }

        protected override double GetAngle() {
            return Angle;
        }

        public override bool IsTorqueSinusoidal() {
            return false;
        }
    }
}
