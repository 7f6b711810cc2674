/*
 * Null-tolerant helpers that build a SqliteCommand from SQL text and attach named parameters; each
 * returns null on null input, so calls can chain without intermediate checks.
 */
using Microsoft.Data.Sqlite;

namespace Siemens.Dalrilin.CurveDataLib.Database
{
	public static class DatabaseExtensions
	{
		public static SqliteCommand? CreateCommand(this SqliteConnection connection, string text)
		{
			if (connection == null)
			{
				return null;
			}

			SqliteCommand sqliteCommand = connection.CreateCommand();
			sqliteCommand.CommandText = text;
			return sqliteCommand;
		}

		/// <summary>
		/// Takes a nullable command so it can follow CreateCommand directly.
		/// </summary>
		public static SqliteParameter? CreateAndAddParameter(this SqliteCommand? command, string parameterName)
		{
			if (command == null)
			{
				return null;
			}

			SqliteParameter sqliteParameter = command.CreateParameter();
			sqliteParameter.ParameterName = parameterName;
			command.Parameters.Add(sqliteParameter);
			return sqliteParameter;
		}
	}
}
