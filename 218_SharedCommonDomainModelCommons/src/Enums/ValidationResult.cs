namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Represents the result of a calculation.
/// </summary>
public enum ValidationResult
{
#pragma warning disable SA1602
	/// <summary>
	/// __Uninitialized__ is value 0 and differs from Unknown, which marks axes not yet calculated.
	/// A value of 0 means the result was never set at all.
	/// </summary>
	__Uninitialized__,

	/// <summary>
	/// This result is used for axes where no calculation has been done yet.
	/// </summary>
	Unknown,

	/// <summary>
	/// The calculation has been performed successfully.
	/// </summary>
	Ok,

	/// <summary>
	/// The calculation has been performed and has resulted in a warning.
	/// </summary>
	Warning,

	/// <summary>
	/// The calculation has been performed and has resulted in an error.
	/// </summary>
	Error,

	/// <summary>
	/// The validation is irrelevant.
	/// </summary>
	Irrelevant,
#pragma warning restore SA1602,

	// The result 180's motor reads from its product-availability status when the product is not in the database.
	NotAvailableInDatabase = Error
}
