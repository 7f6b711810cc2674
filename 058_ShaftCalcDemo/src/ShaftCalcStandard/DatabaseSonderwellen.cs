/*
 * Checks whether a gearbox output shaft is a special shaft by looking it up in a local SQLite
 * database and, if it is, reports the equivalent standard shaft. The constructor only builds the
 * connection. checkForSonderwelle opens it, which also sends the decoded key, then runs one
 * parameterized query, reads at most one row and closes the connection again. Results come back in
 * the nested SonderwellenCheckResult.
 */
using System;
using System.Data.Common;
using System.Data.SQLite;
using CommonToolsLib;

namespace ShaftCalcStandard
{
    class DatabaseSonderwellen
    {
        public SQLiteConnection myConnection;

        /// <summary>
        /// Recomputed on each access, as an expression-bodied property, from the coded value and a
        /// fixed key.
        /// </summary>
        private static string DBPassword => Passwords.Decode(codedPassword, "<decode-key>");

        private static string codedPassword => "<coded-password>";

        public DatabaseSonderwellen()
        {
            myConnection = new SQLiteConnection("Data Source=Sonderwellen.db");
        }

        public void OpenConnection()
        {
            if (myConnection.State != System.Data.ConnectionState.Open)
            {
                myConnection.Open();
                using (var cmd = myConnection.CreateCommand())
                {
                    // Sent right after Open and before any query runs on the connection.
                    cmd.CommandText = "PRAGMA key = " + DBPassword;
                    cmd.ExecuteNonQuery();
                }
            }
        }
        public void CloseConnection()
        {
            if (myConnection.State != System.Data.ConnectionState.Closed) { 
                myConnection.Close();
            }
        }

        internal SonderwellenCheckResult checkForSonderwelle(string gearboxType, int gearboxSize, string gearboxOutputShaftType, double gearboxOutputShaftDiameter, double gearboxOutputShaftLength)
        {
            SonderwellenCheckResult result = new SonderwellenCheckResult();

            // A stored length of 0 matches any length; ordering by length descending puts an exact
            // match first, so for length 250 a row with 250 is read before a row with 0.
            string sql = "Select wellendurchmesser_standard_ersatz_mu,wellenlaenge_standard_ersatz from SonderwellenMap where getriebetyp = @getriebetyp and baugroesse = @baugroesse and wellentyp = @wellentyp and wellendurchmesser_mu = @wellendurchmesser_mu and (wellenlaenge = @wellenlaenge or wellenlaenge = 0) order by wellenlaenge desc";
            OpenConnection();
            SQLiteCommand cmd = new SQLiteCommand(sql, myConnection);
            cmd.Parameters.Add("@getriebetyp", System.Data.DbType.String);
            cmd.Parameters.Add("@baugroesse", System.Data.DbType.Int32);
            cmd.Parameters.Add("@wellentyp", System.Data.DbType.String);
            cmd.Parameters.Add("@wellendurchmesser_mu", System.Data.DbType.Int32);
            cmd.Parameters.Add("@wellenlaenge", System.Data.DbType.Int32);

            cmd.Parameters["@getriebetyp"].Value = gearboxType;
            cmd.Parameters["@baugroesse"].Value = gearboxSize;
            cmd.Parameters["@wellentyp"].Value = gearboxOutputShaftType;
            // Diameter is passed in mm and stored in micrometres; Convert.ToInt32 rounds to the
            // nearest value, so 42.0 mm becomes 42000 and 41.9996 mm also 42000.
            int wellendurchmesser_mu = Convert.ToInt32(gearboxOutputShaftDiameter * 1000);
            cmd.Parameters["@wellendurchmesser_mu"].Value = wellendurchmesser_mu;
            cmd.Parameters["@wellenlaenge"].Value = gearboxOutputShaftLength;
            SQLiteDataReader rdr = cmd.ExecuteReader();
            if (rdr.HasRows)
            {
                // Only the first row is used.
                rdr.Read();
                result.isSonderwelle = true;
                int Durchmesser_mu = rdr.GetInt32(0);
                // Stored micrometres go back to millimetres, so 40000 becomes 40.0.
                result.DurchmesserAequivalenteStandardwelle = Durchmesser_mu / 1000.0;
                result.LaengeAequivalenteStandardwelle = rdr.GetInt32(1);
            }
            else
            {
                // No matching row means a standard shaft, with both equivalents left null.
                result.isSonderwelle = false;
                result.DurchmesserAequivalenteStandardwelle = null;
                result.LaengeAequivalenteStandardwelle = null;

            }
            // Closed after every check, so each call opens the connection again.
            CloseConnection();
            return (result);
        }

        public class SonderwellenCheckResult
        {
            public bool isSonderwelle { get; set; }
            public double? DurchmesserAequivalenteStandardwelle { get; set; }
            public int? LaengeAequivalenteStandardwelle { get; internal set; }
        }
    }
}
