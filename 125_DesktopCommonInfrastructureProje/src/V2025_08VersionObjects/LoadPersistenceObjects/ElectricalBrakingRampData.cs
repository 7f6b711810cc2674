/*
 * Holds the inputs for an electrical braking ramp: an enable flag, the selected movement, three
 * deceleration values, a direction flag and six additional load quantities, with every numeric one
 * wrapped in PinableDouble. The parameterless constructor gives new objects NaN numbers.
 * Serialized objects are rebuilt by walking every stored entry and assigning the ones whose name
 * matches a property. Because matching is by name, entries can come in any order, unknown names
 * are ignored and a missing name leaves its property unset. GetObjectData writes all twelve
 * properties back under their own names.
 */
using System;
using System.Runtime.Serialization;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;

[Serializable]
public class ElectricalBrakingRampData : ISerializable
{
    public bool ElectricalBrakingEnabled { get; set; }

    public BrakeMovementItem SelectedMovement { get; set; }

    #region Movement tab information

    public PinableDouble MaximumDeceleration { get; set; }

    public PinableDouble DurationOfDeceleration { get; set; }

    public PinableDouble DistanceOfDeceleration { get; set; }

    #endregion Movement tab information

    public PinableBool IsBackward { get; set; }

    #region Additional tab information

    public PinableDouble MaxVelocity { get; set; }

    public PinableDouble AdditionalMass { get; set; }

    public PinableDouble AdditionalMomentOfInertia { get; set; }

    public PinableDouble AdditionalForce { get; set; }

    public PinableDouble AdditionalTorque { get; set; }

    public PinableDouble AdditionalAngleOfInclination { get; set; }

    #endregion Additional tab information

    public ElectricalBrakingRampData()
    {
        ElectricalBrakingEnabled = false;
        // SelectedMovement must stay non-null, because GetObjectData calls GetType on it.
        SelectedMovement = new BrakeMovementItem(BrakeMovementType.CriticalMovement, null);
        // Only MaximumDeceleration passes true as the second argument; the duration and distance
        // values pass false. The other four arguments are the same for all three.
        MaximumDeceleration = new PinableDouble(double.NaN, true, true, true, true);
        DurationOfDeceleration = new PinableDouble(double.NaN, false, true, true, true);
        DistanceOfDeceleration = new PinableDouble(double.NaN, false, true, true, true);
        IsBackward = new PinableBool(false, false);
        // The additional-tab values use the three-argument PinableDouble overload instead of the
        // five-argument one used for the deceleration values above.
        MaxVelocity = new PinableDouble(double.NaN, false, false);
        AdditionalMass = new PinableDouble(double.NaN, false, false);
        AdditionalMomentOfInertia = new PinableDouble(double.NaN, false, false);
        AdditionalForce = new PinableDouble(double.NaN, false, false);
        AdditionalTorque = new PinableDouble(double.NaN, false, false);
        AdditionalAngleOfInclination = new PinableDouble(double.NaN, false, false);
    }
    /// <summary>
    /// This constructor does not chain to the parameterless one. A property whose entry is absent
    /// therefore stays null, or false for ElectricalBrakingEnabled, instead of getting the NaN
    /// defaults.
    /// </summary>
    public ElectricalBrakingRampData(SerializationInfo info, StreamingContext context)
    {
        // The code enumerates the entries that are actually present instead of asking for each
        // key. A key-based GetValue call would throw SerializationException for a missing name.
        SerializationInfoEnumerator enumerator = info.GetEnumerator();

        while(enumerator.MoveNext())
        {
            SerializationEntry entry = enumerator.Current;

            // Names not listed in any case fall through with no effect, so extra entries in the
            // stream are skipped.
            switch(entry.Name)
            {
                case "ElectricalBrakingEnabled":
                    // Each case calls GetValue with the entry's name instead of using entry.Value,
                    // which converts the stored object to the requested type.
                    ElectricalBrakingEnabled = (bool)info.GetValue(entry.Name, typeof(bool));
                    break;
                case "SelectedMovement":
                    SelectedMovement = (BrakeMovementItem)info.GetValue(entry.Name, typeof(BrakeMovementItem));
                    break;
                case "MaximumDeceleration":
                    MaximumDeceleration = (PinableDouble)info.GetValue(entry.Name, typeof(PinableDouble));
                    break;
                case "DurationOfDeceleration":
                    DurationOfDeceleration = (PinableDouble)info.GetValue(entry.Name, typeof(PinableDouble));
                    break;
                case "DistanceOfDeceleration":
                    DistanceOfDeceleration = (PinableDouble)info.GetValue(entry.Name, typeof(PinableDouble));
                    break;
                case "IsBackward":
                    IsBackward = (PinableBool)info.GetValue(entry.Name, typeof(PinableBool));
                    break;
                case "MaxVelocity":
                    MaxVelocity = (PinableDouble)info.GetValue(entry.Name, typeof(PinableDouble));
                    break;
                case "AdditionalMass":
                    AdditionalMass = (PinableDouble)info.GetValue(entry.Name, typeof(PinableDouble));
                    break;
                case "AdditionalMomentOfInertia":
                    AdditionalMomentOfInertia = (PinableDouble)info.GetValue(entry.Name, typeof(PinableDouble));
                    break;
                case "AdditionalForce":
                    AdditionalForce = (PinableDouble)info.GetValue(entry.Name, typeof(PinableDouble));
                    break;
                case "AdditionalTorque":
                    AdditionalTorque = (PinableDouble)info.GetValue(entry.Name, typeof(PinableDouble));
                    break;
                case "AdditionalAngleOfInclination":
                    AdditionalAngleOfInclination = (PinableDouble)info.GetValue(entry.Name, typeof(PinableDouble));
                    break;
            }
        }
    }

    /// <summary>
    /// Every property must be non-null when this runs, because each AddValue call passes the
    /// value's runtime GetType, which throws NullReferenceException on null.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if(info == null)
        {
            throw new ArgumentNullException("info");
        }

        // The type recorded is the runtime type, so a subclass instance assigned to a property is
        // stored as that subclass.
        info.AddValue("ElectricalBrakingEnabled", ElectricalBrakingEnabled, ElectricalBrakingEnabled.GetType());
        info.AddValue("SelectedMovement", SelectedMovement, SelectedMovement.GetType());
        info.AddValue("MaximumDeceleration", MaximumDeceleration, MaximumDeceleration.GetType());
        info.AddValue("DurationOfDeceleration", DurationOfDeceleration, DurationOfDeceleration.GetType());
        info.AddValue("DistanceOfDeceleration", DistanceOfDeceleration, DistanceOfDeceleration.GetType());
        info.AddValue("IsBackward", IsBackward, IsBackward.GetType());
        info.AddValue("MaxVelocity", MaxVelocity, MaxVelocity.GetType());
        info.AddValue("AdditionalMass", AdditionalMass, AdditionalMass.GetType());
        info.AddValue("AdditionalMomentOfInertia", AdditionalMomentOfInertia, AdditionalMomentOfInertia.GetType());
        info.AddValue("AdditionalForce", AdditionalForce, AdditionalForce.GetType());
        info.AddValue("AdditionalTorque", AdditionalTorque, AdditionalTorque.GetType());
        info.AddValue("AdditionalAngleOfInclination", AdditionalAngleOfInclination, AdditionalAngleOfInclination.GetType());
    }
}
