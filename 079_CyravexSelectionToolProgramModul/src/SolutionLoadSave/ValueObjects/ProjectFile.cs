/*
 * Describes one project file for the load and save lists. It can be built from a file record or
 * from just a name and platform. Both ways map the platform to a FileType. Only the record-based
 * way also fills FileInfo, Id, LastChanged and Path. The status, owner and solution fields are
 * left for callers to set.
 */
using System;

using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.ValueObjects;
using Cyravex.IO;

namespace Cyravex.SelectionTool.Program.Modules.SolutionLoadSave.ValueObjects
{
    public class ProjectFile
    {
        /// <summary>
        /// This first chains to the name/platform constructor. Path is kept only for local files;
        /// cloud and unknown files get an empty string.
        /// </summary>
        public ProjectFile(FileInfo fileInfo) : this(fileInfo.Name, fileInfo.Platform)
        {
            FileInfo = fileInfo;

            Id = fileInfo.Id;
            LastChanged = fileInfo.LastWriteTime;
            Path = fileInfo.Platform == FilePlatforms.Local ? fileInfo.Path : string.Empty;
        }

        /// <summary>
        /// When this constructor is used alone, FileInfo stays null and Id, LastChanged and Path
        /// keep their defaults.
        /// </summary>
        public ProjectFile(string name, FilePlatforms platform)
        {
            Name = name;

            switch (platform)
            {
                case FilePlatforms.Local:
                    FileType = FileTypes.Local;
                    break;
                case FilePlatforms.Cloud:
                    FileType = FileTypes.Cloud;
                    break;
                // Any platform other than Local or Cloud becomes FileTypes.Unknown.
                default:
                    FileType = FileTypes.Unknown;
                    break;
            }
        }

        public FileInfo FileInfo { get; }

        public FileTypes FileType { get; }

        public string Id { get; set; }

        public bool IsProjectOwner { get; set; }

        public DateTime? LastChanged { get; set; }

        public string Name { get; }

        public string Path { get; set; }

        public SolutionStatus SolutionStatus { get; set; }

        public FileStatus Status { get; set; }
    }
}
