/*
 * Group properties module for IEC feeders, registered under "SpecialProductProperties"; OnShow
 * returns null for any group, and GetGroupDetails requests manual insertion of equipment
 * identifiers.
 */
using System.ComponentModel;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Objects.FeederBase.Modules;

namespace Siemens.Dalrilin.CPD.Product.Objects.FeederIec.Modules;

public class FeederIecGroupPropertiesModuleBase : FeederGroupPropertiesModule
{
	protected FeederIecGroupPropertiesModuleBase() : base("SpecialProductProperties")
	{
	}

	public override INotifyPropertyChanged OnShow(IReadOnlyExtensibleGroup group)
	{
		return null;
	}

	/// <summary>
	/// Equipment identifiers are shown with unit, location and label.
	/// </summary>
	public override IGroupDetails GetGroupDetails(IReadOnlyExtensibleGroup group)
	{
		// A new instance is built on each call, and the group argument is not read.
		return new GroupDetails()
		{
			EquipmentIdentifierDisplayMode = EquipmentIdentifierDisplayMode.ManualInsertion
		};
	}
}
