/*
 * Reads axis properties by string key and replaces null reads with fallbacks, so callers never get
 * null back.
 */
using Shared.Axis.Infrastructure.Interfaces.Axis.Persistence;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.Axis.Infrastructure.Axis.Persistence;

public class ReadOnlyAxisPersistence : IReadOnlyAxisPersistence
{
    private IReadOnlyPropertyPersistence ReadOnlyPropertyPersistence { get; }

    public ReadOnlyAxisPersistence(IReadOnlyPropertyPersistence readOnlyPropertyPersistence)
    {
        ReadOnlyPropertyPersistence = readOnlyPropertyPersistence;
    }

    public string GetName(SizerGroup sizerAxis)
    {
        var name = ReadOnlyPropertyPersistence.ReadString(sizerAxis, "Name");
        // A missing name becomes an empty string.
        return name ?? string.Empty;
    }

    public ControlMode GetControlMode(SizerGroup sizerAxis)
    {
        var value = ReadOnlyPropertyPersistence.ReadEnum<ControlMode>(sizerAxis, "ControlMode");
        // A null read falls back to ControlMode.None.
        return value ?? ControlMode.None;
    }

    /// <summary>
    /// The axis argument is not used. Every call returns a new list of the same four modes, with
    /// None first.
    /// </summary>
    public IEnumerable<ControlMode> GetSupportedControlModes(SizerGroup sizerAxis)
    {
        return new List<ControlMode>
        {
            ControlMode.None,
            ControlMode.Servo,
            ControlMode.V_f,
            ControlMode.Vector
        };
    }
}
