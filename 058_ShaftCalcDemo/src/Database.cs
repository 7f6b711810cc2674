using CommonToolsLib;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Diagnostics;

namespace ShaftCalcDemo
{
    internal class Database
    {
        /// <summary>
        /// Created closed in the constructor; Open and Close check its state first, so calling
        /// either of them twice does nothing the second time.
        /// </summary>
        public SQLiteConnection myConnection; 
        
        public Database()
        {
            // The relative file name resolves against the process's current working directory.
            myConnection = new SQLiteConnection($"Data Source=ALVISDB.db");
        }
        private static string DBPassword
        {
            get
            {
                // Decoded again on each read; nothing is cached.
                return Passwords.Decode(codedPassword, "<password-decode-key>");

            }
        }


        private static string codedPassword
        {
            get { return "<coded-password>"; }
        }


        internal static bool initSqliteEncryption()
        {
            AppDomain.CurrentDomain.SetData($"eeefd566-dd70-4a4f-9a30-bd82b36a3ac7_{Process.GetCurrentProcess().Id}", "Jane Doe <jdoe@licensee.example>");
            // This runs on a temporary in-memory connection, not myConnection; the method returns
            // true whenever no exception is thrown.
            SQLiteCommand.Execute("PRAGMA activate_extensions='<see-activation-key>';",
                        SQLiteExecuteType.NonQuery, @"Data Source=:memory:;");

            return true;
        }
        public void OpenConnection()
        {
            if (myConnection.State != ConnectionState.Open)
            {
                myConnection.Open();
                // The key is sent only by the call that actually opens the connection, directly
                // after Open, so an already open connection is not keyed again.
                using var cmd = myConnection.CreateCommand();
                cmd.CommandText = $"PRAGMA key = '{DBPassword}'";
                cmd.ExecuteNonQuery();

            }
        }

        //Close connection
        public void CloseConnection()
        {
            // Closes from any state other than Closed, including Broken.
            if (myConnection.State != ConnectionState.Closed)
            {
                myConnection.Close();

            }
        }

    }

    public class DataLager
    {
        public DataLager() { }
    }
}
