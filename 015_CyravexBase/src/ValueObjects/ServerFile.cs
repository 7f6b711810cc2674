using System;
using System.IO;

namespace Cyravex.Base.ValueObjects
{
    /// <summary>
    /// A project file on the server: its id and name, its state there and, once opened, its content.
    /// Disposing releases the content stream.
    /// </summary>
    public class ServerFile : IDisposable
    {
        public ServerFile()
        {
        }

        public ServerFile(string id)
        {
            Id = id;
        }

        public string Id { get; set; }

        public string Name { get; set; }

        public DateTime LastWriteTime { get; set; }

        public FileStatus Status { get; set; }

        public SolutionStatus SolutionStatus { get; set; }

        public bool IsProjectOwner { get; set; }

        public Stream Content { get; set; }

        public void Dispose()
        {
            Content?.Dispose();
            Content = null;
        }
    }
}
