/*
 * Assigns an article to a configuration option through ConfigurationOptionHelper and reports the
 * article's parent device as the only fact.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Messaging;
using Cyravex.Transaction;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
	public class AssignToConfigurationOptionCommand : BusinessCommand
	{
		private const string ActionTextId = "SGA.AssignToConfigurationOption";

		public Article Article { get; set; }

		[IgnoreDataMember]
		protected override string CommandActionContext => ActionTextId;

		public ConfigurationOption ConfigurationOption { get; set; }

		protected override void ActionAfterTransactionContextAction()
		{
		}

		protected override bool CanExecuteInternal(object parameter)
		{
			return true;
		}

		/// <summary>
		/// Unlike the port and interface commands, a missing property throws a CommandException
		/// that names it, instead of returning false.
		/// </summary>
		protected override bool CheckExecuteParameter(object parameter)
		{
			if (null == Article)
			{
				throw new CommandException("Article not set as command property");
			}
			if (null == ConfigurationOption)
			{
				throw new CommandException("ConfigurationOption not set as command property");
			}
			return true;
		}

		protected override CommandResult ExecuteInternal(object parameter)
		{
			ConfigurationOptionHelper.AssignToConfigurationOption(SolutionGraph, ConfigurationOption, Article);
			// The parent Device is looked up after the assignment and becomes the only fact.
			Device parent = SolutionGraph.GetParent<Device>(Article);
			// No created or undo messages are attached; the transaction is identified only by its
			// action text.
			return new CommandResult
			{
				Facts = new List<Device> { parent },
				TransactionContext = new TransactionContext("SGA.AssignToConfigurationOption", (IMessage)null, (IMessage)null)
			};
		}
	}
}
