/*
 * Marks a property as a user-selection option whose view is an ArticleListViewModel built for the
 * given article option name. The name is passed to the base attribute and also kept in
 * SiemensArticleOptionName for CreateOption.
 */
using System;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.IWlanConfigurator.ViewModel;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.Model.IwlanConfigurator;

[AttributeUsage(AttributeTargets.Property)]
internal class ArticleListOptionAttribute : UserSelectionOptionAttribute
{
    public ArticleListOptionAttribute(string siemensArticleOptionName)
            : base(siemensArticleOptionName)
    {
        SiemensArticleOptionName = siemensArticleOptionName;
    }

    public string SiemensArticleOptionName { get; set; }

    public override CompositionViewModel CreateOption(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition parent)
    {
        return new ArticleListViewModel(core, parent, SiemensArticleOptionName);
    }
}
