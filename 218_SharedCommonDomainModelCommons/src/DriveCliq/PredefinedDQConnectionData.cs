/*
 * Describes one connection that is fixed in advance. It names a module id and port at the module
 * end, a module id and port at the motor end, and a message text. The class is immutable after
 * construction and compares by value across all five fields.
 */
using Shared.Common.DomainModel;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Shared.Common.DomainModel.Commons.DriveCliq;

public class PredefinedDQConnectionData :
    EqualityComparerBase<PredefinedDQConnectionData>
{
    public string ModuleEndModuleId { get; }
    public Port ModuleEndPort { get; }
    public string MotorEndModuleId { get; }
    public Port MotorEndPort { get; }
    public string MessageText { get; }

    /// <summary>
    /// Arguments are stored as given. Nothing is checked, so null ids or text are accepted.
    /// </summary>
    public PredefinedDQConnectionData(string moduleEndModuleId, Port moduleEndPort, string motorEndModuleId, Port motorEndPort, string messageText)
    {
        ModuleEndModuleId = moduleEndModuleId;
        ModuleEndPort = moduleEndPort;
        MotorEndModuleId = motorEndModuleId;
        MotorEndPort = motorEndPort;
        MessageText = messageText;
    }

    /// <summary>
    /// Checks the fields in declaration order and returns false at the first mismatch. Ports are
    /// compared by their enum value, and strings are compared ordinally. MessageText takes part, so
    /// two connections with the same ends but different text are unequal.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not PredefinedDQConnectionData other)
        {
            return false;
        }

        if (!EqualityComparer<string>.Default.Equals(ModuleEndModuleId, other.ModuleEndModuleId))
        {
            return false;
        }

        if (!EqualityComparer<Port>.Default.Equals(ModuleEndPort, other.ModuleEndPort))
        {
            return false;
        }

        if (!EqualityComparer<string>.Default.Equals(MotorEndModuleId, other.MotorEndModuleId))
        {
            return false;
        }

        if (!EqualityComparer<Port>.Default.Equals(MotorEndPort, other.MotorEndPort))
        {
            return false;
        }

        if (!EqualityComparer<string>.Default.Equals(MessageText, other.MessageText))
        {
            return false;
        }
        return true;
    }

    public override int GetHashCode()
    {
        // Hashes all five fields that Equals compares, which keeps the hash consistent with
        // equality.
        return System.HashCode.Combine(ModuleEndModuleId, ModuleEndPort, MotorEndModuleId, MotorEndPort, MessageText);
    }
}
