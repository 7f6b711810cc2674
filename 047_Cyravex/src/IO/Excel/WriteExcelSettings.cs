/*
 * Collects what to write and how: the data as a DataSet, the target file type, and options such as
 * locked sheets, header visibility, styles and a target path or stream. The boolean options here
 * start true.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Cyravex.IO.Excel.Styles;

namespace Cyravex.IO.Excel
{
    public partial class WriteExcelSettings
    {
        public WriteExcelSettings(FileType targetType, DataSet dataToWrite)
        {
            TargetType = targetType;
            DataToWrite = dataToWrite;
        }

        public WriteExcelSettings(FileType targetType, DataTable dataToWrite)
        {
            // A null table is rejected up front; a table that already belongs to another DataSet
            // makes Tables.Add throw.
            if (dataToWrite == null)
            {
                throw new ArgumentNullException("dataToWrite");
            }
            TargetType = targetType;
            var dataSet = new DataSet();
            dataSet.Tables.Add(dataToWrite);
            DataToWrite = dataSet;
        }

        public bool AsNewExcel { get; set; } = true;

        public DataSet DataToWrite { get; private set; }

        public List<string> LockedSheets { get; } = new List<string>();

        public bool ColumnHeaderVisible { get; set; } = true;

        public bool OverrideContent { get; set; } = true;

        public bool RemoveObsoleteExistingContent { get; set; } = true;

        public Stream ResultStream { get; set; }

        public StylesContainer StylesContainer { get; set; }

        public string TargetPath { get; set; }

        public FileType TargetType { get; private set; }
    }
}
