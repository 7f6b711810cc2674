/*
 * A property attribute that builds an ArticleListViewModel for the user-selection engine. The
 * one-argument constructor leaves ForeignArticleOptionName null, so CreateOption uses the
 * single-name view-model constructor. When a foreign name is set, CreateOption passes both names.
 * Only SiemensArticleOptionName reaches the base attribute.
 */
using System;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.IdentConfigurator.ViewModels;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Core;

[AttributeUsage(AttributeTargets.Property)]
internal class IdentArticleListOptionAttribute : UserSelectionOptionAttribute
{
	public IdentArticleListOptionAttribute(string siemensArticleOptionName) : base(siemensArticleOptionName)
	{
		SiemensArticleOptionName = siemensArticleOptionName;
	}

	public IdentArticleListOptionAttribute(string siemensArticleOptionName, string foreignArticleOptionName) : base(siemensArticleOptionName)
	{
		SiemensArticleOptionName = siemensArticleOptionName;
		ForeignArticleOptionName = foreignArticleOptionName;
	}
	public string ForeignArticleOptionName
	{
		get; set;
	}
	public string SiemensArticleOptionName
	{
		get; set;
	}
	

	public override CompositionViewModel CreateOption(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition parent)
	{
		// An empty string counts the same as null, so setting ForeignArticleOptionName to "" also
		// selects the single-name constructor.
		if (string.IsNullOrEmpty(ForeignArticleOptionName) )
		{
			return new ArticleListViewModel(core, parent, SiemensArticleOptionName);
		}
		return new ArticleListViewModel(core, parent, SiemensArticleOptionName, ForeignArticleOptionName);
	}
}
