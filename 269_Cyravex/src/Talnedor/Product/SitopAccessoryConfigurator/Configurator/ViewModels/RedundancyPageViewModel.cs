/*
 * Shows whether automatic redundancy is enabled on the current device, and which redundancy module
 * the device's power supply calls for and how many. UseRedundancy reads and writes the device's
 * auto-redundancy property through Dc24VoltNetworkHelper. Refresh recomputes the module list and
 * publishes it. Handlers for identifiable updates and culture changes are attached in the
 * constructor and removed in Reset.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Core;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Business.SelectionTool.Model.Extensions;


namespace Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Configurator.ViewModels
{
    public class RedundancyPageViewModel : PageViewModel
    {
        private readonly ServiceWrapper _serviceWrapper;

        public RedundancyPageViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel,
            ServiceWrapper serviceWrapper)
            : base(core, compositionModel, "SitopAccessoryConfigurator")
        {
            _serviceWrapper = serviceWrapper;

            // Attached here rather than in Refresh, so after Reset this instance receives neither
            // event again.
            Core.CurrentIdentifiableUpdated += OnCurrentIdentifiableUpdated;
            Core.LocaleAppComponent.CultureChanged += OnCulturChanged;
        }



        public Article RedundancArticle { get; private set; }

        public int RedundancArticleCount { get; private set; }

        /// <summary>
        /// A German UI culture selects "SitopRedundanceModules"; every other language selects the
        /// "_En" variant.
        /// </summary>
        public string RedundancyImage
        {
            get
            {
                return (Core.LocaleAppComponent.CurrentCulture.TwoLetterISOLanguageName == "de" ? "SitopRedundanceModules" : "SitopRedundanceModules_En");
            }
        }

        public bool UseRedundancy
        {
            get
            {
                return Dc24VoltNetworkHelper.GetHasAutoRedundancyProperty(Core.GetCurrentDevice());
            }
            // The setter writes straight to the device and raises no notification itself; Refresh
            // is what raises "UseRedundancy".
            set
            {
                Dc24VoltNetworkHelper.SetHasAutoRedundancyProperty(Core.GetCurrentDevice(), value);
            }
        }

        /// <summary>
        /// Looks up redundancy info from the Mlfb of the device's power supply article in the
        /// global graph. When the device's HasAutoRedundancy property is truthy, it returns Count
        /// new articles with the module Mlfb; otherwise it returns an empty list. Example: a Count
        /// of 2 gives two identical articles. The lookup runs even when the flag is off.
        /// </summary>
        private IEnumerable<Article> GetRedundancyModules()
        {
            var dev = Core.GetCurrentDevice();
            var redundancyInfo = Dc24VoltNetworkHelper.GetRedundancyModuleInfo(Dc24VoltNetworkHelper.GetPowerSupplyArticle(dev, _serviceWrapper.GlobalSolutionGraph).Mlfb);
            var redundancyArticles = new List<Article>();
            if (dev.GetProperty("HasAutoRedundancy").IsTruthy())
            {
                for (int i = 0; i < redundancyInfo.Count; i++)
                {
                    redundancyArticles.Add(new Article(redundancyInfo.Mlfb));
                }
                   
            }
            return redundancyArticles;
        }



        void OnCulturChanged(object sender, CultureEventArgs cultureEventArgs)
        {
            RaisePropertyChanged("RedundancyImage");
        }

        void OnCurrentIdentifiableUpdated()
        {
            Refresh();
        }


        public override void Refresh()
        {
            base.Refresh();

            // An empty list leaves RedundancArticle null and the count 0. With modules present,
            // the first one stands for all of them, since every entry has the same Mlfb.
            var modules = GetRedundancyModules().ToList();
            RedundancArticle = modules.FirstOrDefault();
            RedundancArticleCount = modules.Count;
            RaisePropertyChanged("RedundancArticle");
            RaisePropertyChanged("RedundancArticleCount");

            RaisePropertyChanged("UseRedundancy");

        }

        /// <summary>
        /// Removes both handlers attached in the constructor.
        /// </summary>
        public override void Reset()
        {
            Core.CurrentIdentifiableUpdated -= OnCurrentIdentifiableUpdated;
            Core.LocaleAppComponent.CultureChanged -= OnCulturChanged;
            base.Reset();
        }




    }
}
