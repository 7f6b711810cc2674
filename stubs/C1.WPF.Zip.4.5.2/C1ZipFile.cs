// Stand-in for ComponentOne's C1.C1Zip.C1ZipFile, written from its callers: opens or creates a zip archive in a
// file or stream (System.IO.Compression underneath), lists and changes its entries and raises Progress per entry
// while adding or extracting. Reading uses a read-only view; the first change switches to update mode, and
// Close (or CloseBatch) writes the changes.
using System.IO.Compression;

namespace C1.C1Zip
{
    public class ZipProgressEventArgs : EventArgs
    {
        public ZipProgressEventArgs(string fileName, long fileLength, long position)
        {
            FileName = fileName;
            FileLength = fileLength;
            Position = position;
        }

        public string FileName { get; }

        public long FileLength { get; }

        public long Position { get; }
    }

    public delegate void ZipProgressEventHandler(object sender, ZipProgressEventArgs e);

    public class C1ZipFile : IDisposable
    {
        private Stream _stream;
        private bool _ownsStream;
        private ZipArchive _archive;
        private string _fileName;

        public C1ZipFile()
        {
            Entries = new C1ZipEntryCollection(this);
        }

        public C1ZipFile(string fileName)
            : this(fileName, false)
        {
        }

        public C1ZipFile(string fileName, bool create)
            : this()
        {
            if (create)
            {
                Create(fileName);
            }
            else
            {
                Open(fileName);
            }
        }

        public C1ZipFile(Stream stream)
            : this()
        {
            Open(stream);
        }

        public event ZipProgressEventHandler Progress;

        public C1ZipEntryCollection Entries { get; }

        public void Open(string fileName)
        {
            Attach(File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), true, ZipArchiveMode.Read);
            _fileName = fileName;
        }

        public void Open(Stream stream) => Attach(stream, false, ZipArchiveMode.Read);

        public void Create(string fileName) => Attach(File.Create(fileName), true, ZipArchiveMode.Update);

        public void Create(Stream stream)
        {
            stream.SetLength(0);
            Attach(stream, false, ZipArchiveMode.Update);
        }

        /// <summary>Changes made until CloseBatch are written together.</summary>
        public void OpenBatch()
        {
        }

        /// <summary>
        /// OpenBatch has an empty body. From the first change until CloseBatch or Close, every
        /// change stays in the update-mode archive and none reaches the stream. C1Zip instead
        /// writes each change to the file at once, unless a batch is open.
        /// </summary>
        public void CloseBatch()
        {
            if (_archive?.Mode == ZipArchiveMode.Update)
            {
                _archive.Dispose();
                _stream.Position = 0;
                _archive = new ZipArchive(_stream, ZipArchiveMode.Read, true);
            }
        }

        public void Close()
        {
            _archive?.Dispose();
            _archive = null;
            if (_ownsStream)
            {
                _stream?.Dispose();
            }
            else
            {
                _stream?.Flush();
            }
            _stream = null;
            _fileName = null;
        }

        public void Dispose() => Close();

        internal ZipArchive Archive(bool forWriting)
        {
            if (_archive == null)
            {
                throw new InvalidOperationException("No zip file is open.");
            }
            if (forWriting && _archive.Mode == ZipArchiveMode.Read)
            {
                _archive.Dispose();
                if (!_stream.CanWrite && _fileName != null)
                {
                    // A file opened for reading is opened again for writing on the first change.
                    _stream.Dispose();
                    _stream = File.Open(_fileName, FileMode.Open, FileAccess.ReadWrite, FileShare.Read);
                }
                _stream.Position = 0;
                _archive = new ZipArchive(_stream, ZipArchiveMode.Update, true);
            }
            return _archive;
        }

        internal void OnProgress(string fileName, long length, long position) => Progress?.Invoke(this, new ZipProgressEventArgs(fileName, length, position));

        private void Attach(Stream stream, bool ownsStream, ZipArchiveMode mode)
        {
            Close();
            _stream = stream;
            _ownsStream = ownsStream;
            _archive = new ZipArchive(stream, mode, true);
        }
    }
}
