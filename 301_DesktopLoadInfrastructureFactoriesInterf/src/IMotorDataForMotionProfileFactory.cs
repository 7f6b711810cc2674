using Shared.Load.DomainServices.Interfaces;

namespace Desktop.Load.Infrastructure.Factories.Interfaces
{
    /// <summary>
    /// Creates the motor data (rotary, linear or third-party motor) that the motion-profile calculation of one axis reads.
    /// </summary>
    public interface IMotorDataForMotionProfileFactory
    {
        IMotorDataForMotionProfile CreateMotorData(string axisId);
    }
}
