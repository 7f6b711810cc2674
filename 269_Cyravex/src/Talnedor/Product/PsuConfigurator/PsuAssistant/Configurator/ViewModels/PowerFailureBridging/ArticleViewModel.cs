/*
 * A list-element view model for one power-failure-bridging article, with options for its article
 * number, count, sub-selection text and editability, and a nested Accessories list. AddAccessories
 * walks an IUpsArticle tree depth-first: it creates one list element per accessory, fills in its
 * number and count, and then recurses into that accessory's own accessories.
 */
using System.Collections.Generic;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects.PowerFailureBridging;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels.PowerFailureBridging
{
    internal class ArticleViewModel : ListElementViewModel
    {
        public ArticleViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorListElement model) : base(core, model) { }

        [UserSelectionList("PowerFailureBridging.Accessories")]
        public ObservableUserSelectionList Accessories { get; set; }

        [UserSelectionIntegerOption("PowerFailureBridging.ArticleCount")]
        public NumberOptionViewModel ArticleCountOption { get; set; }

        [UserSelectionTextOption("PowerFailureBridging.ArticleNumber", OptionStringDisplayTypes.LegendLabel)]
        public TextOptionViewModel ArticleNumberOption { get; set; }

        [UserSelectionTextOption("PowerFailureBridging.SubUserSelection", OptionStringDisplayTypes.Table)]
        public TextOptionViewModel SubUserSelectionOption { get; set; }

        [UserSelectionBoolOption("IsEditable")]
        public YesNoOptionViewModel IsEditable { get; set; }
        /// <summary>
        /// Adds one element to this article's Accessories list for each given accessory. The
        /// ArticleViewModel wrapper is not kept; the element created in the list is what remains.
        /// </summary>
        public void AddAccessories(IEnumerable<IUpsArticle> accessories)
        {
            foreach (var accessory in accessories)
            {
                var model = Accessories.CreateNewElement();
                var vm = new ArticleViewModel(Core, model);
                // Refresh runs before the option properties on vm are used, since nothing in this
                // class assigns them.
                vm.Refresh();
                vm.ArticleNumberOption.SelectedValue = accessory.ArticleNumber;
                vm.ArticleCountOption.SelectedValue = accessory.Count;
                // Recursion puts nested accessories into the new element's own Accessories list,
                // so the depth of the list matches the depth of the article tree.
                vm.AddAccessories(accessory.Accessories);
            }
        }
    }
}
