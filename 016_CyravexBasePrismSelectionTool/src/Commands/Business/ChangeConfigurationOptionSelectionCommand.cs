/*
 * Sets a configuration option's selected state from a boolean command parameter and reports the
 * device as the changed fact. The ConfigurationOption property must be set before execution, and
 * the same action text names both the action context and the transaction.
 */
namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
    using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Transaction;
    using System;

    /// <summary>
    /// Command that selects an option
    /// </summary>
    public class ChangeConfigurationOptionSelectionCommand : BusinessCommand
    {
        /// <summary>
        /// Used as both the command action context and the transaction context name, so the two
        /// always match.
        /// </summary>
        private const string ActionTextId = "SGA.ChangeConfigurationOptionSelectionCommand";

        //----------------------------------------------------------------------
        protected override string CommandActionContext => ActionTextId;

        /// <summary>
        /// Must be set before execution; CheckExecuteParameter throws a CommandException when it is
        /// null.
        /// </summary>
        public ConfigurationOption ConfigurationOption { get; set; }

        /// <summary>
        /// Gets or Sets the device for which is configured.
        /// </summary>
        /// <value>
        /// The current device.
        /// </value>
        public Device Device { get; set; }

        //----------------------------------------------------------------------
        protected override void ActionAfterTransactionContextAction()
        {
        }

        //----------------------------------------------------------------------
        protected override bool CanExecuteInternal(object parameter)
        {
            // Execution is always allowed here; the precondition on ConfigurationOption is checked
            // in CheckExecuteParameter instead.
            return true;
        }

        //----------------------------------------------------------------------
        protected override bool CheckExecuteParameter(object parameter)
        {
            if (null == ConfigurationOption)
            {
                throw new CommandException("ConfigurationOption not set as command property");
            }

            return true;
        }

        //----------------------------------------------------------------------
        protected override CommandResult ExecuteInternal(object parameter)
        {
            // The parameter must be a boxed bool: null throws ArgumentNullException, and any other
            // type, such as the string "true", throws ArgumentException naming the actual type.
            ArgumentNullException.ThrowIfNull(parameter);
            if (parameter is not bool)
            {
                throw new ArgumentException($"Expected Type: Boolean, Actual Type: {parameter.GetType()}", nameof(parameter));
            }

            ConfigurationOption.Selected = (bool) parameter;
            // Device is reported as the changed fact rather than the option; if Device is unset,
            // Facts holds a single null entry.
            return new CommandResult()
            {
                Facts = [Device],
                TransactionContext = new TransactionContext(ActionTextId)
            };
        }
    }
}
