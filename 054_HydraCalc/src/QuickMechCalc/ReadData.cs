/*
 * Loads from a SQLite database the table values that QuickMechUtilization needs, writing them into
 * the parts of the data_all record passed in. search_data_sets always reads Mech_Util and
 * Frad_Util, then BerechC for type "C" or BerechS for type "S". Each lookup throws
 * ArgumentException when no row matches. When several rows match, the last row read overwrites the
 * earlier ones. DBNull columns become 0 or null. Only the Mech_Util command is cached per
 * instance; the other commands are built anew on each call.
 */
using static HydraCalc.HydraCalc; // AbstractDBConnection is nested in HydraCalc
using System;
using System.Linq;
using System.Data.SQLite;

namespace HydraCalc.QuickMechCalc
{
    public class ReadData
    {
        private AbstractDBConnection _conn;
        /// <summary>
        /// Built on first use in getCommand_read_mech_util and reused afterwards, so it stays bound
        /// to the connection object that _conn.conn returned at that moment.
        /// </summary>
        SQLiteCommand _getCommand_read_mech_util;

        public ReadData(AbstractDBConnection conn)
        {
            _conn = conn;
        }

        /// <summary>
        /// Either returns true or throws; it never returns false. Mech_Util is queried first, so a
        /// missing Mech_Util row throws before Frad_Util is read. getriebetyp here is the value
        /// already remapped by the caller.
        /// </summary>
        public bool search_data_sets(data_all alldata)
        {
            read_mech_util(alldata);
            read_frad_util(alldata);
            // The literals "C" and "S" match ConstantGearboxProp.Getriebe_Schne and Getriebe_SC.
            if (alldata.drv.getriebetyp == "C")
            {
                //aus der Tabelle BerechC wird die n¯tigen Informationen f¸r C-Getrieden ermittelt
                read_hworm_eff(alldata);
            }

            if (alldata.drv.getriebetyp == "S")
            {
                //aus der Tabelle BerechS wird die n¯tigen Informationen f¸r S-Getriebestufe ermittelt
                read_worm_data(alldata);
            }
            return true;
        }

        /// <summary>
        /// Looks up the BerechC row by size and by ratio numerator and denominator. All three keys
        /// are bound as strings, so they must match the stored text exactly.
        /// </summary>
        public bool read_hworm_eff(data_all alldata)
        {
            SQLiteCommand command;
            SQLiteDataReader alldata_hworm_lesen;
            string command_text;

            command_text = @"Select i_1, i_s, T1_Fest, Pvmax, PvLD, A1, B1, C1, A2, B2, C2, A3, B3, C3, A4, B4, C4, T2max_a, Ansatz_funktion_A2_C2, Ansatz_funktion_A3_C3, Ansatz_funktion_A4_C4 from BerechC where EGBEZDIM=@EGBEZDIM AND @dz_i_z=dz_i_z AND dz_i_n=@dz_i_n";

            command = new SQLiteCommand(command_text, _conn.conn);
            command.Parameters.Add("@EGBEZDIM", System.Data.DbType.String);
            command.Parameters.Add("@dz_i_z", System.Data.DbType.String);
            command.Parameters.Add("@dz_i_n", System.Data.DbType.String);
            command.Parameters["@EGBEZDIM"].Value = alldata.drv.getriebebaugroesse;
            command.Parameters["@dz_i_z"].Value = Convert.ToString(alldata.drv.uebersetzung_z);
            command.Parameters["@dz_i_n"].Value = Convert.ToString(alldata.drv.uebersetzung_n);

            alldata_hworm_lesen = command.ExecuteReader();
            // Every matching row is read, and each one overwrites the fields, so the last row read
            // supplies the values.
            if (alldata_hworm_lesen.HasRows)
            {
                while (alldata_hworm_lesen.Read())
                {
                    alldata.hworm_gear.i1 = ConvertToDouble(alldata_hworm_lesen["i_1"]);
                    alldata.hworm_gear.i_s = ConvertToDouble(alldata_hworm_lesen["i_s"]);
                    alldata.hworm_gear.T1_Fest = ConvertToDouble(alldata_hworm_lesen["T1_Fest"]);
                    alldata.hworm_gear.Pvmax = ConvertToDouble(alldata_hworm_lesen["Pvmax"]);
                    alldata.hworm_gear.PvLD = ConvertToDouble(alldata_hworm_lesen["PvLD"]);
                    alldata.hworm_gear.A1 = ConvertToDouble(alldata_hworm_lesen["A1"]);
                    alldata.hworm_gear.B1 = ConvertToDouble(alldata_hworm_lesen["B1"]);
                    alldata.hworm_gear.C1 = ConvertToDouble(alldata_hworm_lesen["C1"]);
                    alldata.hworm_gear.A2 = ConvertToDouble(alldata_hworm_lesen["A2"]);
                    alldata.hworm_gear.B2 = ConvertToDouble(alldata_hworm_lesen["B2"]);
                    alldata.hworm_gear.C2 = ConvertToDouble(alldata_hworm_lesen["C2"]);
                    alldata.hworm_gear.A3 = ConvertToDouble(alldata_hworm_lesen["A3"]);
                    alldata.hworm_gear.B3 = ConvertToDouble(alldata_hworm_lesen["B3"]);
                    alldata.hworm_gear.C3 = ConvertToDouble(alldata_hworm_lesen["C3"]);
                    alldata.hworm_gear.A4 = ConvertToDouble(alldata_hworm_lesen["A4"]);
                    alldata.hworm_gear.B4 = ConvertToDouble(alldata_hworm_lesen["B4"]);
                    alldata.hworm_gear.C4 = ConvertToDouble(alldata_hworm_lesen["C4"]);
                    alldata.hworm_gear.T2max_a = ConvertToDouble(alldata_hworm_lesen["T2max_a"]);
                    // The three curve-form codes go to C_F in T2_C. A NULL column becomes null
                    // here, which C_F treats as an unknown code.
                    alldata.hworm_gear.Ansatz_funktion_A2_C2 = ConvertToString(alldata_hworm_lesen["Ansatz_funktion_A2_C2"]);
                    alldata.hworm_gear.Ansatz_funktion_A3_C3 = ConvertToString(alldata_hworm_lesen["Ansatz_funktion_A3_C3"]);
                    alldata.hworm_gear.Ansatz_funktion_A4_C4 = ConvertToString(alldata_hworm_lesen["Ansatz_funktion_A4_C4"]);
                }
            }
            else
            {
                // The reader is closed before the throw so it does not stay open on the
                // connection.
                alldata_hworm_lesen.Close();
                throw new ArgumentException("Data of C-gearbox not found!");
            }
            alldata_hworm_lesen.Close();
            return true;
        }

        /// <summary>
        /// Same key scheme as read_hworm_eff, but on BerechS. It fills worm_gear, of which T2_S
        /// uses T1Fest, a2, b2 and c2.
        /// </summary>
        public bool read_worm_data(data_all alldata)
        {
            SQLiteCommand command;
            SQLiteDataReader alldata_phworm_lesen;
            string command_text;

            command_text = @"Select Festigkeit_T1, a1, b1, c1, d1, a2, b2, c2 from BerechS where EGBEZDIM=@EGBEZDIM AND @dz_i_z=dz_i_z  AND dz_i_n=@dz_i_n";
            command = new SQLiteCommand(command_text, _conn.conn);

            command.Parameters.Add("@EGBEZDIM", System.Data.DbType.String);
            command.Parameters.Add("@dz_i_z", System.Data.DbType.String);
            command.Parameters.Add("@dz_i_n", System.Data.DbType.String);
            command.Parameters["@EGBEZDIM"].Value = alldata.drv.getriebebaugroesse;
            command.Parameters["@dz_i_z"].Value = Convert.ToString(alldata.drv.uebersetzung_z);
            command.Parameters["@dz_i_n"].Value = Convert.ToString(alldata.drv.uebersetzung_n);

            alldata_phworm_lesen = command.ExecuteReader();
            if (alldata_phworm_lesen.HasRows)
            {
                while (alldata_phworm_lesen.Read())
                {
                    alldata.worm_gear.T1Fest = ConvertToDouble(alldata_phworm_lesen["Festigkeit_T1"]);
                    alldata.worm_gear.a1 = ConvertToDouble(alldata_phworm_lesen["a1"]);
                    alldata.worm_gear.b1 = ConvertToDouble(alldata_phworm_lesen["b1"]);
                    alldata.worm_gear.c1 = ConvertToDouble(alldata_phworm_lesen["c1"]);
                    alldata.worm_gear.d1 = ConvertToDouble(alldata_phworm_lesen["d1"]);
                    alldata.worm_gear.a2 = ConvertToDouble(alldata_phworm_lesen["a2"]);
                    alldata.worm_gear.b2 = ConvertToDouble(alldata_phworm_lesen["b2"]);
                    alldata.worm_gear.c2 = ConvertToDouble(alldata_phworm_lesen["c2"]);
                }
            }
            else
            {
                alldata_phworm_lesen.Close();
                throw new ArgumentException("Data of S-gearbox not found!");
            }
            alldata_phworm_lesen.Close();
            return true;
        }

        /// <summary>
        /// Unlike read_frad_util, this matches the stage exactly, and the ratio numerator and
        /// denominator are also part of the key. The parameter values on the cached command are
        /// replaced on every call.
        /// </summary>
        public bool read_mech_util(data_all alldata)
        {
            SQLiteDataReader alldata_search_mech_data_set;

            SQLiteCommand command = getCommand_read_mech_util();

            command.Parameters["@mu_gtyp"].Value = alldata.drv.getriebetyp;
            command.Parameters["@mu_stufen"].Value = alldata.drv.stufenzahl;
            command.Parameters["@mu_bgr"].Value = alldata.drv.getriebebaugroesse;
            command.Parameters["@mu_i_z"].Value = Convert.ToString(alldata.drv.uebersetzung_z);
            command.Parameters["@mu_i_n"].Value = Convert.ToString(alldata.drv.uebersetzung_n);

            // The using block disposes the reader on every exit, including the throw. The explicit
            // Close calls inside it come before that disposal.
            using (alldata_search_mech_data_set = command.ExecuteReader())
            {
                if (alldata_search_mech_data_set.HasRows)
                {
                    while (alldata_search_mech_data_set.Read())
                    {
                        alldata.mechutil.lh10_min = ConvertToDouble(alldata_search_mech_data_set["mu_lh10_min"]);
                        // Column mu_p becomes the life exponent and mu_lh10_ziel the target life
                        // used in the Lh10 formula.
                        alldata.mechutil.lh10_exp = ConvertToDouble(alldata_search_mech_data_set["mu_p"]);
                        alldata.mechutil.lh10_target = ConvertToDouble(alldata_search_mech_data_set["mu_lh10_ziel"]);
                        alldata.mechutil.T2zul_Lh10 = ConvertToDouble(alldata_search_mech_data_set["mu_T2zul_lh10"]);
                        alldata.mechutil.T2zul_SDmin = ConvertToDouble(alldata_search_mech_data_set["mu_T2zul_SD"]);
                        alldata.mechutil.T2zul_SFmin = ConvertToDouble(alldata_search_mech_data_set["mu_T2zul_SFmin"]);
                        alldata.mechutil.T2zul_SHmin = ConvertToDouble(alldata_search_mech_data_set["mu_T2zul_SHmin"]);
                        alldata.mechutil.T2zul_Seqmin = ConvertToDouble(alldata_search_mech_data_set["mu_T2zul_Seqmin"]);
                    }
                }
                else
                {
                    alldata_search_mech_data_set.Close();
                    throw new ArgumentException("Data set for mech util not found");
                }

                alldata_search_mech_data_set.Close();
            }

            // Reached only after at least one row was read, because the empty case throws.
            alldata.mechutil.dataset_found = true;
            return true;
        }

        /// <summary>
        /// The first call builds the text and five string parameters. Later calls return the same
        /// object, and the caller sets the values each time.
        /// </summary>
        private SQLiteCommand getCommand_read_mech_util()
        {
            if (_getCommand_read_mech_util == null)
            {
                string command_text = @"Select mu_T2zul_SD, mu_T2zul_SFmin, mu_T2zul_SHmin, mu_T2zul_Seqmin, mu_lh10_min, mu_p, mu_lh10_ziel, mu_T2zul_lh10 from Mech_Util where mu_gtyp =@mu_gtyp AND @mu_stufen=mu_stufen AND mu_bgr=@mu_bgr AND @mu_i_z=mu_i_z  AND @mu_i_n=mu_i_n";
                _getCommand_read_mech_util = new SQLiteCommand(command_text, _conn.conn);

                _getCommand_read_mech_util.Parameters.Add("@mu_gtyp", System.Data.DbType.String);
                _getCommand_read_mech_util.Parameters.Add("@mu_stufen", System.Data.DbType.String);
                _getCommand_read_mech_util.Parameters.Add("@mu_bgr", System.Data.DbType.String);
                _getCommand_read_mech_util.Parameters.Add("@mu_i_z", System.Data.DbType.String);
                _getCommand_read_mech_util.Parameters.Add("@mu_i_n", System.Data.DbType.String);
            }

            return _getCommand_read_mech_util;
        }

        /// <summary>
        /// Matches on type and size. The ratio is not a key here, and the stage is matched as a
        /// substring. Frzul and Mbzul come from the last matching row.
        /// </summary>
        public bool read_frad_util(data_all alldata)
        {
            SQLiteCommand command;
            SQLiteDataReader alldata_search_frrad_data_set;
            string command_text;

            command_text = @"Select fr_frmax, fr_mbmax from Frad_Util where fr_gtyp=@fr_gtyp AND fr_stufen LIKE @fr_stufen AND fr_bgr=@fr_bgr";

            command = new SQLiteCommand(command_text, _conn.conn);
            command.Parameters.Add("@fr_gtyp", System.Data.DbType.String);
            // The stage is wrapped in % wildcards for LIKE, so stage "E" matches any stored stage
            // text that contains "E".
            command.Parameters.Add("@fr_stufen", System.Data.DbType.String).Value = "%" + alldata.drv.stufenzahl + "%";
            command.Parameters.Add("@fr_bgr", System.Data.DbType.String);

            //Parameter zuweisen
            command.Parameters["@fr_gtyp"].Value = alldata.drv.getriebetyp;
            command.Parameters["@fr_bgr"].Value = alldata.drv.getriebebaugroesse;

            // This reader is closed on both the success and the not-found path.
            alldata_search_frrad_data_set = command.ExecuteReader();

            if (alldata_search_frrad_data_set.HasRows)
            {
                while (alldata_search_frrad_data_set.Read())
                {
                    alldata.mechutil.Frzul = ConvertToDouble(alldata_search_frrad_data_set["fr_frmax"]);
                    alldata.mechutil.Mbzul = ConvertToDouble(alldata_search_frrad_data_set["fr_mbmax"]);
                }
            }
            else
            {
                alldata_search_frrad_data_set.Close();
                throw new ArgumentException("Data set for frad util not found");
            }
            alldata_search_frrad_data_set.Close();
            // Set again here; the flag is also set by read_mech_util.
            alldata.mechutil.dataset_found = true;
            return true;
        }

        private string ConvertToString(object dbOutput)
        {
            // DBNull becomes null. Any other value is converted with the invariant culture.
            if (dbOutput.GetType() == typeof(DBNull)) return null;
            else return Convert.ToString(dbOutput, System.Globalization.CultureInfo.InvariantCulture);
        }

        private double ConvertToDouble(object dbOutput)
        {
            // DBNull becomes 0. A null limit column such as fr_frmax therefore makes the later
            // division in QuickMechUtilization produce an infinite or NaN percentage.
            if (dbOutput.GetType() == typeof(DBNull)) return 0;
            else return Convert.ToDouble(dbOutput, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
