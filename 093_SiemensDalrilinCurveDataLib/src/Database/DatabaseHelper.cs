/*
 * Resolves the curve database path as Resources/CurveData.db beside this assembly's file,
 * computing it once and then caching it.
 */
using System.IO;

namespace Siemens.Dalrilin.CurveDataLib.Database
{
	public static class DatabaseHelper
	{
		public const string CurveDatabaseFilename = "CurveData.db";

		private static string? m_DBPath;

		public static string GetDBPath()
		{
			m_DBPath ??= Path.Combine(Path.GetDirectoryName(typeof(DatabaseHelper).Assembly.Location), "Resources", "CurveData.db");

			return m_DBPath;
		}
	}
}
