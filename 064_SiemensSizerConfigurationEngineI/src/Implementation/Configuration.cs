/*
 * Bundles the option collections, consequence, order numbers and result status of one
 * configuration, with deep cloning and value equality. Clone rebuilds each part through its own
 * Clone, and Equals compares the list element by element and the other parts with their own
 * Equals.
 */
namespace Siemens.Sizer.ConfigurationEngineInterface.Implementation;

public class Configuration : IConfiguration
{
    public Configuration(IReadOnlyList<IOptionCollection> optionCollectionList,
        IConfigurationConsequence configConsequence, IOrderNumbers orderNumbers, IResultStatus resultStatus)
    {
        this.OptionCollectionList = optionCollectionList;
        this.ConfigConsequence = configConsequence;
        this.OrderNumbers = orderNumbers;
        this.ResultStatus = resultStatus;
    }


    public IReadOnlyList<IOptionCollection> OptionCollectionList { get; }

    public IConfigurationConsequence ConfigConsequence { get; }

    public IOrderNumbers OrderNumbers { get; }

    public IResultStatus ResultStatus { get; }


    public IConfiguration Clone()
    {
        // The null-conditional calls let Clone work on partial configurations: a null list, a null
        // entry or a null part stays null in the clone.
        var optionCollection = this.OptionCollectionList?.Select(a => a?.Clone()).ToList();
        return new Configuration(optionCollection, this.ConfigConsequence?.Clone(), this.OrderNumbers?.Clone(),
            this.ResultStatus?.Clone());
    }

    public bool Equals(IConfiguration? other)
    {
        // SequenceEqualSafe treats two null lists as equal, and the static object.Equals treats
        // two null parts as equal before calling the left part's Equals.
        return other is not null
               && this.OptionCollectionList.SequenceEqualSafe(other.OptionCollectionList)
               && Equals(this.ConfigConsequence, other.ConfigConsequence)
               && Equals(this.OrderNumbers, other.OrderNumbers)
               && Equals(this.ResultStatus, other.ResultStatus);
    }

    public override bool Equals(object? obj)
    {
        return this.Equals(obj as IConfiguration);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(this.OptionCollectionList.GetEnumerableHashCode(), this.ConfigConsequence,
            this.OrderNumbers,
            this.ResultStatus);
    }
}
