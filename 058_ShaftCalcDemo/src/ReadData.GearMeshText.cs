/*
 * Dumps every field of a single gear-mesh record to a text file, one labelled line per field, so
 * the values can be inspected by hand. The caller passes the whole data model and a zero-based
 * mesh index. The drive record `alldata.drv` supplies the parts of the file name, so each mesh of
 * one drive gets its own file. The mesh list `alldata.vzg` supplies the values. No state is kept
 * between calls. Each call creates or overwrites its file and closes it before returning.
 */
using System;
using System.Linq;
using System.IO;
using System.Diagnostics;
using System.Globalization;

using CommonToolsLib;
using HydraCalc.DataModel;


namespace ShaftCalcDemo
    {
    public partial class ReadData
        {
        #region Write Verzahnung-Data in Text-File-Form 
        //Debug Write Verzahnung Data into Txt-File
        public void WriteToTextVerzahnungData(data_all alldata, int meshnumber)
            {
            // A single invariant culture is shared by all value conversions below, so decimals are
            // always written with a point, whatever the regional settings of the machine. Files
            // written on differently configured machines can then be compared line by line.
            CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;

            // The stage ratio is rounded to two decimals only for use in the file name, e.g.
            // 12.3456 becomes 12.35. This conversion takes no culture argument, so it follows the
            // current culture, and on a machine that uses a comma as decimal separator the name
            // part reads 12,35.
            string ubsetzung = Convert.ToString(Math.Round(alldata.drv.uebersetzung, 2));
                // The file name is gear type, stage count and size concatenated with no separator,
                // then "_", the rounded ratio, a fixed tag and the mesh index. For example, type
                // "K", 3 stages, size 47, ratio 12.35 and mesh 1 give
                // K347_12.35_Verzahnung_meshnumber_1.txt. Passing false means an existing file of
                // that name is truncated rather than appended to. The target directory must
                // already exist, or the constructor throws DirectoryNotFoundException. The using
                // block disposes the writer, which flushes and closes the file even if a later
                // line throws.
                using (StreamWriter writertext = new StreamWriter(@"C:\Users\user01\Desktop\Test\" + alldata.drv.getriebetyp + alldata.drv.stufenzahl + alldata.drv.getriebebaugroesse + "_" + ubsetzung + "_Verzahnung_meshnumber_" + Convert.ToString(meshnumber) + ".txt", false))
                {
                    // The first line echoes the index that was passed in, so a file can be matched
                    // to the record it came from. This is the value also used in the file name.
                    writertext.WriteLine("Hydra - shaft:                            {0}", meshnumber);
                    // ElementAt takes the zero-based position in `vzg`. An index that is negative
                    // or not less than the element count throws ArgumentOutOfRangeException. In
                    // that case the file has already been created and holds only the lines written
                    // before the failure. If the sequence does not implement IList, every
                    // ElementAt call walks the sequence again from its start.
                    writertext.WriteLine("Art Verzahnung (art):                     {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).art, culture));
                    writertext.WriteLine("Getrieb (gtyp):                           {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).gtyp, culture));
                    writertext.WriteLine("Stufenzahl (gstufen):                     {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).gstufen, culture));
                    writertext.WriteLine("Baugroesse (bgr):                         {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).bgr, culture));
                    writertext.WriteLine("Werkstoff (ws1):                          {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).ws1, culture));
                    writertext.WriteLine("Werkstoff (ws2):                          {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).ws2, culture));
                    // From here on each line follows the same pattern: a label padded with spaces
                    // so most values start in one column, then the field converted with the
                    // invariant culture.
                    writertext.WriteLine("Achsabstand (a):                          {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).a, culture));
                    writertext.WriteLine("Uebersetzung der Stufe (i):               {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).i, culture));
                    writertext.WriteLine("Normaleingriffswinkel (alfa):             {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).alfa, culture));
                    writertext.WriteLine("Steigungswinkel Schnecke (gamma):         {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).gamma, culture));
                    // Fields that come in pairs are written as consecutive lines, with suffix 1
                    // before suffix 2, so each pair reads as the two members of the mesh side by
                    // side.
                    writertext.WriteLine("Schraegungswinkel (beta1):                {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).beta1, culture));
                    writertext.WriteLine("Schraegungswinkel (beta2):                {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).beta2, culture));
                    writertext.WriteLine("Steigungsrichtung (rechts):               {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).rechts, culture));
                    writertext.WriteLine("Zaehnezahl (z1):                          {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).z1, culture));
                    writertext.WriteLine("Zaehnezahl (z2):                          {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).z2, culture));
                    writertext.WriteLine("Normalmodul (mn):                         {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).mn, culture));
                    writertext.WriteLine("Nennzahnbreite b1n (b1n):                 {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).b1n, culture));
                    writertext.WriteLine("Nennzahnbreite b2n (b2n):                 {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).b2n, culture));
                    writertext.WriteLine("Zahnbreite (b1):                          {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).b1, culture));
                    writertext.WriteLine("Zahnbreite (b2):                          {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).b2, culture));
                    writertext.WriteLine("Profilverschiebungsfaktor (x1):           {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).x1, culture));
                    writertext.WriteLine("Profilverschiebungsfaktor (x2):           {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).x2, culture));
                    writertext.WriteLine("Profilseitverschiebungsfaktor (xs1):      {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).xs1, culture));
                    writertext.WriteLine("Profilseitverschiebungsfaktor (xs2):      {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).xs2, culture));
                    writertext.WriteLine("Kopfkreisdurchmesser (da1):               {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).da1, culture));
                    writertext.WriteLine("Kopfkreisdurchmesser (da2):               {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).da2, culture));
                    // The cone-related fields are written for every mesh kind. The output does not
                    // depend on the value of `art`, so the file always has the same set of lines
                    // regardless of gear type.
                    writertext.WriteLine("Teilkegelwinkel (delta1):                 {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).delta1, culture));
                    writertext.WriteLine("Teilkegelwinkel (delta2):                 {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).delta2, culture));
                    writertext.WriteLine("Aeußere Teilkegellaenge (re1):            {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).re1, culture));
                    writertext.WriteLine("Aeußere Teilkegellaenge (re2):            {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).re2, culture));
                    writertext.WriteLine("Mittenkreisdurchmesser (dm1):             {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).dm1, culture));
                    writertext.WriteLine("Mittenkreisdurchmesser (dm2):             {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).dm2, culture));
                    writertext.WriteLine("Werkzeugkopfabrundungsradius (rhoa01):    {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).rhoa01, culture));
                    writertext.WriteLine("Werkzeugkopfabrundungsradius (rhoa02):    {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).rhoa02, culture));
                    writertext.WriteLine("Messerkopfradius (rc0):                   {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).rc0, culture));
                    // The machining-method and finishing fields are passed through the same
                    // invariant conversion as the numeric fields. Whatever their type, their
                    // default string form is written.
                    writertext.WriteLine("Schneidverf.:                             {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).schneidverf, culture));
                    writertext.WriteLine("Fertbearb:                                {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).fertbearb, culture));
                    writertext.WriteLine("Aeußerer Teilkreisdurchmesser Rad (de2):  {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).de2, culture));
                    writertext.WriteLine("Fusskreisdurchmesser (df1):               {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).df1, culture));
                    writertext.WriteLine("Fusskreisdurchmesser (df2):               {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).df2, culture));
                    writertext.WriteLine("Werkzeug Vorverzahnen (wzv1):             {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).wzv1, culture));
                    writertext.WriteLine("Werkzeug Vorverzahnen (wzv2):             {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).wzv2, culture));
                    writertext.WriteLine("Werkzeug Fertigverzahnen (wzf1):          {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).wzf1, culture));
                    writertext.WriteLine("Werkzeug Fertigverzahnen (wzf2):          {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).wzf2, culture));
                    writertext.WriteLine("Bearbeitungszugabe (q1):                  {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).q1, culture));
                    writertext.WriteLine("Bez. Werkzeugkopfhoehe (khap1):           {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).khap1, culture));
                    writertext.WriteLine("Bez. Werkzeugkopfhoehe (khap2):           {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).khap2, culture));
                    writertext.WriteLine("Bez. Werkzeugfußhoehe (khfp1):            {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).khfp1, culture));
                    writertext.WriteLine("Bez. Werkzeugfußhoehe (khfp2):            {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).khfp2, culture));
                    writertext.WriteLine("Bezogene Zahndicke (s):                   {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).s, culture));
                    writertext.WriteLine("Fasenlagenabstand (a_theta):              {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).a_theta, culture));
                    writertext.WriteLine("Fasenwinkel (theta):                      {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).theta, culture));
                    writertext.WriteLine("Kehlradius (r):                           {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).r, culture));
                    // The tool fields `wzf1` and `wzf2` are written a second time here. The file
                    // therefore holds them on two separate pairs of lines, and a parser that reads
                    // by label sees each of these labels twice.
                    writertext.WriteLine("Werkzeug Fertigverzahnen (wzf1):          {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).wzf1, culture));
                    writertext.WriteLine("Werkzeug Fertigverzahnen (wzf2):          {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).wzf2, culture));
                    writertext.WriteLine("Flankenform (flform):                     {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).flform, culture));
                    writertext.WriteLine("Rauigkeit Ra Flanke (ra):                 {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).ra, culture));
                    writertext.WriteLine("Bearbeitungszugabe (q2:                   {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).q2, culture));
                    writertext.WriteLine("Flanken geschnitten (flschnitt):          {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).flschnitt, culture));
                    // These two labels are longer than the padding width, so their values start
                    // further right than in the other lines. A reader that splits on a fixed
                    // column has to allow for this. Splitting on the colon works for every line.
                    writertext.WriteLine("Faktor Breitenlastverteilung Flanke (khbeta): {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).khbeta, culture));
                    writertext.WriteLine("Faktor Breitenlastverteilung Fuß (kfbeta): {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).kfbeta, culture));
                    writertext.WriteLine("Faktor Lastaufteilung Flanke (khalfa):    {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).khalfa, culture));
                    writertext.WriteLine("Faktor Lastaufteilung Fuß (kfalfa):       {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).kfalfa, culture));
                    writertext.WriteLine("Faktor Rauheit (zr):                      {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).zr, culture));
                    // These three quality fields are written one after another, each with its own
                    // label. The values read directly from `Qual1`, `Qual2` and `QualA`.
                    writertext.WriteLine("Qualitaet Ritzel (Qual1):                 {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).Qual1, culture));
                    writertext.WriteLine("Qualitaet Ritzel (Qual2):                 {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).Qual2, culture));
                    writertext.WriteLine("Qualitaet Achsabstand (QualA):            {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).QualA, culture));
                    writertext.WriteLine("Rauigkeit Rz Flanke (rzfl1):              {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).rzfl1, culture));
                    writertext.WriteLine("Rauigkeit Rz Flanke (rzfl2):              {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).rzfl2, culture));
                    writertext.WriteLine("Rauigkeit Rz Fuß (rzfu1):                 {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).rzfu1, culture));
                    writertext.WriteLine("Rauigkeit Rz Fuß (rzfu2):                 {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).rzfu2, culture));
                    writertext.WriteLine("Abmaß/Toleranzreihe (abm1):               {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).abm1, culture));
                    writertext.WriteLine("Abmaß/Toleranzreihe (abm2):               {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).abm2, culture));
                    // The bore fields have only the field name in parentheses as their label, with
                    // no descriptive text before it.
                    writertext.WriteLine(" (bohrg1):                                {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).bohrg1, culture));
                    writertext.WriteLine(" (bohrg2):                                {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).bohrg2, culture));
                    // This is the last field written. Closing the using block after it ends the
                    // file, so any field added to the record has to get its own WriteLine above
                    // this point to appear in the dump.
                    writertext.WriteLine("Breitenkorrigiert (brkorr):               {0}", Convert.ToString(alldata.vzg.ElementAt(meshnumber).brkorr, culture));
                }
            }
        #endregion

        }
    }
