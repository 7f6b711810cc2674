/*
 * Declares the options that one cable group exposes in the ident configurator, as a composition
 * view model built on the shared user-selection engine. Each property is an option view model
 * tagged with an attribute giving a string key; text options also name a display style. The
 * properties have public setters and no initial values, so each stays null until code outside this
 * class assigns it.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;

namespace Cyravex.Talnedor.Product.IdentConfigurator.ViewModels
{
    public class CableGroupViewModel : CompositionViewModel
    {
        /// <summary>
        /// Hands the core and the composition model to the base class unchanged and adds no state
        /// of its own.
        /// </summary>
        public CableGroupViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel) : base(core, compositionModel)
        {
        }

        [UserSelectionTextOption("AdaptingCables", OptionStringDisplayTypes.TopleftAligned)]
        public TextOptionViewModel AdaptingCablesOption { get; set; }

        /// <summary>
        /// Accessories and plugs each have both a foreign and an ident article list, while the
        /// extension, preassembled and unassembled cable groups have only a foreign list beside
        /// their text option.
        /// </summary>
        [ForeignArticleListOption("ForeignCableAccessoryRows")]
        public ForeignArticleListViewModel ForeignCableAccessoriesOption { get; set; }

        [IdentArticleListOption("CableAccessorys")]
        public ArticleListViewModel CableAccessoriesOption { get; set; }

        [UserSelectionTextOption("CableChooserInformation", OptionStringDisplayTypes.Underlined)]
        public TextOptionViewModel CableInformationOption { get; set; }

        [ForeignArticleListOption("ForeignExtensionCableRows")]
        public ForeignArticleListViewModel ForeignExtensionCablesOption { get; set; }

        [UserSelectionTextOption("ExtensionCables", OptionStringDisplayTypes.TopleftAligned)]
        public TextOptionViewModel ExtensionCablesOption { get; set; }

        [UserSelectionTextOption("NoCablesInformation", OptionStringDisplayTypes.Underlined)]
        public TextOptionViewModel NoCablesInformationOption { get; set; }

        [UserSelectionTextOption("NoCablesText", OptionStringDisplayTypes.Underlined)]
        public TextOptionViewModel NoCablesTextOption { get; set; }

        [ForeignArticleListOption("ForeignPlugRows")]
        public ForeignArticleListViewModel ForeignPlugsOption { get; set; }

        [IdentArticleListOption("OrderedPlugRows")]
        public ArticleListViewModel PlugsOption { get; set; }

        [ForeignArticleListOption("ForeignPreassembledCableRows")]
        public ForeignArticleListViewModel ForeignPreassembledCablesOption { get; set; }

        [UserSelectionTextOption("PreassembledCables", OptionStringDisplayTypes.TopleftAligned)]
        public TextOptionViewModel PreassembledCablesOption { get; set; }


        [ForeignArticleListOption("ForeignUnassembledCableRows")]
        public ForeignArticleListViewModel ForeignUnassembledCablesOption { get; set; }

        [UserSelectionTextOption("UnassembledCables", OptionStringDisplayTypes.TopleftAligned)]
        public TextOptionViewModel UnassembledCablesOption { get; set; }

        /// <summary>
        /// The only bool-keyed option, which is shown through a yes/no view model rather than a
        /// text or list one.
        /// </summary>
        [UserSelectionBoolOption("UsePreassembledCable")]
        public YesNoOptionViewModel UsePreassembledCableOption { get; set; }

        /// <summary>
        /// The only option that uses the BlueUnderlinedInformationAlwaysDisplayd style; the other
        /// text options are TopleftAligned or Underlined.
        /// </summary>
        [UserSelectionTextOption("PlugToolTip", OptionStringDisplayTypes.BlueUnderlinedInformationAlwaysDisplayd)]
        public TextOptionViewModel PlugToolTipOption { get; set; }


    }
}
