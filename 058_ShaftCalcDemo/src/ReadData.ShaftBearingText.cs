/*
 * Dumps the gearbox calculation input for a single shaft, or for a single bearing of a shaft, into
 * a readable text file of aligned "label: value" lines. Both methods read the drive data in
 * alldata.drv to build the file name, then pull one record by index, from alldata.wle for a shaft
 * or from alldata.lag for a bearing, and write its fields in a fixed order. Calls do not depend on
 * each other and need no set order. Each call opens, overwrites and closes its own file.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace ShaftCalcDemo
{
    public partial class ReadData
    {
        /// <summary>
        /// Writes every field of the shaft record at position ishaft, then one block of fifteen
        /// lines per notch, into a file of its own for that shaft.
        /// </summary>
        public void WriteToTextWellenData(data_all alldata, int ishaft)
        {
            // The invariant culture makes decimal values come out with a point as separator,
            // whatever the machine's regional settings are.
            var ic = CultureInfo.InvariantCulture;
            // The ratio is rounded to two decimals, so 12.3456 becomes "12.35". This call passes
            // no culture, so the current culture formats it and a comma culture would give "12,35"
            // in the file name.
            string i12 = Convert.ToString(Math.Round(alldata.drv.uebersetzung, 2));
            // The name joins gear type, stage count and size with no separator, then "_", the
            // ratio, "_Wellen_shaft_" and the shaft index. The directory is hard coded and must
            // already exist, or StreamWriter throws DirectoryNotFoundException.
            string path_out = @"C:\Users\demouser\Desktop\Test\" + alldata.drv.getriebetyp + alldata.drv.stufenzahl + alldata.drv.getriebebaugroesse + "_" + i12 + "_Wellen_shaft_" + Convert.ToString(ishaft) + ".txt";
            // With append set to false, a second run for the same shaft overwrites the earlier
            // file. The using block flushes and closes the file even if a later line throws.
            using (StreamWriter writer = new StreamWriter(path_out, append: false))
            {
                writer.WriteLine("Hydra) - shaft:                           {0}", ishaft);
                // ElementAt is called again for every field. An ishaft outside the range of wle
                // throws ArgumentOutOfRangeException after the file has already been created.
                writer.WriteLine("Getriebetyp (gtyp):                       {0}", Convert.ToString(alldata.wle.ElementAt(ishaft).gtyp, ic));
                writer.WriteLine("Stufenzahl (gstufen):                     {0}", Convert.ToString(alldata.wle.ElementAt(ishaft).gstufen, ic));
                writer.WriteLine("Baugroesse (bgr):                         {0}", Convert.ToString(alldata.wle.ElementAt(ishaft).bgr, ic));
                writer.WriteLine("Montagevariante (montage):                {0}", Convert.ToString(alldata.wle.ElementAt(ishaft).montage, ic));
                writer.WriteLine("Funktion der Welle (AZE):                 {0}", Convert.ToString(alldata.wle.ElementAt(ishaft).AZE, ic));
                // Unlike the other fields, this one is converted to Int32 and not to a string. The
                // value must therefore convert to an integer, and a boolean would print as 1 or 0.
                writer.WriteLine("Welle freigeschalten (frei):              {0}", Convert.ToInt32(alldata.wle.ElementAt(ishaft).frei, ic));
                writer.WriteLine("Mass (i2):                                {0}", Convert.ToString(alldata.wle.ElementAt(ishaft).i2, ic));
                writer.WriteLine("Flanschdurchmesser (fl):                  {0}", Convert.ToString(alldata.wle.ElementAt(ishaft).fl, ic));
                writer.WriteLine("Wellenlaenge ohne Wellenende (we_lowe):   {0}", Convert.ToString(alldata.wle.ElementAt(ishaft).we_lowe, ic));
                writer.WriteLine("Wellenende Durchmesser (we_dmr):          {0}", Convert.ToString(alldata.wle.ElementAt(ishaft).we_dmr, ic));
                writer.WriteLine("Materialname:                             {0}", Convert.ToString(alldata.wle.ElementAt(ishaft).materialname, ic));
                writer.WriteLine("Waermebehandlung:                         {0}", Convert.ToString(alldata.wle.ElementAt(ishaft).waermebehandlung, ic));
                writer.WriteLine("Materialgruppe:                           {0}", Convert.ToString(alldata.wle.ElementAt(ishaft).materialgruppe, ic));
                writer.WriteLine("Lastfall:                                 {0}", Convert.ToString(alldata.wle.ElementAt(ishaft).lastfall, ic));
                writer.WriteLine("Iversion:                                 {0}", Convert.ToString(alldata.wle.ElementAt(ishaft).iversion, ic));
                // anzahl_kerben sets how many notch blocks are written. If it is zero, the file
                // ends after the header fields. Every per-notch array read below must hold at
                // least that many entries, or indexing throws.
                for (int i = 0; i < alldata.wle.ElementAt(ishaft).anzahl_kerben; i++)
                {
                    // The notch index is appended right after the label text, so for i = 2 this
                    // line reads "Position (pos)2:". The fixed padding that follows keeps the
                    // columns aligned only while the index has one digit.
                    writer.WriteLine("Position (pos)" + i + ":                          {0}", Convert.ToString(alldata.wle.ElementAt(ishaft).pos[i], ic));
                    writer.WriteLine("Nenndmr. Abschnitt (bis Pos.) (d_nenn)" + i + ":  {0}", Convert.ToString(alldata.wle.ElementAt(ishaft).d_nenn[i], ic));
                    writer.WriteLine("Kerbtyp (kerbtyp)" + i + ":                       {0}", Convert.ToString(alldata.wle.ElementAt(ishaft).kerbtyp[i], ic));
                    writer.WriteLine("kl. Durchmesser (d)" + i + ":                     {0}", Convert.ToString(alldata.wle.ElementAt(ishaft).d[i], ic));
                    writer.WriteLine("mittl. Dmr. (d1)" + i + ":                        {0}", Convert.ToString(alldata.wle.ElementAt(ishaft).d1[i], ic));
                    writer.WriteLine("gr. Dmr. (da)" + i + ":                           {0}", Convert.ToString(alldata.wle.ElementAt(ishaft).da[i], ic));
                    writer.WriteLine("Innendmr. (di)" + i + ":                          {0}", Convert.ToString(alldata.wle.ElementAt(ishaft).di[i], ic));
                    writer.WriteLine("Kerbradius (r)" + i + ":                          {0}", Convert.ToString(alldata.wle.ElementAt(ishaft).r[i], ic));
                    writer.WriteLine("Rauhwert (rz)" + i + ":                           {0}", Convert.ToString(alldata.wle.ElementAt(ishaft).rz[i], ic));
                    writer.WriteLine("Faktor Groesseneinfluss Bruchgr. (k1b)" + i + ":  {0}", Convert.ToString(alldata.wle.ElementAt(ishaft).k1b[i], ic));
                    writer.WriteLine("Faktor Groesseneinfluss Streckgr. (k1s)" + i + ": {0}", Convert.ToString(alldata.wle.ElementAt(ishaft).k1s[i], ic));
                    writer.WriteLine("Kerbwirkungszahl Zug/Druck (beta_zd)" + i + ":    {0}", Convert.ToString(alldata.wle.ElementAt(ishaft).beta_zd[i], ic));
                    writer.WriteLine("Kerbwirkungszahl Biegung (beta_b)" + i + ":       {0}", Convert.ToString(alldata.wle.ElementAt(ishaft).beta_b[i], ic));
                    writer.WriteLine("Kerbwirkungszahl Torsion (beta_tau)" + i + ":     {0}", Convert.ToString(alldata.wle.ElementAt(ishaft).beta_tau[i], ic));
                }
            }
        }

        /// <summary>
        /// Writes one bearing record to its own file. Bearings are looked up by shaft and by a
        /// bearing number within that shaft.
        /// </summary>
        public void WriteToTextLagerData(data_all alldata, int ishaft, int bearingnumber)
        {
            // The lag list is read as three slots per shaft. For ishaft 2 and bearingnumber 1 the
            // index is 2*3+1 = 7. A bearingnumber of 3 or more lands in a later shaft's slots:
            // ishaft 0 with bearingnumber 3 gives 3, the same slot as ishaft 1 with bearingnumber
            // 0.
            int bearingindex = ishaft * 3 + bearingnumber;
            var ic = CultureInfo.InvariantCulture;
            // The ratio text is built exactly as in the shaft export, so the two file names match
            // for the same drive.
            string i12 = Convert.ToString(Math.Round(alldata.drv.uebersetzung, 2));
            // Shaft index and bearing number both go into the name, which gives each bearing a
            // separate file in the same fixed directory.
            string path_out = @"C:\Users\demouser\Desktop\Test\" + alldata.drv.getriebetyp + alldata.drv.stufenzahl + alldata.drv.getriebebaugroesse + "_" + i12 + "_Lager_shaft_" + Convert.ToString(ishaft) + "_bearingnumber_" + Convert.ToString(bearingnumber) + ".txt";
            using (StreamWriter writer = new StreamWriter(path_out, append: false))
            {
                // Both the shaft and the computed flat index are written, so a file can be matched
                // to its lag entry without redoing the arithmetic.
                writer.WriteLine("Hydra - shaft:                {0}", ishaft);
                writer.WriteLine("bearingindex:                 {0}", bearingindex);
                // An index past the end of lag throws ArgumentOutOfRangeException once the file
                // has been opened, which leaves a file that holds only the first two lines.
                writer.WriteLine("Kurzzeichen (kurzz):          {0}", Convert.ToString(alldata.lag.ElementAt(bearingindex).kurzz, ic));
                writer.WriteLine("Nachsetzzeichen (nachs):      {0}", Convert.ToString(alldata.lag.ElementAt(bearingindex).nachs, ic));
                writer.WriteLine("Reihe (art reihe):            {0}", Convert.ToString(alldata.lag.ElementAt(bearingindex).reihe, ic));
                writer.WriteLine("Lagerart (art):               {0}", Convert.ToString(alldata.lag.ElementAt(bearingindex).art, ic));
                writer.WriteLine("Lagerluft (lluft):            {0}", Convert.ToString(alldata.lag.ElementAt(bearingindex).lluft, ic));
                writer.WriteLine("Innendmr. (d):                {0}", Convert.ToString(alldata.lag.ElementAt(bearingindex).d, ic));
                writer.WriteLine("Aussendmr. (da):              {0}", Convert.ToString(alldata.lag.ElementAt(bearingindex).da, ic));
                writer.WriteLine("Breite (b):                   {0}", Convert.ToString(alldata.lag.ElementAt(bearingindex).b, ic));
                writer.WriteLine("Kegelschraeglager (a):        {0}", Convert.ToString(alldata.lag.ElementAt(bearingindex).a, ic));
                writer.WriteLine("Anlageradius (r):             {0}", Convert.ToString(alldata.lag.ElementAt(bearingindex).r, ic));
                writer.WriteLine("Dyn. Tragzahl (c):            {0}", Convert.ToString(alldata.lag.ElementAt(bearingindex).c, ic));
                writer.WriteLine("Faktor e (e):                 {0}", Convert.ToString(alldata.lag.ElementAt(bearingindex).e, ic));
                writer.WriteLine("Faktor Y1 (y1):               {0}", Convert.ToString(alldata.lag.ElementAt(bearingindex).y1, ic));
                writer.WriteLine("Faktor Y2 (y2):               {0}", Convert.ToString(alldata.lag.ElementAt(bearingindex).y2, ic));
                writer.WriteLine("Stat. Tragzahl (c0):          {0}", Convert.ToString(alldata.lag.ElementAt(bearingindex).c0, ic));
                writer.WriteLine("Faktor Y0 (y0):               {0}", Convert.ToString(alldata.lag.ElementAt(bearingindex).y0, ic));
                writer.WriteLine("Kin. zul. Drehzahl (nkin):    {0}", Convert.ToString(alldata.lag.ElementAt(bearingindex).nkin, ic));
                writer.WriteLine("Therm. Bezugsdrehzahl (ntrm): {0}", Convert.ToString(alldata.lag.ElementAt(bearingindex).ntrm, ic));
                writer.WriteLine("Gewicht (mass):               {0}", Convert.ToString(alldata.lag.ElementAt(bearingindex).mass, ic));
                writer.WriteLine("Rad. Steifigkeit (steif_c):   {0}", Convert.ToString(alldata.lag.ElementAt(bearingindex).steif_c, ic));
                writer.WriteLine("Kippsteifigkeit (steif_d):    {0}", Convert.ToString(alldata.lag.ElementAt(bearingindex).steif_d, ic));
                writer.WriteLine("Vorspannkraft (Fv):           {0}", Convert.ToString(alldata.lag.ElementAt(bearingindex).Fv, ic));
                writer.WriteLine("Drehwiderstand (Tw):          {0}", Convert.ToString(alldata.lag.ElementAt(bearingindex).Tw, ic));
                writer.WriteLine("Min. Lagerluft CN (min_CN):   {0}", Convert.ToString(alldata.lag.ElementAt(bearingindex).min_CN, ic));
                writer.WriteLine("Max. Lagerluft CN (max_CN):   {0}", Convert.ToString(alldata.lag.ElementAt(bearingindex).max_CN, ic));
                writer.WriteLine("Min. Lagerluft C3 (min_C3):   {0}", Convert.ToString(alldata.lag.ElementAt(bearingindex).min_C3, ic));
                writer.WriteLine("Max. Lagerluft C3 (max_C3):   {0}", Convert.ToString(alldata.lag.ElementAt(bearingindex).max_C3, ic));
                writer.WriteLine("x-Wert (xGaGr):               {0}", Convert.ToString(alldata.lag.ElementAt(bearingindex).xGaGr, ic));
                writer.WriteLine("f0 Faktor (f0):               {0}", Convert.ToString(alldata.lag.ElementAt(bearingindex).f0, ic));
                // This label is longer than the others, so its value does not line up with the
                // column above it.
                writer.WriteLine("aequiv. Lager für WT+ (kurzz_wtp): {0}", Convert.ToString(alldata.lag.ElementAt(bearingindex).kurzz_wtp, ic));
            }
        }
    }
}
