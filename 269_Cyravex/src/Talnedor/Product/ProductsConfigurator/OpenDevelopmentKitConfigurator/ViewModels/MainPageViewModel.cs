/*
 * View model for the open development kit main page, bound to the MainPage composition under the
 * OpenDevelopmentKitConfigurator root. It observes the change tracking manager: Refresh attaches
 * it and Reset detaches it. Each update notice refreshes the page while a composition model is
 * present.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.ProductsConfigurator.ValueObjects;

namespace Cyravex.Talnedor.Product.ProductsConfigurator.OpenDevelopmentKitConfigurator.ViewModels
{
    #region Using Directives

    using DesignPatterns;
    using Cyravex.ComponentModel;
    using Cyravex.Windows.Prism;

    #endregion

    /// <summary>
    /// Represents the view model for the main page <see cref="OpenDevelopmentKitConfigurator" />.
    /// </summary>
    public class MainPageViewModel : PageViewModel, IObserver
    {
        /// <summary>
        /// Kept only to reach the change tracking service for attach and detach.
        /// </summary>
        private readonly ProductsConfiguratorMetaInfos _metaInfos;

        /// <summary>
        /// Creates a new instance of the <see cref="MainPageViewModel" /> class.
        /// </summary>
        public MainPageViewModel(IUserSelectionConfiguratorCore core,
            ProductsConfiguratorMetaInfos metaInfos)
            : base(core,
                core.GetPage("MainPage"),
                "OpenDevelopmentKitConfigurator")
        {
            _metaInfos = metaInfos;
        }

        /// <summary>
        /// Binds the DownloadOrDvd string option created by the factory and shows it as display or
        /// hyperlink.
        /// </summary>
        [UserSelectionTextOption("DownloadOrDvd", OptionStringDisplayTypes.DisplayOrHyperlink)]
        public TextOptionViewModel DownloadOrDvdOption { get; set; }
        /// <inheritdoc/>
        public void ObserverSubjectUpdated(object sender, object arg)
        {
            // Notices that arrive while no composition model is set do nothing.
            if (null != CompositionModel)
            {
                Refresh();
            }
        }

        /// <inheritdoc/>
        public override void Refresh()
        {
            base.Refresh();
            _metaInfos.ChangeTrackingService.Manager.Attach(this);
        }

        /// <inheritdoc/>
        public override void Reset()
        {
            // Detaching before the base reset stops update notices from reaching the page while it
            // is being reset.
            _metaInfos.ChangeTrackingService.Manager.Detach(this);
            base.Reset();
        }
    }
}
