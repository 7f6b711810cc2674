/*
 * Searches every directory beneath the application's base directory for one named Graphics and
 * returns the first one found, throwing DirectoryNotFoundException when none exists.
 */
using System;
using System.IO;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.Helper;

public static class GraphicPathHelper
{
	public static string GetRelativeImagesRootPath()
	{
		var baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
		var graphicsPath = Directory.GetDirectories(baseDirectory, "Graphics", SearchOption.AllDirectories).FirstOrDefault();
		if (string.IsNullOrEmpty(graphicsPath))
		{
			throw new DirectoryNotFoundException("Image-directory \"Graphics\" not found in current App-Domain");
		}

		// Slicing from where the base directory occurs keeps that prefix in the result.
		return graphicsPath[graphicsPath.IndexOf(baseDirectory, StringComparison.Ordinal)..].Replace(@"//", @"\");
	}
}
