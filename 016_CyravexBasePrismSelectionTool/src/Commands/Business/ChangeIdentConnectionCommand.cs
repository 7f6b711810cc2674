namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
    using Cyravex.Base.Locale;
    using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
    using Cyravex.Business.SelectionTool.Helper;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using Cyravex.Business.SelectionTool.Model.Helper;
    using Cyravex.Business.SelectionTool.Model.Network;
    using Cyravex.Business.SelectionTool.Services;
    using Cyravex.Business.SelectionTool.Specific.IoLink;
    using Cyravex.Graph;
    using Cyravex.Transaction;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Used to change the <see cref="Connection"/> between <see cref="Module"/> and <see cref="Device"/>.
    /// </summary>
    public class ChangeIdentConnectionCommand : BusinessCommand
    {
        private const string ChangeIdentConnection = "Command.ChangeIdentConnection";

        /// <summary>
        /// Gets the command action context.
        /// </summary>
        /// <value>
        /// The command action context.
        /// </value>
        protected override string CommandActionContext => ChangeIdentConnection;

        /// <summary>
        /// Gets or sets an communication module the connection should be placed between the <see cref="Reader"/>.
        /// </summary>
        /// <value>
        /// An communication module.
        /// </value>
        public Module CommunicationModule { get; set; }

        /// <summary>
        /// Gets the removed <see cref="Connection"/>.
        /// </summary>
        public IEnumerable<Connection> RemoveConnections { get; set; } = Enumerable.Empty<Connection>();

        /// <summary>
        /// Gets or sets the new <see cref="Connection"/> created when changing.
        /// </summary>
        public Connection NewConnection { get; set; }

        /// <summary>
        /// Gets or sets the reader the connection should be placed between the <see cref="CommunicationModule"/>.
        /// </summary>
        /// <value>
        /// The reader.
        /// </value>
        public Device Reader { get; set; }

        /// <summary>
        /// Gets the actions after transaction context action.
        /// </summary>
        protected override void ActionAfterTransactionContextAction()
        {
        }

        private string AddIoLinkConnection()
        {
            Article master = SolutionGraph.GetArticles(Reader).FirstOrDefault(article => ProductService.IsMemberOfDeviceType(article.Mlfb, "IoLink"));
            // An existing IO-Link network on the module is reused; a new one is created only when
            // none exists.
            Network masterNetwork = CommunicationModule.GetNetworks(SolutionGraph).FirstOrDefault(network => network.NetworkType == "IoLink") ??
                              CreateMasterIoLinkNetwork(SolutionGraph, ProductService, LocaleAppComponent);
            string iLinkPortNumber = IoLinkCommandAndRuleHelper.GetAvailablePortNumber(CommunicationModule, SolutionGraph);

            // With no free port on the master nothing is connected, and the caller receives null.
            if (string.IsNullOrEmpty(iLinkPortNumber))
            {
                return null;
            }
            IoLinkCommandAndRuleHelper.CreateMasterSlaveIoLinkConnection(CommunicationModule, iLinkPortNumber, Reader, SolutionGraph);
            IoLinkCommandAndRuleHelper.ConnectArticleToMasterNetwork(CommunicationModule, false, SolutionGraph, masterNetwork, null);
            // The reader's IO-Link article joins the network with the flag set to true, the module
            // with it set to false; if the reader has no such article, master is null here.
            IoLinkCommandAndRuleHelper.ConnectArticleToMasterNetwork(master, true, SolutionGraph, masterNetwork, null);
            return iLinkPortNumber;
        }

        /// <summary>
        /// Determines whether this instance can execute the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>
        ///   <c>true</c> if this instance can execute the specified parameter; otherwise, <c>false</c>.
        /// </returns>
        protected override bool CanExecuteInternal(object parameter)
        {
            return SolutionGraph != null;
        }

        /// <summary>
        /// Checks the execute parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        /// <exception cref="Cyravex.Base.Prism.SelectionTool.Commands.Exceptions.CommandException"></exception>
        protected override bool CheckExecuteParameter(object parameter)
        {
            // A pure removal needs neither module nor reader, so the remaining checks apply only
            // when nothing is being removed.
            if (RemoveConnections.Any())
            {
                return true;
            }
            if (CommunicationModule == null)
            {
                throw new CommandException("Cannot find the connection target ");
            }

            if (Reader == null)
            {
                throw new CommandException("Cannot find the connection source ");
            }

            return true;
        }

        private static string CreateIoLinkUniqueName(IEnumerable<string> existingNames, IProductService productService, ILocaleAppComponent localeAppComponent)
        {
            return NameHelper.CreateUniqueName(productService.GetText("IoLink", localeAppComponent.CurrentCulture), "{0}_{1}", existingNames, true);
        }

        private static Network CreateMasterIoLinkNetwork(ISolutionGraph solutionGraph, IProductService productService, ILocaleAppComponent localeAppComponent)
        {
            var network = SolutionFactory.CreateNetwork("IoLink");
            // The name is made unique against every IO-Link network in the graph, not just those
            // on this module.
            var name = CreateIoLinkUniqueName(solutionGraph.GetNetworks("IoLink").Select(item => item.Name), productService, localeAppComponent);
            network.Name = name;
            solutionGraph.GetSolution().Add(network, solutionGraph);
            return network;
        }

        /// <summary>
        /// Executes this instance.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        protected override CommandResult ExecuteInternal(object parameter)
        {
            var facts = new List<object>();
            foreach (Connection connection in RemoveConnections)
            {
                var readerToRemove = connection.Source as Device;
                SolutionGraph.Remove(connection);
                var userSelections = UserSelectionPersistenceHelper.GetUserSelections(readerToRemove, (Device d) => Enumerable.Empty<KeyValuePair<string, string>>(), "UserSelections").ToList();
                // Both the communication device and the IO-Link port selections are cleared, so a
                // disconnected reader keeps no stale port.
                userSelections.RemoveAll(item => item.Key.EndsWith("IdentCommunicationDevice") || item.Key.EndsWith("IoLinkPort"));
                // The keys are added back with null values rather than left out, so the stored
                // selections record that the choice was reset.
                userSelections.Add(new KeyValuePair<string, string>("RfidConfigurator.CommunicationPage.IdentCommunicationDevice", null));
                userSelections.Add(new KeyValuePair<string, string>("RfidConfigurator.CommunicationPage.IoLinkPort", null));
                var userSelectionsAsString = UserSelectionPersistenceHelper.GetFormattedUserSelections(userSelections);
                UserSelectionPersistenceHelper.SetUserSelectionsProperty(readerToRemove, userSelectionsAsString);
                facts.Add(readerToRemove);
            }

            // Removal and connection can happen in one execution; a new connection is made only
            // when both ends are set.
            if (Reader != null && CommunicationModule != null)
            {
                NewConnection = SolutionFactory.CreateConnection();
                NewConnection.ConnectionType = "IdentCommunication";
                ConnectionHelper.Add(SolutionGraph, NewConnection, Reader, CommunicationModule);

                // for readers without fieldbus module the module must be set as selection
                var userSelections = UserSelectionPersistenceHelper.GetUserSelections(Reader, (Device d) => Enumerable.Empty<KeyValuePair<string, string>>(), "UserSelections").ToList();
                // Any earlier device choice is removed first so the reader keeps exactly one
                // communication device entry.
                userSelections.RemoveAll(item => item.Key.EndsWith("IdentCommunicationDevice"));
                userSelections.Add(new KeyValuePair<string, string>("RfidConfigurator.CommunicationPage.IdentCommunicationDevice", CommunicationModule.Id));

                if (ProductService.IsMemberOfArticleGroup(CommunicationModule.Mlfb, "IoLinkMaster"))
                {
                    // The helper returns the port number as text, and one is added to store it as
                    // the user-facing port; a null result means no port was connected, and the key
                    // is stored with a null value as when a connection is removed.
                    var portNumber = AddIoLinkConnection();
                    userSelections.RemoveAll(item => item.Key.EndsWith("IoLinkPort"));
                    var port = string.IsNullOrEmpty(portNumber) ? null : (Convert.ToInt32(portNumber) + 1).ToString();
                    userSelections.Add(new KeyValuePair<string, string>("RfidConfigurator.CommunicationPage.IoLinkPort", port));
                }
                var userSelectionsAsString = UserSelectionPersistenceHelper.GetFormattedUserSelections(userSelections);
                UserSelectionPersistenceHelper.SetUserSelectionsProperty(Reader, userSelectionsAsString);
            }
            var transaction = new TransactionContext(ChangeIdentConnection);
            // Reader and module are added even when only removals ran, so either may be null in
            // the facts.
            facts.AddRange([Reader, CommunicationModule]);
            return new CommandResult()
            {
                TransactionContext = transaction,
                Facts = facts
            };
        }
    }
}
