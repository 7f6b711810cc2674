using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.Motor.Infrastructure.Interfaces.Persistence;

/// <summary>
/// Represents a SizerMotor device in the project structure.
/// Can be used via the project hierarchy or form the root.
/// </summary>
public class SizerMotor : SizerDevice
{
    /// <summary>
    /// The object id is passed straight to the base device, so whatever identifies the motor in the
    /// project hierarchy is decided by the base type.
    /// </summary>
    public SizerMotor(string objectId) : base(objectId)
    {
    }
}
