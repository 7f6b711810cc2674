/*
 * Creates a plant configuration device in the Target project and, after execution, selects it.
 * Both CanExecuteInternal and CheckExecuteParameter require Target. ExecuteInternal builds a name,
 * creates the device, links it to itself, updates its write time and returns it as the only fact
 * with the rule engine disabled. The new device is kept in _plantConfiguration, which
 * ActionAfterTransactionContextAction reads, so that action depends on ExecuteInternal having run
 * first.
 */
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Base.Prism.SelectionTool.Messages;
using Cyravex.Base.SelectionTool.Helper;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Business.Messages;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.State;
using Cyravex.Text;
using Cyravex.Transaction;
using System;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
    [Obsolete("Anlagenkonfiguration kann regulär in Portalansicht konfiguriert werden.")]
    public class CreatePlantConfigurationCommand : BusinessCommand
    {
        private const string Create = "SGA.PlantConfigurationCreate";
        private const string DefaultNameTextId = "NAVI.SN.PlantConfigurationDefaultName";
        /// <summary>
        /// Set by ExecuteInternal and read by ActionAfterTransactionContextAction; it stays null
        /// until the command has executed.
        /// </summary>
        private Device _plantConfiguration;


        protected override string CommandActionContext => Create;

        /// <summary>
        /// Gets or sets the project in which the new configuration is created.
        /// </summary>
        public Project Target { get; set; }


        protected override void ActionAfterTransactionContextAction()
        {
            // Only in ModuleInPortalSelectedState is the project view message published, and it
            // goes out before the new device is selected.
            if (StateMachineClientApplication.GetCurrentState() is ModuleInPortalSelectedState)
            {
                Messenger.Publish(new ProjectViewActivatedTechMessage(this));
            }
            StateMachineClientBusiness.SelectDevice(_plantConfiguration);
        }

        protected override bool CanExecuteInternal(object parameter)
        {
            // False while the business state machine is in FinalState or when Target is null; the
            // parameter itself is not used.
            return !(StateMachineClientBusiness.GetCurrentState() is FinalState) && null != Target;
        }


        protected override bool CheckExecuteParameter(object parameter)
        {
            return null != Target;
        }

        private string CreatePlantConfigurationName()
        {
            var defaultPcName = TextAppComponent.GetText(DefaultNameTextId);
            // The existing plant configurations, the "{0}_{1}" pattern and the localized default
            // text are handed to the helper, which builds the name.
            return ModelHelper.CreateGraphElementName(SolutionGraph.GetPlantConfigurations(), "{0}_{1}", defaultPcName, true);
        }

        protected override CommandResult ExecuteInternal(object parameter)
        {
            var newName = CreatePlantConfigurationName();
            _plantConfiguration = SolutionGraph.CreateDevice(Target, newName, "PlantConfiguration");
            // The association has the new device at both of its ends.
            var identifiableAssociation = SolutionFactory.CreateIdentifiableAssociation(_plantConfiguration, _plantConfiguration);
            SolutionGraph.AddEdge(identifiableAssociation);
            BusinessCommandHelper.UpdateLastWriteTime(SolutionGraph, _plantConfiguration);
            var createdMessage = new DevicesCreatedMessage(this, _plantConfiguration);
            var removedMessage = new DevicesRemovedMessage(this, _plantConfiguration);
            var transactionContext = new TransactionContext(Create, createdMessage, removedMessage);

            return new CommandResult
            {
                TransactionContext = transactionContext,
                Facts = new[] { _plantConfiguration },
                DisableRuleEngine = true
            };
        }
    }
}
