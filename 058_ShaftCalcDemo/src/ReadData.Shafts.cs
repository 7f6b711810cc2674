/*
 * Reads the stored geometry and notch data of one gearbox shaft from the SQLite table Wellen into
 * the shaft entry at index ishaft of alldata.wle. ds_ft2 derives a shaft code from the stage count
 * and the drive kinds, and builds a WHERE clause on gear type, stage count, size, shaft code and
 * the free flag. For the last shaft it also filters on output diameter, and for solid shafts on
 * length, with mounting side added for some gear types. When per-stage ratios are given, an
 * intermediate shaft takes the row whose wl_i_ab lies closest to the target within a relative
 * tolerance. The chosen row fills scalar fields and sixteen-entry notch lists, and the load lists
 * are reset to sixteen zeros. The method never returns false; a missing match raises
 * ArgumentException.
 */
using System.Data.SQLite;
// using SQLiteData; -- no part declares this namespace and no type from it is used here
using CommonToolsLib;
using System.Data;
// using HydraStrength; -- no part declares this namespace and no type from it is used here

namespace ShaftCalcDemo;

public partial class ReadData
{
    // Dataset ft2 (Wellen)
    #region ds_ft2
    public Boolean ds_ft2(data_all alldata, int ishaft)
    {
        // Holds only the WHERE clause, which is inserted into the {0} slot of sqlalt.
        string sql;
        // Target ratio that candidate rows are compared against when ratio matching is active.
        double ue_soll = 0;
        // Column compared with ue_soll; it stays null unless ratio matching applies, and null
        // turns off the ratio filter in the read loop.
        string ue_spalte = null;
        // aze is used twice: to skip motor-coupled input shafts and as the value of the wl_AZE
        // filter.
        string aze = shaft_identifier(alldata.imd.anz_stufen, alldata.drv.art_abtrieb, alldata.drv.art_antrieb, ishaft);
        // Returns before any query, so the wle entry, including dataset_found, is left untouched
        // for this shaft.
        if (aze == "E") // Input shaft with motor coupling
            return true;
        // string.Format puts the WHERE clause into {0}, so clause text must contain no braces. The
        // read loop addresses the 16 numbered notch groups by these exact names, so a new notch
        // column has to be added to every group here and read in the loop.
        string sqlalt = @"Select wl_gtyp, wl_stufen, wl_bgr, wl_montage, wl_frei, wl_i2, wl_fl, wl_AZE, wl_i_ab, wl_i_an, wl_loWE, wl_dwe, wl_lwe, 
                wl_wb, wl_ws,
            wl_k_pos1, wl_ab_dmr1, wl_k_typ1, wl_k_d1, wl_k_m1, wl_k_da1, wl_k_di1, wl_k_r1, wl_k_rz1, wl_K1B1, wl_K1S1, wl_betak_z1, wl_betak_b1, wl_betak_t1,
            wl_k_pos2, wl_ab_dmr2, wl_k_typ2, wl_k_d2, wl_k_m2, wl_k_da2, wl_k_di2, wl_k_r2, wl_k_rz2, wl_K1B2, wl_K1S2, wl_betak_z2, wl_betak_b2, wl_betak_t2,
            wl_k_pos3, wl_ab_dmr3, wl_k_typ3, wl_k_d3, wl_k_m3, wl_k_da3, wl_k_di3, wl_k_r3, wl_k_rz3, wl_K1B3, wl_K1S3, wl_betak_z3, wl_betak_b3, wl_betak_t3,
            wl_k_pos4, wl_ab_dmr4, wl_k_typ4, wl_k_d4, wl_k_m4, wl_k_da4, wl_k_di4, wl_k_r4, wl_k_rz4, wl_K1B4, wl_K1S4, wl_betak_z4, wl_betak_b4, wl_betak_t4,
            wl_k_pos5, wl_ab_dmr5, wl_k_typ5, wl_k_d5, wl_k_m5, wl_k_da5, wl_k_di5, wl_k_r5, wl_k_rz5, wl_K1B5, wl_K1S5, wl_betak_z5, wl_betak_b5, wl_betak_t5,
            wl_k_pos6, wl_ab_dmr6, wl_k_typ6, wl_k_d6, wl_k_m6, wl_k_da6, wl_k_di6, wl_k_r6, wl_k_rz6, wl_K1B6, wl_K1S6, wl_betak_z6, wl_betak_b6, wl_betak_t6,
            wl_k_pos7, wl_ab_dmr7, wl_k_typ7, wl_k_d7, wl_k_m7, wl_k_da7, wl_k_di7, wl_k_r7, wl_k_rz7, wl_K1B7, wl_K1S7, wl_betak_z7, wl_betak_b7, wl_betak_t7,
            wl_k_pos8, wl_ab_dmr8, wl_k_typ8, wl_k_d8, wl_k_m8, wl_k_da8, wl_k_di8, wl_k_r8, wl_k_rz8, wl_K1B8, wl_K1S8, wl_betak_z8, wl_betak_b8, wl_betak_t8,
            wl_k_pos9, wl_ab_dmr9, wl_k_typ9, wl_k_d9, wl_k_m9, wl_k_da9, wl_k_di9, wl_k_r9, wl_k_rz9, wl_K1B9, wl_K1S9, wl_betak_z9, wl_betak_b9, wl_betak_t9,
            wl_k_pos10, wl_ab_dmr10, wl_k_typ10, wl_k_d10, wl_k_m10, wl_k_da10, wl_k_di10, wl_k_r10, wl_k_rz10, wl_K1B10, wl_K1S10, wl_betak_z10, wl_betak_b10, wl_betak_t10,
            wl_k_pos11, wl_ab_dmr11, wl_k_typ11, wl_k_d11, wl_k_m11, wl_k_da11, wl_k_di11, wl_k_r11, wl_k_rz11, wl_K1B11, wl_K1S11, wl_betak_z11, wl_betak_b11, wl_betak_t11,
            wl_k_pos12, wl_ab_dmr12, wl_k_typ12, wl_k_d12, wl_k_m12, wl_k_da12, wl_k_di12, wl_k_r12, wl_k_rz12, wl_K1B12, wl_K1S12, wl_betak_z12, wl_betak_b12, wl_betak_t12,
            wl_k_pos13, wl_ab_dmr13, wl_k_typ13, wl_k_d13, wl_k_m13, wl_k_da13, wl_k_di13, wl_k_r13, wl_k_rz13, wl_K1B13, wl_K1S13, wl_betak_z13, wl_betak_b13, wl_betak_t13,
            wl_k_pos14, wl_ab_dmr14, wl_k_typ14, wl_k_d14, wl_k_m14, wl_k_da14, wl_k_di14, wl_k_r14, wl_k_rz14, wl_K1B14, wl_K1S14, wl_betak_z14, wl_betak_b14, wl_betak_t14,
            wl_k_pos15, wl_ab_dmr15, wl_k_typ15, wl_k_d15, wl_k_m15, wl_k_da15, wl_k_di15, wl_k_r15, wl_k_rz15, wl_K1B15, wl_K1S15, wl_betak_z15, wl_betak_b15, wl_betak_t15,
            wl_k_pos16, wl_ab_dmr16, wl_k_typ16, wl_k_d16, wl_k_m16, wl_k_da16, wl_k_di16, wl_k_r16, wl_k_rz16, wl_K1B16, wl_K1S16, wl_betak_z16, wl_betak_b16, wl_betak_t16 
            from Wellen where {0}";
        // Base filter, which stays in force for intermediate shafts and whenever no per-stage
        // ratios exist.
        sql = "wl_gtyp LIKE @wl_gtyp AND wl_stufen LIKE @wl_stufen AND wl_bgr=@wl_bgr AND wl_AZE=@wl_AZE AND wl_frei=@wl_frei";
        if (alldata.imd.einzeluebersetzung.Count() > 0)
        {
            // For an intermediate shaft (ishaft below anz_stufen), the ratio at index ishaft
            // overwrites the one taken from ishaft - 1, and rows are matched on wl_i_ab. For the
            // last shaft ue_spalte stays null, so the value read from ishaft - 1 plays no part in
            // selection.
            if (ishaft > 0)
                ue_soll = alldata.imd.einzeluebersetzung[ishaft - 1];
            if (ishaft < alldata.imd.anz_stufen)
            {
                // Requires einzeluebersetzung to hold at least ishaft + 1 entries.
                ue_soll = alldata.imd.einzeluebersetzung[ishaft];
                ue_spalte = "wl_i_ab";
                sql = "wl_gtyp LIKE @wl_gtyp AND wl_stufen LIKE @wl_stufen AND wl_bgr=@wl_bgr AND wl_AZE=@wl_AZE AND wl_frei=@wl_frei";
            }
        }
        
        // mounting code for geartype B, C (except size 39/49), S and H with Z
        shaft_mountnorm(alldata.drv.getriebetyp, alldata.drv.seite_abtrieb, alldata.drv.montagenorm, alldata.imd.anz_stufen, ishaft, true);
        // The shaft whose index equals the stage count is the output shaft, filtered by the output
        // diameter and, for the listed gear types, by mounting side. For example, type "C" with
        // size "39" falls to the branch without wl_montage.
        if (ishaft == alldata.imd.anz_stufen)
        {
            if (aze == "W" || aze == "H" || aze == "U")  // hollow shaft
            {
                if (alldata.drv.getriebetyp == "B" || (alldata.drv.getriebetyp == "C" && alldata.drv.getriebebaugroesse != "39" && alldata.drv.getriebebaugroesse != "49") ||
                    (alldata.drv.getriebetyp == "S" || (alldata.drv.getriebetyp == "H" && alldata.drv.stufenzahl == "Z")))
                    sql = "wl_gtyp LIKE @wl_gtyp AND wl_stufen LIKE @wl_stufen AND wl_bgr=@wl_bgr AND wl_AZE=@wl_AZE AND wl_frei=@wl_frei AND wl_dwe=@wl_dwe AND wl_montage=@wl_montage";
                else
                    sql = "wl_gtyp LIKE @wl_gtyp AND wl_stufen LIKE @wl_stufen AND wl_bgr=@wl_bgr AND wl_AZE=@wl_AZE AND wl_frei=@wl_frei AND wl_dwe=@wl_dwe";
            }
            else // solid shaft
            {
                // Same type test as the hollow branch, but a solid shaft also has to match the
                // output length wl_lwe.
                if (alldata.drv.getriebetyp == "B" || (alldata.drv.getriebetyp == "C" && alldata.drv.getriebebaugroesse != "39" && alldata.drv.getriebebaugroesse != "49") ||
                    (alldata.drv.getriebetyp == "S" || (alldata.drv.getriebetyp == "H" && alldata.drv.stufenzahl == "Z")))
                    sql = "wl_gtyp LIKE @wl_gtyp AND wl_stufen LIKE @wl_stufen AND wl_bgr=@wl_bgr AND wl_AZE=@wl_AZE AND wl_frei=@wl_frei AND wl_dwe=@wl_dwe AND wl_lwe=@wl_lwe AND wl_montage=@wl_montage";
                else
                    sql = "wl_gtyp LIKE @wl_gtyp AND wl_stufen LIKE @wl_stufen AND wl_bgr=@wl_bgr AND wl_AZE=@wl_AZE AND wl_frei=@wl_frei AND wl_dwe=@wl_dwe AND wl_lwe=@wl_lwe";
            }
        }
        // Runs on the class's shared connection db.myConnection.
        SQLiteCommand myCommand = new SQLiteCommand(string.Format(sqlalt, sql), db.myConnection);
        
        // The % on both sides makes LIKE a substring match, so a stored wl_gtyp such as "BS" also
        // matches type "B"; stufenzahl is matched the same way.
        myCommand.Parameters.Add("@wl_gtyp", DbType.String).Value = "%" + alldata.drv.getriebetyp + "%";
        myCommand.Parameters.Add("@wl_bgr", DbType.String);
        myCommand.Parameters.Add("@wl_stufen", DbType.String).Value = "%" + alldata.drv.stufenzahl + "%";
        // Every parameter is bound whichever clause was chosen, including those the clause does
        // not reference.
        myCommand.Parameters.Add("@wl_AZE", DbType.String);
        myCommand.Parameters.Add("@wl_frei", DbType.String);
        myCommand.Parameters.Add("@wl_dwe", DbType.String);
        myCommand.Parameters.Add("@wl_lwe", DbType.String);
        myCommand.Parameters.Add("@wl_montage", DbType.String);

        myCommand.Parameters["@wl_bgr"].Value = alldata.drv.getriebebaugroesse;
        myCommand.Parameters["@wl_AZE"].Value = aze;
        // The free flag is stored as the text "true" and is turned back into a bool when read.
        myCommand.Parameters["@wl_frei"].Value = "true";
        myCommand.Parameters["@wl_dwe"].Value = alldata.drv.dmr_abtrieb;
        myCommand.Parameters["@wl_lwe"].Value = alldata.drv.lwe_abtrieb;
        myCommand.Parameters["@wl_montage"].Value = alldata.drv.seite_abtrieb;

        // Defaults written before the query; if an exception follows, the entry keeps 15 notches
        // and dataset_found false.
        alldata.wle.ElementAt(ishaft).anzahl_kerben = 15; alldata.wle.ElementAt(ishaft).dataset_found = false;
        SQLiteDataReader myReader = myCommand.ExecuteReader();
        Boolean ready = false;
        Boolean accepted = false;
        if (myReader.HasRows)
        {
            double min_ue_abw = Double.MaxValue;
            // ready is never set, so every returned row is visited.
            while (myReader.Read() && !ready)
            {
                if (ue_spalte != null)
                {
                    // Worked example with a tolerance of 0.1: target 4.0 and rows with i_ab 4.25,
                    // 3.875, 4.125 give deviations 0.25, 0.125, 0.125. The first row is taken
                    // (relative 0.0625), the second replaces it as closer, and the third is
                    // skipped because a tie (>=) does not replace. The result is the closest row
                    // within tolerance, with the earliest row winning a tie.
                    double abw = Math.Abs(ConvertToDouble(myReader[ue_spalte]) - ue_soll);
                    if ((Math.Abs(abw / ue_soll) > maxDeviationUebersetzung) || (abw >= min_ue_abw))
                        continue;
                    else
                        min_ue_abw = abw;
                }
                // Without ratio matching, each row overwrites the previous one, so the last row
                // the query returns wins; the query has no ORDER BY.
                accepted = true;
                alldata.wle.ElementAt(ishaft).gtyp = ConvertToType('s', myReader["wl_gtyp"]);
                alldata.wle.ElementAt(ishaft).gstufen = ConvertToType('s', myReader["wl_stufen"]);
                alldata.wle.ElementAt(ishaft).bgr = ConvertToType('s', myReader["wl_bgr"]);
                alldata.wle.ElementAt(ishaft).montage = ConvertToType('s', myReader["wl_montage"]);
                alldata.wle.ElementAt(ishaft).frei = ConvertToType('s', myReader["wl_frei"]) == "true" ? true : false;
                alldata.wle.ElementAt(ishaft).i2 = ConvertToType('d', myReader["wl_i2"]);
                alldata.wle.ElementAt(ishaft).fl = ConvertToType('d', myReader["wl_fl"]);
                alldata.wle.ElementAt(ishaft).AZE = ConvertToType('s', myReader["wl_AZE"]);
                alldata.wle.ElementAt(ishaft).i_ab = ConvertToType('d', myReader["wl_i_ab"]);
                alldata.wle.ElementAt(ishaft).i_an = ConvertToType('d', myReader["wl_i_an"]);
                alldata.wle.ElementAt(ishaft).we_lowe = ConvertToType('d', myReader["wl_loWE"]);
                alldata.wle.ElementAt(ishaft).we_dmr = ConvertToType('d', myReader["wl_dwe"]);
                alldata.wle.ElementAt(ishaft).we_lng = ConvertToType('d', myReader["wl_lwe"]);
                alldata.wle.ElementAt(ishaft).materialname = ConvertToType('s', myReader["wl_ws"]);
                alldata.wle.ElementAt(ishaft).waermebehandlung = ConvertToType('i', myReader["wl_wb"]);
 
                // Fixed settings given to every accepted row: load case 1, the DIN 743 method from
                // the options, interpolated relief groove and 16 notch positions.
                alldata.wle.ElementAt(ishaft).lastfall = 1;
                alldata.wle.ElementAt(ishaft).iversion = alldata.opt.method_din743;
                alldata.wle.ElementAt(ishaft).freistich_interpoliert = true;
                alldata.wle.ElementAt(ishaft).anzahl_kerben = 16;
                // Clearing before refilling makes a later, closer row replace the lists instead of
                // appending to them, so each list ends with exactly 16 entries.
                alldata.wle.ElementAt(ishaft).pos.Clear(); alldata.wle.ElementAt(ishaft).d_nenn.Clear(); alldata.wle.ElementAt(ishaft).kerbtyp.Clear();
                alldata.wle.ElementAt(ishaft).d.Clear(); alldata.wle.ElementAt(ishaft).d1.Clear(); alldata.wle.ElementAt(ishaft).da.Clear(); alldata.wle.ElementAt(ishaft).di.Clear();
                alldata.wle.ElementAt(ishaft).r.Clear(); alldata.wle.ElementAt(ishaft).rz.Clear(); alldata.wle.ElementAt(ishaft).k1b.Clear(); alldata.wle.ElementAt(ishaft).k1s.Clear();
                alldata.wle.ElementAt(ishaft).beta_zd.Clear(); alldata.wle.ElementAt(ishaft).beta_b.Clear(); alldata.wle.ElementAt(ishaft).beta_tau.Clear();
                alldata.wle.ElementAt(ishaft).mbm.Clear(); alldata.wle.ElementAt(ishaft).mba.Clear(); alldata.wle.ElementAt(ishaft).mbx.Clear();
                alldata.wle.ElementAt(ishaft).fzm.Clear(); alldata.wle.ElementAt(ishaft).fza.Clear(); alldata.wle.ElementAt(ishaft).fzx.Clear();
                alldata.wle.ElementAt(ishaft).ttm.Clear(); alldata.wle.ElementAt(ishaft).tta.Clear(); alldata.wle.ElementAt(ishaft).ttx.Clear();
                // Index i from 0 to 15 maps to column suffixes 1 to 16.
                for (int i = 0; i <= 15; i++)
                {
                    alldata.wle.ElementAt(ishaft).pos.Add(ConvertToType('d', myReader[string.Format("wl_k_pos{0}", i + 1)]));
                    alldata.wle.ElementAt(ishaft).d_nenn.Add(ConvertToType('d', myReader[string.Format("wl_ab_dmr{0}", i + 1)]));
                    // A null notch type is stored as -1 instead of being converted.
                    if (myReader[string.Format("wl_k_typ{0}", i + 1)].GetType() == typeof(DBNull))
                        alldata.wle.ElementAt(ishaft).kerbtyp.Add(-1);
                    else
                        alldata.wle.ElementAt(ishaft).kerbtyp.Add(ConvertToType('i', myReader[string.Format("wl_k_typ{0}", i + 1)]));
                    alldata.wle.ElementAt(ishaft).d.Add(ConvertToType('d', myReader[string.Format("wl_k_d{0}", i + 1)]));
                    alldata.wle.ElementAt(ishaft).d1.Add(ConvertToType('d', myReader[string.Format("wl_k_m{0}", i + 1)]));
                    alldata.wle.ElementAt(ishaft).da.Add(ConvertToType('d', myReader[string.Format("wl_k_da{0}", i + 1)]));
                    alldata.wle.ElementAt(ishaft).di.Add(ConvertToType('d', myReader[string.Format("wl_k_di{0}", i + 1)]));
                    alldata.wle.ElementAt(ishaft).r.Add(ConvertToType('d', myReader[string.Format("wl_k_r{0}", i + 1)]));
                    alldata.wle.ElementAt(ishaft).rz.Add(ConvertToType('d', myReader[string.Format("wl_k_rz{0}", i + 1)]));
                    alldata.wle.ElementAt(ishaft).k1b.Add(ConvertToType('d', myReader[string.Format("wl_K1B{0}", i + 1)]));
                    alldata.wle.ElementAt(ishaft).k1s.Add(ConvertToType('d', myReader[string.Format("wl_K1S{0}", i + 1)]));
                    alldata.wle.ElementAt(ishaft).beta_zd.Add(ConvertToType('d', myReader[string.Format("wl_betak_z{0}", i + 1)]));
                    alldata.wle.ElementAt(ishaft).beta_b.Add(ConvertToType('d', myReader[string.Format("wl_betak_b{0}", i + 1)]));
                    alldata.wle.ElementAt(ishaft).beta_tau.Add(ConvertToType('d', myReader[string.Format("wl_betak_t{0}", i + 1)]));

                    // The load lists get one zero per notch so they line up index for index with
                    // the geometry lists.
                    alldata.wle.ElementAt(ishaft).mbm.Add(0.0); alldata.wle.ElementAt(ishaft).mba.Add(0.0); alldata.wle.ElementAt(ishaft).mbx.Add(0.0);
                    alldata.wle.ElementAt(ishaft).fzm.Add(0.0); alldata.wle.ElementAt(ishaft).fza.Add(0.0); alldata.wle.ElementAt(ishaft).fzx.Add(0.0);
                    alldata.wle.ElementAt(ishaft).ttm.Add(0.0); alldata.wle.ElementAt(ishaft).tta.Add(0.0); alldata.wle.ElementAt(ishaft).ttx.Add(0.0);
                }
            }
        }
        else
        {
            // No row matched the WHERE clause at all.
            myReader.Close();
            throw new System.ArgumentException("Data set ft2 (Wellen) not found!");
        }

        // Rows existed, but none lay within the ratio tolerance.
        if (!accepted)
        {
            myReader.Close();
            throw new System.ArgumentException("Data set ft2 (Wellen) not found!");
        }
        // The flag is set only after a row has been accepted and copied.
        alldata.wle.ElementAt(ishaft).dataset_found = true;

        myReader.Close();
        return true;
    }
    #endregion

}
