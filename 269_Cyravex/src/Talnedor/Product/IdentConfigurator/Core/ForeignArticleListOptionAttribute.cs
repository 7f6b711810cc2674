/*
 * A property attribute that the user-selection engine asks to build an option. It creates a
 * ForeignArticleListViewModel bound to the option name passed to the constructor. The same name
 * goes to the base attribute and is kept in ForeignArticleOptionName for CreateOption.
 */
using System;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.IdentConfigurator.ViewModels;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Core;

[AttributeUsage(AttributeTargets.Property)]
internal class ForeignArticleListOptionAttribute : UserSelectionOptionAttribute
{
	public ForeignArticleListOptionAttribute(string foreignArticleOptionName) : base(foreignArticleOptionName)
	{
		ForeignArticleOptionName = foreignArticleOptionName;
	}
	
	public string ForeignArticleOptionName
	{
		get; set;
	}

	public override CompositionViewModel CreateOption(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition parent)
	{
		return new ForeignArticleListViewModel(core, parent, ForeignArticleOptionName);
	}
}
