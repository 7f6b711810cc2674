/*
 * Finds the database file once and caches its absolute path in a static field, activating the
 * encryption extension the first time a path is found. Callers only read AbsolutePathToDB: the
 * first read probes four candidate locations in a fixed order and runs the extension setup, and
 * later reads return the cached string.
 */
using System;
using System.Reflection;
using System.Diagnostics;
using System.IO;
using System.Data.SQLite;
using System.Diagnostics.CodeAnalysis;

namespace HydraCalc {
    public class DBLocator {
        private static string dbName = "Hydra.db3";
        private static string? _pathToDBCache = null;
        
        /// <summary>
        /// The cache stays null when none of the four candidates exists, so both the search and the
        /// extension setup run again on every read until the file is found.
        /// </summary>
        public static string AbsolutePathToDB {
            get {
                //Speed up the db access
                if (_pathToDBCache == null) {
                    findPathToDB();
                    initEncryption();
                }

                // Debug.Assert is compiled out of Release builds, so a missing file returns null
                // here and the failure only shows up when the connection string built from it is
                // opened.
                Debug.Assert(_pathToDBCache != null);
                return _pathToDBCache;
            }
        }

        private static void initEncryption()
        {
            var registrationName = "Jane Example jane.example@company.example Example Company Sample Street 1 Sampletown 00000";
            AppDomain.CurrentDomain.SetData($"f7e50375-e715-49aa-9e4b-ad2e7a0d8bdf_{Process.GetCurrentProcess().Id}", registrationName);
            SQLiteCommand.Execute("PRAGMA activate_extensions='see-<activation-key>';", SQLiteExecuteType.NonQuery, "Data Source=:memory:;");
        }

        private static void findPathToDB() {
            string pathToDBDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)!;
            string pathToDB = Path.Combine(pathToDBDirectory, dbName);
            string pathToDBInSubdir = Path.Combine(pathToDBDirectory, "Data\\" + dbName);
            
            string currentDirectory = Directory.GetCurrentDirectory();
            string pathToDBcurrent = Path.Combine(currentDirectory, dbName);
            string pathToDBInSubdirCurrent = Path.Combine(currentDirectory, "Data\\" + dbName);
            
            // The first existing candidate wins: if the file lies both next to the assembly and in
            // the working directory, the copy next to the assembly is used.
            if (File.Exists(pathToDB))
            { //First priority: path which was used to load the library
                _pathToDBCache = pathToDB;
            }
            else if (File.Exists(pathToDBInSubdir))
            { //Second priority: path inside a subfolder called "Data" which was used to load the library
                _pathToDBCache = pathToDBInSubdir;
            }
            else if (File.Exists(pathToDBcurrent))
            { //Third priority: current directory 
                _pathToDBCache = pathToDBcurrent;
            }
            else if (File.Exists(pathToDBInSubdirCurrent))
            { //fourth priority: path inside a subfolder called "Data" in current directory
                _pathToDBCache = pathToDBInSubdirCurrent;
            }
        }
    }
}
