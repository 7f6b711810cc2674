/*
 * Reads worm-gear stage coefficients, worm gear data, shaft material strength values and oil
 * properties from a SQLite database into the shared data_all object. Each method builds a
 * parameterized query on db.myConnection, keyed by the drive's size and ratio fields, a shaft's
 * material name or the oil name. It copies the columns of each returned row into a sub-object of
 * data_all through the ConvertTo helpers. When no row matches, the reader is closed and an
 * ArgumentException is thrown; otherwise the method returns true. The alldata.drv fields must be
 * filled before calling, and read_material also needs a shaft at index ishaft in alldata.wle.
 */
using System;
using System.Linq;
using System.Data;

// Datenbanktypen
using System.Data.SQLite;

// alle Strukturen
using HydraCalc.DataModel;

// using static CommonToolsLib.strings; -- CommonToolsLib (042) has no strings class and nothing here uses one

namespace ShaftCalcDemo
{
    public partial class ReadData
    {
        /// <summary>
        /// Looks up the BerechC row for the drive's gearbox size and gear ratio (numerator and
        /// denominator) and fills alldata.hworm_gear with the ratios, limits, three-coefficient
        /// sets A/B/C 1 to 4 and the three Ansatz_funktion texts.
        /// </summary>
        public bool read_hworm_eff(data_all alldata)
        // reads efficency data of selected worm gear stage
        {
            // get worm gear data
            SQLiteCommand myCommand = new SQLiteCommand("Select i_1, i_s, T1_Fest, Pvmax, PvLD, A1, B1, C1, A2, B2, C2, A3, B3, C3, A4, B4, C4, T2max_a, Ansatz_funktion_A2_C2, Ansatz_funktion_A3_C3, Ansatz_funktion_A4_C4 from BerechC where EGBEZDIM=@EGBEZDIM AND @dz_i_z=dz_i_z AND dz_i_n=@dz_i_n", db.myConnection);

            // set variables in database search string
            myCommand.Parameters.Add("@EGBEZDIM", DbType.String);
            myCommand.Parameters.Add("@dz_i_z", DbType.String);
            myCommand.Parameters.Add("@dz_i_n", DbType.String);
            myCommand.Parameters["@EGBEZDIM"].Value = alldata.drv.getriebebaugroesse;
            // Both ratio parts are passed as strings because the parameters are declared as
            // DbType.String, so the match depends on ConvertToString producing the same text as
            // the stored key columns.
            myCommand.Parameters["@dz_i_z"].Value = ConvertToString(alldata.drv.uebersetzung_z);
            myCommand.Parameters["@dz_i_n"].Value = ConvertToString(alldata.drv.uebersetzung_n);

            // read data
            SQLiteDataReader myReader = myCommand.ExecuteReader();
            // HasRows is checked before reading so that a missing size/ratio combination raises an
            // exception instead of silently leaving hworm_gear with its previous values.
            if (myReader.HasRows == true)
            {
                // If several rows match, each one overwrites the same fields, so the values of the
                // last row read are kept.
                while (myReader.Read() == true)
                {
                    alldata.hworm_gear.i1 = ConvertToType('d', myReader["i_1"]);
                    alldata.hworm_gear.i_s = ConvertToType('d', myReader["i_s"]);
                    alldata.hworm_gear.T1_Fest = ConvertToType('d', myReader["T1_Fest"]);
                    alldata.hworm_gear.Pvmax = ConvertToType('d', myReader["Pvmax"]);
                    alldata.hworm_gear.PvLD = ConvertToType('d', myReader["PvLD"]);
                    alldata.hworm_gear.A1 = ConvertToType('d', myReader["A1"]);
                    alldata.hworm_gear.B1 = ConvertToType('d', myReader["B1"]);
                    alldata.hworm_gear.C1 = ConvertToType('d', myReader["C1"]);
                    alldata.hworm_gear.A2 = ConvertToType('d', myReader["A2"]);
                    alldata.hworm_gear.B2 = ConvertToType('d', myReader["B2"]);
                    alldata.hworm_gear.C2 = ConvertToType('d', myReader["C2"]);
                    alldata.hworm_gear.A3 = ConvertToType('d', myReader["A3"]);
                    alldata.hworm_gear.B3 = ConvertToType('d', myReader["B3"]);
                    alldata.hworm_gear.C3 = ConvertToType('d', myReader["C3"]);
                    alldata.hworm_gear.A4 = ConvertToType('d', myReader["A4"]);
                    alldata.hworm_gear.B4 = ConvertToType('d', myReader["B4"]);
                    alldata.hworm_gear.C4 = ConvertToType('d', myReader["C4"]);
                    alldata.hworm_gear.T2max_a = ConvertToType('d', myReader["T2max_a"]);
                    // The three Ansatz_funktion columns are converted with type code 's', unlike
                    // the numeric columns above, which use 'd'.
                    alldata.hworm_gear.Ansatz_funktion_A2_C2 = ConvertToType('s', myReader["Ansatz_funktion_A2_C2"]);
                    alldata.hworm_gear.Ansatz_funktion_A3_C3 = ConvertToType('s', myReader["Ansatz_funktion_A3_C3"]);
                    alldata.hworm_gear.Ansatz_funktion_A4_C4 = ConvertToType('s', myReader["Ansatz_funktion_A4_C4"]);
                }
            }
            else
            {
                // The reader is closed before throwing, because the normal close further down is
                // skipped when the exception leaves the method.
                myReader.Close();
                throw new ArgumentException("Data of C-gearbox not found!");
            }

            // close reader
            myReader.Close();

            return true;
        }

        /// <summary>
        /// Uses the same size and ratio key as read_hworm_eff but reads table BerechS into
        /// alldata.worm_gear. The Festigkeit_T1 column goes into the field T1Fest.
        /// </summary>
        public bool read_worm_data(data_all alldata)

        // reading worm gear data
        {
            SQLiteCommand myCommand = new SQLiteCommand("Select Festigkeit_T1, a1, b1, c1, d1, a2, b2, c2 from BerechS where EGBEZDIM=@EGBEZDIM AND @dz_i_z=dz_i_z  AND dz_i_n=@dz_i_n", db.myConnection);
            myCommand.Parameters.Add("@EGBEZDIM", DbType.String);
            myCommand.Parameters.Add("@dz_i_z", DbType.String);
            myCommand.Parameters.Add("@dz_i_n", DbType.String);
            myCommand.Parameters["@EGBEZDIM"].Value = alldata.drv.getriebebaugroesse;
            myCommand.Parameters["@dz_i_z"].Value = ConvertToString(alldata.drv.uebersetzung_z);
            myCommand.Parameters["@dz_i_n"].Value = ConvertToString(alldata.drv.uebersetzung_n);

            SQLiteDataReader myReader = myCommand.ExecuteReader();
            if (myReader.HasRows == true)
            {
                while (myReader.Read() == true)
                {
                    alldata.worm_gear.T1Fest = ConvertToType('d', myReader["Festigkeit_T1"]);
                    alldata.worm_gear.a1 = ConvertToType('d', myReader["a1"]);
                    alldata.worm_gear.b1 = ConvertToType('d', myReader["b1"]);
                    alldata.worm_gear.c1 = ConvertToType('d', myReader["c1"]);
                    alldata.worm_gear.d1 = ConvertToType('d', myReader["d1"]);
                    alldata.worm_gear.a2 = ConvertToType('d', myReader["a2"]);
                    alldata.worm_gear.b2 = ConvertToType('d', myReader["b2"]);
                    alldata.worm_gear.c2 = ConvertToType('d', myReader["c2"]);
                }
            }
            else
            {
                myReader.Close();
                throw new ArgumentException("Data of S-gearbox not found!");
            }

            myReader.Close();
            return true;
        }

        /// <summary>
        /// Reads strength values for the shaft at position ishaft of alldata.wle. The material name
        /// is first mapped to a substitute name where one is defined. ElementAt throws
        /// ArgumentOutOfRangeException when ishaft is outside the collection.
        /// </summary>
        public bool read_material(data_all alldata ,int ishaft)

            // read substitute material of selected material from database
        {
            SQLiteCommand myCommand = new SQLiteCommand("Select Materialgruppe, Sigma_b, Sigma_s, sigma_zdw, sigma_bw, tau_tw from Werkstoffe where Werkstoffname=@Werkstoffname", db.myConnection);
            myCommand.Parameters.Add("@Werkstoffname", DbType.String);
            // The lookup name defaults to the shaft's own material name, so names that match none
            // of the checks below are queried unchanged.
            string temp_materialname = alldata.wle.ElementAt(ishaft).materialname;
            // The checks run in sequence and each match overwrites the previous choice, so for a
            // name containing both "ST60" and "C45" the later check wins and "1C45N" is used. For
            // example, "ST60-2" becomes "E335". The first three checks match substrings; Contains
            // is case-sensitive here.
            if (alldata.wle.ElementAt(ishaft).materialname.Contains("ST60"))
            {
                temp_materialname = "E335";
            }
            if (alldata.wle.ElementAt(ishaft).materialname.Contains("ST50"))
            {
                temp_materialname = "E295";
            }
            if (alldata.wle.ElementAt(ishaft).materialname.Contains("C45"))
            {
                temp_materialname = "1C45N";
            }
            // The last two mappings need an exact, case-sensitive match of the whole name, unlike
            // the substring checks above.
            if (alldata.wle.ElementAt(ishaft).materialname == "17CrNiMo6")
            {
                temp_materialname = "18CrNiMo7-6";
            }
            if (alldata.wle.ElementAt(ishaft).materialname == "42CRMO4V")
            {
                temp_materialname = "42CrMo4";
            }
            myCommand.Parameters["@Werkstoffname"].Value = temp_materialname;

            SQLiteDataReader myReader = myCommand.ExecuteReader();
            if (myReader.HasRows == true)
            {
                while (myReader.Read() == true)
                {
                    alldata.wle.ElementAt(ishaft).materialgruppe = ConvertToType('i', myReader["Materialgruppe"]);
                    alldata.wle.ElementAt(ishaft).sigma_b = ConvertToType('d', myReader["Sigma_b"]);
                    alldata.wle.ElementAt(ishaft).sigma_s = ConvertToType('d', myReader["Sigma_s"]);
                    alldata.wle.ElementAt(ishaft).sigma_zdw = ConvertToType('d', myReader["sigma_zdw"]);
                    alldata.wle.ElementAt(ishaft).sigma_bw = ConvertToType('d', myReader["sigma_bw"]);
                    // The column tau_tw is stored in the field named sigma_tw.
                    alldata.wle.ElementAt(ishaft).sigma_tw = ConvertToType('d', myReader["tau_tw"]);
                }
            }
            else
            {
                myReader.Close();
                throw new ArgumentException("Material not found!");
            }
            myReader.Close();
            return true;
        }

        /// <summary>
        /// Reads the lubricant named in alldata.drv.oelname_block from table Oele into alldata.oil.
        /// </summary>
        public bool read_oil(data_all alldata)

        // reading oil properties from database
        {
            // dataset_found is cleared first so that it stays false if the lookup throws, and it
            // is only set again after a successful read at the end.
            alldata.oil.dataset_found = false;
            SQLiteCommand myCommand = new SQLiteCommand("Select " +
                "SCHMIERSTOFFBEZEICHNUNG, " +
                "SCHMIERSTOFFART, " +
                "NUE40, " +
                "NUE100, " +
                "RHO15, " +
                "FZG_KRAFTSTUFE, " +
                "FZG_GRAUFL_TEST, " +
                "GRAUFL_KRAFTSTUFE, " +
                "SPEZIFIMILL, " +
                "MAX_BETRIEBSTEMPERATUR " +
                "from Oele where SCHMIERSTOFFBEZEICHNUNG=@SCHMIERSTOFFBEZEICHNUNG", db.myConnection);

            myCommand.Parameters.Add("@SCHMIERSTOFFBEZEICHNUNG", DbType.String);
            myCommand.Parameters["@SCHMIERSTOFFBEZEICHNUNG"].Value = alldata.drv.oelname_block;

            // Ten columns are selected, but only the name, the lubricant type and the two
            // viscosity values below are copied into alldata.oil.
            SQLiteDataReader myReader = myCommand.ExecuteReader();
            if (myReader.HasRows == true)
            {
                while (myReader.Read() == true)
                {
                    alldata.oil.bezeichnung = ConvertToString(myReader["SCHMIERSTOFFBEZEICHNUNG"]);
                    alldata.oil.schmierstoffart = ConvertToString(myReader["SCHMIERSTOFFART"]);
                    // The viscosities are converted with ConvertToDouble rather than ConvertToType
                    // as in the other methods.
                    alldata.oil.nue40 = ConvertToDouble(myReader["NUE40"]);
                    alldata.oil.nue100 = ConvertToDouble(myReader["NUE100"]);
                }
            }
            else
            {
                myReader.Close();
                throw new ArgumentException("Oil data not found!");
            }

            myReader.Close();
            // Set only after the reader is closed, so a true flag means at least one matching row
            // was copied.
            alldata.oil.dataset_found = true;
            return true;
        }
    }
}
