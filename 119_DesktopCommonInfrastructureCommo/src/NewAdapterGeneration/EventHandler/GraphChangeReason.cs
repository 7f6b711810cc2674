/*
 * Lists why the graph changed: undo, redo, edit, file open or new.
 */
namespace Desktop.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler;

public enum GraphChangeReason
{
	Undo,
	Redo,
	Change,
	FileOpen,
	FileNew
}
