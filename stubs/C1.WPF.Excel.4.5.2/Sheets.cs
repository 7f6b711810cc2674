// Stand-in for ComponentOne's C1.WPF.Excel sheet model (XLSheet with its cells, rows, columns and comments),
// written from its callers: a sheet grows to hold every cell written to it; Rows.Count and Columns.Count give
// its size; LoadCsv fills it from comma separated text.
using System.Collections;
using System.IO;
using System.Windows;

namespace C1.WPF.Excel
{
    public class XLCell
    {
        public object Value { get; set; }

        public XLStyle Style { get; set; }

        public string Hyperlink { get; set; }

        public string Text => Value == null ? string.Empty
            : Value is IFormattable formattable && !string.IsNullOrEmpty(Style?.Format)
                ? formattable.ToString(XLStyle.FormatXLToDotNet(Style.Format), System.Globalization.CultureInfo.CurrentCulture)
                : Convert.ToString(Value, System.Globalization.CultureInfo.CurrentCulture);
    }

    public class XLRow
    {
        /// <summary>Height in twips, -1 for the default.</summary>
        public int Height { get; set; } = -1;

        public XLStyle Style { get; set; }
    }

    public class XLColumn
    {
        /// <summary>Width in twips, -1 for the default.</summary>
        public int Width { get; set; } = -1;

        public XLStyle Style { get; set; }
    }

    public class XLRowCollection : IEnumerable<XLRow>
    {
        private readonly List<XLRow> _rows = new List<XLRow>();

        public int Count => _rows.Count;

        public XLRow this[int index]
        {
            get
            {
                while (_rows.Count <= index)
                {
                    Add();
                }
                return _rows[index];
            }
        }

        public XLRow Add()
        {
            var row = new XLRow();
            _rows.Add(row);
            return row;
        }

        public void Clear() => _rows.Clear();

        public IEnumerator<XLRow> GetEnumerator() => _rows.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class XLColumnCollection : IEnumerable<XLColumn>
    {
        private readonly List<XLColumn> _columns = new List<XLColumn>();

        public int Count => _columns.Count;

        public XLColumn this[int index]
        {
            get
            {
                while (_columns.Count <= index)
                {
                    Add();
                }
                return _columns[index];
            }
        }

        public XLColumn Add()
        {
            var column = new XLColumn();
            _columns.Add(column);
            return column;
        }

        public int IndexOf(XLColumn column) => _columns.IndexOf(column);

        public void Clear() => _columns.Clear();

        public IEnumerator<XLColumn> GetEnumerator() => _columns.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class XLShape
    {
        /// <summary>Position and size in twips.</summary>
        public Rect Rectangle { get; set; }
    }

    public class XLTextBox : XLShape
    {
    }

    public class XLComment
    {
        internal XLComment(int rowIndex, int columnIndex, string author, string text)
        {
            RowIndex = rowIndex;
            ColumnIndex = columnIndex;
            Author = author;
            Text = text;
        }

        public int RowIndex { get; }

        public int ColumnIndex { get; }

        public string Author { get; set; }

        public string Text { get; set; }

        public XLTextBox TextBox { get; } = new XLTextBox();
    }

    public class XLCommentCollection : IEnumerable<XLComment>
    {
        private readonly List<XLComment> _comments = new List<XLComment>();

        public int Count => _comments.Count;

        public XLComment this[int index] => _comments[index];

        public XLComment Add(int rowIndex, int columnIndex, string author, string text)
        {
            var comment = new XLComment(rowIndex, columnIndex, author, text);
            _comments.Add(comment);
            return comment;
        }

        public IEnumerator<XLComment> GetEnumerator() => _comments.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class XLSheet
    {
        private readonly Dictionary<(int Row, int Column), XLCell> _cells = new Dictionary<(int, int), XLCell>();

        internal XLSheet(C1XLBook book, string name)
        {
            Book = book;
            Name = name;
        }

        public C1XLBook Book { get; }

        public string Name { get; set; }

        public bool Locked { get; set; }

        public XLRowCollection Rows { get; } = new XLRowCollection();

        public XLColumnCollection Columns { get; } = new XLColumnCollection();

        public XLCommentCollection Comments { get; } = new XLCommentCollection();

        internal IEnumerable<KeyValuePair<(int Row, int Column), XLCell>> Cells => _cells;

        /// <summary>The cell at a zero-based position; the sheet grows to include it.</summary>
        public XLCell this[int rowIndex, int columnIndex]
        {
            get
            {
                _ = Rows[rowIndex];
                _ = Columns[columnIndex];
                if (!_cells.TryGetValue((rowIndex, columnIndex), out var cell))
                {
                    _cells[(rowIndex, columnIndex)] = cell = new XLCell();
                }
                return cell;
            }
        }

        /// <summary>The cell at a position inside the sheet, or null outside it.</summary>
        public XLCell GetCell(int rowIndex, int columnIndex)
            => rowIndex < 0 || columnIndex < 0 || rowIndex >= Rows.Count || columnIndex >= Columns.Count ? null : this[rowIndex, columnIndex];

        public void LoadCsv(Stream stream)
        {
            _cells.Clear();
            Rows.Clear();
            Columns.Clear();
            using var reader = new StreamReader(stream, leaveOpen: true);
            var row = 0;
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                var fields = SplitCsv(line);
                for (var column = 0; column < fields.Count; column++)
                {
                    this[row, column].Value = fields[column];
                }
                _ = Rows[row];
                row++;
            }
        }

        // One CSV line: fields separated by commas, a quoted field may hold commas and doubled quotes.
        private static List<string> SplitCsv(string line)
        {
            var fields = new List<string>();
            var field = new System.Text.StringBuilder();
            var quoted = false;
            for (var i = 0; i < line.Length; i++)
            {
                var c = line[i];
                if (quoted && c == '"' && i + 1 < line.Length && line[i + 1] == '"')
                {
                    field.Append('"');
                    i++;
                }
                else if (c == '"')
                {
                    quoted = !quoted;
                }
                else if (c == ',' && !quoted)
                {
                    fields.Add(field.ToString());
                    field.Clear();
                }
                else
                {
                    field.Append(c);
                }
            }
            fields.Add(field.ToString());
            return fields;
        }
    }

    public class XLSheetCollection : IEnumerable<XLSheet>
    {
        private readonly C1XLBook _book;
        private readonly List<XLSheet> _sheets = new List<XLSheet>();

        internal XLSheetCollection(C1XLBook book)
        {
            _book = book;
        }

        public int Count => _sheets.Count;

        public XLSheet this[int index] => _sheets[index];

        public XLSheet this[string name] => _sheets.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));

        public bool Contains(string name) => this[name] != null;

        public XLSheet Add()
        {
            var number = _sheets.Count + 1;
            while (Contains("Sheet" + number))
            {
                number++;
            }
            return Add("Sheet" + number);
        }

        public XLSheet Add(string name)
        {
            var sheet = new XLSheet(_book, name);
            _sheets.Add(sheet);
            return sheet;
        }

        public void Remove(XLSheet sheet) => _sheets.Remove(sheet);

        public void Clear() => _sheets.Clear();

        public IEnumerator<XLSheet> GetEnumerator() => _sheets.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
