// Missing from the first commit: the handler of the update progress (its extension methods call it with ProgressEventArgs).
namespace Cyravex.SelectionTool.Platform.Siemens.Update;

public delegate void UpdateProgressEventHandler(ProgressEventArgs args);
