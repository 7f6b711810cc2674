// Stand-in for ComponentOne's C1.C1Zip.C1ZipEntryCollection and C1ZipEntry, written from their callers: adds
// files, folders and streams under entry names ('/' separated), finds, removes and extracts entries and checks
// an entry's CRC-32 against its content.
using System.Collections;
using System.IO.Compression;

namespace C1.C1Zip
{
    public class C1ZipEntryCollection : IEnumerable<C1ZipEntry>
    {
        private readonly C1ZipFile _owner;

        internal C1ZipEntryCollection(C1ZipFile owner)
        {
            _owner = owner;
        }

        public int Count => _owner.Archive(false).Entries.Count;

        public bool Contains(string name) => Find(e => e.FileName == name) != null;

        public C1ZipEntry Find(Predicate<C1ZipEntry> match) => this.FirstOrDefault(e => match(e));

        public List<C1ZipEntry> FindAll(Predicate<C1ZipEntry> match) => this.Where(e => match(e)).ToList();

        /// <summary>Adds a file under its own name, or a folder as a folder entry.</summary>
        public void Add(string fileName) => Add(fileName, 0);

        /// <summary>Adds a file keeping the last <paramref name="pathLevels"/> folder names in the entry name.</summary>
        public void Add(string fileName, int pathLevels)
        {
            var full = Path.GetFullPath(fileName).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            var parts = full.Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            var name = string.Join("/", parts.Skip(Math.Max(0, parts.Length - 1 - pathLevels)));
            if (Directory.Exists(full))
            {
                Replace(name + "/").LastWriteTime = Directory.GetLastWriteTime(full);
                return;
            }
            Add(fileName, name);
        }

        public void Add(string fileName, string entryName)
        {
            using var source = File.OpenRead(fileName);
            Add(source, entryName, File.GetLastWriteTime(fileName));
        }

        public void Add(Stream stream, string entryName) => Add(stream, entryName, DateTime.Now);

        public void Add(Stream stream, string entryName, DateTime dateTime)
        {
            var entry = Replace(entryName.Replace('\\', '/'));
            entry.LastWriteTime = dateTime;
            using (var target = entry.Open())
            {
                stream.CopyTo(target);
            }
            var length = stream.CanSeek ? stream.Length : 0;
            _owner.OnProgress(entry.FullName, length, length);
        }

        /// <summary>Adds the files of a folder matching the mask, named relative to the folder.</summary>
        public void AddFolder(string path, string searchPattern, bool includeSubfolders)
        {
            var root = Path.GetFullPath(path);
            foreach (var file in Directory.GetFiles(root, searchPattern, includeSubfolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
            {
                Add(file, Path.GetRelativePath(root, file));
            }
        }

        public void Remove(string name) => _owner.Archive(true).GetEntry(name)?.Delete();

        /// <summary>Extracts every entry below the target folder, keeping the entry paths.</summary>
        public void ExtractFolder(string path)
        {
            foreach (var entry in this.ToList())
            {
                var target = Path.Combine(path, entry.FileName.Replace('/', Path.DirectorySeparatorChar));
                if (entry.Attributes.HasFlag(FileAttributes.Directory))
                {
                    Directory.CreateDirectory(target);
                    continue;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(target)!);
                entry.Extract(target);
            }
        }

        public IEnumerator<C1ZipEntry> GetEnumerator() => _owner.Archive(false).Entries.Select(e => new C1ZipEntry(_owner, e)).ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private ZipArchiveEntry Replace(string entryName)
        {
            var archive = _owner.Archive(true);
            archive.GetEntry(entryName)?.Delete();
            return archive.CreateEntry(entryName);
        }
    }

    public class C1ZipEntry
    {
        private readonly C1ZipFile _owner;
        private readonly ZipArchiveEntry _entry;

        internal C1ZipEntry(C1ZipFile owner, ZipArchiveEntry entry)
        {
            _owner = owner;
            _entry = entry;
        }

        public string FileName => _entry.FullName;

        public DateTime Date => _entry.LastWriteTime.DateTime;

        public FileAttributes Attributes => _entry.FullName.EndsWith('/') ? FileAttributes.Directory : FileAttributes.Archive;

        public Stream OpenReader() => _entry.Open();

        public void Extract(string destFileName)
        {
            _entry.ExtractToFile(destFileName, true);
            _owner.OnProgress(FileName, _entry.Length, _entry.Length);
        }

        public bool CheckCRC32()
        {
            if (Attributes.HasFlag(FileAttributes.Directory))
            {
                return true;
            }
            using var stream = _entry.Open();
            return Crc32(stream) == _entry.Crc32;
        }

        private static uint Crc32(Stream stream)
        {
            var crc = 0xFFFFFFFFu;
            int value;
            while ((value = stream.ReadByte()) >= 0)
            {
                crc ^= (uint)value;
                for (var bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
                }
            }
            return ~crc;
        }
    }
}
