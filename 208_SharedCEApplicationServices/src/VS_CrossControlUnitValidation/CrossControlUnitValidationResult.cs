/*
 * Maps string keys to CrossControlUnitValidationData. Cloning and equality work on the
 * dictionary's entries rather than on the dictionary reference.
 */
using Shared.CE.DomainModel.Validation;
using Shared.Common.DomainModel;

namespace Shared.CE.ApplicationServices.VS_CrossControlUnitValidation;

public sealed class CrossControlUnitValidationResult
    : ICloneable<CrossControlUnitValidationResult>, IEquatable<CrossControlUnitValidationResult>
{
    public IDictionary<string, CrossControlUnitValidationData> ControlUnitValidationData { get; init; }

    public CrossControlUnitValidationResult()
    {
        // Starts empty rather than null unless an initializer replaces it.
        ControlUnitValidationData = new Dictionary<string, CrossControlUnitValidationData>();
    }

    /// <summary>
    /// string.Clone returns the same instance, so keys are shared rather than duplicated. Each
    /// value is cloned, and null values stay null.
    /// </summary>
    public CrossControlUnitValidationResult Clone() => new()
    {
        ControlUnitValidationData = ControlUnitValidationData.CloneDictionary(
            x => (string)x?.Clone(),
            v => v?.Clone())
    };

    public override bool Equals(object obj) => Equals(obj as CrossControlUnitValidationResult);

    public bool Equals(CrossControlUnitValidationResult other)
    {
        if (ReferenceEquals(this, other))
            return true;

        // Equality is decided by DictionariesEqual over the entries, not by reference.
        return other != null && ControlUnitValidationData.DictionariesEqual(other.ControlUnitValidationData);
    }

    /// <summary>
    /// The hash is derived from the entries through GetEnumerableHashCode rather than from the
    /// dictionary's identity.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(ControlUnitValidationData.GetEnumerableHashCode());
}
