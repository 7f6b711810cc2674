using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Cryptography;

using Newtonsoft.Json;

using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Common.DomainModel.Commons;

/// <summary>
/// Serialized in two ways: Json.NET uses the JsonConstructor, and the ISerializable members handle
/// formatter-based serialization. Keep the keys and the constructor parameter names in step with
/// the properties.
/// </summary>
[Serializable]
public sealed class MechanicalModelData : ICloneable<MechanicalModelData>, IEquatable<MechanicalModelData>, ISerializable
{
    /// <summary>
    /// The default instance has model type Undefined, an anti-slip limit of 0 and non-sinusoidal
    /// torque.
    /// </summary>
    public MechanicalModelData() : this(ModelType.Undefined)
    {
    }

    public MechanicalModelData(ModelType modelType) : this(modelType, 0, false)
    {
    }

    /// <summary>
    /// Json.NET matches these parameter names to the JSON property names. Renaming a parameter
    /// stops that value from being read.
    /// </summary>
    [JsonConstructor]
    public MechanicalModelData(ModelType modelType, double payloadAntiSlipAccelerationLimit, bool isTorqueSinusoidal)
    {
        ModelType = modelType;
        PayloadAntiSlipAccelerationLimit = payloadAntiSlipAccelerationLimit;
        IsTorqueSinusoidal = isTorqueSinusoidal;
    }

    public ModelType ModelType { get; set; }

    /// <summary>
    /// Limit up to which the acceleration resultant from the inertia of the
    /// payload (claims for a diagonal conveyor belt) remains anti-slip, if the
    /// machine is accelerated (true) resp. decelerated (false). Use 'true' and
    /// '5.0 m/s²' as model parameters if the rotating movements are to be
    /// processed in the calculation.
    /// </summary>
    public double PayloadAntiSlipAccelerationLimit { get; set; }

    /// <summary>
    /// Attribute IsTorqueSinusoidal to inform FI Tool to consider complete
    /// regeneration power, if true
    /// </summary>
    public bool IsTorqueSinusoidal { get; set; }

    public MechanicalModelData Clone() => new(ModelType, PayloadAntiSlipAccelerationLimit, IsTorqueSinusoidal);

    public override bool Equals(object obj) => Equals(obj as MechanicalModelData);

    /// <summary>
    /// The anti-slip limit is compared through Compare.IsEqual, not with ==. The other two members
    /// must match exactly.
    /// </summary>
    public bool Equals(MechanicalModelData other) => other is not null && ModelType == other.ModelType && Compare.IsEqual(PayloadAntiSlipAccelerationLimit, other.PayloadAntiSlipAccelerationLimit) && IsTorqueSinusoidal == other.IsTorqueSinusoidal;

    public override int GetHashCode() => HashCode.Combine((int)ModelType, IsTorqueSinusoidal);

    /// <summary>
    /// Only the entries actually present are read, and unknown names are ignored. A missing entry
    /// leaves its member at the type default.
    /// </summary>
    private MechanicalModelData(SerializationInfo info, StreamingContext context)
    {
        var enumerator = info.GetEnumerator();

        while (enumerator.MoveNext())
        {
            var entry = enumerator.Current;

            switch (entry.Name)
            {
                case "ModelType":
                    ModelType = (ModelType)info.GetValue("ModelType", typeof(ModelType));
                    break;
                case "PayloadAntiSlipAccelerationLimit":
                    PayloadAntiSlipAccelerationLimit = (double)info.GetValue("PayloadAntiSlipAccelerationLimit", typeof(double));
                    break;
                case "IsTorqueSinusoidal":
                    IsTorqueSinusoidal = (bool)info.GetValue("IsTorqueSinusoidal", typeof(bool));
                    break;
                default:
                    break;
            }
        }
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info is null)
        {
            throw new ArgumentNullException(nameof(info));
        }

        // These keys must match the case labels in the deserialization constructor.
        info.AddValue("ModelType", ModelType, typeof(ModelType));
        info.AddValue("PayloadAntiSlipAccelerationLimit", PayloadAntiSlipAccelerationLimit, typeof(double));
        info.AddValue("IsTorqueSinusoidal", IsTorqueSinusoidal, typeof(bool));
    }
}
