/*
 * A list-element view model for a foreign article row, exposing three text options (description,
 * image and text), each marked with an attribute that names an option id and the Input display
 * type.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Talnedor.Product.IdentConfigurator.ViewModels
{
    internal class ForeignArticleRowViewModel : ListElementViewModel
    {
        /// <summary>
        /// Adds no logic of its own; the core and the list element model go straight to the base
        /// class.
        /// </summary>
        public ForeignArticleRowViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorListElement listElementModel)
            : base(core, listElementModel)
        {
        }

        /// <summary>
        /// This class never assigns any of the three properties, so each stays null until it is set
        /// from outside.
        /// </summary>
        [UserSelectionTextOption("ForeignArticleDescriptionId", OptionStringDisplayTypes.Input, false)]
        public TextOptionViewModel ArticleDescriptionOption { get; set; }

        [UserSelectionTextOption("ForeignArticleImageId", OptionStringDisplayTypes.Input, false)]
        public TextOptionViewModel ArticleImageOption { get; set; }

        [UserSelectionTextOption("ForeignArticleTextId", OptionStringDisplayTypes.Input, false)]
        public TextOptionViewModel ArticleTextOption { get; set; }
    }
}
