/*
 * Groups one printed page's measurement data into five lists: motion profile sections, mechanics
 * inputs, gearbox outputs, motor outputs and geared motor outputs. It also gives the page value
 * semantics. Equality and hashing both go through all five lists element by element. Clone passes
 * each list through CloneList and builds a new page from the results.
 */
namespace Shared.Common.DomainModel.Commons.Printing.MeasurementPoints;

public class MeasurementPointPage : EqualityComparerBase<MeasurementPointPage>, ICloneable<MeasurementPointPage>
{
    public IList<MeasurementPoint> MechanicsInputs { get; }
    public IList<MeasurementPoint> GearboxOutputs { get; }
    public IList<MotorOutput> MotorOutputs { get; }
    public IList<GearedMotorOutput> GearedMotorOutputs { get; }
    public IList<MotionProfileSection> MotionProfileSections { get; }

    /// <summary>
    /// The lists are stored as the caller passes them, not copied, so later changes the caller
    /// makes to those lists also show up in this page.
    /// </summary>
    public MeasurementPointPage(
        IList<MotionProfileSection> motionProfileSections,
        IList<MeasurementPoint> mechanicsInput, 
        IList<MeasurementPoint> gearboxOutput, 
        IList<MotorOutput> motorOutput,
        IList<GearedMotorOutput> gearedMotorOutput)
    {
        MotionProfileSections = motionProfileSections;
        MechanicsInputs = mechanicsInput;
        GearboxOutputs = gearboxOutput;
        MotorOutputs = motorOutput;
        GearedMotorOutputs = gearedMotorOutput;
    }

    /// <summary>
    /// The cloned lists are passed in the constructor's parameter order, with motion profile
    /// sections first.
    /// </summary>
    public MeasurementPointPage Clone() => new(
        MotionProfileSections.CloneList(),
        MechanicsInputs.CloneList(),
        GearboxOutputs.CloneList(),
        MotorOutputs.CloneList(),
        GearedMotorOutputs.CloneList());


    protected bool Equals(MeasurementPointPage other)
    {
        // All five lists must match by SequenceEqualSafe. The order of checks differs from the
        // constructor's, but each list is checked unless an earlier one already differs.
        return MechanicsInputs.SequenceEqualSafe(other.MechanicsInputs) && GearboxOutputs.SequenceEqualSafe(other.GearboxOutputs) && MotorOutputs.SequenceEqualSafe(other.MotorOutputs) && GearedMotorOutputs.SequenceEqualSafe<GearedMotorOutput>(other.GearedMotorOutputs) && MotionProfileSections.SequenceEqualSafe(other.MotionProfileSections);
    }

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(null, obj)) return false;
        if (ReferenceEquals(this, obj)) return true;
        // The runtime types must match exactly, so a derived page never equals a base page.
        if (obj.GetType() != this.GetType()) return false;
        return Equals((MeasurementPointPage)obj);
    }

    public override int GetHashCode()
    {
        // Each list adds one value from GetEnumerableHashCode, in a fixed order, so the slot a
        // list occupies affects the final hash.
        var hc = new HashCode();
        hc.Add(MotionProfileSections.GetEnumerableHashCode());
        hc.Add(MechanicsInputs.GetEnumerableHashCode());
        hc.Add(GearboxOutputs.GetEnumerableHashCode());
        hc.Add(MotorOutputs.GetEnumerableHashCode());
        hc.Add(GearedMotorOutputs.GetEnumerableHashCode());
        return hc.ToHashCode();
    }
}
