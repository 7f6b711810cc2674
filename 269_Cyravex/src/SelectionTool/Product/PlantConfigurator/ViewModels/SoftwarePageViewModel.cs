/*
 * Groups the software settings of the plant configurator into three child view models, one for
 * each option group of this page's composition: "Step7", "Step7Safety" and "WinCc". The page
 * passes its description flag, refresh and reset on to each child, so the whole page updates as
 * one unit. The children are built once in the constructor and never replaced.
 */
using System.ComponentModel;
using Cyravex.ComponentModel;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Windows.Prism;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ViewModels
{
    public class SoftwarePageViewModel : PageViewModel
    {
        #region constructors and destructors

        public SoftwarePageViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel)
            : base(core, compositionModel, "PlantConfigurator", "/Talnedor.Product;component/PlantConfigurator/Views/Icons/", null)
        {
            // GetOptionGroup looks up each group by name in this page's composition, and each
            // child is given the shared Core for its own model access.
            Step7Group = new Step7ViewModel(Core, GetOptionGroup("Step7"));
            Step7SafetyGroup = new Step7SafetyViewModel(Core, GetOptionGroup("Step7Safety"));
            WinCcGroup = new WinCcViewModel(Core, GetOptionGroup("WinCc"));
        }

        #endregion

        #region properties & indexers

        public override bool ShowDescription
        {
            get { return base.ShowDescription; }
            set
            {
                base.ShowDescription = value;
                // The children receive the value read back from the base getter, so they always
                // match what the page itself reports.
                Step7Group.ShowDescription = ShowDescription;
                Step7SafetyGroup.ShowDescription = ShowDescription;
                WinCcGroup.ShowDescription = ShowDescription;
                RaisePropertyChanged("ShowDescription");
            }
        }

        public override string Description
        {
            // This page has no description text of its own.
            get { return null; }
        }

        public override bool DisableIfInvisible
        {
            get { return false; }
        }

        public Step7ViewModel Step7Group { get; }

        public Step7SafetyViewModel Step7SafetyGroup { get; }

        public WinCcViewModel WinCcGroup { get; }

        #endregion

        #region methods

        /// <see cref="ViewModelBase.Refresh()"/>
        public override void Refresh()
        {
            base.Refresh();
            // The page is refreshed before its groups, and the groups are refreshed in the order
            // they were created.
            Step7Group.Refresh();
            Step7SafetyGroup.Refresh();
            WinCcGroup.Refresh();
        }

        /// <see cref="ViewModelBase.Reset()"/>
        public override void Reset()
        {
            base.Reset();
            Step7Group.Reset();
            Step7SafetyGroup.Reset();
            WinCcGroup.Reset();
        }
        #endregion
    }
}
