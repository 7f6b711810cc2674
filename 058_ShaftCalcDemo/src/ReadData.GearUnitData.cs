/*
 * Fills the shared data_all object with gear unit data read from an SQLite database over
 * db.myConnection. ds_ft10 selects the DZP row matching the alldata.drv keys and copies it into
 * alldata.dzp. It then rebuilds the index-aligned per-stage lists in alldata.imd from those
 * fields. read_target_lh10 reads the two lh10 limits from Ziellagerlebensdauer for the same
 * getriebetyp and getriebebaugroesse. Both methods return true on success and throw
 * ArgumentException when no row matches.
 */
using HydraShaftCalcInterfaces;
using System;

namespace ShaftCalcDemo
{
    public partial class ReadData
    {
        public bool ds_ft10(data_all alldata)
        {
            // The flag is cleared first, so it stays false if the query throws or finds no row,
            // and only becomes true after the imd lists are rebuilt.
            alldata.dzp.dataset_found = false;
            // The ratio is matched through the dz_i_z and dz_i_n columns, but only dz_i is read
            // back, so iges comes from the table rather than from the two keys.
            System.Data.SQLite.SQLiteCommand myCommand = new System.Data.SQLite.SQLiteCommand("Select " +
                "dz_gtyp, " +
                "dz_stufen, " +
                "dz_bgr, " +
                "dz_i, " +
                "dz_i3_z1, " +
                "dz_i3_z2, " +
                "dz_i3, " +
                "dz_i2_z1, " +
                "dz_i2_z2, " +
                "dz_i2, " +
                "dz_i1_z1, " +
                "dz_i1_z2, " +
                "dz_i1, " +
                "dz_a3, " +
                "dz_a2, " +
                "dz_a1, " +
                "dz_Tfb1, " +
                "dz_RKL, " +
                "dz_fbmin, " +
                "dz_fbBS " +
                "from DZP where " +
                "dz_gtyp=@dz_gtyp AND " +
                "@dz_stufen=dz_stufen AND " +
                "dz_bgr=@dz_bgr AND " +
                "@dz_i_z=dz_i_z  AND " +
                "@dz_i_n=dz_i_n", db.myConnection);

            myCommand.Parameters.Add("@dz_gtyp", System.Data.DbType.String);
            myCommand.Parameters.Add("@dz_stufen", System.Data.DbType.String);
            myCommand.Parameters.Add("@dz_bgr", System.Data.DbType.String);
            myCommand.Parameters.Add("@dz_i_z", System.Data.DbType.String);
            myCommand.Parameters.Add("@dz_i_n", System.Data.DbType.String);

            myCommand.Parameters["@dz_gtyp"].Value = alldata.drv.getriebetyp;
            myCommand.Parameters["@dz_stufen"].Value = alldata.drv.stufenzahl;
            myCommand.Parameters["@dz_bgr"].Value = alldata.drv.getriebebaugroesse;
            // Both ratio parts are bound as strings, so a row matches only if ConvertToString
            // yields exactly the text stored in dz_i_z and dz_i_n.
            myCommand.Parameters["@dz_i_z"].Value = ConvertToString(alldata.drv.uebersetzung_z);
            myCommand.Parameters["@dz_i_n"].Value = ConvertToString(alldata.drv.uebersetzung_n);

            System.Data.SQLite.SQLiteDataReader myReader = myCommand.ExecuteReader();
            if (myReader.HasRows)
            {
                // Every matching row is copied over the same dzp fields, so when several rows
                // match, the last one read wins.
                while (myReader.Read())
                {
                    alldata.dzp.gtyp = ConvertToType('s', myReader["dz_gtyp"]);
                    alldata.dzp.gstufen = ConvertToType('s', myReader["dz_stufen"]);
                    alldata.dzp.bgr = ConvertToType('s', myReader["dz_bgr"]);
                    alldata.dzp.iges = ConvertToType('d', myReader["dz_i"]);
                    alldata.dzp.tfb1 = ConvertToType('d', myReader["dz_Tfb1"]);
                    alldata.dzp.i3 = ConvertToType('d', myReader["dz_i3"]);
                    alldata.dzp.i2 = ConvertToType('d', myReader["dz_i2"]);
                    alldata.dzp.i1 = ConvertToType('d', myReader["dz_i1"]);
                    alldata.dzp.i3_z1 = ConvertToType('i', myReader["dz_i3_z1"]);
                    alldata.dzp.i2_z1 = ConvertToType('i', myReader["dz_i2_z1"]);
                    alldata.dzp.i1_z1 = ConvertToType('i', myReader["dz_i1_z1"]);
                    alldata.dzp.i3_z2 = ConvertToType('i', myReader["dz_i3_z2"]);
                    alldata.dzp.i2_z2 = ConvertToType('i', myReader["dz_i2_z2"]);
                    alldata.dzp.i1_z2 = ConvertToType('i', myReader["dz_i1_z2"]);
                    alldata.dzp.a3 = ConvertToType('d', myReader["dz_a3"]);
                    alldata.dzp.a2 = ConvertToType('d', myReader["dz_a2"]);
                    alldata.dzp.a1 = ConvertToType('d', myReader["dz_a1"]);
                    alldata.dzp.rkl = ConvertToType('i', myReader["dz_RKL"]);
                    alldata.dzp.fbmin = ConvertToType('d', myReader["dz_fbmin"]);
                    alldata.dzp.fb_bs = ConvertToType('d', myReader["dz_fbBS"]);
                }
            }
            else
            {
                // The reader is closed before throwing, because the Close after the if/else would
                // not run once the exception leaves the method.
                myReader.Close();
                throw new ArgumentException("Data set ft1 (Drezahlplan) not found!");
            }
            myReader.Close();
            alldata.dzp.sonder = false;

            // All four lists are cleared first, so repeated calls replace the previous stage data
            // instead of appending to it.
            alldata.imd.einzeluebersetzung.Clear(); alldata.imd.einzeluebersetzung_z1.Clear(); alldata.imd.einzeluebersetzung_z2.Clear(); alldata.imd.achsabstand.Clear();
            // The stage layout follows alldata.imd.anz_stufen, not drv.stufenzahl, which was used
            // for the lookup. For any value other than 1, 2 or 3, the lists stay empty. The ratio,
            // z1, z2 and centre-distance lists are filled in step, so index k describes the same
            // stage in each list.
            switch (alldata.imd.anz_stufen)
            {
                case 1:
                    alldata.imd.einzeluebersetzung.Add(alldata.dzp.i1); alldata.imd.einzeluebersetzung_z1.Add(alldata.dzp.i1_z1); alldata.imd.einzeluebersetzung_z2.Add(alldata.dzp.i1_z2);
                    alldata.imd.achsabstand.Add(alldata.dzp.a1);
                    break;
                // With two stages, the second entry takes the i3 and a3 fields and skips i2 and
                // a2. For example, anz_stufen 2 gives einzeluebersetzung [i1, i3] and achsabstand
                // [a1, a3].
                case 2:
                    alldata.imd.einzeluebersetzung.Add(alldata.dzp.i1); alldata.imd.einzeluebersetzung_z1.Add(alldata.dzp.i1_z1); alldata.imd.einzeluebersetzung_z2.Add(alldata.dzp.i1_z2);
                    alldata.imd.einzeluebersetzung.Add(alldata.dzp.i3); alldata.imd.einzeluebersetzung_z1.Add(alldata.dzp.i3_z1); alldata.imd.einzeluebersetzung_z2.Add(alldata.dzp.i3_z2);
                    alldata.imd.achsabstand.Add(alldata.dzp.a1); alldata.imd.achsabstand.Add(alldata.dzp.a3);
                    break;
                case 3:
                    alldata.imd.einzeluebersetzung.Add(alldata.dzp.i1); alldata.imd.einzeluebersetzung_z1.Add(alldata.dzp.i1_z1); alldata.imd.einzeluebersetzung_z2.Add(alldata.dzp.i1_z2);
                    alldata.imd.einzeluebersetzung.Add(alldata.dzp.i2); alldata.imd.einzeluebersetzung_z1.Add(alldata.dzp.i2_z1); alldata.imd.einzeluebersetzung_z2.Add(alldata.dzp.i2_z2);
                    alldata.imd.einzeluebersetzung.Add(alldata.dzp.i3); alldata.imd.einzeluebersetzung_z1.Add(alldata.dzp.i3_z1); alldata.imd.einzeluebersetzung_z2.Add(alldata.dzp.i3_z2);
                    alldata.imd.achsabstand.Add(alldata.dzp.a1); alldata.imd.achsabstand.Add(alldata.dzp.a2); alldata.imd.achsabstand.Add(alldata.dzp.a3);
                    break;
            }
            alldata.dzp.dataset_found = true;
            return true;
        }



        public bool read_target_lh10(data_all alldata)
        {
            System.Data.SQLite.SQLiteCommand myCommand = new System.Data.SQLite.SQLiteCommand("Select " +
                "zlg_zw_lh10, " +
                "zlg_awe_lh10 " +
                "from Ziellagerlebensdauer where " +
                "zlg_gtyp=@zlg_gtyp AND " +
                "zlg_stufe LIKE @zlg_stufe AND " +
                "zlg_bgr=@zlg_bgr", db.myConnection);

            myCommand.Parameters.Add("@zlg_gtyp", System.Data.DbType.String);
            // The stage value is wrapped in % wildcards, so it matches any zlg_stufe text that
            // contains it. For example, stufenzahl 2 gives "%2%", which matches a stored "2" and
            // also "23".
            myCommand.Parameters.Add("@zlg_stufe", System.Data.DbType.String).Value = "%" + alldata.drv.stufenzahl + "%";
            myCommand.Parameters.Add("@zlg_bgr", System.Data.DbType.String);

            myCommand.Parameters["@zlg_gtyp"].Value = alldata.drv.getriebetyp;
            myCommand.Parameters["@zlg_bgr"].Value = alldata.drv.getriebebaugroesse;


            System.Data.SQLite.SQLiteDataReader myReader = myCommand.ExecuteReader();
            if (myReader.HasRows)
            {
                // If the LIKE pattern matches several rows, each one overwrites the two limits,
                // and the last row read supplies lh10_zul_zwe and lh10_zul_awe.
                while (myReader.Read())
                {
                    alldata.lh10_zul_zwe = ConvertToType('d', myReader["zlg_zw_lh10"]);
                    alldata.lh10_zul_awe = ConvertToType('d', myReader["zlg_awe_lh10"]);
                }
            }
            else
            {
                // The reader is closed before the exception is thrown, as in ds_ft10, because the
                // Close below would be skipped.
                myReader.Close();
                throw new ArgumentException("Read target bearing lifetime not found!");
            }
            myReader.Close();
            return true;
        }
    }
}
