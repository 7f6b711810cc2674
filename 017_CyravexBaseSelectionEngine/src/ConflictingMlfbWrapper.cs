/*
 * Pairs a string with a conflict flag and gives the pair value equality on the string alone, so
 * wrappers that differ only in the flag compare equal and hash alike.
 */
namespace Cyravex.Base.SelectionEngine;

public class ConflictingMlfbWrapper
{
    public ConflictingMlfbWrapper(string mlfb, bool isConflicting)
    {
        Mlfb = mlfb;
        IsConflicting = isConflicting;
    }

    public string Mlfb
    {
        get;
        set;
    }

    public bool IsConflicting{
        get;
        set;
    }

    public override bool Equals(object? obj){
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // The runtime types must match exactly, so a subclass instance never equals a base-class
        // instance with the same string.
        if (obj.GetType() != GetType())
            return false;
        return Equals((ConflictingMlfbWrapper) obj);
    }

    protected bool Equals(ConflictingMlfbWrapper other){
        return Mlfb == other.Mlfb;
    }

    public override int GetHashCode(){
        return Mlfb != null ? Mlfb.GetHashCode() : 0;
    }

    /// <summary>
    /// Static object.Equals returns true when both sides are null and false when only one is;
    /// otherwise it calls the override.
    /// </summary>
    public static bool operator ==(ConflictingMlfbWrapper left, ConflictingMlfbWrapper right){
        return Equals(left, right);
    }

    public static bool operator !=(ConflictingMlfbWrapper left, ConflictingMlfbWrapper right){
        return !Equals(left, right);
    }
}
