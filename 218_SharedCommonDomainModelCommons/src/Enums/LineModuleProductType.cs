namespace Shared.Common.DomainModel.Commons.Enums;

using System;

/// <summary>
/// Enum representing the product type.
/// </summary>
public enum LineModuleProductType
{
	/// <summary>
	/// Values are implicit: S120 is 0 and S220 is 1, so inserting shifts them.
	/// </summary>
	S120,
	S220,
}
