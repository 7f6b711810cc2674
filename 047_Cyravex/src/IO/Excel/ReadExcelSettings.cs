/*
 * Gathers the inputs for reading a sheet: format, file type, either a file path or an already open
 * stream, and the sheet name.
 */
using System.IO;

namespace Cyravex.IO.Excel
{
    public class ReadExcelSettings
    {
        public ReadExcelSettings(Formats format, FileType fileType, string filePath, string sheetName)
        {
            Format = format;
            FileType = fileType;
            FilePath = filePath;
            SheetName = sheetName;
        }

        public ReadExcelSettings(Formats format, FileType fileType, string filePath)
        {
            Format = format;
            FileType = fileType;
            FilePath = filePath;

            // Only this path-only overload picks a default sheet, and only for Excel files; any
            // other type leaves SheetName null.
            if (FileType == FileType.Excel)
            {
                SheetName = "Table1";
            }
        }

        /// <summary>
        /// This overload leaves FilePath null, while the path overloads leave FileStream null.
        /// </summary>
        public ReadExcelSettings(Formats format, FileType fileType, Stream fileStream, string sheetName)
        {
            Format = format;
            FileType = fileType;
            FileStream = fileStream;
            SheetName = sheetName;
        }

        /// <summary>
        /// filestream to an open excel file
        /// </summary>
        public Stream FileStream { get; set; }

        public string FilePath { get; private set; }

        public FileType FileType { get; private set; }

        public Formats Format { get; private set; }

        public string SheetName { get; private set; }
    }
}
