// The program's clipboard (copy and paste of project parts, texts, tables and images), written from IClipboard's callers over the system clipboard.
using System.Data;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Cyravex.Runtime.Serialization;
using Cyravex.SelectionTool.Platform.Services;
using Cyravex.Windows.Clipboard;

namespace Cyravex.Base.Windows.Prism.Services
{
    /// <summary>
    /// Program objects travel as bytes of the program's binary serialization under one clipboard format, so another
    /// instance of the program can paste them.
    /// </summary>
    public class ClipboardService : IClipboard
    {
        /// <summary>
        /// ExistsData and GetDataList look only under this format name, so text or images placed by
        /// other programs never count as pasteable program data.
        /// </summary>
        public const string BinaryFormat = "Cyravex.SelectionTool.BinarySerializable";

        private readonly IClipboardWrapper _clipboard;

        /// <summary>
        /// Every read and write of the system clipboard goes through this wrapper.
        /// </summary>
        public ClipboardService(IClipboardWrapper clipboard)
        {
            _clipboard = clipboard;
        }

        /// <summary>
        /// False both when the clipboard holds nothing (GetDataObject gives null) and when it holds
        /// data without the program's format.
        /// </summary>
        public bool ExistsData => _clipboard.GetDataObject()?.GetDataPresent(BinaryFormat) == true;

        public void Clear() => _clipboard.Clear();

        public T GetData<T>() where T : IBinarySerializable => GetDataList<T>().FirstOrDefault();

        /// <summary>
        /// Anything other than a byte array under the format, or nothing at all, gives an empty
        /// sequence; otherwise all deserialized objects are filtered to T and copied with ToList,
        /// and objects of other types are dropped. GetData takes the first of them, or default when
        /// none match.
        /// </summary>
        public IEnumerable<T> GetDataList<T>() where T : IBinarySerializable =>
            _clipboard.GetDataObject()?.GetData(BinaryFormat) is byte[] bytes
                ? BinaryDeserializationContext.Deserialize(bytes).OfType<T>().ToList()
                : [];

        public string GetDataString() => _clipboard.GetText();

        public void SetData<T>(IEnumerable<T> data) where T : IBinarySerializable =>
            SetData(BinaryFormat, data.Cast<IBinarySerializable>().ToArray());

        public void SetData(ClipboardFormat format, IBinarySerializable data) => SetData(FormatName(format), data);

        public void SetData(ClipboardFormat format, string data) => SetData(FormatName(format), data);

        /// <summary>The object is also put under the program's own format, where GetData reads it.</summary>
        public void SetData(string format, IBinarySerializable obj) => SetData(format, [obj]);

        /// <summary>
        /// A null string is stored as an empty string; each call builds a new DataObject holding
        /// only this one format.
        /// </summary>
        public void SetData(string format, string data) => _clipboard.SetDataObject(new DataObject(format, data ?? string.Empty), true);

        public void SetData<T>(T obj) where T : IBinarySerializable => SetData(BinaryFormat, [obj]);

        public void SetData(string data) => SetData(DataFormats.UnicodeText, data);

        /// <summary>Tab-separated rows as text (for spreadsheets) and comma-separated as CSV.</summary>
        public void SetData(DataTable table, bool includeHeaders)
        {
            var dataObject = new DataObject();
            dataObject.SetData(DataFormats.UnicodeText, TableText(table, includeHeaders, "\t"));
            dataObject.SetData(DataFormats.CommaSeparatedValue, TableText(table, includeHeaders, ","));
            _clipboard.SetDataObject(dataObject, true);
        }

        /// <summary>A bitmap is copied as it is; a visual is rendered at the given resolution first.</summary>
        public void SetImage(object element, double dpiX = 300d, double dpiY = 300d, PixelFormat pixelFormat = default)
        {
            // Anything that is neither a BitmapSource nor a FrameworkElement leaves the clipboard
            // untouched.
            if (element is BitmapSource bitmap)
            {
                _clipboard.SetImage(bitmap);
                return;
            }

            if (element is not FrameworkElement visual)
            {
                return;
            }

            // Pixel size is the layout size in device-independent units scaled by dpi/96 and
            // rounded up: a 200 by 100 element at 300 dpi gives 625 by 313 pixels. An unset pixel
            // format falls back to Pbgra32.
            var image = new RenderTargetBitmap((int)Math.Ceiling(visual.ActualWidth * dpiX / 96d), (int)Math.Ceiling(visual.ActualHeight * dpiY / 96d),
                                               dpiX, dpiY, pixelFormat == default ? PixelFormats.Pbgra32 : pixelFormat);
            image.Render(visual);
            _clipboard.SetImage(image);
        }

        /// <summary>
        /// The bytes always go under BinaryFormat, so GetDataList finds them whichever format was
        /// asked for; the comparison keeps the same format from being written twice.
        /// </summary>
        private void SetData(string format, IBinarySerializable[] objects)
        {
            var bytes = BinarySerializationContext.Serialize(objects);
            var dataObject = new DataObject(BinaryFormat, bytes);
            if (format != BinaryFormat)
            {
                dataObject.SetData(format, bytes);
            }

            _clipboard.SetDataObject(dataObject, true);
        }

        /// <summary>
        /// Csv maps to the comma-separated format; every other ClipboardFormat value falls back to
        /// Unicode text.
        /// </summary>
        private static string FormatName(ClipboardFormat format) =>
            format == ClipboardFormat.Csv ? DataFormats.CommaSeparatedValue : DataFormats.UnicodeText;

        private static string TableText(DataTable table, bool includeHeaders, string separator)
        {
            var lines = new List<string>();
            if (includeHeaders)
            {
                lines.Add(string.Join(separator, table.Columns.Cast<DataColumn>().Select(column => column.ColumnName)));
            }

            lines.AddRange(table.Rows.Cast<DataRow>().Select(row => string.Join(separator, row.ItemArray.Select(item => Convert.ToString(item)))));
            return string.Join(Environment.NewLine, lines);
        }
    }
}
