/*
 * Reads mechanical utilization limits for the configured drive from the SQLite table Mech_Util,
 * and provides helpers that derive shaft identifiers and gear geometry from drive data. Other
 * helpers compute service factors, turn raw database values into .NET values with fixed defaults
 * for DBNull, and dump one shaft's bearing record to a text file. Every method that takes a
 * data_all reads its inputs from, and writes its results back into, that one shared object, so the
 * drive fields in alldata.drv must be filled before these methods run. mean_diameter builds on
 * mean_cone_dist, and read_mech_util uses ConvertToString to bind its key values.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Data.Common;
using System.Linq;
using System.IO;
using System.Globalization;
using System.Dynamic;
using HydraCalc.DataModel;

namespace ShaftCalcDemo
{
    public partial class ReadData
    {
        /// <summary>
        /// Reads the mech_util data.
        /// </summary>
        public bool read_mech_util(data_all alldata)
        {
            alldata.dzp.dataset_found = false;
            // The row is matched on five key columns: gear type, stage count, size and the two
            // ratio parts, all bound as named parameters rather than spliced into the SQL text.
            SQLiteCommand myCommand_drvtype = new SQLiteCommand("Select mu_T2zul_SD, mu_T2zul_SFmin, mu_T2zul_SHmin, mu_T2zul_Seqmin, mu_lh10_min, mu_p, mu_lh10_ziel from Mech_Util where mu_gtyp =@mu_gtyp AND @mu_stufen=mu_stufen AND mu_bgr=@mu_bgr AND @mu_i_z=mu_i_z  AND @mu_i_n=mu_i_n", db.myConnection);

            // Every parameter is typed as a string, so stage count and ratio parts are compared as
            // text and must be formatted exactly as stored.
            myCommand_drvtype.Parameters.Add("@mu_gtyp", DbType.String);
            myCommand_drvtype.Parameters.Add("@mu_stufen", DbType.String);
            myCommand_drvtype.Parameters.Add("@mu_bgr", DbType.String);
            myCommand_drvtype.Parameters.Add("@mu_i_z", DbType.String);
            myCommand_drvtype.Parameters.Add("@mu_i_n", DbType.String);
            myCommand_drvtype.Parameters["@mu_gtyp"].Value = alldata.drv.getriebetyp;
            myCommand_drvtype.Parameters["@mu_stufen"].Value = alldata.drv.stufenzahl;
            myCommand_drvtype.Parameters["@mu_bgr"].Value = alldata.drv.getriebebaugroesse;
            // ConvertToString formats with the invariant culture, so a ratio part of 12.5 is bound
            // as "12.5" on any machine; a null value here throws NullReferenceException from its
            // GetType call.
            myCommand_drvtype.Parameters["@mu_i_z"].Value = ConvertToString(alldata.drv.uebersetzung_z);
            myCommand_drvtype.Parameters["@mu_i_n"].Value = ConvertToString(alldata.drv.uebersetzung_n);
            SQLiteDataReader mutil = myCommand_drvtype.ExecuteReader();
            if (mutil.HasRows)
            {
                // When several rows match, each one overwrites the same three fields, so the
                // values from the last row read are the ones kept.
                while (mutil.Read())
                {
                    // A NULL column comes back from ConvertToType as 0.0 rather than failing.
                    alldata.mechutil.T2zul_SFmin = ConvertToType('d', mutil["mu_T2zul_SFmin"]);
                    alldata.mechutil.T2zul_SHmin = ConvertToType('d', mutil["mu_T2zul_SHmin"]);
                    alldata.mechutil.T2zul_Seqmin = ConvertToType('d', mutil["mu_T2zul_Seqmin"]);
                }
            }
            else
            {
                // The reader is closed before throwing, and because of this throw the method never
                // returns false: callers see either true or an ArgumentException.
                mutil.Close();
                throw new ArgumentException("Data set for mech util not found");
            }
            // The found flag is set only after at least one matching row has been copied.
            alldata.mechutil.dataset_found = true;
            return true;
        }

        /// <summary>
        /// Determines the mounting norm identifier of a shaft.
        /// </summary>
        string shaft_mountnorm(string drv_getriebetyp, string drv_seite_abtrieb, string drv_montagenorm, int imd_anz_stufen, int ishaft, bool for_shaftset)
        {
            // Holds the single digit that stands for the mounting norm; it is combined with the
            // output side for most shaft types.
            string montnorm_extern;

            if (for_shaftset)
            {
                // In shaft-set mode only the last shaft, or an index beyond it, gets an
                // identifier; for example with 3 stages, shafts 0 to 2 return null.
                if (ishaft < imd_anz_stufen) { return null; }
                // The three listed norm strings map to "5" and every other value, null included,
                // maps to "4".
                if (drv_montagenorm == "N388.05" || drv_montagenorm == "5" || drv_montagenorm == "N393.05") { montnorm_extern = "5"; }
                else { montnorm_extern = "4"; }

                // For type "K" only the norm digit is returned, for type "B" only the output side;
                // any other type falls through to the final null.
                if (drv_getriebetyp == "K") { return montnorm_extern; }
                else
                    if (drv_getriebetyp == "B") { return drv_seite_abtrieb; }
            }
            else
            {
                if (drv_montagenorm == "N388.05" || drv_montagenorm == "5" || drv_montagenorm == "N393.05") { montnorm_extern = "5"; }
                else { montnorm_extern = "4"; }

                // The last shaft sits at index imd_anz_stufen. For "K" the result joins digit and
                // side: norm "N393.05" with side "R" gives "5R". "B" and "C" return the side
                // alone.
                if (ishaft == imd_anz_stufen)
                {
                    if (drv_getriebetyp == "K") { return montnorm_extern + drv_seite_abtrieb; }
                    else if (drv_getriebetyp == "B") { return drv_seite_abtrieb; }
                    else if (drv_getriebetyp == "C") { return drv_seite_abtrieb; }
                }
                else if (ishaft == imd_anz_stufen - 1)
                {
                    // One shaft before the last, and below two before the last, only "K" and "H"
                    // get an identifier, in the same digit-plus-side form.
                    if (drv_getriebetyp == "K") { return montnorm_extern + drv_seite_abtrieb; }
                    else if (drv_getriebetyp == "H") { return montnorm_extern + drv_seite_abtrieb; }
                }
                else if (ishaft == imd_anz_stufen - 2)
                {
                    if (drv_getriebetyp == "K") { return montnorm_extern + drv_seite_abtrieb; }
                    else if (drv_getriebetyp == "H") { return montnorm_extern + drv_seite_abtrieb; }
                }
            }
            // Every combination not matched above, such as shaft 0 of a three-stage drive, yields
            // null.
            return null;
        }

        /// <summary>
        /// Converts an SQLite database value to the specified .NET type.
        /// </summary>
        /// <param name="type">
        /// The target type code:
        /// <list type="bullet">
        /// <item><description>'i' — returns int</description></item>
        /// <item><description>'d' — returns double</description></item>
        /// <item><description>'s' — returns string</description></item>
        /// <item><description>'b' — returns bool</description></item>
        /// </list>
        /// </param>
        /// <param name="dbOutput">The raw value read from the SQLite database (may be DBNull).</param>
        /// <returns>A default value (0, 0.0, null, or true) if the value is DBNull; otherwise the converted value.</returns>
        /// <exception cref="InvalidCastException">Thrown when the value cannot be converted to the requested type.</exception>
        /// <exception cref="FormatException">Thrown when the value format is invalid for conversion.</exception>
        public dynamic ConvertToType(char type, object dbOutput)
        {
            // The result is dynamic, so the caller gets an int, double, string or bool depending
            // on the code; an unknown code falls through to 0.0.
            switch (type)
            {
                case 'i':
                    // A null argument throws NullReferenceException here, because only DBNull is
                    // treated as a missing value.
                    if (dbOutput.GetType() == typeof(System.DBNull))
                    {
                        return 0;
                    }
                    // Convert.ToInt32 rounds a fractional number to the nearest even integer (2.5
                    // gives 2, 3.5 gives 4) and throws FormatException for text such as "3.5".
                    return System.Convert.ToInt32(dbOutput, CultureInfo.InvariantCulture);
                case 'd':
                    if (dbOutput.GetType() == typeof(System.DBNull))
                    {
                        return 0.0;
                    }
                    // The invariant culture means text like "3.5" always parses as three and a
                    // half, regardless of the machine's decimal separator.
                    return System.Convert.ToDouble(dbOutput, CultureInfo.InvariantCulture);
                case 's':
                    if (dbOutput.GetType() == typeof(System.DBNull))
                    {
                        return null;
                    }
                    return System.Convert.ToString(dbOutput, CultureInfo.InvariantCulture);
                case 'b':
                    if (dbOutput.GetType() == typeof(System.DBNull))
                    {
                        // A missing boolean defaults to true, unlike the zero or null defaults of
                        // the other codes.
                        return true;
                    }
                    // Text must read "True" or "False" (case ignored); a numeric value converts to
                    // true when it is non-zero.
                    return System.Convert.ToBoolean(dbOutput, CultureInfo.InvariantCulture);
            }
            return 0.0;
        }

        /// <summary>
        /// Derives two service factors from the stored torque limit: against the output torque and
        /// against the motor torque referred to the output. It always returns true.
        /// </summary>
        private bool servicefactor(data_all alldata)

        {
            // The stored limit tfb1 is multiplied by 1000 before being compared with the other
            // torques.
            alldata.imd.t2fb1 = alldata.dzp.tfb1 * 1000;
            // The zero check avoids division by zero; when t_ab is 0, fbload keeps whatever value
            // it had before.
            if (alldata.drv.t_ab != 0)
            {
                alldata.imd.fbload = alldata.imd.t2fb1 / alldata.drv.t_ab;
            }

            if (alldata.drv.n_an != 0)
            {
                // Motor torque follows the relation T = P · 60000 / (2π · n), about 9549 · P / n,
                // which gives N·m when P is in kW and n in rpm. For example, P = 1.5 and n = 1500
                // give about 9.55.
                double t_m = alldata.drv.motornennleistung / 2.0 / Math.PI / alldata.drv.n_an * 60000;
                // Scaling by the ratio refers the motor torque to the output. Tracing on: 9.55 ×
                // 20 ≈ 191, and a tfb1 of 0.5 gives t2fb1 = 500 and fbmotor ≈ 2.62.
                t_m = t_m * alldata.drv.uebersetzung;
                if (t_m != 0) alldata.imd.fbmotor = alldata.imd.t2fb1 / t_m;
            }
            return true;
        }


        /// <summary>
        /// Determining the shaft types.
        /// </summary>
        private string shaft_identifier(int imd_anz_stufen, string drv_art_abtrieb, string drv_art_antrieb, int ishaft)
        {
            // Any exception in the mapping is caught and turned into null, the same result as a
            // shaft index with no role.
            try
            {
                string shaftType = null;
                int shaftRole = 0;
                // This maps the shaft index to a role: 0 is input, 1 and 2 are intermediate, 3 is
                // output. With one stage, shaft 1 is the output. With two stages, shaft 1 is the
                // "Z" shaft. With three stages the index is used directly, so an index above 3
                // gives null. For any other stage count shaftRole stays 0 and every shaft is treated as
                // the input shaft.
                switch (imd_anz_stufen)
                {
                    case 1:
                        switch (ishaft)
                        {
                            case 0:
                                shaftRole = 0;
                                break;
                            case  1:
                                shaftRole = 3;
                                break;
                            default:
                                // An index past the last shaft gets role -1, which matches no case
                                // below, so the method returns null.
                                shaftRole = -1;
                            break;
                        }
                        break;
                    case 2:
                        switch (ishaft)
                        {
                            case 0:
                                shaftRole = 0;
                                break;
                            case 1:
                                shaftRole = 2;
                                break;
                            case 2:
                                shaftRole = 3;
                                break;
                            default:
                                shaftRole = -1;
                                break;
                        }
                       break;
                    case 3:
                        shaftRole = ishaft;
                        break;
                }
                switch (shaftRole)
                {
                    // Output shaft: a missing output type defaults to "V" and "A" is renamed "H";
                    // every other value is passed through unchanged.
                    case 3:
                        shaftType = drv_art_abtrieb;
                        if (shaftType == null)
                        {
                            shaftType = "V";
                        }
                        if (shaftType == "A") { shaftType = "H"; }
                        break;
                    // Roles 2 and 1 give fixed letters, independent of the drive's input and
                    // output types.
                    case 2:
                        shaftType = "Z";
                        break;
                    case 1:
                        shaftType = "D";
                        break;
                    case 0:
                        // Input shaft: the drive's input type is used when present, otherwise "E".
                        if (drv_art_antrieb == null)
                        {
                            shaftType = "E";
                        }
                        else { shaftType = drv_art_antrieb; }
                        break;
                }
                return shaftType;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Convertion of the angles for the Niemann conventions (gear, style).
        /// </summary>
        private double angle_niemann(double angle)
        {
            // Reflects the angle about 180 degrees: 30 becomes 150 and 0 becomes 180.
            angle = 180 - angle;
            // Only exactly ±360 is folded to 0. Inputs 540 and -180 therefore give 0, while 600
            // gives -420, which is left as it is.
            if (angle == 360 || angle == -360) { angle = 0; }
            return angle;
        }
        /// <summary>
        /// Calculation of the mean cone distance.
        /// </summary>
        private double mean_cone_dist(string verz_art, double re1, double re2, double b1, double b2, bool is_pinion)
        {
            // Only toothing type "K" has a cone distance; every other type, null included, gives
            // 0, which also makes mean_diameter return 0.
            if (verz_art != "K") { return 0; }
            if (is_pinion)
            {
                // The mean cone distance lies half a face width inside the outer one: Re = 100 and
                // b = 30 give 85.
                return re1 - b1 / 2;
            }
            else
            {
                return re2 - b2 / 2;
            }
        }

        /// <summary>
        /// Calculation of the outer cone distance.
        /// </summary>
        private double outer_cone_dist(double da1, double da2, double delta1, double delta2, bool is_pinion)
        {
            double outer_cone_dist = 0;
            double da;
            double delta;

            if (is_pinion)
            {
                da = da1;
                delta = delta1;
            }
            else
            {
                da = da2;
                delta = delta2;
            }
            // Cone angles are stored in degrees and converted to radians for Math.Sin.
            delta = delta * Math.PI / 180;

            if (delta != 0)
            {
                // The outer cone distance is half the tip diameter divided by sin(delta): da = 100
                // at 30 degrees gives 100 / 2 / 0.5 = 100. A zero angle returns 0 instead of
                // dividing by zero.
                outer_cone_dist = da / 2 / Math.Sin(delta);
            }
            return outer_cone_dist;
        }

        /// <summary>
        /// Calculiation of the pitch angle.
        /// </summary>
        private double pitch_angle(int vzg_z1, int vzg_z2, bool is_pinion)
        {
            // The tooth counts are copied into doubles, so the ratio below is computed in floating
            // point instead of being truncated as an integer division.
            double div_b;
            double div_a;
            double pitchAngle = 0;
            // The pinion angle is atan(z1 / z2) and the wheel angle is atan(z2 / z1), so together
            // they add up to 90 degrees. With z1 = 10 and z2 = 30 they are about 18.43 and 71.57.
            if (is_pinion)
            {
                div_b = vzg_z1;
                div_a = vzg_z2;
            }
            else
            {
                div_a = vzg_z1;
                div_b = vzg_z2;
            }
            // A zero tooth count in the denominator leaves the angle at 0 rather than producing an
            // infinite ratio.
            if (div_a != 0)
            {
              pitchAngle = Math.Atan(div_b / div_a);
            }
            // The result is returned in degrees, matching the degree inputs of outer_cone_dist and
            // mean_diameter.
            return pitchAngle / Math.PI * 180;
        }
    
        /// <summary>
        /// Calculation of the mean diameter of a cone.
        /// </summary>
        private double mean_diameter(double delta1, double delta2, string verz_art, double re1, double re2, double b1, double b2, bool is_pinion)
        {

            double rm = mean_cone_dist(verz_art, re1, re2, b1, b2, is_pinion);
            double delta;
            if (is_pinion) { delta = delta1; } else { delta = delta2; }
            delta = delta * Math.PI / 180;
            // The mean diameter is 2 · Rm · sin(delta): Rm = 85 at 30 degrees gives 85.
            return rm * 2 * Math.Sin(delta);
        }
        /// <summary>
        /// Converts an SQLite database value to a double.
        /// </summary>
        /// <param name="dbOutput">The raw value read from the SQLite database (may be DBNull).</param>
        /// <returns>0.0 if the value is DBNull; otherwise the value converted to double.</returns>
        /// <exception cref="InvalidCastException">Thrown when the value cannot be converted to double.</exception>
        /// <exception cref="FormatException">Thrown when the value format is invalid for numeric conversion.</exception>
        private double ConvertToDouble(object dbOutput)
        {
            // Same DBNull rule as the 'd' code of ConvertToType; a null argument throws
            // NullReferenceException.
            if (dbOutput.GetType() == typeof(System.DBNull))
            {
                return 0.0;
            }
            return System.Convert.ToDouble(dbOutput, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts an SQLite database value to a string.
        /// </summary>
        /// <param name="dbOutput">The raw value read from the SQLite database (may be DBNull).</param>
        /// <returns>null if the (range) value is DBNull; otherwise the value converted to string.</returns>
        internal static string ConvertToString(object dbOutput)
        {
            // Static so it can be used without an instance; read_mech_util relies on it to format
            // ratio parts for query parameters.
            if (dbOutput.GetType() == typeof(System.DBNull))
            {
                return null;
            }
            return System.Convert.ToString(dbOutput, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts an SQLite database value to an int.
        /// </summary>
        /// <param name="dbOutput">The raw value read from the SQLite database (may be DBNull).</param>
        /// <returns>0 if the value is DBNull; otherwise the value converted to int.</returns>
        /// <exception cref="InvalidCastException">Thrown when the value cannot be converted to int.</exception>
        /// <exception cref="FormatException">Thrown when the value format is invalid for numeric conversion.</exception>
        internal static int ConvertToInt32(object dbOutput)
        {
            // DBNull maps to 0, so a missing value cannot be told apart from a stored zero.
            if (dbOutput.GetType() == typeof(System.DBNull))
            {
                return 0;
            }
            return System.Convert.ToInt32(dbOutput, CultureInfo.InvariantCulture);
        }
        public void WriteToTextLagerungData(data_all alldata, int ishaft)
        {
            // Each bearing field below is formatted with the invariant culture, so decimals are
            // written with a point.
            CultureInfo culture = CultureInfo.InvariantCulture;
            // The ratio is rounded to two decimals for the file name, for example 12.3456 gives
            // 12.35, and formatted with the current culture.
            string ratioText = Convert.ToString(Math.Round(alldata.drv.uebersetzung, 2));
            // The file name joins type, stage count, size, ratio and shaft index: "K", 3, "57",
            // 12.35 and shaft 2 give K357_12.35_Lagerung_shaft_2.txt. The false argument
            // overwrites any existing file.
            using (StreamWriter outputFile = new StreamWriter(Path.Combine(@"C:\Users\user\Desktop\Test\", alldata.drv.getriebetyp + alldata.drv.stufenzahl + alldata.drv.getriebebaugroesse + "_" + ratioText + "_Lagerung_shaft_" + Convert.ToString(ishaft) + ".txt"), false))
            {
                outputFile.WriteLine("Hydra - shaft:                                        {0}", ishaft);
                // ElementAt walks lrg by position for every field, and an ishaft beyond the end
                // throws ArgumentOutOfRangeException. Boolean flags such as dataset_found and frei
                // are written as 0 or 1.
                outputFile.WriteLine("dataset_found:                                        {0}", Convert.ToInt32(alldata.lrg.ElementAt(ishaft).dataset_found,culture));
                outputFile.WriteLine("Getriebetyp (gtyp):                                   {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).gtyp, culture));
                outputFile.WriteLine("Stufenzahl (gstufen):                                 {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).gstufen, culture));
                outputFile.WriteLine("Baugroesse (bgr):                                     {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).bgr, culture));
                outputFile.WriteLine("Montagevariante (montage):                            {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).montage, culture));
                outputFile.WriteLine("Lagerung (nrm):                                       {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).nrm, culture));
                outputFile.WriteLine("Lagerung freigeschalten (frei):                       {0}", Convert.ToInt32(alldata.lrg.ElementAt(ishaft).frei, culture));
                outputFile.WriteLine("Mass i2 (i2):                                         {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).i2, culture));
                outputFile.WriteLine("Flanschdurchmesser (fl):                              {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).fl, culture));
                outputFile.WriteLine("Uebersetzung abtreibende Stufe (i_ab):                {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).i_ab, culture));
                outputFile.WriteLine("Uebersetzung antreibende Stufe (i_an):                {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).i_an, culture));
                outputFile.WriteLine("Funktion der Welle (AZE):                             {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).AZE, culture));
                outputFile.WriteLine("Definitionsrichtung (richtung):                       {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).richtung, culture));
                outputFile.WriteLine("Abst.Koord.-ursprung - Beginn 1. Lager (WBL):         {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).WBL, culture));
                outputFile.WriteLine("Nr. linkes Lager (A_nr):                              {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).A_nr, culture));
                outputFile.WriteLine("Bezeichnung Lager links (A_bez):                      {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).A_bez, culture));
                outputFile.WriteLine("Nachsetzzeichen Lager links (A_nachs):                {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).A_nachs, culture));
                outputFile.WriteLine("Art d. Lagerstelle (A_art):                           {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).A_art, culture));
                outputFile.WriteLine("Abstand der Lageraussenkanten (LLA):                  {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).LLA, culture));
                outputFile.WriteLine("Nr. rechtes Lager (B_nr):                             {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).B_nr, culture));
                outputFile.WriteLine("Bezeichnung Lager rechts (B_bez):                     {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).B_bez, culture));
                outputFile.WriteLine("Nachsetzzeichen Lager rechts (B_nachs):               {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).B_nachs, culture));
                outputFile.WriteLine("Art d. Lagerstelle (B_art):                           {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).B_art, culture));
                outputFile.WriteLine("Abst.Koord.-ursprung - Beginn Zusatzlager (WBL_Z):    {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).WBL_Z, culture));
                outputFile.WriteLine("Nr. Zusatzlager (C_nr):                               {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).C_nr, culture));
                outputFile.WriteLine("Bezeichnung Zusatzlager (C_bez):                      {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).C_bez, culture));
                outputFile.WriteLine("Nachsetzzeichen Zusatzlager (C_nachs):                {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).C_nachs, culture));
                outputFile.WriteLine("Art d. Lagerstelle (C_art):                           {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).C_art, culture));
                outputFile.WriteLine("Pos. Kraft abtreibendes Zahnrad (Rab_pos):            {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).Rab_pos, culture));
                outputFile.WriteLine("Pos. Krafteinleitung abtreibendes Zahnrad (Fab_pos):  {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).Fab_pos, culture));
                outputFile.WriteLine("Angriffswinkel der abtreibenden Verzahnung (Phi_ab):  {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).Phi_ab, culture));
                outputFile.WriteLine("Art abtreibendes Zahnrad (art_ab):                    {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).art_ab, culture));
                outputFile.WriteLine("Lage Kegelradspitze (KRicht_ab):                      {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).KRicht_ab, culture));
                outputFile.WriteLine("Pos. Kraft antreibendes Zahnrad (Ran_pos):            {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).Ran_pos, culture));
                outputFile.WriteLine("Pos. Krafteinleitung antreibendes Zahnrad (Fan_pos):  {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).Fan_pos, culture));
                outputFile.WriteLine("Angriffswinkel der antreibenden Verzahnung (Phi_an):  {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).Phi_an, culture));
                outputFile.WriteLine("Art abtreibendes Zahnrad (art_an):                    {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).art_an, culture));
                outputFile.WriteLine("Lage Kegelradspitze (KRicht_an):                      {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).KRicht_an, culture));
                outputFile.WriteLine("Pos. Dichtung 1 (pos_D1):                             {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).pos_D1, culture));
                outputFile.WriteLine("Pos. Dichtung 2 (pos_D2):                             {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).pos_D2, culture));
                outputFile.WriteLine("Lagervorspannung (Fv):                                {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).Fv, culture));
                outputFile.WriteLine("Lagervorspannung (Tw):                                {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).Tw, culture));
                outputFile.WriteLine("Drehwiderstand (Fv):                                  {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).Fv, culture));
                outputFile.WriteLine(" (LLuft1):                                            {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).LLuft1, culture));
                outputFile.WriteLine(" (delx1):                                             {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).delx1, culture));
                outputFile.WriteLine(" (dely1):                                             {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).dely1, culture));
                outputFile.WriteLine(" (LLuft2):                                            {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).LLuft2, culture));
                outputFile.WriteLine(" (delx2):                                             {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).delx2, culture));
                outputFile.WriteLine(" (dely2):                                             {0}", Convert.ToString(alldata.lrg.ElementAt(ishaft).dely2, culture));
            }
        }
    }
}
