/*
 * A property attribute whose CreateOption looks up the child composition named CableGroupName
 * under the parent. It wraps that child, not the parent itself, in a CableGroupViewModel.
 */
using System;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.IdentConfigurator.ViewModels;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Core;

[AttributeUsage(AttributeTargets.Property)]
internal class IdentCableGroupOptionAttribute : UserSelectionOptionAttribute
{
	public IdentCableGroupOptionAttribute(string cableGroupName) : base(cableGroupName)
	{
		CableGroupName = cableGroupName;
	}
	
	public string CableGroupName
	{
		get; set;
	}

	public override CompositionViewModel CreateOption(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition parent)
	{
		// This is a direct cast, so a non-null child of another type throws instead of becoming
		// null.
		return new CableGroupViewModel(core, (UserSelectionConfiguratorComposition)core.GetCompositionChild(parent, CableGroupName));
	}
}
