using System;
using System.Runtime.Serialization;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;
/// <summary>
/// Provides a class with specific properties for validation and calculation processes.
/// </summary>
[Serializable]
public class CalculationValidationProperty : ISerializable
{
    /// <summary>
    /// Represents minimum allowable value for a specific validation or calculation process.
    /// </summary>
    public Double MinValue { get; set; }

    /// <summary>
    /// Represents the maximum allowable value for validation and calculation processes.
    /// </summary>
    public Double MaxValue { get; set; }

    /// <summary>
    /// Both bounds default to 0.
    /// </summary>
    public CalculationValidationProperty()
    {
        MinValue = 0;
        MaxValue = 0;
    }

    /// <summary>
    /// The bounds are stored as given. Nothing checks that minValue does not exceed maxValue.
    /// </summary>
    public CalculationValidationProperty(Double minValue, Double maxValue)
    {
        MinValue = minValue;
        MaxValue = maxValue;
    }
    
    /// <summary>
    /// Reads the same two names GetObjectData writes. A missing entry makes GetValue throw.
    /// </summary>
    public CalculationValidationProperty(SerializationInfo info, StreamingContext context)
    {
        MinValue = (Double)info.GetValue("MinValue", typeof(Double))!;
        MaxValue = (Double)info.GetValue("MaxValue", typeof(Double))!;
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
        {
            throw new ArgumentNullException("info");
        }

        info.AddValue("MinValue", MinValue, typeof(Double));
        info.AddValue("MaxValue", MaxValue, typeof(Double));
    }
}
