/*
 * Typed inputs for a load-type simulation, matching the load-curve fields of Load. The torque
 * percentage is an int and the inertia and starting time are doubles, while the calculation method
 * and starting method stay strings.
 */
using Siemens.Dalrilin.Sts.AppContainer.API.Model.Interfaces;
using System.Diagnostics.CodeAnalysis;

namespace Siemens.Dalrilin.Sts.AppContainer.API.Model
{
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Global")]
    [SuppressMessage("ReSharper", "ClassNeverInstantiated.Global")]
    [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
    public class LoadTypeInputs : ILoadTypeInputs
    {
        public string LoadCurveType { get; set; }
        public int PercentageTorqueAtRatedSpeed { get; set; }
        public double MomentOfInertia { get; set; }
        public double StartingTimeForMoICalculation { get; set; }
        public string MomentOfInertiaCalculationMethod { get; set; }
        public string StartingMethod { get; set; }
    }
}
