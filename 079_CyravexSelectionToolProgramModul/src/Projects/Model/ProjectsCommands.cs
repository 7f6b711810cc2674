/*
 * Actions on project devices and groups, including clipboard copy and paste.
 */
namespace Cyravex.SelectionTool.Program.Modules.Projects.Model
{
	internal enum ProjectsCommands
	{
		NewDevice,
		OpenDevice,
		NewGroup,
		OpenGroup,
		EditGroup,
		Copy,
		Paste,
		Remove
    }
}
