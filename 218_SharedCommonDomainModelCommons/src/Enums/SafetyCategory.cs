namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Enumeration of safety categories used to classify different levels of safety requirements in a system.
/// </summary>
public enum SafetyCategory
{
	/// <summary>
	/// Explicit values rise with the level, so None &lt; Basic &lt; Extended &lt; Advanced.
	/// </summary>
	None = 0,
	Basic = 1,
	Extended = 2,
	Advanced = 3,
}
