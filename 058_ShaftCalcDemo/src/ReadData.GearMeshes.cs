/*
 * Loads the catalogue data of one gear mesh from an SQLite table and writes it into that mesh's
 * entry of alldata.vzg. The mesh's gear kind code in alldata.imd.verz_art selects the table
 * (VerzS, VerzK or VerzC), the column prefix and the query text. The drive settings in alldata.drv
 * and the mesh's centre distance and tooth counts in alldata.imd supply the filter values. The
 * entry is first reset to default values, and then the columns of each matching row are copied
 * field by field. The bevel path derives pitch angles, cone distances and mean diameters through
 * helper methods of this class. The call either ends with the entry's dataset_found flag set and
 * true returned, or throws when no row matches.
 */
using System;
using System.Linq;
using System.Data.SQLite;
using HydraCalc.DataModel;

namespace ShaftCalcDemo
{
   public partial class ReadData
   {
       /// <summary>
       /// Fills alldata.vzg element meshnumber and returns true; it never returns false, because a
       /// missing data set ends in an ArgumentException instead. meshnumber indexes verz_art,
       /// achsabstand, einzeluebersetzung_z1, einzeluebersetzung_z2 and vzg alike, so each of them
       /// needs an element at that index or the indexer or ElementAt throws. The local
       /// dataset_found only steers the read loop, while the entry's own flag reports the outcome
       /// to callers.
       /// </summary>
       public Boolean ds_ft567(data_all alldata, int meshnumber)
       {
           string s;
           string art_s;
           Boolean dataset_found = false;

           // Cleared before anything else so that, if the query or a conversion throws, the entry
           // is left marked as not found; it is set to true only on the success path at the end.
           alldata.vzg.ElementAt(meshnumber).dataset_found = false;

       //tabelle mit den stammdaten des vorgelegesatzes für das zahnrad mit der blattnummer nummer abfragen
       //je nach zahnradart (s,k,c)

       switch (alldata.imd.verz_art[meshnumber].Trim())
       {

           // The code is trimmed but compared case-sensitively, so " K " selects VerzK while "k"
           // falls through to the default and queries VerzS.
           case "S":  
               art_s = "VerzS";
               break;

           case "K":  
               art_s = "VerzK";
               break;

           case "C":  
               art_s = "VerzC";
               break;

           // Any other code also reads VerzS; the query and read branches below test the same
           // trimmed code again, so this table choice and those branches must stay in step.
           default:
               art_s = "VerzS";
               break;
       }//switch

       string bedingung_art, bedingung_stufen, bedingung_baugr, bedingung_ach, bedingung_i1, bedingung_i2;//chain for selecting current gear-pair set
       string par_art, par_stufen, par_baugr;//parameter names for gear type, number of stages and design size


       // Only this combination filters by the motor's IEC size instead of the gear size, requires
       // a gear type containing "VAR", and has no stages condition in its SQL text; every other
       // mesh, or a first mesh of another kind, takes the else path.
       if ((meshnumber == 0) && (alldata.imd.verz_art[meshnumber].Trim() == "S"))   //input cylindrical gear-pair
       {
           bedingung_art="VAR";      //any gear type for input pinion
           bedingung_stufen=null;    //any number of stages		   
           bedingung_baugr=alldata.drv.motorbaugroesse_iec;
		   
           // Every column that the S read branch looks up by name must be in this select list, or
           // the reader's name indexer throws during the copy.
           s = "Select vz_gtyp, vz_stufen, vz_bgr, vz_art, vz_ws1, vz_ws2, " +
           "vz_a, vz_i, vz_alfa, vz_beta, vz_fase, vz_reli, vz_z1, " +
           "vz_z2, vz_mn, vz_b1_nenn, vz_b2_nenn, vz_b1, vz_b2, vz_x1, vz_x2, vz_da1, vz_da2, " +
           "vz_df1, vz_df2, vz_dnf1, vz_dnf2, vz_bohrg1, vz_bohrg2, vz_wzv1, vz_wzv2, " +
           "vz_q1, vz_q2, vz_wzf1, vz_wzf2, vz_schnitt, vz_khb, vz_kfb, vz_kha, vz_kfa, " +
           "vz_zr, vz_mot, vz_Qual1, vz_Qual2, vz_rzfl1, vz_rzfl2, vz_rzfu1, vz_rzfu2 " +
           "from " + art_s + " where vz_gtyp LIKE @vz_gtyp AND vz_bgr=@vz_bgr AND " +
           "vz_a=@vz_a AND vz_z1=@vz_z1 AND " + "vz_z2=@vz_z2";

           // These strings are parameter names, not values; they must match the placeholders in s
           // exactly, because they serve as the keys when the parameters are bound and filled
           // further down.
           par_art = "@vz_gtyp";
           par_stufen = "@vz_stufen";
           par_baugr = "@vz_bgr";
           bedingung_ach = "@vz_a";
           bedingung_i1 = "@vz_z1";
           bedingung_i2 = "@vz_z2";
       }
       else
       {
           bedingung_art = alldata.drv.getriebetyp;             //specific gear type
           bedingung_stufen = alldata.drv.stufenzahl;     //specific number of stages
           bedingung_baugr = alldata.drv.getriebebaugroesse;    //specific design size
           if (alldata.imd.verz_art[meshnumber].Trim() == "K")    //bevel gear
           {
               // The bevel select filters on vk_av as its distance column and also lists vk_del1,
               // vk_del2, vk_hap and vk_hfp, which the K read branch needs whichever way vk_av
               // turns out.
               s = "Select vk_gtyp, vk_stufen, vk_bgr, vk_art, vk_ws1, vk_ws2, " +
               "vk_av, vk_i, vk_alfa, vk_beta1, vk_beta2, vk_reli, vk_z1, " +
               "vk_z2, vk_mn, vk_b1, vk_b2, vk_x1, vk_xs1, vk_da1, vk_da2, " +
               "vk_del1, vk_del2, vk_bohrg1, vk_bohrg2, vk_ra01, vk_ra02, vk_mkr, " +
               "vk_schneid, vk_fertig, vk_ball, vk_rzfl1, vk_rzfl2, vk_rzfu1, vk_rzfu2, " +
               "vk_Qual1, vk_Qual2, vk_khbbe, vk_xs2, vk_hap, vk_hfp from " + art_s + " " +
               "where vk_gtyp LIKE @vk_gtyp AND vk_stufen LIKE @vk_stufen AND vk_bgr=@vk_bgr AND " +
               "vk_av=@vk_av AND vk_z1=@vk_z1 AND " + "vk_z2=@vk_z2";

               par_art = "@vk_gtyp";
               par_stufen = "@vk_stufen";
               par_baugr = "@vk_bgr";
               bedingung_ach = "@vk_av";
               bedingung_i1 = "@vk_z1";
               bedingung_i2 = "@vk_z2";
           }
           else if (alldata.imd.verz_art[meshnumber].Trim() == "C")    //worm mesh
           {
               // The worm select lists vk-free vc_ columns only; vc_mx, vc_kr, vc_wz1, vc_wz2 and
               // vc_Ra are later stored under the shared field names mn, r, wzf1, wzf2 and ra.
               s = "Select vc_gtyp, vc_stufen, vc_bgr, vc_art, vc_ws1, vc_ws2, " +
               "vc_a, vc_i, vc_alfa, vc_gamma, vc_Ra, vc_reli, vc_z1, " +
               "vc_z2, vc_mx, vc_b1, vc_b2, vc_x1, vc_x2, vc_da1, vc_da2, " +
               "vc_df1, vc_df2, vc_bohrg1, vc_bohrg2, vc_dm1, vc_de2, vc_s_, " +
               "vc_atheta, vc_theta, vc_kr, vc_wz1, vc_wz2, vc_fform, " +
               "vc_nae_a1, vc_nae_b1, vc_nae_c1, vc_nae_a2, vc_nae_b2, vc_nae_c2, " +
               "vc_nae_a3, vc_nae_b3, vc_nae_c3 from " + art_s + " " +
               "where vc_gtyp LIKE @vc_gtyp AND vc_stufen LIKE @vc_stufen AND vc_bgr=@vc_bgr AND " +
               "vc_a=@vc_a AND vc_z1=@vc_z1 AND vc_z2=@vc_z2";

               par_art = "@vc_gtyp";
               par_stufen = "@vc_stufen";
               par_baugr = "@vc_bgr";
               bedingung_ach = "@vc_a";
               bedingung_i1 = "@vc_z1";
               bedingung_i2 = "@vc_z2";
           }
           else   //any gear
           {
               // Reached for "S" on any mesh after the first and for any unknown code; unlike the
               // first-mesh query, it also restricts vz_stufen.
               s = "Select vz_gtyp, vz_stufen, vz_bgr, vz_art, vz_ws1, vz_ws2, " +
               "vz_a, vz_i, vz_alfa, vz_beta, vz_fase, vz_reli, vz_z1, " +
               "vz_z2, vz_mn, vz_b1_nenn, vz_b2_nenn, vz_b1, vz_b2, vz_x1, vz_x2, vz_da1, vz_da2, " +
               "vz_df1, vz_df2, vz_dnf1, vz_dnf2, vz_bohrg1, vz_bohrg2, vz_wzv1, vz_wzv2, " +
               "vz_q1, vz_q2, vz_wzf1, vz_wzf2, vz_schnitt, vz_khb, vz_kfb, vz_kha, vz_kfa, " +
               "vz_zr, vz_mot, vz_Qual1, vz_Qual2, vz_rzfl1, vz_rzfl2, vz_rzfu1, vz_rzfu2 " +
               "from " + art_s + " where vz_gtyp LIKE @vz_gtyp AND vz_stufen LIKE @vz_stufen AND vz_bgr=@vz_bgr AND " +
               "vz_a=@vz_a AND vz_z1=@vz_z1 AND " + "vz_z2=@vz_z2";

               par_art = "@vz_gtyp";
               par_stufen = "@vz_stufen";
               par_baugr = "@vz_bgr";
               bedingung_ach = "@vz_a";
               bedingung_i1 = "@vz_z1";
               bedingung_i2 = "@vz_z2";
           }
       }//else


           //wichtige stammdaten speichern
           alldata.vzg.ElementAt(meshnumber).da1 = 0;
           // Resets fields that some gear kinds never write, so values from an earlier call on the
           // same entry cannot survive; for example, a cylindrical set writes no re1, re2, delta1,
           // delta2, dm1 or dm2, so these stay 0.
           alldata.vzg.ElementAt(meshnumber).da2 = 0;
           alldata.vzg.ElementAt(meshnumber).re1 = 0;
           alldata.vzg.ElementAt(meshnumber).re2 = 0;
           alldata.vzg.ElementAt(meshnumber).delta1 = 0;
           alldata.vzg.ElementAt(meshnumber).delta2 = 0;
           alldata.vzg.ElementAt(meshnumber).beta1 = 0;
           alldata.vzg.ElementAt(meshnumber).beta2 = 0;
           alldata.vzg.ElementAt(meshnumber).dm1 = 0;
           alldata.vzg.ElementAt(meshnumber).dm2 = 0;
           // None of etav, muemz, lifetime or ka is read from the database here, so these defaults
           // stand for every gear kind after this method.
           alldata.vzg.ElementAt(meshnumber).etav = 1;
           alldata.vzg.ElementAt(meshnumber).muemz = 0;
           alldata.vzg.ElementAt(meshnumber).lifetime = 20000;
           alldata.vzg.ElementAt(meshnumber).ka = 1;

           // The driving wheel is recorded as 1 when the drive is on shaft 1 and as 2 in every
           // other case.
           if (alldata.drv.antrieb_welle1)
               alldata.vzg.ElementAt(meshnumber).driver = 1;
           else
               alldata.vzg.ElementAt(meshnumber).driver = 2;

           alldata.vzg.ElementAt(meshnumber).housing_with_fan = alldata.drv.motor_mit_luefter;
           // Only the cylindrical read branch assigns abm1 and abm2 later; bevel and worm sets
           // leave them null.
           alldata.vzg.ElementAt(meshnumber).abm1 = null;
           alldata.vzg.ElementAt(meshnumber).abm2 = null;

           //sql command for reading in gear pair data
           SQLiteCommand command = new SQLiteCommand(s, db.myConnection);
           // Wildcards on both sides turn the type and stages filters into substring matches:
           // getriebetyp "R" becomes "%R%" and matches any vz_gtyp containing R, and the
           // first-mesh value "VAR" becomes "%VAR%".
           command.Parameters.Add(par_art, System.Data.DbType.String).Value = "%" + bedingung_art + "%";
           // In the first-mesh case bedingung_stufen is null, and C# string concatenation treats
           // null as empty, giving "%%"; that query text has no stages placeholder at all.
           command.Parameters.Add(par_stufen, System.Data.DbType.String).Value = "%" + bedingung_stufen + "%";
           // Size, distance and both tooth counts are compared with "=" in the SQL, so they must
           // equal the stored values exactly; they are bound here by name and filled in the next
           // block.
           command.Parameters.Add(par_baugr, System.Data.DbType.String);
           command.Parameters.Add(bedingung_ach, System.Data.DbType.String);
           command.Parameters.Add(bedingung_i1, System.Data.DbType.String);
           command.Parameters.Add(bedingung_i2, System.Data.DbType.String);
           
           command.Parameters[par_baugr].Value = bedingung_baugr;
           // The centre distance and tooth counts of this mesh are passed through ConvertToString
           // before binding, because their parameters are declared as strings.
           command.Parameters[bedingung_ach].Value = ConvertToString(alldata.imd.achsabstand.ElementAt(meshnumber));
           command.Parameters[bedingung_i1].Value = ConvertToString(alldata.imd.einzeluebersetzung_z1.ElementAt(meshnumber));
           command.Parameters[bedingung_i2].Value = ConvertToString(alldata.imd.einzeluebersetzung_z2.ElementAt(meshnumber));

		   
           SQLiteDataReader reader = command.ExecuteReader();
		   
           // With no matching row the else branch closes the reader and throws, so the copy code
           // below can rely on at least one row.
           if (reader.HasRows)//data is available in database VerzS/VerzK/VerzC
           {
               // Read() is evaluated before the flag, so after the cylindrical branch sets
               // dataset_found one more Read() still runs before the loop stops; only that branch
               // sets the flag, so only it stops after its first row.
               while (reader.Read() && dataset_found == false)
               {
                   //Download Stammdaten
                   if (alldata.imd.verz_art[meshnumber].Trim() == "S")   //cylindrical gear pair
                   {
                       // Every value goes through ConvertToType with 's' or 'd' before the Convert
                       // call, and the column is found by its name, so renaming a column in the
                       // select list needs the same change here.
                       alldata.vzg.ElementAt(meshnumber).art = Convert.ToString(ConvertToType('s', reader["vz_art"]));

                       alldata.vzg.ElementAt(meshnumber).gtyp = Convert.ToString(ConvertToType('s', reader["vz_gtyp"]));
                       alldata.vzg.ElementAt(meshnumber).gstufen = Convert.ToString(ConvertToType('s', reader["vz_stufen"]));
                       alldata.vzg.ElementAt(meshnumber).bgr = Convert.ToString(ConvertToType('s', reader["vz_bgr"]));
                       alldata.vzg.ElementAt(meshnumber).ws1 = Convert.ToString(ConvertToType('s', reader["vz_ws1"]));
                       alldata.vzg.ElementAt(meshnumber).ws2 = Convert.ToString(ConvertToType('s', reader["vz_ws2"]));
                       alldata.vzg.ElementAt(meshnumber).a = Convert.ToDouble(ConvertToType('d', reader["vz_a"]));
                       alldata.vzg.ElementAt(meshnumber).i = Convert.ToDouble(ConvertToType('d', reader["vz_i"]));
                       alldata.vzg.ElementAt(meshnumber).alfa = Convert.ToDouble(ConvertToType('d', reader["vz_alfa"]));
                       // A cylindrical pair has one helix angle, so beta2 is given the same value
                       // as beta1.
                       alldata.vzg.ElementAt(meshnumber).beta1 = Convert.ToDouble(ConvertToType('d', reader["vz_beta"]));
                       alldata.vzg.ElementAt(meshnumber).beta2 = alldata.vzg.ElementAt(meshnumber).beta1;
                       // The hand is right only when the trimmed, lowercased text contains "re": "
                       // Rechts" gives "rechts" and true, while "li" or an empty value gives
                       // false.
                       if (Convert.ToString(ConvertToType('s', reader["vz_reli"])).Trim().ToLower().Contains("re"))
                           alldata.vzg.ElementAt(meshnumber).rechts = true;
                       else
                           alldata.vzg.ElementAt(meshnumber).rechts = false;

                       alldata.vzg.ElementAt(meshnumber).z1 = Convert.ToInt32(ConvertToType('d', reader["vz_z1"]));
                       alldata.vzg.ElementAt(meshnumber).z2 = Convert.ToInt32(ConvertToType('d', reader["vz_z2"]));
                       alldata.vzg.ElementAt(meshnumber).mn = Convert.ToDouble(ConvertToType('d', reader["vz_mn"]));
                       alldata.vzg.ElementAt(meshnumber).b1n = Convert.ToDouble(ConvertToType('d', reader["vz_b1_nenn"]));
                       alldata.vzg.ElementAt(meshnumber).b2n = Convert.ToDouble(ConvertToType('d', reader["vz_b2_nenn"]));
                       alldata.vzg.ElementAt(meshnumber).b1 = Convert.ToDouble(ConvertToType('d', reader["vz_b1"]));
                       alldata.vzg.ElementAt(meshnumber).b2 = Convert.ToDouble(ConvertToType('d', reader["vz_b2"]));
                       alldata.vzg.ElementAt(meshnumber).x1 = Convert.ToDouble(ConvertToType('d', reader["vz_x1"]));
                       alldata.vzg.ElementAt(meshnumber).x2 = Convert.ToDouble(ConvertToType('d', reader["vz_x2"]));
                       // These overwrite the zeros set by the reset above; re1, re2, delta1 and
                       // delta2 keep their zeros for a cylindrical set.
                       alldata.vzg.ElementAt(meshnumber).da1 = Convert.ToDouble(ConvertToType('d', reader["vz_da1"]));
                       alldata.vzg.ElementAt(meshnumber).da2 = Convert.ToDouble(ConvertToType('d', reader["vz_da2"]));
                       alldata.vzg.ElementAt(meshnumber).wzv1 = Convert.ToString(ConvertToType('s', reader["vz_wzv1"]));
                       alldata.vzg.ElementAt(meshnumber).wzv2 = Convert.ToString(ConvertToType('s', reader["vz_wzv2"]));
                       alldata.vzg.ElementAt(meshnumber).wzf1 = Convert.ToString(ConvertToType('s', reader["vz_wzf1"]));
                       alldata.vzg.ElementAt(meshnumber).wzf2 = Convert.ToString(ConvertToType('s', reader["vz_wzf2"]));
                       alldata.vzg.ElementAt(meshnumber).q1 = Convert.ToDouble(ConvertToType('d', reader["vz_q1"]));
                       alldata.vzg.ElementAt(meshnumber).q2 = Convert.ToDouble(ConvertToType('d', reader["vz_q2"]));
                       // The check is case-sensitive, so "ja" in the text gives true, while "Ja"
                       // or "nein" gives false.
                       if (Convert.ToString(ConvertToType('s', reader["vz_schnitt"])).Contains("ja"))
                           alldata.vzg.ElementAt(meshnumber).flschnitt = true;
                       else
                           alldata.vzg.ElementAt(meshnumber).flschnitt = false;

                       alldata.vzg.ElementAt(meshnumber).khbeta = Convert.ToDouble(ConvertToType('d', reader["vz_khb"]));
                       alldata.vzg.ElementAt(meshnumber).kfbeta = Convert.ToDouble(ConvertToType('d', reader["vz_kfb"]));
                       alldata.vzg.ElementAt(meshnumber).khalfa = Convert.ToDouble(ConvertToType('d', reader["vz_kha"]));
                       alldata.vzg.ElementAt(meshnumber).kfalfa = Convert.ToDouble(ConvertToType('d', reader["vz_kfa"]));
                       alldata.vzg.ElementAt(meshnumber).zr = Convert.ToDouble(ConvertToType('d', reader["vz_zr"]));

                       alldata.vzg.ElementAt(meshnumber).Qual1 = Convert.ToInt32(ConvertToType('d', reader["vz_Qual1"]));
                       alldata.vzg.ElementAt(meshnumber).Qual2 = Convert.ToInt32(ConvertToType('d', reader["vz_Qual2"]));
                       // QualA is a fixed value here and is not read from the row.
                       alldata.vzg.ElementAt(meshnumber).QualA = 7;
                       alldata.vzg.ElementAt(meshnumber).rzfl1 = Convert.ToDouble(ConvertToType('d', reader["vz_rzfl1"]));
                       alldata.vzg.ElementAt(meshnumber).rzfl2 = Convert.ToDouble(ConvertToType('d', reader["vz_rzfl2"]));
                       alldata.vzg.ElementAt(meshnumber).rzfu1 = Convert.ToDouble(ConvertToType('d', reader["vz_rzfu1"]));
                       alldata.vzg.ElementAt(meshnumber).rzfu2 = Convert.ToDouble(ConvertToType('d', reader["vz_rzfu2"]));
                       // Both abm fields get a fixed string, and brkorr is set to true for every
                       // cylindrical set, whatever the row holds.
                       alldata.vzg.ElementAt(meshnumber).abm1 = "cd25";
                       alldata.vzg.ElementAt(meshnumber).abm2 = "cd25";
                       alldata.vzg.ElementAt(meshnumber).bohrg1 = Convert.ToDouble(ConvertToType('d', reader["vz_bohrg1"]));
                       alldata.vzg.ElementAt(meshnumber).bohrg2 = Convert.ToDouble(ConvertToType('d', reader["vz_bohrg2"]));
                       alldata.vzg.ElementAt(meshnumber).brkorr = true;

                       // Setting the flag makes the while condition end the loop, so a later
                       // matching cylindrical row does not replace this one.
                       if (alldata.imd.verz_art[meshnumber].Trim() == "S")
                       {
                           dataset_found = true;
                       }
                   }
                   else if (alldata.imd.verz_art[meshnumber].Trim() == "K")   //bevel gear pair
                   {
                       alldata.vzg.ElementAt(meshnumber).art = Convert.ToString(ConvertToType('s', reader["vk_art"]));

                       alldata.vzg.ElementAt(meshnumber).gtyp = Convert.ToString(ConvertToType('s', reader["vk_gtyp"]));
                       alldata.vzg.ElementAt(meshnumber).gstufen = Convert.ToString(ConvertToType('s', reader["vk_stufen"]));
                       alldata.vzg.ElementAt(meshnumber).bgr = Convert.ToString(ConvertToType('s', reader["vk_bgr"]));

                       alldata.vzg.ElementAt(meshnumber).ws1 = Convert.ToString(ConvertToType('s', reader["vk_ws1"]));
                       alldata.vzg.ElementAt(meshnumber).ws2 = Convert.ToString(ConvertToType('s', reader["vk_ws2"]));

                       // The vk_av value stored as a also decides below how the vk_da1 and vk_da2
                       // columns are read.
                       alldata.vzg.ElementAt(meshnumber).a = Convert.ToDouble(ConvertToType('d', reader["vk_av"]));
                       alldata.vzg.ElementAt(meshnumber).i = Convert.ToDouble(ConvertToType('d', reader["vk_i"]));
                       alldata.vzg.ElementAt(meshnumber).alfa = Convert.ToDouble(ConvertToType('d', reader["vk_alfa"]));
                       alldata.vzg.ElementAt(meshnumber).beta1 = Convert.ToDouble(ConvertToType('d', reader["vk_beta1"]));
                       alldata.vzg.ElementAt(meshnumber).beta2 = Convert.ToDouble(ConvertToType('d', reader["vk_beta2"]));

                       // Example: beta1 35 and beta2 0 gives beta2 35, while beta1 0 and beta2 0
                       // leaves both at 0.
                       if ((alldata.vzg.ElementAt(meshnumber).beta2 == 0) && (alldata.vzg.ElementAt(meshnumber).beta1 != 0))  //spiral bevel gear pair: some manufacturers do not specify data of pinion => assume that values of crown gear are also valid for pinion
                           alldata.vzg.ElementAt(meshnumber).beta2 = alldata.vzg.ElementAt(meshnumber).beta1;

                       if (Convert.ToString(ConvertToType('s', reader["vk_reli"])).Trim().ToLower().Contains("re"))
                           alldata.vzg.ElementAt(meshnumber).rechts = true;
                       else
                           alldata.vzg.ElementAt(meshnumber).rechts = false;

                       alldata.vzg.ElementAt(meshnumber).z1 = Convert.ToInt32(ConvertToType('d', reader["vk_z1"]));
                       alldata.vzg.ElementAt(meshnumber).z2 = Convert.ToInt32(ConvertToType('d', reader["vk_z2"]));
                       alldata.vzg.ElementAt(meshnumber).mn = Convert.ToDouble(ConvertToType('d', reader["vk_mn"]));
                       alldata.vzg.ElementAt(meshnumber).b1 = Convert.ToDouble(ConvertToType('d', reader["vk_b1"]));
                       alldata.vzg.ElementAt(meshnumber).b2 = Convert.ToDouble(ConvertToType('d', reader["vk_b2"]));
                       // The bevel select has no nominal width columns, so the nominal widths take
                       // the actual face widths just read.
                       alldata.vzg.ElementAt(meshnumber).b1n = alldata.vzg.ElementAt(meshnumber).b1;
                       alldata.vzg.ElementAt(meshnumber).b2n = alldata.vzg.ElementAt(meshnumber).b2;
                       alldata.vzg.ElementAt(meshnumber).x1 = Convert.ToDouble(ConvertToType('d', reader["vk_x1"]));
                       // The wheel takes the opposite profile shift of the pinion: x1 0.25 gives
                       // x2 -0.25.
                       alldata.vzg.ElementAt(meshnumber).x2 = -1 * alldata.vzg.ElementAt(meshnumber).x1;
                       alldata.vzg.ElementAt(meshnumber).xs1 = Convert.ToDouble(ConvertToType('d', reader["vk_xs1"]));
                       alldata.vzg.ElementAt(meshnumber).xs2 = -alldata.vzg.ElementAt(meshnumber).xs1;

                       if (alldata.vzg.ElementAt(meshnumber).a == 0)   //if "a" is available in database it will not be changed
                       {
                           // In this branch vk_da1 and vk_da2 are read as tip diameters, and the
                           // pitch angles come from the tooth counts alone.
                           alldata.vzg.ElementAt(meshnumber).da1 = Convert.ToDouble(ConvertToType('d', reader["vk_da1"]));
                           alldata.vzg.ElementAt(meshnumber).da2 = Convert.ToDouble(ConvertToType('d', reader["vk_da2"]));
                           // The last argument selects the wheel, true for wheel 1 and false for
                           // wheel 2; outer_cone_dist and mean_diameter below use the same flag
                           // convention.
                           alldata.vzg.ElementAt(meshnumber).delta1 = pitch_angle(alldata.vzg.ElementAt(meshnumber).z1, alldata.vzg.ElementAt(meshnumber).z2, true);
                           alldata.vzg.ElementAt(meshnumber).delta2 = pitch_angle(alldata.vzg.ElementAt(meshnumber).z1, alldata.vzg.ElementAt(meshnumber).z2, false);
                           // The cone distances depend on the pitch angles just set, so these
                           // calls must come after the two pitch_angle calls.
                           alldata.vzg.ElementAt(meshnumber).re1 = outer_cone_dist(alldata.vzg.ElementAt(meshnumber).da1, alldata.vzg.ElementAt(meshnumber).da2, alldata.vzg.ElementAt(meshnumber).delta1, alldata.vzg.ElementAt(meshnumber).delta2, true);
                           alldata.vzg.ElementAt(meshnumber).re2 = outer_cone_dist(alldata.vzg.ElementAt(meshnumber).da1, alldata.vzg.ElementAt(meshnumber).da2, alldata.vzg.ElementAt(meshnumber).delta1, alldata.vzg.ElementAt(meshnumber).delta2, false);
                       }
                       else
                       {
                           // When vk_av is nonzero, the same vk_da1 and vk_da2 columns are stored
                           // as cone distances re1 and re2, and da1 and da2 keep the zero from the
                           // reset; the angles come straight from vk_del1 and vk_del2.
                           alldata.vzg.ElementAt(meshnumber).re1 = Convert.ToDouble(ConvertToType('d', reader["vk_da1"]));
                           alldata.vzg.ElementAt(meshnumber).re2 = Convert.ToDouble(ConvertToType('d', reader["vk_da2"]));
                           alldata.vzg.ElementAt(meshnumber).delta1 = Convert.ToDouble(ConvertToType('d', reader["vk_del1"]));
                           alldata.vzg.ElementAt(meshnumber).delta2 = Convert.ToDouble(ConvertToType('d', reader["vk_del2"]));
                       }

                       // Runs after both branches, because it needs delta and re from whichever
                       // branch ran, plus b1, b2 and art, which were read earlier in this branch.
                       alldata.vzg.ElementAt(meshnumber).dm1 = mean_diameter(alldata.vzg.ElementAt(meshnumber).delta1, alldata.vzg.ElementAt(meshnumber).delta2, alldata.vzg.ElementAt(meshnumber).art, alldata.vzg.ElementAt(meshnumber).re1, alldata.vzg.ElementAt(meshnumber).re2, alldata.vzg.ElementAt(meshnumber).b1, alldata.vzg.ElementAt(meshnumber).b2, true);
                       alldata.vzg.ElementAt(meshnumber).dm2 = mean_diameter(alldata.vzg.ElementAt(meshnumber).delta1, alldata.vzg.ElementAt(meshnumber).delta2, alldata.vzg.ElementAt(meshnumber).art, alldata.vzg.ElementAt(meshnumber).re1, alldata.vzg.ElementAt(meshnumber).re2, alldata.vzg.ElementAt(meshnumber).b1, alldata.vzg.ElementAt(meshnumber).b2, false);
                       alldata.vzg.ElementAt(meshnumber).rhoa01 = Convert.ToDouble(ConvertToType('d', reader["vk_ra01"]));
                       alldata.vzg.ElementAt(meshnumber).rhoa02 = Convert.ToDouble(ConvertToType('d', reader["vk_ra02"]));
                       alldata.vzg.ElementAt(meshnumber).rc0 = Convert.ToDouble(ConvertToType('d', reader["vk_mkr"]));
                       alldata.vzg.ElementAt(meshnumber).schneidverf = Convert.ToInt32(ConvertToType('d', reader["vk_schneid"]));
                       alldata.vzg.ElementAt(meshnumber).fertbearb = Convert.ToInt32(ConvertToType('d', reader["vk_fertig"]));
                       // Only a stored value of exactly 1 sets brkorr, so 0, 2 or any other number
                       // gives false.
                       if (Convert.ToInt32(ConvertToType('d', reader["vk_ball"])) == 1)
                           alldata.vzg.ElementAt(meshnumber).brkorr = true;
                       else
                           alldata.vzg.ElementAt(meshnumber).brkorr = false;
                       alldata.vzg.ElementAt(meshnumber).rzfl1 = Convert.ToDouble(ConvertToType('d', reader["vk_rzfl1"]));
                       alldata.vzg.ElementAt(meshnumber).rzfl2 = Convert.ToDouble(ConvertToType('d', reader["vk_rzfl2"]));
                       alldata.vzg.ElementAt(meshnumber).rzfu1 = Convert.ToDouble(ConvertToType('d', reader["vk_rzfu1"]));
                       alldata.vzg.ElementAt(meshnumber).rzfu2 = Convert.ToDouble(ConvertToType('d', reader["vk_rzfu2"]));
                       alldata.vzg.ElementAt(meshnumber).Qual1 = Convert.ToInt32(ConvertToType('d', reader["vk_Qual1"]));
                       alldata.vzg.ElementAt(meshnumber).Qual2 = Convert.ToInt32(ConvertToType('d', reader["vk_Qual2"]));
                       alldata.vzg.ElementAt(meshnumber).khbeta = Convert.ToDouble(ConvertToType('d', reader["vk_khbbe"]));
                       alldata.vzg.ElementAt(meshnumber).xs2 = Convert.ToDouble(ConvertToType('d', reader["vk_xs2"]));
                       // Only one value each is read for the addendum and dedendum factors, and
                       // wheel 2 is given the same factor as wheel 1.
                       alldata.vzg.ElementAt(meshnumber).khap1 = Convert.ToDouble(ConvertToType('d', reader["vk_hap"]));
                       alldata.vzg.ElementAt(meshnumber).khap2 = alldata.vzg.ElementAt(meshnumber).khap1;
                       alldata.vzg.ElementAt(meshnumber).khfp1 = Convert.ToDouble(ConvertToType('d', reader["vk_hfp"]));
                       alldata.vzg.ElementAt(meshnumber).khfp2 = alldata.vzg.ElementAt(meshnumber).khfp1;
                       // Only bohrg2 is read for a bevel set; bohrg1 is assigned by this method
                       // only in the cylindrical branch.
                       alldata.vzg.ElementAt(meshnumber).bohrg2 = Convert.ToDouble(ConvertToType('d', reader["vk_bohrg2"]));
                   }
                   else if (alldata.imd.verz_art[meshnumber].Trim() == "C")   //worm gear pair
                   {
                       alldata.vzg.ElementAt(meshnumber).art = Convert.ToString(ConvertToType('s', reader["vc_art"]));

                       alldata.vzg.ElementAt(meshnumber).gtyp = Convert.ToString(ConvertToType('s', reader["vc_gtyp"]));
                       alldata.vzg.ElementAt(meshnumber).gstufen = Convert.ToString(ConvertToType('s', reader["vc_stufen"]));
                       alldata.vzg.ElementAt(meshnumber).bgr = Convert.ToString(ConvertToType('s', reader["vc_bgr"]));

                       alldata.vzg.ElementAt(meshnumber).ws1 = Convert.ToString(ConvertToType('s', reader["vc_ws1"]));
                       alldata.vzg.ElementAt(meshnumber).ws2 = Convert.ToString(ConvertToType('s', reader["vc_ws2"]));

                       alldata.vzg.ElementAt(meshnumber).a = Convert.ToDouble(ConvertToType('d', reader["vc_a"]));
                       alldata.vzg.ElementAt(meshnumber).i = Convert.ToDouble(ConvertToType('d', reader["vc_i"]));
                       alldata.vzg.ElementAt(meshnumber).alfa = Convert.ToDouble(ConvertToType('d', reader["vc_alfa"]));
                       alldata.vzg.ElementAt(meshnumber).gamma = Convert.ToDouble(ConvertToType('d', reader["vc_gamma"]));

                       if (Convert.ToString(ConvertToType('s', reader["vc_reli"])).ToLower().Trim().Contains("re"))
                           alldata.vzg.ElementAt(meshnumber).rechts = true;
                       else
                           alldata.vzg.ElementAt(meshnumber).rechts = false;

                       alldata.vzg.ElementAt(meshnumber).z1 = Convert.ToInt32(ConvertToType('d', reader["vc_z1"]));
                       alldata.vzg.ElementAt(meshnumber).z2 = Convert.ToInt32(ConvertToType('d', reader["vc_z2"]));
                       // The worm table stores its module as vc_mx, which goes into the shared mn
                       // field that the other kinds fill from their own module columns.
                       alldata.vzg.ElementAt(meshnumber).mn = Convert.ToDouble(ConvertToType('d', reader["vc_mx"]));

                       alldata.vzg.ElementAt(meshnumber).b1 = Convert.ToDouble(ConvertToType('d', reader["vc_b1"]));
                       alldata.vzg.ElementAt(meshnumber).b2 = Convert.ToDouble(ConvertToType('d', reader["vc_b2"]));
                       // As for bevel sets, the nominal widths simply copy the actual widths,
                       // because the worm select has no nominal width columns.
                       alldata.vzg.ElementAt(meshnumber).b1n = alldata.vzg.ElementAt(meshnumber).b1;
                       alldata.vzg.ElementAt(meshnumber).b2n = alldata.vzg.ElementAt(meshnumber).b2;

                       alldata.vzg.ElementAt(meshnumber).x1 = Convert.ToDouble(ConvertToType('d', reader["vc_x1"]));
                       alldata.vzg.ElementAt(meshnumber).x2 = Convert.ToDouble(ConvertToType('d', reader["vc_x2"]));

                       alldata.vzg.ElementAt(meshnumber).da1 = Convert.ToDouble(ConvertToType('d', reader["vc_da1"]));
                       alldata.vzg.ElementAt(meshnumber).da2 = Convert.ToDouble(ConvertToType('d', reader["vc_da2"]));

                       alldata.vzg.ElementAt(meshnumber).df1 = Convert.ToDouble(ConvertToType('d', reader["vc_df1"]));
                       alldata.vzg.ElementAt(meshnumber).df2 = Convert.ToDouble(ConvertToType('d', reader["vc_df2"]));

                       //data for housing module calculation

                       alldata.vzg.ElementAt(meshnumber).dm1 = Convert.ToDouble(ConvertToType('d', reader["vc_dm1"]));
                       // For a worm pair, dm1 is taken directly from vc_dm1 rather than computed
                       // as in the bevel branch, and de2, s, a_theta and theta are read only for
                       // this kind.
                       alldata.vzg.ElementAt(meshnumber).de2 = Convert.ToDouble(ConvertToType('d', reader["vc_de2"]));
                       alldata.vzg.ElementAt(meshnumber).s = Convert.ToDouble(ConvertToType('d', reader["vc_s_"]));
                       alldata.vzg.ElementAt(meshnumber).a_theta = Convert.ToDouble(ConvertToType('d', reader["vc_atheta"]));
                       alldata.vzg.ElementAt(meshnumber).theta = Convert.ToDouble(ConvertToType('d', reader["vc_theta"]));

                       alldata.vzg.ElementAt(meshnumber).r = Convert.ToDouble(ConvertToType('d', reader["vc_kr"]));
                       // The worm tool columns fill wzf1 and wzf2, the same fields the cylindrical
                       // branch fills from vz_wzf1 and vz_wzf2.
                       alldata.vzg.ElementAt(meshnumber).wzf1 = Convert.ToString(ConvertToType('s', reader["vc_wz1"]));
                       alldata.vzg.ElementAt(meshnumber).wzf2 = Convert.ToString(ConvertToType('s', reader["vc_wz2"]));
                       alldata.vzg.ElementAt(meshnumber).flform = Convert.ToString(ConvertToType('s', reader["vc_fform"]));

                       alldata.vzg.ElementAt(meshnumber).ra = Convert.ToDouble(ConvertToType('d', reader["vc_Ra"]));
                       // Only bohrg2 is read here, and ra comes from vc_Ra, which no other kind
                       // writes in this method.
                       alldata.vzg.ElementAt(meshnumber).bohrg2 = Convert.ToDouble(ConvertToType('d', reader["vc_bohrg2"]));
                   }

               }//while
           }//if there is data in the datatable
           //input data conflict with available datasets
           else
           {
               // The reader is closed before throwing so that it does not stay open on
               // db.myConnection; the message names all three tables, whichever one was queried.
               reader.Close();
               throw new ArgumentException("Data set ft567 (VerzS, VerzK and VerzC) not found!");
           }//else

           // On the success path the entry's flag is set only after the reader is closed, and true
           // is the only value the method returns.
           reader.Close();
           alldata.vzg.ElementAt(meshnumber).dataset_found = true;
           return (true);
       }//read transmission data
    }
}
