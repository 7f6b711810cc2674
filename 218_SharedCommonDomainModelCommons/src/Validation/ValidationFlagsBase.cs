namespace Shared.Common.DomainModel.Commons.Validation;

/// <summary>
/// Base for validation flag types that can be passed to a storage change visitor.
/// </summary>
public abstract class ValidationFlagsBase
{

    /// <summary>
    /// Accepts the specified visitor.
    /// </summary>
    /// <param name="storageVisitor">The visitor.</param>
    public void Accept(IStorageChangeVisitor storageVisitor)
    {
        // A null visitor is ignored instead of throwing.
        storageVisitor?.Visit(this);
    }
}
