namespace Desktop.Multiaxis.UI.Interfaces;

/// <summary>Actions of a modal dialog view model, wired to its OK and Cancel commands.</summary>
public interface IModalActions
{
	void Ok();

	bool OkCanExecute();

	void Cancel();
}
