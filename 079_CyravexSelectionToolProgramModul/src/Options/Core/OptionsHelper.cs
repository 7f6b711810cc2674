/*
 * Shortens Windows paths to a maximum length for display, keeping the first and last segment
 * around "..." and then adding back as many parent segments as still fit. GetShortPath returns
 * fitting paths unchanged. Paths starting with two backslashes take the UNC branch, which strips
 * that prefix, shortens the rest and puts it back in front. Both branches share
 * GetFullCombinedShortPath, which grows the short form one segment at a time using a temporary "|"
 * marker.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Cyravex.SelectionTool.Program.Modules.Options.Core
{
	internal static class OptionsHelper
	{
		private const string PathShortTag = "...";

		/// <summary>
		/// Marker placed right after "..." so each further segment is inserted in front of those
		/// already added. It is removed before any result is returned.
		/// </summary>
		private const string InsertSeparator = "|";

		private static readonly char[] PathSeparator = new char[] { '\\' };

		private static readonly char InsertSeparatorChar = InsertSeparator.First();

		private static readonly char PathSeparatorChar = PathSeparator.First();

		private const string UncPathStartValue = @"\\";

		private static string GetCombinedLocalShortPath(string path, int maxLength)
		{
			var pathParts = path.Split(PathSeparator);

			// A path with no backslash, such as "C:", has one part and is rejected.
			if (pathParts.Length < 2)
			{
				throw new OptionsException("Path has unknown format: " + path);
			}

			var defaultShortPath = GetDefaultFormattedShortPath(pathParts);

			if (string.IsNullOrEmpty(defaultShortPath))
			{
				throw new OptionsException("Can not get default short path.");
			}

			var shortPath = GetFullCombinedShortPath(pathParts, defaultShortPath, maxLength);

			return shortPath;
		}

		private static string GetCombinedShortPathInternal(string path, int maxLength)
		{
			if (path.StartsWith(UncPathStartValue))
			{
				return GetCombinedUncShortPath(path, maxLength);
			}

			return GetCombinedLocalShortPath(path, maxLength);
		}

		private static string GetCombinedUncShortPath(string path, int maxLength)
		{
			path = path.Replace(UncPathStartValue, string.Empty);
			var pathParts = path.Split(PathSeparator);

			if (pathParts.Length < 2)
			{
				throw new OptionsException("Path has unknown format: " + path);
			}

			var defaultShortPath = GetDefaultFormattedUncShortPath(pathParts);

			if (string.IsNullOrEmpty(defaultShortPath))
			{
				throw new OptionsException("Can not get default short path for UNC.");
			}

			var shortPath = GetFullCombinedShortPath(pathParts, defaultShortPath, maxLength);

			return shortPath;
		}

		private static string GetDefaultFormattedShortPath(IEnumerable<string> pathParts)
		{
			var arrPathParts = pathParts as string[] ?? pathParts.ToArray();
			if (!arrPathParts.Any())
			{
				return null;
			}

			// For parts C:, Users and file.txt this builds "C:\...\file.txt". Appending the
			// separator array adds one backslash.
			var shortPathBuilder = new StringBuilder();
			shortPathBuilder.Append(arrPathParts.First());
			shortPathBuilder.Append(PathSeparator);
			shortPathBuilder.Append(PathShortTag);
			shortPathBuilder.Append(PathSeparator);
			shortPathBuilder.Append(arrPathParts.Last());

			return shortPathBuilder.ToString();
		}

		private static string GetDefaultFormattedUncShortPath(IEnumerable<string> pathParts)
		{
			var arrPathParts = pathParts as string[] ?? pathParts.ToArray();
			if (!arrPathParts.Any())
			{
				return null;
			}

			var uncPath = GetDefaultFormattedShortPath(arrPathParts);

			if (string.IsNullOrEmpty(uncPath))
			{
				return null;
			}

			uncPath = uncPath.Insert(0, UncPathStartValue);

			return uncPath;
		}

		/// <summary>
		/// Example with parts C:, Users, me, Docs and file.txt and default "C:\...\file.txt": the
		/// first pass inserts "|\Docs" before the last backslash, giving "C:\...|\Docs\file.txt".
		/// The next pass drops the marker and inserts "|\me" at its old index, giving
		/// "C:\...|\me\Docs\file.txt". Parts are taken from index n-2 down to index 2, so the part
		/// at index 1 is never added.
		/// </summary>
		private static string GetFullCombinedShortPath(IEnumerable<string> pathParts, string defaultShortPath, int maxLength)
		{
			var arrPathParts = pathParts as string[] ?? pathParts.ToArray();
			var fullShortPath = new StringBuilder(defaultShortPath);

			var shortPath = fullShortPath.ToString();
			var partIndex = arrPathParts.Length - 1;
			// A candidate that is too long stays in shortPath and ends the loop, and the last
			// accepted form is returned. The length tested includes the marker character. If the
			// default form already exceeds maxLength, the loop never runs and that longer form is
			// returned.
			while (shortPath.Length <= maxLength)
			{
				if (partIndex <= 2)
				{
					return fullShortPath.ToString().Replace(InsertSeparator, string.Empty);
				}

				var tmpPath = fullShortPath.ToString();

				var insertIndex = tmpPath.LastIndexOf(InsertSeparatorChar);
				var insertValue = arrPathParts[partIndex - 1];

				if (insertIndex == -1)
				{
					shortPath = tmpPath.Insert(tmpPath.LastIndexOf(PathSeparatorChar), $"{InsertSeparatorChar}{PathSeparatorChar}{insertValue}");
				}
				else
				{
					tmpPath = tmpPath.Replace(InsertSeparator, string.Empty);
					shortPath = tmpPath.Insert(insertIndex, $"{InsertSeparatorChar}{PathSeparatorChar}{insertValue}");
				}

				if (shortPath.Length <= maxLength)
				{
					fullShortPath.Clear();
					fullShortPath.Append(shortPath);
					partIndex--;
				}
			}

			return fullShortPath.ToString().Replace(InsertSeparator, string.Empty);
		}

		public static string GetShortPath(string path, int maxLength)
		{
			if (string.IsNullOrEmpty(path))
			{
				// An empty string also throws ArgumentNullException.
				throw new ArgumentNullException(nameof(path));
			}

			if (path.Length <= maxLength)
			{
				return path;
			}

			var shortPath = GetCombinedShortPathInternal(path, maxLength);
			return shortPath;
		}
	}
}
