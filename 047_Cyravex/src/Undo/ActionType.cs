/*
 * Kind of change a recorded XML edit made; the XML inverse action switches on it to decide how to
 * undo.
 */
namespace Cyravex.Undo
{
	public enum ActionType
	{
		Add,
		Change,
		Remove
	}
}
