namespace Shared.Common.DomainModel.Commons.Enums;

using System;
using System.ComponentModel;

/// <summary>
/// Represents various safety functions that can be applied in a system.
/// </summary>
[Flags]
public enum SafetyFunctions
{
	None = 0,
	STO = 1 << 0,
	/// <summary>
	/// Bit 1 (value 2) has no member, because SLS starts at 1 &lt;&lt; 2, which is 4.
	/// </summary>
	SLS = 1 << 2,
	SDI = 1 << 3,
	SSM = 1 << 4,
	SS2 = 1 << 5,
	SOS = 1 << 6,
	SLA = 1 << 7,
	SP = 1 << 8,
	SLP = 1 << 9,
	SCA = 1 << 10,
	SBC = 1 << 11,
	SBT = 1 << 12,
	/// <summary>
	/// Description holds the display text, since a member name cannot hold a hyphen or slash.
	/// </summary>
	[Description("SS1-t")]
	SS1t = 1 << 13,
	[Description("SS1-a/SS1-r")]
	SS1ar = 1 << 14,
	SMT = 1 << 15,
}
