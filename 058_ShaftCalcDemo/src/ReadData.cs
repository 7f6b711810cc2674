/*
 * Loads the gearbox configuration for the drive type, stage count and size held in alldata.drv
 * from an SQLite database into the shared data_all object. The structure row is read first,
 * because the stage and shaft counts derived from it size every later list: gearing type per
 * stage, bearing arrangement, shaft, lrg, lag and gearing entries. The other reader methods then
 * fill catalogue, service factor, shaft, gear, bearing, material, oil, lifetime and utilization
 * data in a fixed order, each indexed by shaft or stage. Queries use the connection the
 * constructor opens.
 */
using System.Data;
using System.Data.SQLite;

namespace ShaftCalcDemo
{
    public partial class ReadData
    {
        private const double maxDeviationUebersetzung = 0.05;

        /// <summary>
        /// Created with each ReadData object; ds_ft1 builds its command on this object's
        /// connection.
        /// </summary>
        private Database db = new();

        public ReadData()
        {
            db.OpenConnection();
        }

        /// <summary>
        ///  search_data_sets
        /// </summary>
        public bool search_data_sets(data_all alldata)
        {
            // Only the first three steps are chained with &&, so a false result there skips the
            // later chained calls; later steps assign retVal directly.
            bool retVal = true;

            // ------------------------------------------------------------------
            // *** file 01 (ft01_dsxx) - structure ***
            // ------------------------------------------------------------------
            retVal = retVal && ds_ft1(alldata);
            // Cleared before refilling so a second call on the same alldata does not append to
            // lists left from an earlier gearbox.
            alldata.imd.t.Clear();
            alldata.imd.n.Clear();
            alldata.imd.drehricht.Clear();
            alldata.imd.achsabstand.Clear();
            alldata.imd.einzeluebersetzung.Clear();
            alldata.imd.einzeluebersetzung_z1.Clear();
            alldata.imd.einzeluebersetzung_z2.Clear();
            alldata.imd.verz_art.Clear();
            alldata.imd.art_lagerung.Clear();
            // Picks the gearing types by stage count: one stage uses vart1, two stages use vart1
            // and vart3, and three use all three. Any other count adds nothing.
            switch (alldata.imd.anz_stufen)
            {
                case 1:
                    alldata.imd.verz_art.Add(alldata.str.vart1);
                    break;

                case 2:
                    alldata.imd.verz_art.Add(alldata.str.vart1);
                    alldata.imd.verz_art.Add(alldata.str.vart3);
                    break;

                case 3:
                    alldata.imd.verz_art.Add(alldata.str.vart1);
                    alldata.imd.verz_art.Add(alldata.str.vart2);
                    alldata.imd.verz_art.Add(alldata.str.vart3);
                    break;
            }
            // Adds one null placeholder per shaft so the list can be indexed by shaft before
            // values are set. For example, two stages give three shafts and three null entries.
            for (int i = 0; i < alldata.imd.anz_wellen; i++)
            {
                alldata.imd.art_lagerung.Add(null);
            }

            // ------------------------------------------------------------------
            // *** file 10 (ft10_dsxy) - getriebekatalog ***
            // ------------------------------------------------------------------
            retVal = retVal && ds_ft10(alldata);

            // service factor and operating hours
            retVal = retVal && servicefactor(alldata);

            // ------------------------------------------------------------------
            // create list with data sets
            // ------------------------------------------------------------------
            alldata.wle.Clear();
            alldata.lrg.Clear();
            alldata.lag.Clear();
            // Adds one shaft entry and one lrg entry per shaft; these lists must exist before the
            // per-shaft readers below write into them by index.
            for (int i = 0; i < alldata.imd.anz_wellen; i++)
            {
                alldata.wle.Add(new data_wle());
                alldata.lrg.Add(new data_lrg());
            }
            // Adds three lag entries per shaft, matching the inner loop that calls ds_ft4 with i
            // from 0 to 2. For example, three shafts give nine entries.
            for (int i = 0; i < alldata.imd.anz_wellen * 3; i++)
            {
                alldata.lag.Add(new data_lag());
            }

            // ------------------------------------------------------------------
            // *** file 02/03/04 (ft02/ft03/ft04_dsxy) - shaft/gear/bearing ***
            // ------------------------------------------------------------------
            for (int j = 0; j < alldata.imd.anz_wellen; j++)
            {
                // The results of these reads are not checked; the material read below depends only
                // on the shaft's dataset_found flag.
                ds_ft2(alldata, j);
                ds_ft3(alldata, j);
                for (int i = 0; i < 3; i++)
                {
                    ds_ft4(alldata, j, i);
                }

                // read TMV-data:
                if (alldata.wle.ElementAt(j).dataset_found)
                {
                    retVal = read_material(alldata, j);
                }
            }

            // ------------------------------------------------------------------
            // *** file 05,06,07 (ft05-ft07_dsxy) - gearing 1 ***
            // ------------------------------------------------------------------
            alldata.vzg.Clear();
            // Creates one gearing entry per stage before the next loop, because ds_ft567 addresses
            // the list by stage index.
            for (int i = 0; i < alldata.imd.anz_stufen; i++)
            {
                alldata.vzg.Add(new data_vzg());
            }
            for (int i = 0; i < alldata.imd.anz_stufen; i++)
            {
                retVal = ds_ft567(alldata, i);
            }

            // ------------------------------------------------------------------
            // read oil data and temperature
            // ------------------------------------------------------------------
            retVal = read_oil(alldata);

            // ------------------------------------------------------------------
            // read target lifetime and reliability for bearing calculation (DIN ISO)
            // ------------------------------------------------------------------
            retVal = read_target_lh10(alldata);

            // ------------------------------------------------------------------
            // read mechanical utilization
            // ------------------------------------------------------------------
            retVal = read_mech_util(alldata);

            // efficiency of hypoid gear
            if (alldata.drv.getriebetyp == "C")
            {
                // Reads worm efficiency only for drive type "C".
                retVal = read_hworm_eff(alldata);
            }

            // data of worm gear
            if (alldata.drv.getriebetyp == "S")
            {
                // Reads worm gear data only for drive type "S".
                retVal = read_worm_data(alldata);
            }

            // ------------------------------------------------------------------
            // Return OK
            // ------------------------------------------------------------------
            return true;
        }

        // -----------------------------------------------------------------
        // ft1 - file 01
        // get number of stages, shafts
        // -----------------------------------------------------------------
        public bool ds_ft1(data_all alldata)
        {
            // Reset so the counts start from zero and dataset_found is false until a structure row
            // has been read.
            alldata.str.dataset_found = false;
            alldata.imd.anz_stufen = 0;
            alldata.imd.anz_wellen = 0;

            // select data set
            SQLiteCommand command = new("Select st_v1, st_v2, st_v3, st_standardoil, st_Mb, " +
                "st_Fr, st_Mb_M, st_Fr_M, st_Mb_R, st_Fr_R, st_Mb_E, st_Fr_E, st_Fa_Fl_Z, st_Fa_Fl_D, " +
                "st_Fa_Fu_Z, st_Fa_Fu_D, st_Fa_Ex_D, st_OilCooler from Struktur where " +
                "st_gtyp=@st_gtyp AND @st_stufen=st_stufen AND st_bgr=@st_bgr AND @st_vertriebsfreigabe=st_vertriebsfreigabe", db.myConnection);

            // All four parameters are typed as strings, including the stage count.
            command.Parameters.Add("@st_gtyp", System.Data.DbType.String);
            command.Parameters.Add("@st_stufen", System.Data.DbType.String);
            command.Parameters.Add("@st_bgr", System.Data.DbType.String);
            command.Parameters.Add("@st_vertriebsfreigabe", System.Data.DbType.String);

            command.Parameters["@st_gtyp"].Value = alldata.drv.getriebetyp;
            command.Parameters["@st_stufen"].Value = alldata.drv.stufenzahl;
            command.Parameters["@st_bgr"].Value = alldata.drv.getriebebaugroesse;
            // Restricts the query to rows whose release column equals "x".
            command.Parameters["@st_vertriebsfreigabe"].Value = "x";

            // Copies the lookup keys into the structure record so it carries the values it was
            // selected by.
            alldata.str.gtyp = alldata.drv.getriebetyp;
            alldata.str.gstufen = alldata.drv.stufenzahl;
            alldata.str.bgr = alldata.drv.getriebebaugroesse;

            // send the SQL-Command and retrieve the data
            SQLiteDataReader myReader = command.ExecuteReader();
            // If no row matches, the reader is closed and an ArgumentException is thrown. A
            // missing structure row therefore stops search_data_sets with an exception, not a
            // false result.
            if (myReader.HasRows)
            {
                // If several rows match, each one overwrites the fields, so the last row read
                // supplies the values.
                while (myReader.Read())
                {
                    alldata!.str!.vart1 = ConvertToType('s', myReader["st_v1"]);
                    alldata!.str!.vart2 = ConvertToType('s', myReader["st_v2"]);
                    alldata!.str!.vart3 = ConvertToType('s', myReader["st_v3"]);
                    alldata!.str!.Mb = ConvertToType('d', myReader["st_Mb"]);
                    alldata!.str!.Fr = ConvertToType('d', myReader["st_Fr"]);
                    alldata!.str!.Mb_M = ConvertToType('d', myReader["st_Mb_M"]);
                    alldata!.str!.Fr_M = ConvertToType('d', myReader["st_Fr_M"]);
                    alldata!.str!.Mb_R = ConvertToType('d', myReader["st_Mb_R"]);
                    alldata!.str!.Fr_R = ConvertToType('d', myReader["st_Fr_R"]);
                    alldata!.str!.Mb_E = ConvertToType('d', myReader["st_Mb_E"]);
                    alldata!.str!.Fr_E = ConvertToType('d', myReader["st_Fr_E"]);
                    alldata!.str!.Fa_Fl_Z = ConvertToType('d', myReader["st_Fa_Fl_Z"]);
                    alldata!.str!.Fa_Fl_D = ConvertToType('d', myReader["st_Fa_Fl_D"]);
                    alldata!.str!.Fa_Fu_Z = ConvertToType('d', myReader["st_Fa_Fu_Z"]);
                    alldata!.str!.Fa_Fu_D = ConvertToType('d', myReader["st_Fa_Fu_D"]);
                    alldata!.str!.Fa_Ex_D = ConvertToType('d', myReader["st_Fa_Ex_D"]);
                    alldata!.str!.oilcooler = ConvertToType('s', myReader["st_OilCooler"]);
                }
            }
            else
            {
                myReader.Close();
                throw new ArgumentException("Data set ft1 (Struktur) not found!");
            }
            // Closed before the stage count is derived so the connection is free for later
            // commands.
            myReader.Close();

            // The stage count is the number of non-null gearing type fields. For example, if vart1
            // and vart3 are set and vart2 is null, this gives two stages.
            if (alldata!.str!.vart1 != null)
            {
                alldata.imd.anz_stufen += 1;
            }
            if (alldata!.str!.vart2 != null)
            {
                alldata.imd.anz_stufen += 1;
            }
            if (alldata!.str!.vart3 != null)
            {
                alldata.imd.anz_stufen += 1;
            }
            // There is always one more shaft than stages, so two stages give three shafts.
            alldata.imd.anz_wellen = alldata.imd.anz_stufen + 1;

            // Set only after a row has been read and the counts have been derived.
            alldata.str.dataset_found = true;

            return true;
        }
    }
}
