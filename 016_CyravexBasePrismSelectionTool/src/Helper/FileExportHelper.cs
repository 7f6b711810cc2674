/*
 * Creates a uniquely named folder under the system temp directory to hold one export file, and
 * later deletes that whole folder given the file's path.
 */
namespace Cyravex.Base.Prism.SelectionTool.Helper
{
	using System.IO;

	public static class FileExportHelper
	{
		public static string CreateTempFilePath(string projectName, string fileType)
		{
			// Removing the extension turns a random name such as "ab12cd34.xyz" into "ab12cd34".
			var tempZipFolderPath = Path.ChangeExtension(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), null);
			Directory.CreateDirectory(tempZipFolderPath);

			var tempFilePath = Path.Combine(tempZipFolderPath, projectName + "." + fileType);
			return tempFilePath;
		}

		public static void DeleteTempFolderPath(string tempFilePath)
		{
			var tempFolder = Path.GetDirectoryName(tempFilePath);

			if (Directory.Exists(tempFolder))
			{
				Directory.Delete(tempFolder, true);
			}
		}
	}
}
