using System;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;
using Cyravex.IO;

namespace Cyravex.SelectionTool.Platform.Siemens.Update
{

	/// <summary>
	/// File informations needed for an update mechanism
	/// </summary>
	/// <seealso cref="Cyravex.IO.FileInfo" />
	[DebuggerDisplay("Name={Name}, Size={Size}, Path={Path}")]
	public class UpdateFileInfo : Cyravex.IO.FileInfo
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="UpdateFileInfo"/> class.
		/// </summary>
		public UpdateFileInfo() {}

		/// <summary>
		/// Initializes a new instance of the <see cref="UpdateFileInfo"/> class.
		/// </summary>
		/// <param name="fileInfo">The file information.</param>
		public UpdateFileInfo(System.IO.FileInfo fileInfo)
		{
			// A fresh key is generated per construction, so two infos built from the same file get
			// different ids.
			this.Id = KeyGenerator.GenerateKey();
			this.Path = fileInfo.FullName;
			this.Name = fileInfo.Name;
			this.LastWriteTime = fileInfo.LastWriteTime;
			this.Platform = FilePlatforms.None;
			// Convert.ToInt32 throws OverflowException for files above int.MaxValue bytes, about 2
			// GiB.
			this.Size = Convert.ToInt32(fileInfo.Length);
		}

		/// <summary>
		/// Gets or sets the file action.
		/// </summary>
		[XmlAttribute(nameof(FileAction))]
		public FileActions FileAction { get; set; }

		/// <summary>
		/// Gets or sets the file size in byte.
		/// </summary>
		/// <value>
		/// The size.
		/// </value>
		[XmlAttribute(nameof(Size))]
		public int Size { get; set; }
	}
}
