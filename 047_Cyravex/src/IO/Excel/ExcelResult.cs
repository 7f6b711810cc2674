/*
 * Carries the outcome of an Excel read as a string grid, a DataTable or an exception. Only one
 * data form is stored; the other property converts it on each access through the static ConvertTo
 * overloads, so every read of the non-stored form builds a new object. Both forms share one
 * layout: row 0 of the grid holds the column names and the data rows follow.
 */
using System;
using System.Data;

namespace Cyravex.IO.Excel
{
    public class ExcelResult
    {
        private readonly string[,] _resultArray;
        private readonly DataTable _resultTable;

        public ExcelResult(string[,] resultArray, DataTable resultTable)
        {
            // Both null or both set leaves the fields null and records the problem in Exception
            // instead of throwing, so callers check Exception before the data.
            if (resultArray == null && resultTable == null)
            {
                Exception = new ExcelException("To less information. Define 'resultArray' or 'resultTable'");
                return;
            }

            if (resultArray != null && resultTable != null)
            {
                Exception = new ExcelException("To much information. Only define 'resultArray' or 'resultTable'");
                return;
            }

            _resultArray = resultArray;
            _resultTable = resultTable;
        }

        public ExcelResult(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }

        public string[,] ResultArray
        {
            get
            {
                if (_resultArray != null)
                {
                    return _resultArray;
                }

                return ConvertTo(_resultTable);
            }
        }

        public DataTable ResultTable
        {
            get
            {
                if (_resultTable != null)
                {
                    return _resultTable;
                }

                return ConvertTo(_resultArray);
            }
        }

        /// <summary>
        /// converts resultTable into ResultArray
        /// </summary>
        /// <param name="dataTable">original dataTable</param>
        /// <returns>converted ResultArray</returns>
        public static string[,] ConvertTo(DataTable dataTable)
        {
            // A null table gives null, and a table with no columns gives an empty 0×0 grid even if
            // it has rows.
            if (dataTable == null)
            {
                return null;
            }

            if (dataTable.Columns.Count == 0)
            {
                return new string[0, 0];
            }

            int columnCounter = 0;
            // One extra row holds the header: a table with 3 rows and 2 columns becomes a 4×2
            // grid.
            var resultArray = new string[dataTable.Rows.Count + 1, dataTable.Columns.Count];

            foreach (DataColumn column in dataTable.Columns)
            {
                resultArray[0, columnCounter] = Convert.ToString(column.ColumnName);
                columnCounter++;
            }

            for (int rowCounter = 1; rowCounter < dataTable.Rows.Count + 1; rowCounter++)
            {
                for (int i = 0; i < dataTable.Columns.Count; i++)
                {
                    // Grid row r reads table row r-1 because row 0 is the header; Convert.ToString
                    // turns DBNull into an empty string.
                    resultArray[rowCounter, i] = Convert.ToString(dataTable.Rows[rowCounter - 1][i]);
                }
            }

            return resultArray;
        }

        /// <summary>
        /// converts ResultArray into resultTable
        /// </summary>
        /// <param name="twoDimensionArray">original twoDimensionArray</param>
        /// <returns>converted resultTable</returns>
        public static DataTable ConvertTo(string[,] twoDimensionArray)
        {
            if (twoDimensionArray == null)
            {
                return null;
            }

            var table = new DataTable();
            // Length counts all cells, so a grid with any zero dimension yields a table with no
            // columns.
            if (twoDimensionArray.Length == 0)
            {
                return table;
            }

            // GetUpperBound gives the last index, not the count, hence the <= loops: a 4×2 grid
            // gives columns 1 and rows 3.
            int columns = twoDimensionArray.GetUpperBound(1);
            int rows = twoDimensionArray.GetUpperBound(0);

            for (int i = 0; i <= columns; i++)
            {
                // Header cells become column names; DataTable rejects a repeated name by throwing.
                table.Columns.Add(twoDimensionArray[0, i]);
            }

            for (int j = 0 + 1; j <= rows; j++)
            {
                var dataTableRow = table.NewRow();
                for (int i = 0; i <= columns; i++)
                {
                    dataTableRow[i] = twoDimensionArray[j, i];
                }
                table.Rows.Add(dataTableRow);
            }

            return table;
        }
    }
}
