/*
 * When the entry is selected, it runs one plugin command named "LoadFeederCreated". The command
 * creates a new IEC infeed under the selected group, opens the add-feeder dialog for it and, after
 * feeders are chosen, navigates to an editor for the first one. If the dialog is canceled, the
 * infeed just created is removed within the same command, so no empty infeed remains.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Cyravex.Plugin;
using System.Collections.Generic;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadFeederIEC
{
    public class LoadFeederIecCatalogEntry : LoadFeeder.LoadFeederCatalogEntry
    {
        private readonly IInfeedIecHelper m_InfeedHelper;
        private readonly INavigationService m_NavigationService;
        private readonly IPluginCommandFactory m_PluginCommandFactory;

        public LoadFeederIecCatalogEntry(CatalogEntry parent, int position,
            IInfeedIecHelper infeedHelper,
            INavigationService navigationService,
			IPluginCommandFactory pluginCommandFactory
            )
        : base(parent, position, "CPDCatalogEntryName", "LoadFeederGroupDescription")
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
					(graph, feederGroups) =>
					{
						var firstFeeder = feederGroups.FirstOrDefault();
						// The first chosen item may be a single load feeder, which opens its
						// electrical load. It may instead be a load group, which opens its first
						// load feeder's load when that is an IEC load feeder and otherwise the
						// group itself. An empty selection navigates nowhere.
						if (firstFeeder is LoadFeederIecModel loadFeeder)
						{
							m_NavigationService.Navigate(loadFeeder.ElectricalLoad); // Navigate to the electrical load editor
						}
						else if (firstFeeder is LoadGroupIecModel loadGroup)
						{
							if (loadGroup.LoadFeeders.FirstOrDefault() is LoadFeederIecModel lf1)
							{
								m_NavigationService.Navigate(lf1.ElectricalLoad);
							}
							else
							{
								m_NavigationService.Navigate(loadGroup); // Navigate to the LoadGroup editor
							}
						}
					}
					);

				if (isAddFeederDialogCanceled)
				{
					graph.Remove(newInfeed.Group);
				}
			}, "LoadFeederCreated");
		}
	}
}
