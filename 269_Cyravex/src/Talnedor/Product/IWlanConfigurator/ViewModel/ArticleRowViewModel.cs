using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.ViewModel
{
    /// <summary>
    /// Row for one article/interferenzreduction combination. Its count and read-only order number
    /// options have no initializer here; they are left to the selection engine, which binds options
    /// through their attributes.
    /// </summary>
    public sealed class ArticleRowViewModel : ListElementViewModel
    {
        #region Constructor

        /// <summary>
        /// Passes core and list element model unchanged to the base; no option is created in this
        /// constructor.
        /// </summary>
        public ArticleRowViewModel(
            IUserSelectionConfiguratorCore core,
            UserSelectionConfiguratorListElement listElementModel) : base(core, listElementModel)
        {
        }

        #endregion

        #region Option

        /// <summary>
        /// Gets or sets the option implementation for the count of this article/interferenzreduction combination
        /// </summary>
        [UserSelectionIntegerOption("Count", NumberOptionDisplayTypes.NumerUpDown)]
        public NumberOptionViewModel ArticleCountOption { get; set; }

        /// <summary>
        /// Gets or sets the option for the MLFB for this article/interferenzreduction combination
        /// </summary>
        [UserSelectionTextOption("Mlfb", OptionStringDisplayTypes.ReadonlyBadge, false)]
        public TextOptionViewModel ArticleMlfbOption {get; set;}

#endregion
    }
}
