/*
 * Reads and writes spreadsheet content through a C1XLBook, for Excel or CSV files on disk or for
 * streams. Reads load the whole book through GetAndLoadFile. They then take the sheet named in the
 * settings, or for some non-Excel input every sheet with the last one winning, and return it as a
 * string grid or a DataTable. This happens either directly or in a background task that reports
 * through a callback and ReadCompleted. Writes validate the settings, fill one sheet per DataTable
 * in parallel tasks, then save once to the target path or to a new MemoryStream in ResultStream.
 */
using C1.WPF.Excel;
using Cyravex.IO;
using Cyravex.IO.Excel;
using Cyravex.IO.Excel.ValueObjects;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace Cyravex.Windows.Extensions.ComponentOne.Excel

{
    /// <summary>
    ///     This class provides functionality for using a Excel files.
    /// </summary>
    public class ExcelFile : IExcelFile
    {
        #region Static Fields and Constants

        /// <summary>
        /// C# string equality is ordinal and case-sensitive, so only a lower-case ".xlsx" extension
        /// selects the OpenXml loader; ".XLSX" or ".xls" fall through to FileFormat.Default.
        /// </summary>
        private const string XlsxExtension = ".xlsx";

        #endregion

        #region Methods

        /// <summary>
        /// Throws on the first problem it finds, before any book is built. There must be at least
        /// one table. File targets need a path, and an update (AsNewExcel false) needs the file to
        /// exist. An existing file must not be reported open by PathHelper.IsOpen. Stream targets
        /// skip all path checks, and any other TargetType throws ArgumentOutOfRangeException.
        /// </summary>
        private void CheckWriteSettings(WriteExcelSettings settings)
        {
            ArgumentNullException.ThrowIfNull(settings);
            if (settings.DataToWrite == null || settings.DataToWrite.Tables.Count < 1)
            {
                throw new ArgumentException("settings contains no data to write", nameof(settings));
            }

            switch (settings.TargetType)
            {
                case FileType.CSV:
                case FileType.Excel:
                    if (string.IsNullOrEmpty(settings.TargetPath))
                    {
                        throw new ArgumentException("settings contains no valid file path", nameof(settings));
                    }

                    if (!settings.AsNewExcel && !File.Exists(settings.TargetPath))
                    {
                        throw new FileNotFoundException(
                            "For the update of excel content the file could not be found.",
                            settings.TargetPath);
                    }

                    // Checked for new workbooks too, since Save may still write over an existing
                    // file at this path when OverrideContent is set.
                    if (File.Exists(settings.TargetPath) && PathHelper.IsOpen(settings.TargetPath))
                    {
                        throw new Exception("The process can not access the file '" + settings.TargetPath +
                                            "' access, because it is used by another process");
                    }

                    break;
                case FileType.Stream:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(settings), settings.TargetType, "unknown file typ");
            }
        }

        /// <summary>
        /// Returns null instead of throwing when the path is empty or no file exists there, so
        /// callers must cope with a null book. CSV content goes into the first sheet of a fresh
        /// book, and Excel content picks its format from the extension. Every failure inside,
        /// including an unsupported FileType such as Stream, is rethrown as ExcelException with the
        /// original as inner exception.
        /// </summary>
        private C1XLBook? GetAndLoadFile(string filePath, FileType fileType)
        {
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                return null;
            }

            try
            {
                using var fileStream = new FileStream(path: filePath, mode: FileMode.Open, access: FileAccess.Read);
                var xlBook = new C1XLBook();

                switch (fileType)
                {
                    case FileType.CSV:
                        // Relies on a new C1XLBook starting with a sheet at index 0; WriteNew
                        // clears that default sheet, whereas this path fills it.
                        xlBook.Sheets[0].LoadCsv(fileStream);
                        break;
                    case FileType.Excel:
                        var fileInfo = new System.IO.FileInfo(filePath);
                        xlBook.Load(fileStream,
                            fileInfo.Extension == XlsxExtension
                                ? FileFormat.OpenXml
                                : FileFormat.Default,
                            true);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(fileType), fileType, "unknown file typ");
                }

                fileStream.Close();
                fileStream.Dispose();

                return xlBook;
            }
            catch (Exception exception)
            {
                throw new ExcelException(
                    $"Could not read file content as excel datas. Look at inner exception: {exception}", exception);
            }
        }

        /// <summary>
        /// Stream counterpart of the loader: null gives null, CSV fills the first sheet, and both
        /// Excel and Stream are read as OpenXml. The stream is neither repositioned nor disposed
        /// here, so the caller keeps ownership of it. Failures become ExcelException.
        /// </summary>
        private C1XLBook? GetAndLoadFile(Stream? stream, FileType fileType)
        {
            if (stream == null)
            {
                return null;
            }

            try
            {
                var xlBook = new C1XLBook();

                switch (fileType)
                {
                    case FileType.CSV:
                        xlBook.Sheets[0].LoadCsv(stream);
                        break;
                    case FileType.Excel:
                    case FileType.Stream:
                        xlBook.Load(stream, FileFormat.OpenXml, true);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(fileType), fileType, "unknown file typ");
                }

                return xlBook;
            }
            catch (Exception exception)
            {
                throw new ExcelException(
                    $"Could not read stream content as excel datas. Look at inner exception: {exception}", exception);
            }
        }

        /// <summary>
        /// Returns the sheet with the given name, or appends a new one that keeps its default name
        /// when sheetName is null or empty. A null book throws ArgumentNullException, which is how
        /// a missing file surfaces in WriteMigratedDataToExistingFile.
        /// </summary>
        private XLSheet GetSheet(C1XLBook xlBook, string sheetName)
        {
            ArgumentNullException.ThrowIfNull(xlBook);
            if (xlBook.Sheets.Contains(sheetName))
            {
                return xlBook.Sheets[sheetName];
            }

            XLSheet sheet = xlBook.Sheets.Add();

            if (!string.IsNullOrEmpty(sheetName))
            {
                sheet.Name = sheetName;
            }

            return sheet;
        }

        /// <summary>
        /// Used only by ReadFileAsync and its continuations, after the callback has run; the
        /// synchronous ReadFile never raises ReadCompleted.
        /// </summary>
        private void RaiseReadComplete(ExcelResult excelResult)
        {
            ReadCompleted?.Invoke(excelResult);
        }

        /// <summary>
        /// For Excel input only the sheet whose name equals SheetName qualifies; for any other type
        /// every sheet does, so the last sheet in the book is the one returned. When nothing
        /// matches, the result carries a null array. A null book throws here, inside ReadFile's
        /// try, and so comes back as an error result.
        /// </summary>
        private ExcelResult ReadDataAs2DArray(ReadExcelSettings settings, C1XLBook xlBook)
        {
            string?[,]? array2D = null;

            foreach (XLSheet sheet in xlBook.Sheets.OfType<XLSheet>())
            {
                if (settings.SheetName == sheet.Name || settings.FileType != FileType.Excel)
                {
                    array2D = ReadDataAs2DArray(sheet);
                }
            }

            var excelResult = new ExcelResult(array2D, (DataTable?)null);
            return excelResult;
        }

        /// <summary>
        /// Walks column by column and turns missing text into empty strings. The counter rises once
        /// per cell up to rows times columns; a 3-row, 2-column sheet raises ReadCellCounterChanged
        /// six times, from (1, 6) to (6, 6).
        /// </summary>
        private string[,] ReadDataAs2DArray(XLSheet sheet)
        {
            var readCounter = 0;

            var array2D = new string[sheet.Rows.Count, sheet.Columns.Count];
            int upperBoundRow = array2D.GetUpperBound(0);
            int upperBoundColumn = array2D.GetUpperBound(1);
            int maxDatas = sheet.Columns.Count * sheet.Rows.Count;

            for (var indexColumn = 0; indexColumn <= upperBoundColumn; indexColumn++)
            {
                for (var indexRow = 0; indexRow <= upperBoundRow; indexRow++)
                {
                    string? textToCopy = sheet[indexRow, indexColumn].Text;
                    array2D[indexRow, indexColumn] = textToCopy?.ToString() ?? string.Empty;
                    ReadCellCounterChanged?.Invoke(++readCounter, maxDatas);
                }
            }

            return array2D;
        }

        /// <summary>
        /// Only the sheet scan runs in the task, and the method returns before it finishes. The
        /// continuation calls the callback and then raises ReadCompleted on its own thread rather
        /// than the caller's, so UI callers must marshal back themselves. A fault, including one
        /// caused by a null book, becomes an ExcelResult holding the task's AggregateException.
        /// </summary>
        private void ReadDataAs2DArrayAsync(ReadExcelSettings settings, Action<ExcelResult> callback, C1XLBook xlBook)
        {
            Task.Factory.StartNew(() =>
            {
                string?[,]? array2D = null;

                foreach (XLSheet sheet in xlBook.Sheets.OfType<XLSheet>())
                {
                    if (settings.SheetName == sheet.Name || settings.FileType != FileType.Excel)
                    {
                        array2D = ReadDataAs2DArray(sheet);
                    }
                }

                return array2D;
            }).ContinueWith(result =>
            {
                // IsFaulted is tested first because reading Result of a faulted task would rethrow
                // inside the continuation.
                var excelResult = result.IsFaulted
                    ? new ExcelResult(result.Exception)
                    : new ExcelResult(result.Result, (DataTable?)null);
                callback(excelResult);
                RaiseReadComplete(excelResult);
            });
        }

        /// <summary>
        /// Column names come from the text of row 0 and data rows from row 1 onward, so an n-row
        /// sheet yields n - 1 DataTable rows. DataColumnCollection.Add throws
        /// DuplicateNameException when two header cells share a name. The progress counter starts
        /// at Rows.Count + 1; with 10 rows and 4 columns the first report is (12, 40).
        /// </summary>
        private DataTable ReadDataAsDataTable(XLSheet sheet)
        {
            var dataTable = new DataTable();
            int maxDatas = sheet.Columns.Count * sheet.Rows.Count;

            var readCounter = sheet.Rows.Count + 1;

            for (var index = 0; index <= sheet.Columns.Count - 1; index++)
            {
                dataTable.Columns.Add(sheet[0, index].Text);
            }


            for (var row = 1; row <= sheet.Rows.Count - 1; row++)
            {
                DataRow dataRow = dataTable.NewRow();

                for (var column = 0; column <= sheet.Columns.Count - 1; column++)
                {
                    string? textToCopy = sheet[row, column].Text;
                    dataRow[column] = textToCopy?.ToString() ?? string.Empty;
                    ReadCellCounterChanged?.Invoke(++readCounter, maxDatas);
                }

                dataTable.Rows.Add(dataRow);
            }

            return dataTable;
        }

        /// <summary>
        /// Stream input here must also match SheetName, so only CSV takes every sheet, the last one
        /// winning. When no sheet matches, the result holds an empty DataTable rather than null.
        /// </summary>
        private ExcelResult ReadDataAsDataTable(ReadExcelSettings settings, C1XLBook xlBook)
        {
            var dataTable = new DataTable();

            foreach (XLSheet sheet in xlBook.Sheets.OfType<XLSheet>())
            {
                if (settings.SheetName == sheet.Name ||
                    (settings.FileType != FileType.Excel && settings.FileType != FileType.Stream))
                {
                    dataTable = ReadDataAsDataTable(sheet);
                }
            }

            var excelResult = new ExcelResult((string[,]?)null, dataTable);
            return excelResult;
        }

        /// <summary>
        /// Here only Excel input is matched by SheetName, so Stream and CSV input both take every
        /// sheet and return the last. A faulted task yields an error result holding its
        /// AggregateException.
        /// </summary>
        private void ReadDataAsDataTableAsync(ReadExcelSettings settings, Action<ExcelResult> callback,
            C1XLBook xlBook)
        {
            Task.Factory.StartNew(() =>
            {
                var table = new DataTable();

                foreach (XLSheet sheet in xlBook.Sheets.OfType<XLSheet>())
                {
                    if (settings.SheetName == sheet.Name || settings.FileType != FileType.Excel)
                    {
                        table = ReadDataAsDataTable(sheet);
                    }
                }

                return table;
            }).ContinueWith(result =>
            {
                var excelResult = result.IsFaulted
                    ? new ExcelResult(result.Exception)
                    : new ExcelResult((string[,]?)null, result.Result);

                callback(excelResult);
                RaiseReadComplete(excelResult);
            });
        }

        /// <summary>
        /// The book is disposed at the end, so it cannot be used afterwards. File targets refuse to
        /// overwrite an existing file unless OverrideContent is set. Stream targets never write
        /// into a caller's stream. Instead ResultStream is replaced by a new MemoryStream with
        /// OpenXml content, rewound to 0 for immediate reading. An already present stream is an
        /// error unless OverrideContent is set.
        /// </summary>
        private void Save(WriteExcelSettings settings, C1XLBook xlBook)
        {
            switch (settings.TargetType)
            {
                case FileType.CSV:
                case FileType.Excel:
                    xlBook.UseTempStorage = false;

                    if (File.Exists(settings.TargetPath) && !settings.OverrideContent)
                    {
                        throw new Exception(
                            $"The file '{settings.TargetPath}' already exists. Use settings '{nameof(WriteExcelSettings.OverrideContent)}' for override existing file.");
                    }

                    xlBook.Save(settings.TargetPath);
                    break;
                case FileType.Stream:
                    xlBook.UseTempStorage = false;

                    if (settings.ResultStream != null && !settings.OverrideContent)
                    {
                        throw new Exception(
                            $"The target stream already filled. Use settings '{nameof(WriteExcelSettings.OverrideContent)}' for override existing stream.");
                    }

                    settings.ResultStream = new MemoryStream();

                    xlBook.Save(settings.ResultStream, FileFormat.OpenXml);
                    settings.ResultStream.Position = 0;

                    break;
                default:
                    throw new Exception($"Unknown format for writing excel file ('{settings.TargetType}')");
            }

            xlBook.Dispose();
        }

        /// <summary>
        /// Writes row 0: one new sheet column per DataColumn, all sharing the header style.
        /// Hyperlink columns get display text, a link and an optional comment. Comment columns get
        /// display text and an optional comment, and any other column shows its ColumnName.
        /// </summary>
        private void WriteColumns(XLSheet sheet, DataTable datas, WriteExcelSettings settings)
        {
            XLStyle style = ExcelStylingHelper.GetStylingForHeader(sheet, settings);

            foreach (DataColumn column in datas.Columns)
            {
                XLColumn cellRangeColumn = sheet.Columns.Add();
                // WriteDatas clears the sheet's columns first, so this is the index of the column
                // just appended.
                int index = sheet.Columns.IndexOf(cellRangeColumn);
                sheet[0, index].Style = style;
                if (column is HyperlinkColumn hyperLinkColumn)
                {
                    sheet[0, index].Value = hyperLinkColumn.DisplayText;
                    sheet[0, index].Hyperlink = hyperLinkColumn.Path;
                    if (hyperLinkColumn.HasComment)
                    {
                        AddComment(hyperLinkColumn, sheet, 0, index);
                    }
                }
                else if (column is CommentColumn commentColumn)
                {
                    sheet[0, index].Value = commentColumn.DisplayText;

                    if (commentColumn.HasComment)
                    {
                        AddComment(commentColumn, sheet, 0, index);
                    }
                }
                else
                {
                    sheet[0, index].Value = column.ColumnName;
                }
            }
        }

        /// <summary>
        /// Columns and rows are cleared first, so an updated sheet ends up holding exactly the
        /// table's content and nothing of its old cells. Runs inside one task per sheet started by
        /// WriteNew and WriteUpdate, reporting progress under the sheet name. Auto-sizing and
        /// StyleApplicator run only after every cell is written.
        /// </summary>
        private void WriteDatas(XLSheet sheet, DataTable datas, WriteExcelSettings settings)
        {
            ArgumentNullException.ThrowIfNull(sheet);
            ArgumentNullException.ThrowIfNull(datas);


            sheet.Columns.Clear();
            sheet.Rows.Clear();

            if (settings.LockedSheets.Contains(sheet.Name))
            {
                sheet.Locked = true;
            }

            if (settings.ColumnHeaderVisible)
            {
                WriteColumns(sheet, datas, settings);
            }

            // The header counts as already written even when hidden. With 3 columns and 4 rows,
            // maxDatas is 15, the counter starts at 3 and the last data cell reports 15.
            var maxDatas = datas.Columns.Count * (datas.Rows.Count + 1);
            var writeCounter = datas.Columns.Count;

            XLStyle evenContent = ExcelStylingHelper.GetStylingForContent(sheet, settings, false);
            XLStyle unevenContent = ExcelStylingHelper.GetStylingForContent(sheet, settings, true);

            for (var row = 0; row < datas.Rows.Count; row++)
            {
                // Data row 0 takes the even style (GetStylingForContent with false), row 1 the
                // uneven one, and so on.
                XLStyle stylingContent = row % 2 == 0 ? evenContent : unevenContent;
                DataRow dataRow = datas.Rows[row];
                sheet.Rows.Add();
                // With a visible header the data start at sheet row 1, otherwise at row 0.
                int actualRowIndex = row + (settings.ColumnHeaderVisible ? 1 : 0);

                for (var column = 0; column < dataRow.ItemArray.Length; column++)
                {
                    XLCell cell = sheet[actualRowIndex, column];
                    cell.Style = stylingContent;
                    writeCounter++;

                    object cellValue = dataRow.ItemArray[column];
                    if (cellValue is HyperlinkCell hyperlinkCell)
                    {
                        cell.Value = hyperlinkCell.DisplayText;
                        cell.Hyperlink = hyperlinkCell.Path;
                        cell.Style = ExcelStylingHelper.GetHyperlinkFont(sheet, settings, stylingContent);
                        if (hyperlinkCell.HasComment)
                        {
                            AddComment(cellValue as CommentCell, sheet, actualRowIndex, column);
                        }
                    }
                    else if (cellValue is CommentCell commentCell)
                    {
                        cell.Value = commentCell.DisplayText;
                        if (commentCell.HasComment)
                        {
                            AddComment(cellValue as CommentCell, sheet, actualRowIndex, column);
                        }
                    }
                    else if (cellValue is PriceCell priceCell)
                    {
                        cell.Value = priceCell.Price;
                        // The cell still points at one of the two shared row styles, so the style
                        // is cloned before its Format changes; setting Format directly would alter
                        // every cell using that style.
                        cell.Style = cell.Style.Clone();
                        // A number format with thousands grouping, two decimals and a trailing
                        // euro sign.
                        cell.Style.Format = "#,##0.00\\ \"€\"";
                    }
                    else
                    {
                        cell.Value = cellValue;
                    }

                    WriteCellCounterChanged?.Invoke(sheet.Name, writeCounter, maxDatas);
                }
            }

            // A null StylesContainer skips auto-sizing.
            if (settings.StylesContainer is not null && settings.StylesContainer.AutoFit)
            {
                ExcelStylingHelper.AutoSizeColumns(sheet);
            }

            var styleApplicator = new StyleApplicator();
            styleApplicator.ApplyStyles(settings, sheet);
        }

        /// <summary>
        /// Attaches the author and text to the given cell, then sets a comment text box rectangle
        /// from fixed offsets and the given width and height, 2000 by 2500 by default.
        /// </summary>
        private void AddComment(CommentColumn commentCell, XLSheet sheet, int rowIndex, int columnIndex,
            int commentHeight = 2500, int commentWodth = 2000)
        {
            sheet.Comments.Add(rowIndex, columnIndex, commentCell.Author, commentCell.Comment);
            ((XLShape)sheet.Comments[0].TextBox).Rectangle = new Rect(2300, 5000, commentWodth, commentHeight);
        }

        private void AddComment(CommentCell commentCell, XLSheet sheet, int rowIndex, int columnIndex,
            int commentHeight = 2500, int commentWodth = 2000)
        {
            sheet.Comments.Add(rowIndex, columnIndex, commentCell.Author, commentCell.Comment);
            ((XLShape)sheet.Comments[0].TextBox).Rectangle = new Rect(2300, 5000, commentWodth, commentHeight);
        }

        /// <summary>
        /// Writes only the last three table columns. With 5 columns, skippedColumns is 2 and
        /// columns 2, 3 and 4 are written as ToString text, from sheet row 1 down. The book is
        /// saved back to the same path without an override check and then disposed.
        /// </summary>
        private void WriteMigratedDataToExistingFile(DataTable dataToWrite, string filePath, FileType fileType,
            string sheetName)
        {
            var maxDatas = dataToWrite.Rows.Count * 3;
            // Progress runs against three cells per row with the counter starting at 4, so the
            // first report is 5.
            var writeCounter = 4;

            C1XLBook? xlBook = GetAndLoadFile(filePath, fileType);
            XLSheet? sheet = GetSheet(xlBook, sheetName);

            int skippedColumns = dataToWrite.Columns.Count - 3;

            // Only a sheet narrower than the table gains columns, one per written column and named
            // after the matching table column. A 2-column sheet and a 5-column table gain columns
            // 2, 3 and 4.
            if (sheet.Columns.Count < dataToWrite.Columns.Count)
            {
                for (int newColumnIndex = skippedColumns;
                     newColumnIndex <= dataToWrite.Columns.Count - 1;
                     newColumnIndex++)
                {
                    sheet.Columns.Add();
                    sheet[0, sheet.Columns.Count - 1].Value =
                        dataToWrite.Columns[newColumnIndex].ColumnName;
                }
            }

            for (var columnIndex = skippedColumns; columnIndex <= dataToWrite.Columns.Count - 1; columnIndex++)
            {
                for (var rowIndex = 0; rowIndex <= dataToWrite.Rows.Count - 1; rowIndex++)
                {
                    sheet[rowIndex + 1, columnIndex].Value = dataToWrite.Rows[rowIndex].ItemArray[columnIndex]
                        .ToString();
                    WriteCellCounterChanged?.Invoke(sheet.Name, ++writeCounter, maxDatas);
                }
            }

            xlBook.Save(path: filePath);
            xlBook.Dispose();
        }

        /// <summary>
        /// Uses the first table only and the book's default first sheet, renamed to the table name
        /// when one is set. Row 0 holds the column names and data follow from row 1 as ToString
        /// text, so DBNull becomes an empty string. File targets are saved and then read back into
        /// ResultStream, giving the caller both the file and an in-memory copy. The book is
        /// disposed at the end.
        /// </summary>
        private void WriteMigratedDataToNewFile(WriteExcelSettings settings)
        {
            DataTable dataToWrite = settings.DataToWrite.Tables[0];

            // With 2 data rows and 3 columns, maxDatas is 9 and, starting from 1, the last data
            // cell reports 7.
            var maxDatas = (dataToWrite.Rows.Count + 1) * dataToWrite.Columns.Count;
            var writeCounter = 1;
            var xlBook = new C1XLBook();
            XLSheet sheet = xlBook.Sheets[0];

            sheet.Name = string.IsNullOrEmpty(dataToWrite.TableName) ? sheet.Name : dataToWrite.TableName;

            foreach (object? column in dataToWrite.Columns)
            {
                sheet.Columns.Add();
                sheet[0, sheet.Columns.Count - 1].Value = column.ToString();
            }

            for (var indexRow = 0; indexRow <= dataToWrite.Rows.Count - 1; indexRow++)
            {
                sheet.Rows.Add();
            }

            for (var columnIndex = 0; columnIndex <= dataToWrite.Columns.Count - 1; columnIndex++)
            {
                for (var rowIndex = 0; rowIndex <= dataToWrite.Rows.Count - 1; rowIndex++)
                {
                    sheet[rowIndex + 1, columnIndex].Value = dataToWrite.Rows[rowIndex].ItemArray[columnIndex]
                        .ToString();
                    WriteCellCounterChanged?.Invoke(sheet.Name, ++writeCounter, maxDatas);
                }
            }

            switch (settings.TargetType)
            {
                case FileType.CSV:
                case FileType.Excel:
                    xlBook.Save(settings.TargetPath);
                    // Copies the just-saved file into a new MemoryStream, rewound to 0 for the
                    // caller.
                    using (var outFileStream = new FileStream(settings.TargetPath, FileMode.Open))
                    {
                        settings.ResultStream = new MemoryStream();
                        outFileStream.CopyTo(settings.ResultStream);
                        settings.ResultStream.Position = 0;
                    }

                    break;
                case FileType.Stream:
                    xlBook.UseTempStorage = false;

                    settings.ResultStream = new MemoryStream();
                    xlBook.Save(settings.ResultStream, FileFormat.OpenXml);
                    settings.ResultStream.Position = 0;

                    break;
                default:
                    throw new Exception($"Unknown format for writing excel file ('{settings.TargetType}')");
            }

            xlBook.Dispose();
        }

        /// <summary>
        /// Before building the sheets, table names are made usable as sheet names, which changes
        /// the caller's DataSet. Any of *, [, ], /, \, ? or . splits the name, and the parts are
        /// joined with newlines, so "A/B" becomes "A", newline, "B". Names longer than 31
        /// characters are cut to 31. The default sheet is removed so the book holds only table
        /// sheets.
        /// </summary>
        private void WriteNew(WriteExcelSettings settings)
        {
            var xlBook = new C1XLBook();
            xlBook.Sheets.Clear();

            for (var indexTable = 0; indexTable < settings.DataToWrite.Tables.Count; indexTable++)
            {
                char[] separartors = "*[]/\\?.".ToCharArray();

                if (settings.DataToWrite.Tables[indexTable].TableName.IndexOfAny(separartors) != -1)
                {
                    string[] namefParts =
                        settings.DataToWrite.Tables[indexTable].TableName.Split(separartors,
                            StringSplitOptions.RemoveEmptyEntries);
                    settings.DataToWrite.Tables[indexTable].TableName = string.Join(separator: "\n", namefParts);
                }

                if (settings.DataToWrite.Tables[indexTable].TableName.Length > 31)
                {
                    settings.DataToWrite.Tables[indexTable].TableName =
                        settings.DataToWrite.Tables[indexTable].TableName[..31];
                }
            }

            // ToArray runs the query on this thread, adding each sheet just before its fill task
            // starts. WaitAll rethrows any task failure as AggregateException, which Write wraps,
            // so Save runs only after every sheet is filled.
            Task.WaitAll((from DataTable dataTable in settings.DataToWrite.Tables
                    select new
                    {
                        dataTable,
                        sheet = string.IsNullOrEmpty(dataTable.TableName)
                            ? xlBook.Sheets.Add()
                            : xlBook.Sheets.Add(dataTable.TableName)
                    }
                    into c
                    select Task.Factory.StartNew(() =>
                    {
                        WriteDatas(c.sheet, datas: c.dataTable, settings);
                    }))
                .ToArray());

            Save(settings, xlBook);
        }

        /// <summary>
        /// The path wins over ResultStream when both are set. Matched tables are removed from the
        /// caller's own DataSet, so DataToWrite no longer holds them afterwards. OverrideContent is
        /// forced to true before saving, since Save would otherwise refuse the loaded file or
        /// stream. The flag stays set on the caller's settings.
        /// </summary>
        private void WriteUpdate(WriteExcelSettings settings)
        {
            C1XLBook? xlBook;
            if (!string.IsNullOrEmpty(settings.TargetPath))
            {
                xlBook = GetAndLoadFile(settings.TargetPath, settings.TargetType);
            }
            else if (settings.ResultStream != null)
            {
                xlBook = GetAndLoadFile(settings.ResultStream, settings.TargetType);
            }
            else
            {
                throw new Exception("Could not load content form file or stream");
            }

            var tasks = new List<Task>();
            var notExistingSheetsOrNoDatas = new List<XLSheet>();
            var matchedTables = new List<DataTable>();

            // Each existing sheet is matched to the table with the same name. Matched tables are
            // removed from DataToWrite after the first pass, so the second pass below only creates
            // sheets for tables that had no sheet yet.
            foreach (XLSheet sheet in xlBook.Sheets)
            {
                // DataTableCollection's name indexer gives null when no table has that name, which
                // puts the sheet on the unmatched list.
                DataTable? updateDatas = settings.DataToWrite.Tables[sheet.Name];
                if (updateDatas != null)
                {
                    matchedTables.Add(updateDatas);
                    tasks.Add(Task.Factory.StartNew(() =>
                    {
                        WriteDatas(sheet, updateDatas, settings);
                    }));
                }
                else
                {
                    notExistingSheetsOrNoDatas.Add(sheet);
                }
            }

            // The first pass must finish before its matched tables are removed from
            // DataToWrite.Tables and that collection is enumerated again.
            Task.WaitAll(tasks.ToArray());
            tasks.Clear();
            matchedTables.ForEach(table => settings.DataToWrite.Tables.Remove(table));

            // Without this flag, sheets with no matching table stay in the book unchanged.
            if (settings.RemoveObsoleteExistingContent)
            {
                notExistingSheetsOrNoDatas.ForEach(sheet => xlBook.Sheets.Remove(sheet));
            }

            // New sheets are named after their table, or keep the default name for unnamed tables.
            tasks.AddRange((from DataTable newDatas in settings.DataToWrite.Tables
                    select new
                    {
                        newDatas,
                        sheet = string.IsNullOrEmpty(newDatas.TableName)
                            ? xlBook.Sheets.Add()
                            : xlBook.Sheets.Add(newDatas.TableName)
                    }
                    into c
                    select Task.Factory.StartNew(() =>
                    {
                        WriteDatas(c.sheet, datas: c.newDatas, settings);
                    })).Cast<Task>()
                .ToArray());

            Task.WaitAll(tasks.Cast<Task>().ToArray());

            settings.OverrideContent = true;

            Save(settings, xlBook);
        }

        #endregion

        #region IExcelFile Members

        /// <summary>
        ///     Event for raising when an content was added to the excel content
        /// </summary>
        /// <remarks>
        ///     1. parameter raised event argument is the actual writed count<br />
        ///     2. parameter raised event argument is the maximal writed count<br />
        /// </remarks>
        public event Action<int, int>? ReadCellCounterChanged;

        /// <summary>
        ///     Event for raising when all reading complete
        /// </summary>
        public event Action<ExcelResult>? ReadCompleted;

        /// <summary>
        ///     Event for raising when an content was writed to the excel content
        /// </summary>
        /// <remarks>
        ///     1. parameter raised event argument is the actual tablename<br />
        ///     2. parameter raised event argument is the actual writed count<br />
        ///     3. parameter raised event argument is the maximal writed count<br />
        /// </remarks>
        public event Action<string?, int, int>? WriteCellCounterChanged;

        /// <summary>
        ///     Event for raising when all writing complete
        /// </summary>
        /// <remarks>
        ///     parameter raised event argument is determines that is complete successfull
        /// </remarks>
        public event Action<bool>? WriteCompleted;

        /// <summary>
        ///     returns a sheets names as string list.
        /// </summary>
        /// <param name="settings">settings for readinf file</param>
        /// <returns></returns>
        public IEnumerable<string> GetSheetNames(ReadExcelSettings? settings)
        {
            // Null settings and files that cannot be found both give an empty sequence; names are
            // read from FilePath, never from FileStream.
            if (settings == null)
            {
                return Enumerable.Empty<string>();
            }

            C1XLBook? loadFile = GetAndLoadFile(settings.FilePath, settings.FileType);

            // Select is deferred, so the names are read from the loaded book when the caller
            // enumerates the result.
            var sheetNames = loadFile?.Sheets.OfType<XLSheet>().Select(sheet => sheet.Name) ?? null;

            return sheetNames ?? Enumerable.Empty<string>();
        }

        /// <summary>
        ///     Read the excel content from the given datas (path or stream)
        /// </summary>
        /// <exception cref="ExcelException"></exception>
        /// <param name="settings">settings for reading content</param>
        /// <param name="callback">method which should be called if the reading is respond</param>
        public void ReadFileAsync(ReadExcelSettings settings, Action<ExcelResult> callback)
        {
            C1XLBook? xlBook;

            // Every type but Stream needs FilePath, and Excel also needs SheetName. A failure is
            // reported synchronously through the callback and ReadCompleted, not thrown.
            if ((settings.FileType != FileType.Stream && string.IsNullOrEmpty(settings.FilePath)) ||
                (settings.FileType == FileType.Excel && string.IsNullOrEmpty(settings.SheetName)))
            {
                var errorResult = new ExcelResult(new Exception("settings not completely fileld"));
                callback(errorResult);
                RaiseReadComplete(errorResult);
                return;
            }

            // Loading runs synchronously on the calling thread and outside the try, so a loader
            // ExcelException reaches the caller directly.
            xlBook = settings.FileType == FileType.Stream
                ? GetAndLoadFile(settings.FileStream, settings.FileType)
                : GetAndLoadFile(settings.FilePath, settings.FileType);

            try
            {
                if (settings.Format == Formats.TwoDimensionalArray)
                {
                    ReadDataAs2DArrayAsync(settings, callback, xlBook);
                }
                else
                {
                    ReadDataAsDataTableAsync(settings, callback, xlBook);
                }
            }
            catch (Exception exception)
            {
                // The error result carries a new exception built from the message alone, without
                // the original's type or stack.
                var errorResult = new ExcelResult(new Exception(exception.Message));
                callback(errorResult);
                RaiseReadComplete(errorResult);
            }
        }

        /// <summary>
        ///     Read the excel content from the given datas (path or stream)
        /// </summary>
        /// <exception cref="ExcelException"></exception>
        /// <param name="settings">settings for reading content</param>
        /// <returns>a if the result was successfull and provides the excel content</returns>
        public ExcelResult ReadFile(ReadExcelSettings settings)
        {
            C1XLBook? xlBook;
            if ((settings.FileType != FileType.Stream && string.IsNullOrEmpty(settings.FilePath)) ||
                (settings.FileType == FileType.Excel && string.IsNullOrEmpty(settings.SheetName)))
            {
                return new ExcelResult(new Exception("settings not completely fileld"));
            }

            // Loader failures are thrown as ExcelException because this call is outside the try. A
            // missing file instead yields a null book, which fails inside the try and returns as
            // an error result.
            xlBook = settings.FileType == FileType.Stream
                ? GetAndLoadFile(settings.FileStream, settings.FileType)
                : GetAndLoadFile(settings.FilePath, settings.FileType);

            try
            {
                if (settings.Format == Formats.TwoDimensionalArray)
                {
                    return ReadDataAs2DArray(settings, xlBook);
                }
                else
                {
                    return ReadDataAsDataTable(settings, xlBook);
                }
            }
            catch (Exception exception)
            {
                return new ExcelResult(new Exception(exception.Message));
            }
        }

        /// <summary>
        ///     Write the datas with the properties which provided as excel content in the target(new/update existing)
        /// </summary>
        /// <exception cref="ExcelException"></exception>
        /// <param name="settings">settings to use for writing datas</param>
        public void Write(WriteExcelSettings settings)
        {
            try
            {
                // Validation runs inside the try, so its exceptions also reach the caller wrapped
                // in ExcelException, after WriteCompleted(false).
                CheckWriteSettings(settings);

                if (settings.AsNewExcel)
                {
                    WriteNew(settings);
                }
                else
                {
                    WriteUpdate(settings);
                }

                WriteCompleted?.Invoke(true);
            }
            catch (Exception exception)
            {
                WriteCompleted?.Invoke(false);
                throw new ExcelException(
                    $"Could not write excel. Look at inner exception: {exception}", exception);
            }
        }

        /// <summary>
        ///     Write the migrated datas to the file for avaid problems on migration reason.<br />
        ///     The call must on order, because of the file need to write on disk and must create in the client.
        /// </summary>
        /// <remarks>true <=> new file write; false <=> migrated datas add to existing file</remarks>
        /// <param name="writeExcelSettings">settings to use for writing datas</param>
        /// <param name="callback">method which should be called after actions were handled successfull</param>
        public void WriteMigratedDataToFile(WriteExcelSettings writeExcelSettings, Action<bool> callback)
        {
            // Tables[0] is read only when DataToWrite holds a table; otherwise the check below
            // reports failure.
            DataTable? dataToWrite = writeExcelSettings.DataToWrite?.Tables.Count > 0
                ? writeExcelSettings.DataToWrite.Tables[0]
                : null;

            // A target path is required for every type, Stream included. Excel targets also need a
            // table name, which names or selects the sheet. Invalid input reports false to both
            // the callback and WriteCompleted.
            if (dataToWrite == null || writeExcelSettings.DataToWrite == null || string.IsNullOrEmpty(writeExcelSettings.TargetPath) ||
                (writeExcelSettings.TargetType == FileType.Excel && string.IsNullOrEmpty(dataToWrite.TableName)))
            {
                callback(false);
                WriteCompleted?.Invoke(false);
                return;
            }

            // Exceptions from either path are not caught here. On success only the callback
            // receives true.
            if (writeExcelSettings.AsNewExcel)
            {
                WriteMigratedDataToNewFile(writeExcelSettings);
            }
            else
            {
                WriteMigratedDataToExistingFile(dataToWrite, writeExcelSettings.TargetPath, writeExcelSettings.TargetType,
                    dataToWrite.TableName);
            }

            callback(true);
        }

        #endregion
    }
}
