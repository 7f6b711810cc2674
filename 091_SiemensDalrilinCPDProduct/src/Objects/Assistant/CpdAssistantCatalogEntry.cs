/*
 * Adds a catalog entry for the assistant under plant configurations. It supplies the localized
 * name and description and image paths, and on selection it navigates the platform to the injected
 * assistant module.
 */
using System.Globalization;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.Assistant
{
    public class CpdAssistantCatalogEntry : PluginCatalogEntry
    {
        private readonly ICpdServiceContainer m_Services;
        private readonly CpdAssistantModuleBase m_CpdAssistantModule;

        public override object Graphic => "Images/CPDAssistant_Icon_Play_512px.png";

        public override object Thumbnail => "Images/CPDAssistant_Icon_Play.png";

        public override string GetDescription(CultureInfo culture) =>
            TextProvider.GetText("CpdAssistantCatalogDescription", culture);

        public CpdAssistantCatalogEntry(ICpdServiceContainer services, CpdAssistantModuleBase cpdAssistantModule) :
            base(CatalogEntry.PlantConfigurations, 10)
        {
            m_Services = services;
            m_CpdAssistantModule = cpdAssistantModule;
        }

        public override string GetText(CultureInfo culture) =>
            TextProvider.GetText("CpdAssistantName", culture);

        /// <summary>
        /// The selected group is ignored. If the service container is null, the null-conditional
        /// call means selection does nothing.
        /// </summary>
        public override void OnSelected(IReadOnlyGroup? group)
        {
            m_Services?.Platform.NavigationService.Navigate(m_CpdAssistantModule);
        }
    }
}
