using System.IO;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Logging;
using Cyravex.ServiceLocation;
using Cyravex.Text;
using Cyravex.Base.Text;
using Cyravex.Data;
using Cyravex.IO;

namespace Cyravex.Base.Prism.SelectionTool.Export;

/// <summary>Provides static export operations for order items.</summary>
public static class CsvOrderExport
{
	/// <summary>
	/// Character which should be set as separator between the csv content
	/// </summary>
	private const string CsvElementSeparator = "\t";

	/// <summary>
	/// Creates the CSV file.
	/// </summary>
	/// <param name="csvService">DI instance of the csv service</param>
	/// <param name="dataTable">Data table with the content of the csv.</param>
	/// <param name="fileName">Path and name of the resulting file.</param>
	/// <param name="openFile">Optional parameter if the file should be opened after creation.</param>
	/// <returns>Operation success as bool</returns>
	[SuppressMessage("Info Code Smell", "S2486:Generic exceptions should not be ignored", Justification = "if the user closes the excel file, than the thread is closed and this have to be executed.")]
	public static bool CreateCvsFile(ICsvService csvService, DataTable dataTable, string fileName, bool openFile = true)
	{
		// Without a csv service nothing can be written, so the export reports failure instead of
		// throwing.
		if (csvService == null)
		{
			return false;
		}

		IServiceLocator serviceLocation = ServiceLocator.Current;
		// The writer and its columns are built before the try block, so exceptions from creating
		// them or writing rows are not caught here and reach the caller.
		CsvWriter<DataRow> csvWriter = GetBaseCsvContainer(csvService, dataTable, fileName);
		csvService.WriteCsvFileContent(csvWriter, dataTable.Rows.ToList());
		try
		{
			// Content is written as UTF-16 (Encoding.Unicode). With the tab separator this lets a
			// spreadsheet program split the columns on open.
			csvService.FinishCsvWriter(csvWriter, System.Text.Encoding.Unicode);
			if (openFile)
			{
				// Opening the file happens inside the try, so an IO failure while starting the
				// viewer is also reported as failure.
				ProcessHelper.StartProcess(fileName);
			}

			return true;
		}
		catch (IOException exception)
		{
			// The waiting popup is stopped first so the warning box is not hidden behind it.
			serviceLocation.GetInstance<IInfoWaitingPopUpService>().StopWaitingPopUp();
			ITextAppComponent localeText = serviceLocation.GetInstance<ITextAppComponent>();
			System.Windows.MessageBox.Show(
				localeText.GetText("PDF.EXP.WarningText"),
				localeText.GetText("PDF.EXP.WarningCap"),
				System.Windows.MessageBoxButton.OK,
				System.Windows.MessageBoxImage.Warning);
			GLog.Error(exception, typeof(CsvOrderExport).FullName!);
		}
		catch (Exception exception)
		{
			GLog.Error(exception, typeof(CsvOrderExport).FullName!);
		}

		// Reached only after a caught exception; success returns earlier.
		return false;
	}

	/// <summary>
	/// Creates the CSV file.
	/// </summary>
	/// <param name="csvService">DI instance of the csv service</param>
	/// <param name="dataTable">Data table with the content of the csv.</param>
	/// <returns>Stream with csv content</returns>
	public static Stream CreateCvsStream(ICsvService csvService, DataTable dataTable)
	{
		// Unlike the file variant, a missing service throws here instead of returning false.
		System.ArgumentNullException.ThrowIfNull(csvService, nameof(csvService));
		CsvWriter<DataRow> csvWriter = GetBaseCsvContainer(csvService, dataTable);
		return csvService.WriteCsvStream(csvWriter, dataTable.Rows.ToList());
	}

	private static CsvWriter<DataRow> GetBaseCsvContainer(ICsvService csvService, DataTable dataTable, string? fileName = null)
	{
		CsvWriter<DataRow> csvWriter = csvService.CreateCsvWriter<DataRow>(fileName, true, CsvElementSeparator);
		int columnCount = dataTable.Columns.Count;
		for (int i = 0; i < columnCount; i++)
		{
			// The loop index is copied so each column lambda keeps its own index. Capturing i
			// directly would leave every column reading the final value of i.
			int columnindex = i;
			// Each value is read by position, so the column order here must match the order of the
			// row ItemArray.
			csvService.CreateCsvColumn(csvWriter, dataTable.Columns[i].ColumnName, x => x.ItemArray[columnindex].ToString());
		}

		return csvWriter;
	}
}
