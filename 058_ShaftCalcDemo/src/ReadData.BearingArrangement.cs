/*
 * Picks one row from the SQLite table Lagerung for the shaft at index ishaft and copies its values
 * into alldata.lrg at that index. It first sets the arrangement kind art_lagerung for the two
 * highest shaft indices from load and motor-size figures. It then adds query filters that depend
 * on the shaft identifier and gear type. Among the returned rows it keeps the one whose ratio
 * column is closest to the stage ratio, within maxDeviationUebersetzung. After a match it converts
 * angles with angle_niemann and sets the shared umlFr_C factor; for the highest index it also
 * appends external radial and axial loads. If no row fits, it throws ArgumentException.
 */
using System;
using System.Data.SQLite;
using System.Linq;
using CommonToolsLib;
using HydraCalc.DataModel;

namespace ShaftCalcDemo
{
	public partial class ReadData
	{
		/// <summary>
		/// Returns true on success and never returns false, because a failure throws. dataset_found
		/// is cleared first, so a throw leaves it false for this shaft.
		/// </summary>
		public bool ds_ft3(data_all alldata, int ishaft)
		{
			alldata.lrg.ElementAt(ishaft).dataset_found = false;
			string query;
			string mountNorm;
			double ratio = 0.0;
			double ratioInput = 0.0;
			string shaftId = shaft_identifier(alldata.imd.anz_stufen, alldata.drv.art_abtrieb, alldata.drv.art_antrieb, ishaft);
			// The LIKE filters are given values wrapped in % wildcards, so a column that holds
			// several letters matches any value it contains. lr_frei must equal the string "true".
			query = "Select lr_id, lr_gtyp, lr_stufen, lr_bgr, lr_montage, lr_nrm, lr_frei, lr_i2, lr_fl, lr_i_ab, lr_i_an, lr_AZE, lr_richtung, lr_WBL, lr_A_nr, lr_A_bez, lr_A_nachs, lr_A_art, lr_LLA, lr_B_nr, lr_B_bez, lr_B_nachs, lr_B_art, lr_WBL_Z, lr_C_nr, lr_C_bez, lr_C_nachs, lr_C_art, lr_Rab_pos, lr_Fab_pos, lr_Phi_ab, lr_art_ab, lr_KRicht_ab, lr_Ran_pos, lr_Fan_pos, lr_Phi_an, lr_art_an, lr_KRicht_an, lr_pos_D1, lr_pos_D2, lr_Fv, lr_Tw, lr_umlFr_C from Lagerung where lr_gtyp LIKE @lr_gtyp AND lr_stufen LIKE @lr_stufen AND lr_bgr=@lr_bgr AND lr_frei=@lr_frei AND lr_AZE LIKE @lr_AZE";
			// At the highest shaft index the kind comes from the drive, with null treated as "n".
			// A positive fb_bs overrides it: for example, fb_bs 1.5 against fbload 1.2 gives "b",
			// while fb_bs 1.0 gives "n".
			if (ishaft == alldata.imd.anz_stufen)
			{
				alldata.imd.art_lagerung[ishaft] = alldata.drv.art_lagerung;
				if (alldata.imd.art_lagerung[ishaft] == "n" || alldata.imd.art_lagerung[ishaft] == null)
				{
					if (alldata.imd.art_lagerung[ishaft] == null)
					{
						alldata.imd.art_lagerung[ishaft] = "n";
					}
					if (alldata.dzp.fb_bs > 0.0)
					{
						if (alldata.dzp.fb_bs > alldata.imd.fbload)
						{
							alldata.imd.art_lagerung[ishaft] = "b";
						}
						else
						{
							alldata.imd.art_lagerung[ishaft] = "n";
						}
					}
				}
				// By this point the value can no longer be null, so the lr_nrm filter is always
				// added at this index.
				if (alldata.imd.art_lagerung[ishaft] != null)
				{
					query += " AND lr_nrm=@lr_nrm";
				}
			}
			// At the index just below the highest, the default is "n", and "l" is used when the
			// IEC motor size (as an integer) is at most rkl. A positive fbmin then decides
			// instead: for example, fbmin 1.4 against fbload 1.2 gives "n". Gear type K, or H with
			// stufenzahl D, sets null, which later rejects every "l" row. This index gets no
			// lr_nrm query filter.
			if (ishaft == alldata.imd.anz_stufen - 1)
			{
				alldata.imd.art_lagerung[ishaft] = "n";
				if (ConvertToInt32(alldata.drv.motorbaugroesse_iec) <= alldata.dzp.rkl)
				{
					alldata.imd.art_lagerung[ishaft] = "l";
				}
				else
				{
					alldata.imd.art_lagerung[ishaft] = "n";
				}
				if (alldata.dzp.fbmin > 0.0)
				{
					if (alldata.dzp.fbmin <= alldata.imd.fbload)
					{
						alldata.imd.art_lagerung[ishaft] = "l";
					}
					else
					{
						alldata.imd.art_lagerung[ishaft] = "n";
					}
				}
				if (alldata.drv.getriebetyp == "K" || (alldata.drv.getriebetyp == "H" && alldata.drv.stufenzahl == "D"))
				{
					alldata.imd.art_lagerung[ishaft] = null;
				}
			}
			string ratioColumn = null;
			string ratioColumnInput = null;
			// Ratio matching applies only when stage ratios exist, shaftId is not E, the type is
			// not S or E, and the combination K, size 189, shaft P is not present.
			if (alldata.imd.einzeluebersetzung.Count() > 0 && shaftId != "E" && alldata.drv.getriebetyp != "S" && alldata.drv.getriebetyp != "E" && (!(alldata.drv.getriebetyp == "K") || !(alldata.drv.getriebebaugroesse == "189") || !(shaftId == "P")))
			{
				if (ishaft > 0)
				{
					ratio = alldata.imd.einzeluebersetzung[ishaft - 1];
					ratioColumn = "lr_i_an";
				}
				// This overrides the previous branch, so only the highest index compares lr_i_an
				// with the previous stage ratio, and every lower index compares lr_i_ab with its
				// own stage ratio.
				if (ishaft < alldata.imd.anz_stufen)
				{
					ratio = alldata.imd.einzeluebersetzung[ishaft];
					ratioColumn = "lr_i_ab";
					// On shaft Z of a K or H-D gear, both sides are checked: lr_i_ab against this
					// stage's ratio and lr_i_an against the previous stage's ratio.
					if (shaftId == "Z" && (alldata.drv.getriebetyp == "K" || (alldata.drv.getriebetyp == "H" && alldata.drv.stufenzahl == "D")))
					{
						ratioColumn = "lr_i_ab";
						ratioColumnInput = "lr_i_an";
						ratioInput = alldata.imd.einzeluebersetzung[ishaft - 1];
					}
				}
			}
			// The output-side direction filter is skipped for shafts E, Z and D.
			if (shaftId != "E" && shaftId != "Z" && shaftId != "D")
			{
				query += " AND lr_richtung=@lr_richtung";
			}
			mountNorm = shaft_mountnorm(alldata.drv.getriebetyp, alldata.drv.seite_abtrieb, alldata.drv.montagenorm, alldata.imd.anz_stufen, ishaft, false);
			// The mounting filter applies only to shafts Z and D of K or H-D gears, and only when
			// shaft_mountnorm returned a value.
			if ((alldata.drv.getriebetyp == "K" || (alldata.drv.getriebetyp == "H" && alldata.drv.stufenzahl == "D")) && mountNorm != null && (shaftId == "Z" || shaftId == "D"))
			{
				query += " AND lr_montage=@lr_montage";
			}
			// Every parameter is bound even when its clause was not appended. Parameters without a
			// matching clause are simply left unused.
			SQLiteCommand command = new SQLiteCommand(query, db.myConnection);
			command.Parameters.Add("@lr_gtyp", System.Data.DbType.String).Value = "%" + alldata.drv.getriebetyp + "%";
			command.Parameters.Add("@lr_stufen", System.Data.DbType.String).Value = "%" + alldata.drv.stufenzahl + "%";
			command.Parameters.Add("@lr_bgr", System.Data.DbType.String);
			command.Parameters.Add("@lr_nrm", System.Data.DbType.String);
			command.Parameters.Add("@lr_frei", System.Data.DbType.String);
			command.Parameters.Add("@lr_richtung", System.Data.DbType.String);
			command.Parameters.Add("@lr_AZE", System.Data.DbType.String).Value = "%" + shaftId + "%";
			command.Parameters.Add("@lr_montage", System.Data.DbType.String);
			command.Parameters["@lr_bgr"].Value = alldata.drv.getriebebaugroesse;
			command.Parameters["@lr_nrm"].Value = alldata.imd.art_lagerung[ishaft];
			command.Parameters["@lr_frei"].Value = "true";
			command.Parameters["@lr_richtung"].Value = alldata.drv.seite_abtrieb;
			command.Parameters["@lr_montage"].Value = mountNorm;
			SQLiteDataReader reader = command.ExecuteReader();
			// An empty result throws, and so do rows of which every one is skipped.
			bool accepted = false;
			// A query with no rows closes the reader and throws here.
			if (reader.HasRows)
			{
				double bestDeviation = double.MaxValue;
				double bestDeviationInput = double.MaxValue;
				while (reader.Read())
				{
					string rowNorm = ConvertToString(reader["lr_nrm"]);
					// For H gears with stufenzahl Z, size 39 and shaft V, a row must also match
					// the i2 value of this shaft's wle entry exactly.
					if (alldata.drv.getriebetyp == "H" && alldata.drv.stufenzahl == "Z" && alldata.drv.getriebebaugroesse == "39" && shaftId == "V" && alldata.wle.ElementAt(ishaft).i2 != ConvertToDouble(reader["lr_i2"]))
					{
						continue;
					}
					// When the kind is "l", only "l" rows are kept; otherwise, including when the
					// kind is null, "l" rows are dropped.
					if (alldata.imd.art_lagerung[ishaft] == "l")
					{
						if (rowNorm != "l")
						{
							continue;
						}
					}
					else if (rowNorm == "l")
					{
						continue;
					}
					double deviation = 0.0;
					double deviationInput = 0.0;
					// A row is rejected when its relative deviation exceeds the limit, or when it
					// is not strictly better than the best so far. For example, a ratio of 4.0 and
					// a row value of 4.1 give a deviation of 0.1 and a relative deviation of
					// 0.025. Without ratio matching, every surviving row overwrites the one
					// before, so the last surviving row wins.
					if (ratioColumn != null)
					{
						deviation = Math.Abs(ConvertToDouble(reader[ratioColumn]) - ratio);
						if (Math.Abs(deviation / ratio) > maxDeviationUebersetzung)
						{
							continue;
						}
						if (deviation >= bestDeviation)
						{
							continue;
						}
					}
					// With both ratio columns in use, a row must improve on both the output-side
					// and the input-side best to be taken.
					if (ratioColumnInput != null)
					{
						deviationInput = Math.Abs(ConvertToDouble(reader[ratioColumnInput]) - ratioInput);
						if (Math.Abs(deviationInput / ratioInput) > maxDeviationUebersetzung)
						{
							continue;
						}
						if (deviationInput >= bestDeviationInput)
						{
							continue;
						}
					}
					// Each accepted row overwrites all fields, so the values left after the loop
					// come from the last accepted row.
					bestDeviation = deviation;
					bestDeviationInput = deviationInput;
					accepted = true;
					alldata.lrg.ElementAt(ishaft).gtyp = ConvertToType('s', reader["lr_gtyp"]);
					alldata.lrg.ElementAt(ishaft).gstufen = ConvertToType('s', reader["lr_stufen"]);
					alldata.lrg.ElementAt(ishaft).bgr = ConvertToType('s', reader["lr_bgr"]);
					alldata.lrg.ElementAt(ishaft).montage = ConvertToType('s', reader["lr_montage"]);
					alldata.lrg.ElementAt(ishaft).nrm = ConvertToType('s', reader["lr_nrm"]);
					if (ConvertToType('s', reader["lr_frei"]) == "true")
					{
						alldata.lrg.ElementAt(ishaft).frei = true;
					}
					else
					{
						alldata.lrg.ElementAt(ishaft).frei = false;
					}
					alldata.lrg.ElementAt(ishaft).i2 = ConvertToType('d', reader["lr_i2"]);
					alldata.lrg.ElementAt(ishaft).fl = ConvertToType('d', reader["lr_fl"]);
					alldata.lrg.ElementAt(ishaft).i_ab = ConvertToType('d', reader["lr_i_ab"]);
					alldata.lrg.ElementAt(ishaft).i_an = ConvertToType('d', reader["lr_i_an"]);
					alldata.lrg.ElementAt(ishaft).AZE = ConvertToType('s', reader["lr_AZE"]);
					alldata.lrg.ElementAt(ishaft).richtung = ConvertToType('s', reader["lr_richtung"]);
					alldata.lrg.ElementAt(ishaft).WBL = ConvertToType('d', reader["lr_WBL"]);
					alldata.lrg.ElementAt(ishaft).A_nr = ConvertToType('i', reader["lr_A_nr"]);
					alldata.lrg.ElementAt(ishaft).A_bez = ConvertToType('s', reader["lr_A_bez"]);
					alldata.lrg.ElementAt(ishaft).A_nachs = ConvertToType('s', reader["lr_A_nachs"]);
					alldata.lrg.ElementAt(ishaft).A_art = ConvertToType('s', reader["lr_A_art"]);
					alldata.lrg.ElementAt(ishaft).LLA = ConvertToType('d', reader["lr_LLA"]);
					alldata.lrg.ElementAt(ishaft).B_nr = ConvertToType('i', reader["lr_B_nr"]);
					alldata.lrg.ElementAt(ishaft).B_bez = ConvertToType('s', reader["lr_B_bez"]);
					alldata.lrg.ElementAt(ishaft).B_nachs = ConvertToType('s', reader["lr_B_nachs"]);
					alldata.lrg.ElementAt(ishaft).B_art = ConvertToType('s', reader["lr_B_art"]);
					alldata.lrg.ElementAt(ishaft).WBL_Z = ConvertToType('d', reader["lr_WBL_Z"]);
					alldata.lrg.ElementAt(ishaft).C_nr = ConvertToType('i', reader["lr_C_nr"]);
					alldata.lrg.ElementAt(ishaft).C_bez = ConvertToType('s', reader["lr_C_bez"]);
					alldata.lrg.ElementAt(ishaft).C_nachs = ConvertToType('s', reader["lr_C_nachs"]);
					alldata.lrg.ElementAt(ishaft).C_art = ConvertToType('s', reader["lr_C_art"]);
					alldata.lrg.ElementAt(ishaft).Rab_pos = ConvertToType('d', reader["lr_Rab_pos"]);
					// A stored Fab_pos of zero falls back to Rab_pos. Fan_pos is handled the same
					// way below.
					if (ConvertToType('d', reader["lr_Fab_pos"]) == 0.0)
					{
						alldata.lrg.ElementAt(ishaft).Fab_pos = alldata.lrg.ElementAt(ishaft).Rab_pos;
					}
					else
					{
						alldata.lrg.ElementAt(ishaft).Fab_pos = ConvertToType('d', reader["lr_Fab_pos"]);
					}
					alldata.lrg.ElementAt(ishaft).Phi_ab = ConvertToType('d', reader["lr_Phi_ab"]);
					alldata.lrg.ElementAt(ishaft).art_ab = ConvertToType('s', reader["lr_art_ab"]);
					alldata.lrg.ElementAt(ishaft).KRicht_ab = ConvertToType('i', reader["lr_KRicht_ab"]);
					if (ishaft == 0)
					{
						alldata.lrg.ElementAt(ishaft).Phi_ab = ConvertToType('d', reader["lr_Phi_ab"]);
					}
					alldata.lrg.ElementAt(ishaft).Ran_pos = ConvertToType('d', reader["lr_Ran_pos"]);
					if (ConvertToType('d', reader["lr_Fan_pos"]) == 0.0)
					{
						alldata.lrg.ElementAt(ishaft).Fan_pos = alldata.lrg.ElementAt(ishaft).Ran_pos;
					}
					else
					{
						alldata.lrg.ElementAt(ishaft).Fan_pos = ConvertToType('d', reader["lr_Fan_pos"]);
					}
					alldata.lrg.ElementAt(ishaft).Phi_an = ConvertToType('d', reader["lr_Phi_an"]);
					alldata.lrg.ElementAt(ishaft).art_an = ConvertToType('s', reader["lr_art_an"]);
					// KRicht_an is read as a double and truncated to int, while KRicht_ab is read
					// directly as an int.
					alldata.lrg.ElementAt(ishaft).KRicht_an = (int)ConvertToType('d', reader["lr_KRicht_an"]);
					alldata.lrg.ElementAt(ishaft).pos_D1 = ConvertToType('d', reader["lr_pos_D1"]);
					alldata.lrg.ElementAt(ishaft).pos_D2 = ConvertToType('d', reader["lr_pos_D2"]);
					alldata.lrg.ElementAt(ishaft).Fv = ConvertToType('d', reader["lr_Fv"]);
					alldata.lrg.ElementAt(ishaft).Tw = ConvertToType('d', reader["lr_Tw"]);
					alldata.lrg.ElementAt(ishaft).umlFr_C = ConvertToType('d', reader["lr_umlFr_C"]);
					// Fv is scaled by 1000 and Tw by 1000000 after reading. Callers see only the
					// scaled values.
					alldata.lrg.ElementAt(ishaft).Fv *= 1000.0;
					alldata.lrg.ElementAt(ishaft).Tw *= 1000000.0;
				}
			}
			else
			{
				reader.Close();
				throw new ArgumentException("Data set ft3 (Lagerung) not found!");
			}
			// Rows existed, but every one was skipped by the filters above.
			if (!accepted)
			{
				reader.Close();
				throw new ArgumentException("Data set ft3 (Lagerung) not found!");
			}
			// The angles are converted once, after the loop, on the final row's values.
			alldata.lrg.ElementAt(ishaft).Phi_an = angle_niemann(alldata.lrg.ElementAt(ishaft).Phi_an);
			alldata.lrg.ElementAt(ishaft).Phi_ab = angle_niemann(alldata.lrg.ElementAt(ishaft).Phi_ab);
			// A zero umlFr_C becomes 1.0. This value sits in the shared alldata.str, so each call
			// overwrites it.
			if (alldata.lrg.ElementAt(ishaft).umlFr_C == 0.0)
			{
				alldata.str.umlFr_C = 1.0;
			}
			else
			{
				alldata.str.umlFr_C = alldata.lrg.ElementAt(ishaft).umlFr_C;
			}
			// The load lists are appended to and never cleared, so calling this twice for the same
			// shaft duplicates its loads.
			if (ishaft == alldata.imd.anz_stufen)
			{
				// Only nonzero radial loads from the first set are taken. Their lever hfr is
				// negated, and rad_uml is 1 when frad_umlaufend is 1, otherwise 0.
				for (int i = 0; i < alldata.drv.fr1_ab.Count; i++)
				{
					if (alldata.drv.fr1_ab.Count > i && alldata.drv.fr1_ab[i] != 0.0)
					{
						alldata.lrg.ElementAt(ishaft).hfr.Add(0.0 - alldata.drv.hfr1_ab[i]);
						alldata.lrg.ElementAt(ishaft).phifr.Add(angle_niemann(alldata.drv.phifr1_ab[i]));
						alldata.lrg.ElementAt(ishaft).fr.Add(alldata.drv.fr1_ab[i]);
						if (alldata.drv.frad_umlaufend[i] == 1)
						{
							alldata.lrg.ElementAt(ishaft).rad_uml.Add(1);
						}
						else
						{
							alldata.lrg.ElementAt(ishaft).rad_uml.Add(0);
						}
					}
				}
				// Radial loads from the second set are always tagged -1 in rad_uml, which keeps
				// them apart from first-set entries.
				for (int j = 0; j < alldata.drv.fr2_ab.Count; j++)
				{
					if (alldata.drv.fr2_ab.Count > j && alldata.drv.fr2_ab[j] != 0.0)
					{
						alldata.lrg.ElementAt(ishaft).fr.Add(alldata.drv.fr2_ab[j]);
						alldata.lrg.ElementAt(ishaft).hfr.Add(0.0 - alldata.drv.hfr2_ab[j]);
						alldata.lrg.ElementAt(ishaft).phifr.Add(angle_niemann(alldata.drv.phifr2_ab[j]));
						alldata.lrg.ElementAt(ishaft).rad_uml.Add(-1);
					}
				}
				// Axial forces and their levers are negated for both sets, while rfa is copied
				// unchanged.
				for (int k = 0; k < alldata.drv.fa1_ab.Count; k++)
				{
					if (alldata.drv.fa1_ab.Count > k && alldata.drv.fa1_ab[k] != 0.0)
					{
						alldata.lrg.ElementAt(ishaft).fa.Add(0.0 - alldata.drv.fa1_ab[k]);
						alldata.lrg.ElementAt(ishaft).hfa.Add(0.0 - alldata.drv.hfa1_ab[k]);
						alldata.lrg.ElementAt(ishaft).rfa.Add(alldata.drv.rfa1_ab[k]);
						alldata.lrg.ElementAt(ishaft).phifa.Add(angle_niemann(alldata.drv.phifa1_ab[k]));
					}
				}
				for (int l = 0; l < alldata.drv.fa2_ab.Count; l++)
				{
					if (alldata.drv.fa2_ab.Count > l && alldata.drv.fa2_ab[l] != 0.0)
					{
						alldata.lrg.ElementAt(ishaft).fa.Add(0.0 - alldata.drv.fa2_ab[l]);
						alldata.lrg.ElementAt(ishaft).hfa.Add(0.0 - alldata.drv.hfa2_ab[l]);
						alldata.lrg.ElementAt(ishaft).rfa.Add(alldata.drv.rfa2_ab[l]);
						alldata.lrg.ElementAt(ishaft).phifa.Add(angle_niemann(alldata.drv.phifa2_ab[l]));
					}
				}
			}
			// The flag is set only after every step succeeded, and the reader is closed before
			// returning.
			alldata.lrg.ElementAt(ishaft).dataset_found = true;
			reader.Close();
			return true;
		}
	}
}
