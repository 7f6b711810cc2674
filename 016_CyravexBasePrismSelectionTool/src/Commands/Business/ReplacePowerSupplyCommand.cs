using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Specific.SitopPsu8600;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
    /// <summary>
    /// Change a placeholder device to a new device
    /// </summary>
    public class ReplacePowerSupplyCommand : BusinessCommand
    {
        /// <summary>
        /// The ActionContext for deviceModified. Notifies the controls abut the device changed mlfb.
        /// </summary>
        private const string Update = "SGA.DeviceUpdated";


        /// <summary>
        /// Context of the command. Used for better logging when executing many transaction processes.
        /// </summary>
        protected override string CommandActionContext => "Replace PowerSupply";


        /// <summary>
        /// Gets or sets a device that shall be replaced
        /// </summary>
        public Device Device { get; set; }


        /// <summary>
        /// Gets or sets the name of the Device
        /// </summary>
        public string DeviceName { get; set; }


        /// <summary>
        /// Gets or sets the type of new Device
        /// </summary>
        public string DeviceTypeId { get; set; }


        /// <summary>
        /// Gets or sets the Mlfb of new Device
        /// </summary>
        public string Mlfb { get; set; }


        /// <summary>
        /// Gets or sets the properties whose values are changed
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> Properties { get; set; }


        /// <summary>
        /// Defines an action that should be executed after finishing calling TransactionContextActionsAfterTransaction.
        /// </summary>
        protected override void ActionAfterTransactionContextAction()
        {
        }


        /// <summary>
        /// Can be overridden by derived classes to define the condition on which this BaseCommand can be executed.
        /// </summary>
        protected override bool CanExecuteInternal(object parameter)
        {
            return true;
        }


        /// <summary>
        /// Checks if the parameter, delivered by <see cref="M:System.Windows.Input.ICommand.Execute(System.Object)"/> is the right one to execute this command.
        /// </summary>
        /// <returns>
        /// A bool value; true if useable, false if not
        /// </returns>
        protected override bool CheckExecuteParameter(object parameter)
        {
            // The four value parameters and Device are required; a missing one throws instead of
            // returning false.
            if (string.IsNullOrEmpty(Mlfb))
            {
                throw new CommandException("Mlfb is not set as command parameter");
            }

            if (string.IsNullOrEmpty(DeviceTypeId))
            {
                throw new CommandException("DeviceTypeId is not set as command parameter");
            }

            if (string.IsNullOrEmpty(DeviceName))
            {
                throw new CommandException("DeviceName is not set as command parameter");
            }

            if (null == Device)
            {
                throw new CommandException("Device is not set as command parameter");
            }

            if (null == Properties)
            {
                throw new CommandException("Properties is not set as command parameter");
            }

            // The checks below return true as soon as anything differs; false means the device
            // already matches and the command has nothing to do.
            if (Device.Name != DeviceName)
            {
                return true;
            }

            if (Device.DeviceTypeId != DeviceTypeId)
            {
                return true;
            }

            // Only articles flagged as power supplies are compared; each must already have the
            // target Mlfb and be marked as ordered.
            foreach (var powerSupply in Device.GetArticlesAllWithOrderOnly<Article>(SolutionGraph, false).Where(Dc24VoltNetworkHelper.IsPowerSupply))
            {
                if (powerSupply.Mlfb != Mlfb)
                {
                    return true;
                }

                if (!powerSupply.IsOrder)
                {
                    return true;
                }
            }

            foreach (var property in Properties)
            {
                if (!Device.ContainsKey(property.Key))
                {
                    return true;
                }

                // It was assumed that each device property is a string, because each device property is stored as string in the binary.
                if (Device[property.Key] is not string)
                {
                    return true;
                }

                if (((string)Device[property.Key]) != property.Value)
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Should be overridden by derived classes to execute business logic related stuff.
        /// </summary>
        protected override CommandResult ExecuteInternal(object parameter)
        {
            Device.Name = DeviceName;
            Device.DeviceTypeId = DeviceTypeId;

            // The order flag of each power supply follows the device, not the Properties.
            foreach (var item in Device.GetArticlesAllWithOrderOnly<Article>(SolutionGraph, false)
                .Where(Dc24VoltNetworkHelper.IsPowerSupply))
            {
                item.Mlfb = Mlfb;
                item.IsOrder = Device.IsOrder;
            }

            foreach (var property in Properties)
            {
                Device[property.Key] = property.Value;
            }

            // Redundancy modules that were created by hand are removed before the conversion runs.
            SolutionGraph.Remove(Dc24VoltNetworkHelper.GetManuallyCreatedRedundancyModules(SolutionGraph, Device));

            // The conversion runs last so it sees the new name, type, Mlfb and properties.
            var powerSupplyConverter = new PowerSupplyConverter(SolutionGraph, ProductService);
            powerSupplyConverter.Convert(Device);

            var facts = new List<IIdentifiable<string>> { Device };
            var transactionContext = new TransactionContext(Update);

            return(new CommandResult { Facts = facts, TransactionContext = transactionContext });
        }
    }
}
