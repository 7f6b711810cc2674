/*
 * Looks up one bearing in the SQLite "Lager" catalogue table and copies its dimensions, ratings,
 * speed limits, stiffness and related values into the shared data object. The shaft's bearing
 * entry in lrg supplies the type letter, designation and suffix for bearing 0, 1 or 2. Those
 * values select the catalogue row through a parameterised query. The result lands in the flat lag
 * list, which holds three bearing slots per shaft. The db connection must already be open when
 * ds_ft4 runs.
 */
using System;
using System.Linq;
using System.Data.SQLite;


namespace ShaftCalcDemo
{
    /// \brief Methodes used to read Data from several Locations
    /// \details class containing different methodes to read data from csv-file, database or any other resource
    public partial class ReadData
    {
        /// \brief reads calculation data set ft4 (object bearings part of data set)
        /// \details Loads and sets bearing data (db-catalogue) from "db"-component to "Data" component.
        public bool ds_ft4(data_all alldata, int ishaft, int bearingnumber)
        {
            string bsql;
            string bearingType = null;
            string bearingDesignation = null;
            string bearingSuffix = null;
            // Each shaft owns three consecutive slots in lag, so shaft 2, bearing 1 gives 2*3+1 =
            // 7; lag must already hold at least ishaft*3+3 entries.
            int ind = ishaft * 3 + bearingnumber;

            // These fields are reset first so that a skipped or failed lookup leaves dataset_found
            // false and kurzz null instead of values from an earlier call.
            alldata.lag.ElementAt(ind).dataset_found = false;
            alldata.lag.ElementAt(ind).kurzz = null;
            alldata.lag.ElementAt(ind).kurzz_wtp = null;

            // A bearingnumber outside 0..2 matches no case, so the designation stays null and the
            // method returns true below after only setting the defaults.
            switch (bearingnumber)
            {
                case 0:
                    bearingType = alldata.lrg.ElementAt(ishaft).A_art;
                    bearingDesignation = alldata.lrg.ElementAt(ishaft).A_bez;
                    bearingSuffix = alldata.lrg.ElementAt(ishaft).A_nachs;
                    break;
                case 1:
                    bearingType = alldata.lrg.ElementAt(ishaft).B_art;
                    bearingDesignation = alldata.lrg.ElementAt(ishaft).B_bez;
                    bearingSuffix = alldata.lrg.ElementAt(ishaft).B_nachs;
                    break;
                case 2:
                    bearingType = alldata.lrg.ElementAt(ishaft).C_art;
                    bearingDesignation = alldata.lrg.ElementAt(ishaft).C_bez;
                    bearingSuffix = alldata.lrg.ElementAt(ishaft).C_nachs;
                    break;
            }
            if (bearingType != null)
            {
                // Only the first character of the type is used in the query; an empty type string
                // would make Substring(0, 1) throw.
                bearingType = bearingType.Substring(0, 1);
            }
            alldata.lag.ElementAt(ind).wellennummer = ishaft;
            alldata.lag.ElementAt(ind).lagernummer = bearingnumber;
            // default valuess (may be emptiness in database)!!!
            alldata.lag.ElementAt(ind).b = 0.0;
            alldata.lag.ElementAt(ind).d = 0.0;
            string AZE = alldata.lrg.ElementAt(ishaft).AZE;
            // A missing designation means no bearing sits at this position; the call still counts
            // as successful, but dataset_found stays false.
            if (bearingDesignation == null)
            {
                return true;
            }
            // Types W and U are looked up under the catalogue letters K and S.
            if (bearingType == "W") { bearingType = "K"; }
            if (bearingType == "U") { bearingType = "S"; }

            bsql = "Select lg_kurzz, lg_nachs, lg_reihe, lg_art, lg_d, lg_da, lg_b, lg_a, lg_r, lg_c, lg_e, lg_y1, lg_y2, lg_c0, lg_y0, lg_nkin, lg_ntrm, lg_mass, lg_steif_c, lg_steif_d, lg_Fv, lg_Tw, lg_min_CN, lg_max_CN, lg_min_C3, lg_max_C3, lg_xGaGr, lg_f0, lg_kurzz_wtp from Lager where lg_art=@lg_art AND lg_kurzz=@lg_kurzz";
            // A null suffix matches only rows whose lg_nachs is NULL or empty; @lg_nachs is still
            // added below but is not referenced by the SQL in that case.
            if (bearingSuffix == null)
            {
                bsql += " AND (lg_nachs IS NULL OR lg_nachs = '')";
            }
            else
            {
                bsql += " AND lg_nachs=@lg_nachs";
            }
            SQLiteCommand Command = new SQLiteCommand(bsql, db.myConnection);
            Command.Parameters.Add("@lg_art", System.Data.DbType.String);
            Command.Parameters.Add("@lg_kurzz", System.Data.DbType.String);
            Command.Parameters.Add("@lg_nachs", System.Data.DbType.String);
            Command.Parameters["@lg_art"].Value = bearingType;
            Command.Parameters["@lg_kurzz"].Value = bearingDesignation;
            Command.Parameters["@lg_nachs"].Value = bearingSuffix;

            SQLiteDataReader Reader = Command.ExecuteReader();
            // If several rows match, each pass overwrites the slot, so the last row read wins.
            if (Reader.HasRows)
            {
                while (Reader.Read())
                {
                    alldata.lag.ElementAt(ind).kurzz = ConvertToType('s', Reader["lg_kurzz"]);
                    alldata.lag.ElementAt(ind).nachs = ConvertToType('s', Reader["lg_nachs"]);
                    alldata.lag.ElementAt(ind).reihe = ConvertToType('s', Reader["lg_reihe"]);
                    alldata.lag.ElementAt(ind).art = ConvertToType('s', Reader["lg_art"]);
                    // The clearance value is not read from the catalogue and is always reset to 0
                    // here.
                    alldata.lag.ElementAt(ind).lluft = 0;
                    alldata.lag.ElementAt(ind).d = ConvertToType('d', Reader["lg_d"]);
                    alldata.lag.ElementAt(ind).da = ConvertToType('d', Reader["lg_da"]);
                    alldata.lag.ElementAt(ind).b = ConvertToType('d', Reader["lg_b"]);
                    alldata.lag.ElementAt(ind).a = ConvertToType('d', Reader["lg_a"]);
                    alldata.lag.ElementAt(ind).r = ConvertToType('d', Reader["lg_r"]);
                    alldata.lag.ElementAt(ind).c = ConvertToType('d', Reader["lg_c"]);
                    // Catalogue values for c, c0 and Fv are scaled by 1000 and Tw by 1000000 to
                    // match what the calculation expects, e.g. a stored c of 12.5 becomes 12500.
                    alldata.lag.ElementAt(ind).c *= 1000;
                    alldata.lag.ElementAt(ind).e = ConvertToType('d', Reader["lg_e"]);
                    alldata.lag.ElementAt(ind).y1 = ConvertToType('d', Reader["lg_y1"]);
                    alldata.lag.ElementAt(ind).y2 = ConvertToType('d', Reader["lg_y2"]);
                    alldata.lag.ElementAt(ind).c0 = ConvertToType('d', Reader["lg_c0"]);
                    alldata.lag.ElementAt(ind).c0 *= 1000;
                    alldata.lag.ElementAt(ind).y0 = ConvertToType('d', Reader["lg_y0"]);
                    alldata.lag.ElementAt(ind).nkin = ConvertToType('d', Reader["lg_nkin"]);
                    alldata.lag.ElementAt(ind).ntrm = ConvertToType('d', Reader["lg_ntrm"]);
                    alldata.lag.ElementAt(ind).mass = ConvertToType('d', Reader["lg_mass"]);
                    alldata.lag.ElementAt(ind).steif_c = ConvertToType('d', Reader["lg_steif_c"]);
                    alldata.lag.ElementAt(ind).steif_d = ConvertToType('d', Reader["lg_steif_d"]);
                    alldata.lag.ElementAt(ind).Fv = ConvertToType('d', Reader["lg_Fv"]);
                    alldata.lag.ElementAt(ind).Fv *= 1000;
                    alldata.lag.ElementAt(ind).Tw = ConvertToType('d', Reader["lg_Tw"]);
                    alldata.lag.ElementAt(ind).Tw *= 1000000;
                    alldata.lag.ElementAt(ind).min_CN = ConvertToType('d', Reader["lg_min_CN"]);
                    alldata.lag.ElementAt(ind).max_CN = ConvertToType('d', Reader["lg_max_CN"]);
                    alldata.lag.ElementAt(ind).min_C3 = ConvertToType('d', Reader["lg_min_C3"]);
                    alldata.lag.ElementAt(ind).max_C3 = ConvertToType('d', Reader["lg_max_C3"]);
                    alldata.lag.ElementAt(ind).xGaGr = ConvertToType('d', Reader["lg_xGaGr"]);
                    alldata.lag.ElementAt(ind).f0 = ConvertToType('d', Reader["lg_f0"]);
                    alldata.lag.ElementAt(ind).kurzz_wtp = ConvertToType('s', Reader["lg_kurzz_wtp"]);
                }
            }
            else
            {
                // The reader is closed before throwing so the connection is not left with an open
                // reader; the slot keeps dataset_found false and kurzz null.
                Reader.Close();
                throw new ArgumentException("Data set ft4 (Lager) not found!");
            }
            Reader.Close();
            // dataset_found is set only here, after at least one catalogue row has been copied
            // into the slot.
            alldata.lag.ElementAt(ind).dataset_found = true;
            return true;
        }
    }
}
