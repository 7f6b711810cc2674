namespace Shared.Common.DomainModel.Commons.Enums;

using System;

/// <summary>
/// Represents the certificates of a product.
/// </summary>
[Flags]
public enum ProductCertificates
{
	/// <summary>
	/// Flags combine by bitwise OR, for example CE | EAC gives 1 + 8 = 9.
	/// </summary>
	None = 0,
	CE = 1,
	ULR_CSA = 2,
	CCC_CEL = 4,
	EAC = 8,
	KC = 16,
}
