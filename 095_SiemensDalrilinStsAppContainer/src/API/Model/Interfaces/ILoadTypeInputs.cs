/*
 * Typed load-type inputs. Unlike ILoad's strings, the torque percentage is an int, and inertia and
 * starting time are doubles.
 */
namespace Siemens.Dalrilin.Sts.AppContainer.API.Model.Interfaces
{
    public interface ILoadTypeInputs
    {
        public string LoadCurveType { get; set; }

        public int PercentageTorqueAtRatedSpeed { get; set; }

        public double MomentOfInertia { get; set; }

        public double StartingTimeForMoICalculation { get; set; }

        public string MomentOfInertiaCalculationMethod { get; set; }

        public string StartingMethod { get; set; }
    }
}
