/*
 * Routes an open, save or save-as request to the load/save service and remembers whether the user
 * cancelled it. CanExecute and Execute resolve the action the same way: an explicit parameter
 * wins, otherwise the ProjectAction property is used, and the value's text is parsed into
 * ProjectActions. Opening is always allowed, while both save variants need a non-empty solution
 * graph.
 */
using System;
using System.Diagnostics;
using System.Windows;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using Cyravex.Base.Prism.SelectionTool.LoadSave;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Logging;
namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
	public class ShowLoadSaveCommand : ApplicationCommand
	{
		/// <summary>
		/// Resolved once in the constructor and reused for every Execute call on this instance.
		/// </summary>
		private readonly ILoadSave _loadSave;
		/// <summary>
		/// Set to true when the service reports Canceled and never reset here, so it stays true for
		/// the rest of this instance's life.
		/// </summary>
		public bool IsCancel { get; private set; }
		public ProjectActions? ProjectAction { get; set; }
		public TargetPlatform PreferTargetPlatform { get; set; }
		public ShowLoadSaveCommand()
		{
			_loadSave = ServiceLocator.GetInstance<ILoadSave>();
		}
		public override bool CanExecute(object parameter)
		{
			if (parameter == null)
			{
				parameter = ProjectAction;
			}
			// Parsing goes through ToString, so both an enum value and its name text such as
			// "Save" are accepted; when parameter and ProjectAction are both null the parse fails
			// and a CommandException is thrown.
			if (!Enum.TryParse<ProjectActions>(parameter?.ToString(), out var result))
			{
				throw new CommandException($"Invalid type of project action (VALUE: '{parameter}')");
			}
			// A numeric text such as "7" parses even without a matching member and then falls to
			// the default arm, which throws.
			return result switch
			{
				ProjectActions.Open => true, 
				ProjectActions.Save => !SolutionGraph.IsEmpty(), 
				ProjectActions.SaveAs => !SolutionGraph.IsEmpty(), 
				_ => throw new ArgumentOutOfRangeException(), 
			};
		}
		public override void Execute(object parameter)
		{
			if (parameter == null)
			{
				parameter = ProjectAction;
			}
			if (!Enum.TryParse<ProjectActions>(parameter?.ToString(), out var result))
			{
				throw new CommandException($"Invalid type of project action (VALUE: '{parameter}')");
			}
			// Only the Canceled result changes state; any other result leaves IsCancel as it was.
			if (_loadSave.Process(result, PreferTargetPlatform) == LoadSaveResult.Canceled)
			{
				IsCancel = true;
			}
		}
	}
}
