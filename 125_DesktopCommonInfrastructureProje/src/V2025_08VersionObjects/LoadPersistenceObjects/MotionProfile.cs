/*
 * Holds a motion profile's movements, validity flags and model type. They are stored through
 * ISerializable under keys equal to the property names.
 */
using System.Runtime.Serialization;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;

[Serializable]
public class MotionProfile : ISerializable
{
    public List<MotionProfileMovement> Movements { get; set; }

    public bool IsValid { get; set; }

    public bool IsValidated { get; set; }

    public bool IsDecelerationVisible { get; set; }

    /// <summary>
    /// Motion Profile Model Type
    /// </summary>
    public ModelType ModelType { get; set; }

    /// <summary>
    /// A new profile has no movements and counts as valid but not yet validated. Deceleration is
    /// hidden and the linear model is used.
    /// </summary>
    public MotionProfile()
    {
        Movements = [];
        IsValid = true;
        IsValidated = false;
        IsDecelerationVisible = false;
        ModelType = ModelType.LinearModel;
    }

    /// <summary>
    /// Reads the same five keys GetObjectData writes; a missing key makes GetValue throw
    /// SerializationException.
    /// </summary>
    public MotionProfile(SerializationInfo info, StreamingContext context)
    {
        Movements = (List<MotionProfileMovement>)info.GetValue("Movements", typeof(List<MotionProfileMovement>))!;
        IsValid = (bool)info.GetValue("IsValid", typeof(bool))!;
        IsValidated = (bool)info.GetValue("IsValidated", typeof(bool))!;
        IsDecelerationVisible = (bool)info.GetValue("IsDecelerationVisible", typeof(bool))!;
        ModelType = (ModelType)info.GetValue("ModelType", typeof(ModelType))!;
    }

    /// <summary>
    /// Writes five entries after rejecting a null info.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
            throw new ArgumentNullException(nameof(info));

        info.AddValue("Movements", Movements, typeof(List<MotionProfileMovement>));
        info.AddValue("IsValid", IsValid, typeof(bool));
        info.AddValue("IsValidated", IsValidated, typeof(bool));
        info.AddValue("IsDecelerationVisible", IsDecelerationVisible, typeof(bool));
        info.AddValue("ModelType", ModelType, typeof(ModelType));
    }
}
