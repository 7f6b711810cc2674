using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Business.Messages;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Specific.DeviceCreation;
using Cyravex.Graph;
using Cyravex.Transaction;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
    /// <summary>
    /// Erzeugt oder Aktualisiert ein Software-Device bzw. vorhandene Insatnzen abhängig von den an diesem anliegenden Eigenschaften.
    /// </summary>
    public class CreateOrUpdateSoftwareDeviceCommand : BusinessCommand
    {
        /// <summary>
        /// Stays null until first read; the getter then creates an empty list, so callers never see
        /// null unless null is assigned explicitly.
        /// </summary>
        private IList<SoftwareDeviceMetaInfos> _softwareDeviceMetaInfos;
        private const string DeviceCreate = "SGA.DeviceCreate";

        /// <summary>
        /// Context-Action für Ablaufanalyse
        /// </summary>
        protected override string CommandActionContext => "CreateOrUpdate.SoftwareDevice";


        /// <summary>
        /// Liste von Software-Device Metainformationen (Basis für Erzeugung bzw. Update von SW-Devices)
        /// </summary>
        public IList<SoftwareDeviceMetaInfos> SoftwareDeviceMetaInfos
        {
            get => _softwareDeviceMetaInfos ??= new List<SoftwareDeviceMetaInfos>();
            set => _softwareDeviceMetaInfos = value;
        }


        /// <summary>
        /// Führt Aktionen nach der <see cref="BusinessCommand.ExecuteInternal"/> aus.
        /// </summary>
        protected override void ActionAfterTransactionContextAction()
        {
        }


        /// <summary>
        /// CanExecute-Methode des Commands
        /// </summary>
        /// <param name="parameter">Command-Parameter</param>
        /// <returns>True, wenn Command ausgeführt werden kann</returns>
        protected override bool CanExecuteInternal(object parameter)
        {
            // An empty list means there is nothing to create or update, so the command is disabled
            // rather than run as a no-op transaction.
            if (!SoftwareDeviceMetaInfos.Any())
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Prüft, ob der Command-Parameter gesetzt ist
        /// </summary>
        /// <param name="parameter">Command-Parameter</param>
        /// <returns>True, wenn Parameter gesetzt ist</returns>
        /// <exception cref="CommandException">wird geworfen wenn kein Project als Parameter übergeben wird!</exception>
        protected override bool CheckExecuteParameter(object parameter)
        {
            if (!CanExecute(parameter))
            {
                return false;
            }

            // Every meta info must carry a project; a single missing one aborts the whole command
            // with an exception instead of a false return.
            if (SoftwareDeviceMetaInfos.Any(s => default == (Project)s.Project))
            {
                throw new CommandException("Project is not set as command parameter.");
            }

            return true;
        }


        /// <summary>
        /// Führt den Command aus
        /// </summary>
        /// <param name="parameter">Command-Parameter</param>
        protected override CommandResult ExecuteInternal(object parameter)
        {
            // The updater returns all changed graph objects; they are materialized once so the
            // list can be filtered and extended below.
            var factsToBePublished = ServiceLocator.GetInstance<ISoftwareForHardwareUpdater>().Update(SoftwareDeviceMetaInfos).ToList();

            //Creation or Update of Software Devices and corresponding PlantConfiguration
            IdentifiableCreatedMessage createdMessage = null;
            IdentifiableRemovedMessage removedMessage = null;

            var createdDevices = factsToBePublished.OfType<Device>().ToList();
            var softwareConnections = factsToBePublished.OfType<Connection>().ToList();
            var softwareConnection = softwareConnections.FirstOrDefault();

            // With no new devices and exactly one connection, only a link between existing
            // software and controller devices changed, so both endpoints are published as well.
            if (!createdDevices.Any() && softwareConnection != null && softwareConnections.Count == 1)
            {
                //Publish Device-Software and Device-Controller
                factsToBePublished.Add(GetSoftwareDevice(softwareConnection));
                // Source is taken as the software device and target as the controller; swapping
                // them would publish them in the wrong roles.
                factsToBePublished.Add(GetControllerDevice(softwareConnection));
            }

            // Undo and redo messages are built only for newly created devices; a pure connection
            // update passes null messages to the transaction.
            if (createdDevices.Any())
            {
                createdMessage = new DevicesCreatedMessage(this, createdDevices);
                // The removed message lists the same devices as the created one so that undoing
                // the creation reports them as removed.
                removedMessage = new DevicesRemovedMessage(this, createdDevices);
            }

            var transactionContext = new TransactionContext(DeviceCreate, createdMessage, removedMessage);
            return new CommandResult
            {
                TransactionContext = transactionContext, 
                Facts = factsToBePublished, 
                UnhandleErrors = true
            };
        }

        private Device GetSoftwareDevice(Connection softwareConnection)
        {
            return SolutionGraph.GetIdentifiable<Device>(softwareConnection.Source.Id);
        }

        private Device GetControllerDevice(Connection softwareConnection)
        {
            return SolutionGraph.GetIdentifiable<Device>(softwareConnection.Target.Id);
        }
    }
}
