/*
 * UL counterpart of the IEC catalog entry: selecting it runs one "LoadFeederCreated" plugin
 * command that creates a UL infeed under the selected group and opens the add-feeder dialog for
 * it. If that dialog is canceled, the new infeed is removed again.
 */
using Siemens.Dalrilin.CPD.Common;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadFeederUl
{
    public class LoadFeederUlCatalogEntry : LoadFeeder.LoadFeederCatalogEntry
    {
        private readonly IInfeedUlHelper m_InfeedHelper;
        private readonly INavigationService m_NavigationService;
        private readonly IPluginCommandFactory m_PluginCommandFactory;

        public LoadFeederUlCatalogEntry(
        CatalogEntry parent, int position,
        IInfeedUlHelper infeedHelper,
        INavigationService navigationService,
        IPluginCommandFactory pluginCommandFactory
            )
        : base(parent, position, "CPDCatalogEntryNameUL", "LoadFeederGroupDescription")
        {
            m_InfeedHelper = infeedHelper;
            m_NavigationService = navigationService;
            m_PluginCommandFactory = pluginCommandFactory;
        }

        public override void OnSelectedInternal(IReadOnlyGroup group)
        {
            m_PluginCommandFactory.Execute(graph =>
            {
                var newInfeed = m_InfeedHelper.CreateNewInfeed(graph, group, "LoadFeeder catalog entry");

                m_InfeedHelper.ShowAddFeederDialog(newInfeed.Group, graph, "LoadFeeder catalog entry", out bool isAddFeederDialogCanceled,
                    (graph, loadFeeders) =>
                     {
                         // Here the dialog hands back load feeders directly, so only the first
                         // one's electrical load is opened; with none chosen, nothing is
                         // navigated.
                         if (loadFeeders.Any())
                         {
                             m_NavigationService.Navigate(loadFeeders.First().ElectricalLoad); // Navigate to the electrical load editor
                         }
                     }
                    );

                // The cancel flag is the out value of ShowAddFeederDialog, so it is read only
                // after the dialog has closed and the callback has had its chance to run.
                if (isAddFeederDialogCanceled)
                {
                    graph.Remove(newInfeed.Group);
                }
            }, "LoadFeederCreated");
        }
    }
}
