namespace Desktop.Multiaxis.UI.Interfaces;

/// <summary>
/// Modal dialogs for converting an axis between single, coupled, multi and extra-low-voltage kinds
/// and for moving it into a multi-axis group; each returns whether the user confirmed (impl 189 MultiAxisDialogs).
/// </summary>
public interface IMultiAxisDialogs
{
	bool SingleAxisToCoupledSingleAxisDialog(string currentAxisId);

	bool CoupledSingleAxisToSingleAxisDialog(string currentAxisId);

	bool CoupledSingleAxisToExtraLowVoltageSingleAxisDialog(string currentAxisId);

	bool SingleAxisToMultiAxisDialog(string currentAxisId);

	bool MultiAxisToSingleAxisDialog(string currentAxisId);

	bool MultiAxisToExtraLowVoltageSingleAxisDialog(string currentAxisId);

	bool PmbToMultiAxisDialog(string currentAxisId);

	void ShowWarningMessage();
}
