/*
 * Enums distinguishing file sources and the load and save operations.
 */
namespace Cyravex.SelectionTool.Program.Modules.SolutionLoadSave.ValueObjects
{
	public enum FileTypes
	{
		Cloud,
		Local,
		Unknown,
		Recent
	}

	public enum LoadSaveActions
	{
		Open,
		Save,
		SaveAs,
		Close
	}
}
