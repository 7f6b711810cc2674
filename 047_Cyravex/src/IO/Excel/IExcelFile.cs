/*
 * Contract for reading and writing Excel files, driven by settings objects. Reads run either
 * synchronously or with a callback, the migrated-data write reports a boolean through a callback,
 * and cell-counter and completion events are raised for both reading and writing.
 */
using System;
using System.Collections.Generic;

namespace Cyravex.IO.Excel
{
    public interface IExcelFile
    {
        IEnumerable<string> GetSheetNames(ReadExcelSettings settings);

        void ReadFileAsync(ReadExcelSettings settings, Action<ExcelResult> callback);

        ExcelResult ReadFile(ReadExcelSettings settings);

        void Write(WriteExcelSettings settings);

        void WriteMigratedDataToFile(WriteExcelSettings writeExcelSettings, Action<bool> callback);

        event Action<int, int> ReadCellCounterChanged;

        event Action<ExcelResult> ReadCompleted;

        event Action<string, int, int> WriteCellCounterChanged;

        event Action<bool> WriteCompleted;
    }
}
