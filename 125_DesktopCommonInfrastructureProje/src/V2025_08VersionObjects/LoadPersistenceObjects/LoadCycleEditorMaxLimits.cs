/*
 * Keeps two optional editor limits, acceleration and speed, as nullable doubles and round-trips
 * them through ISerializable under their property names.
 */
using System;
using System.Runtime.Serialization;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;

[Serializable]
public class LoadCycleEditorMaxLimits : ISerializable
{
    public double? AccelerationLimit { get; set; }

    public double? SpeedLimit { get; set; }

    /// <summary>
    /// Both limits start as null here.
    /// </summary>
    public LoadCycleEditorMaxLimits()
    {
    }
    /// <summary>
    /// A null limit is stored as null and read back as null. The constructor is protected:
    /// formatters can still call it and subclasses can chain to it.
    /// </summary>
    protected LoadCycleEditorMaxLimits(SerializationInfo info, StreamingContext context)
    {
        AccelerationLimit = (double?)info.GetValue("AccelerationLimit", typeof(double?));
        SpeedLimit = (double?)info.GetValue("SpeedLimit", typeof(double?));
    }

    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
        {
            throw new ArgumentNullException("info");
        }

        info.AddValue("AccelerationLimit", AccelerationLimit, typeof(double?));
        info.AddValue("SpeedLimit", SpeedLimit, typeof(double?));
    }
}
