/*
 * Groups a named, ordered list of options with a linked order-number string, and supports cloning
 * and value equality.
 */
namespace Siemens.Sizer.ConfigurationEngineInterface.Implementation;

public class OptionCollection : IOptionCollection
{
    public OptionCollection(string? collectionName, IReadOnlyList<IOption?>? optionList, string? connectedOrderNumber)
    {
        this.CollectionName = collectionName;
        this.OptionList = optionList;
        this.ConnectedOrderNumber = connectedOrderNumber;
    }

    public string? CollectionName { get; }
    public IReadOnlyList<IOption?>? OptionList { get; }
    public string? ConnectedOrderNumber { get; }

    public IOptionCollection Clone()
    {
        // Each option is cloned; a null list or a null entry stays null.
        var optionList = this.OptionList?.Select(a => a?.Clone()).ToList();
        return new OptionCollection(this.CollectionName, optionList, this.ConnectedOrderNumber);
    }

    public bool Equals(IOptionCollection? other)
    {
        // string.Equals treats two nulls as equal and compares ordinally; option lists are
        // compared in order with default equality.
        return other is not null && string.Equals(CollectionName, other.CollectionName) &&
               this.OptionList.SequenceEqualSafe(other.OptionList) &&
               string.Equals(ConnectedOrderNumber, other.ConnectedOrderNumber);
    }

    public override bool Equals(object? obj)
    {
        return this.Equals(obj as IOptionCollection);
    }

    public override int GetHashCode()
    {
        // The name is hashed character by character, since a string is a sequence of chars, and a
        // null name hashes to 0.
        return HashCode.Combine(this.CollectionName.GetEnumerableHashCode(), this.OptionList.GetEnumerableHashCode(), this.ConnectedOrderNumber);
    }
}
