namespace Shared.Common.DomainModel.Commons.Validation;

/// <summary>
/// Defines a method to visit and handle <see cref="ValidationFlagsBase" />.
/// </summary>
public interface IStorageChangeVisitor
{
	/// <summary>
	/// Visits the specified <see cref="ValidationFlagsBase" /> object.
	/// </summary>
	/// <param name="validationFlags">The <see cref="ValidationFlagsBase" /> object to visit.</param>
	void Visit(ValidationFlagsBase validationFlags);
}
