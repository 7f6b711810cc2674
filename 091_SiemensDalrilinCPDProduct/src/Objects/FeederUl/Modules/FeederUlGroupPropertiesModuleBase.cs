/*
 * Group properties module for UL feeders, registered under "Cpd_Properties"; OnShow returns null
 * for any group, and GetGroupDetails builds a new GroupDetails on each call that requests manual
 * insertion of equipment identifiers without reading the group.
 */
using System.ComponentModel;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Objects.FeederBase.Modules;

namespace Siemens.Dalrilin.CPD.Product.Objects.FeederUl.Modules;

public class FeederUlGroupPropertiesModuleBase : FeederGroupPropertiesModule
{
	protected FeederUlGroupPropertiesModuleBase() : base("Cpd_Properties")
	{
	}

	public override INotifyPropertyChanged OnShow(IReadOnlyExtensibleGroup group)
	{
		return null;
	}

	public override IGroupDetails GetGroupDetails(IReadOnlyExtensibleGroup group)
	{
		// UL feeders show the unit, location and label of their equipment identifiers.
		return new GroupDetails()
		{
			EquipmentIdentifierDisplayMode = EquipmentIdentifierDisplayMode.ManualInsertion
		};
	}
}
