/*
 * Presents the runtime-options main page and keeps an embedded accessory chooser in step with the
 * selected CPU or panel identifier. Every Refresh or option change calls RefreshAccessoryChooser.
 * That method asks IsRefreshNecessary whether the chooser still matches the chosen identifier and
 * the stored graph path values; if not, it rebuilds the chooser from scratch. The chooser's
 * SelectionChanged event writes its serialized graph path values back into the hidden
 * GraphPathValues option, so the next rebuild restores them. Option properties are bound to the
 * model's string options by the names in their attributes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Cyravex;
using Cyravex.Collections.Generic;
using Cyravex.ComponentModel;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ValueObjects;
using Cyravex.Business.Services;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Text;
using Cyravex.Base.Services;
using Cyravex.Collections;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions.ViewModels
{
    public class MainPageViewModel : PageViewModel
    {
        public MainPageViewModel(IUserSelectionConfiguratorCore core,
            UserSelectionConfiguratorComposition compositionModel) : base(core, compositionModel, "RuntimeOption",
            "/Tst.Product;component/RuntimeOptions/Views/Icons/")
        {
        }

        /// <summary>
        /// Replaced on every rebuild and set to null when neither identifier option has a value.
        /// Views are notified explicitly, because this auto-property's setter raises no
        /// notification.
        /// </summary>
        public AccessoriesChooserViewModel AccessoriesChooserViewModel { get; set; }

        
        
        [UserSelectionTextOption("ControlDeviceType", OptionStringDisplayTypes.Hidden,false)]
        public TextOptionViewModel ControlDeviceTypeOption { get; set; }

        
        /// <summary>
        /// GetMlfbOption checks this option first, so a CPU identifier wins over a panel identifier
        /// when both have values.
        /// </summary>
        [UserSelectionTextOption("CpuMlfb", OptionStringDisplayTypes.TextBlock, false)]
        public TextOptionViewModel CpuMlfbOption { get; set; }

        
        /// <summary>
        /// Holds the chooser's graph path values as one serialized string. It is hidden from the
        /// user, written by OnAccessoriesChooserSelectionChanged and read back by
        /// RefreshAccessoryChooser.
        /// </summary>
        [UserSelectionTextOption("GraphPathValues", OptionStringDisplayTypes.Hidden,false)]
        public TextOptionViewModel GraphPathValuesOption { get; set; }

        [UserSelectionTextOption("PanelMlfb", OptionStringDisplayTypes.TextBlock, false)]
        public TextOptionViewModel PanelMlfbOption { get; set; }

        [UserSelectionTextOption("PanelType", OptionStringDisplayTypes.Hidden,false)]

        public TextOptionViewModel PanelTypeOption { get; set; }

        
        

        /// <summary>
        /// Serializes the chooser's graph path values, using user values with defaults as fallback,
        /// and stores them in the hidden option. If this assignment raises an option change,
        /// RefreshAccessoryChooser runs again; IsRefreshNecessary then sees matching values and
        /// returns false.
        /// </summary>
        private void OnAccessoriesChooserSelectionChanged()
        {
            var graphPathValues =
                AccessoriesChooserViewModel.AccessoryTypeItem.AccessoryTypeReader.GetGraphPathValues(GraphPathValuesSelectMode
                    .UseUserValueAndDefaultValue);
            var graphPathValuesString = new GraphPathSerializer().Serialize(graphPathValues);
            GraphPathValuesOption.SelectedValue = graphPathValuesString;
        }

        public override void Refresh()
        {
            base.Refresh();

            RefreshAccessoryChooser();
        }
        
        protected override void OnOptionChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnOptionChanged(sender, e);

            RefreshAccessoryChooser();
        }

        /// <summary>
        /// Returns false when no identifier option has a value, and then also drops the chooser. It
        /// unsubscribes first so the old instance stops writing into this page. It also returns
        /// false when the chooser exists and both its serialized graph path values and its
        /// identifier equal the stored ones. Every other case, including no chooser yet, returns
        /// true.
        /// </summary>
        public bool IsRefreshNecessary()
        {
            var mlfbOption = GetMlfbOption();
            if (null == mlfbOption)
            {
                if (null != AccessoriesChooserViewModel)
                    AccessoriesChooserViewModel.SelectionChanged -= OnAccessoriesChooserSelectionChanged;

                AccessoriesChooserViewModel = null;
                this.RaisePropertyChanged(nameof(AccessoriesChooserViewModel));
                return false;
            }
            if(AccessoriesChooserViewModel?.AccessoryTypeItem != null)
            {
                var graphPathValues = AccessoriesChooserViewModel.AccessoryTypeItem.AccessoryTypeReader.GetGraphPathValues(GraphPathValuesSelectMode.UseUserValueAndDefaultValue);
                var graphPathValuesString = new GraphPathSerializer().Serialize(graphPathValues);
                if(GraphPathValuesOption.SelectedValue == graphPathValuesString && mlfbOption.SelectedValue == AccessoriesChooserViewModel.AccessoryTypeItem.Mlfb)
                    return false;
            }
            return true;
        }

        public void RefreshAccessoryChooser()
        {
            if (!(IsRefreshNecessary()))
                return;
            
            // Cannot be null here, because IsRefreshNecessary returns true only when GetMlfbOption
            // found an option.
            var selectedMlfb = (GetMlfbOption()).SelectedValue;
            var graphPathValues = new List<KeyValuePair<string, IScalarTypeDictionary<string, object>>>();
            // An unset or empty stored string leaves the list empty instead of being deserialized.
            if (GraphPathValuesOption.HasValue && !string.IsNullOrEmpty(GraphPathValuesOption.SelectedValue))
                graphPathValues.AddRange(new GraphPathSerializer().Deserialize(GraphPathValuesOption.SelectedValue));
            
            var meta = GetMetaInfo(graphPathValues);
            
            // Unsubscribing stops the replaced chooser from updating the hidden option afterwards.
            if (null != AccessoriesChooserViewModel)
                AccessoriesChooserViewModel.SelectionChanged -= OnAccessoriesChooserSelectionChanged;

            AccessoriesChooserViewModel =
                new AccessoriesChooserViewModel(selectedMlfb.Yield(), meta);

            // Refresh before adding the trigger as duplicate option change notifications can occur
            AccessoriesChooserViewModel.Refresh();

            // The handler is attached only after this edit, so any selection change the edit
            // raises is not written back to the hidden option.
            AccessoriesChooserViewModel.AccessoryTypeItem.EditOption("Show_Only_RuntimeOptions", true,
                EditOptionMode.Set);

            if (IsSafeKinematicsCpuSelected(meta, selectedMlfb))
            {
                // "Artikelart" muss nur bei SafeMotion CPUs angepasst werden (optionale Baugruppen werden zwar angezeigt, es sollen allerdings keine wählbaren Artikel angezeigt werden)
                AccessoriesChooserViewModel.AccessoryTypeItem.EditOption("Show_SafeKinematics", true, EditOptionMode.Set);
            }
            AccessoriesChooserViewModel.SelectionChanged += OnAccessoriesChooserSelectionChanged;

            this.RaisePropertyChanged(nameof(AccessoriesChooserViewModel));
        }

        /// <summary>
        /// Returns true only if the CPU identifier option has a value and the product service
        /// reports the "MotionControlSimaticSafeKinematics" property of selectedMlfb as true. A
        /// panel identifier alone never qualifies.
        /// </summary>
        private bool IsSafeKinematicsCpuSelected(ArticleChooserMetaInfos metaInfo, string selectedMlfb)
        {
            return null != CpuMlfbOption && CpuMlfbOption.HasValue && metaInfo.ProductService
                .GetArticlePropertyValue(selectedMlfb, "MotionControlSimaticSafeKinematics").AsBool();
        }

        /// <summary>
        /// Builds chooser settings with synchronous loading and hidden accessory groups. The
        /// services are resolved from the service locator on each call.
        /// </summary>
        public ArticleChooserMetaInfos GetMetaInfo(
            List<KeyValuePair<string, IScalarTypeDictionary<string, object>>> graphPathValues)
        {
            var meta = new ArticleChooserMetaInfos
                       {
                           AccessoryTypeService =
                               ServiceLocator.Current.GetInstance<IAccessoryTypeService>(),
                           ConfigurationWizardService =
                               ServiceLocator.Current.GetInstance<IConfigurationWizardService>(),
                           LocaleAppComponent =
                               ServiceLocator.Current.GetInstance<Cyravex.Base.Locale.ILocaleAppComponent>(),
                           ProductService =
                               ServiceLocator.Current.GetInstance<IProductService>(),
                           LoadAsync = false,
                           GraphPathValues = graphPathValues,
                           AccessoriesGroupsVisible = false,
                       };
            return meta;
        }

        /// <summary>
        /// Picks the CPU option first, then the panel option, counting only options that exist and
        /// have a value. Null means nothing is selected. Example: with CPU empty and panel set, the
        /// panel option is returned.
        /// </summary>
        public TextOptionViewModel GetMlfbOption()
        {

            if (null != CpuMlfbOption && CpuMlfbOption.HasValue)
                return CpuMlfbOption;

            if (null != PanelMlfbOption && PanelMlfbOption.HasValue)
                return PanelMlfbOption;

            return null;
        }
    }
}
