/*
 * Describes one shaft with three bearing slots, A, B and C, and the loads along it, as independent
 * auto-properties without validation. Each slot uses the same _nr, _bez, _nachs, _art and _pos
 * pattern, so code handling a slot must pick the matching prefix. The load lists start empty per
 * instance, and nothing ties their lengths together.
 */
using System.Collections.Generic;

namespace ShaftCalcDemo
{
    // data_lrg.cs

    /// <summary>
    /// Shaft and bearing arrangement data.
    /// </summary>
    public class data_lrg
    {
        public string gtyp               { get; set; }
        public string gstufen            { get; set; }
        public string bgr                { get; set; }
        public string montage            { get; set; }
        public string nrm                { get; set; }
        public bool frei                 { get; set; }
        public double i2                 { get; set; }
        public double fl                 { get; set; }
        public double i_ab               { get; set; }
        public double i_an               { get; set; }
        public string AZE                { get; set; }
        public string richtung           { get; set; }
        public double WBL                { get; set; }

        // Bearing A
        public int A_nr                  { get; set; }
        public string A_bez              { get; set; }
        public string A_nachs            { get; set; }
        public string A_art              { get; set; }
        public double A_pos              { get; set; }
        /// <summary>
        /// LLA sits in the A group without the A_ prefix, and WBL_Z likewise sits in the B group.
        /// Both are ordinary properties with no link to the slot values.
        /// </summary>
        public double LLA                { get; set; }

        // Bearing B
        public int B_nr                  { get; set; }
        public string B_bez              { get; set; }
        public string B_nachs            { get; set; }
        public string B_art              { get; set; }
        public double B_pos              { get; set; }
        public double WBL_Z              { get; set; }

        // Bearing C
        public int C_nr                  { get; set; }
        public string C_bez              { get; set; }
        public string C_nachs            { get; set; }
        public string C_art              { get; set; }
        public double C_pos              { get; set; }

        /// <summary>
        /// The _ab and _an groups mirror each other. KRicht_ab and KRicht_an are ints with no range
        /// check, so any value is accepted.
        /// </summary>
        public double Rab_pos            { get; set; }
        public double Fab_pos            { get; set; }
        public double Phi_ab             { get; set; }
        public string art_ab             { get; set; }
        public int KRicht_ab             { get; set; }
        public double Ran_pos            { get; set; }
        public double Fan_pos            { get; set; }
        public double Phi_an             { get; set; }
        public string art_an             { get; set; }
        public int KRicht_an             { get; set; }

        public double pos_D1             { get; set; }
        public double pos_D2             { get; set; }
        public double Fv                 { get; set; }
        public double Tw                 { get; set; }
        public double MAX                { get; set; }
        /// <summary>
        /// Two sets, numbered 1 and 2, with the same three names. Nothing here maps them to slots
        /// A, B or C.
        /// </summary>
        public double LLuft1             { get; set; }
        public double delx1              { get; set; }
        public double dely1              { get; set; }
        public double LLuft2             { get; set; }
        public double delx2              { get; set; }
        public double dely2              { get; set; }

        // Loads along the shaft
        public List<double> fr           { get; set; } = new List<double>();
        public List<double> hfr          { get; set; } = new List<double>();
        public List<double> phifr        { get; set; } = new List<double>();
        public List<double> fa           { get; set; } = new List<double>();
        public List<double> hfa          { get; set; } = new List<double>();
        public List<double> rfa          { get; set; } = new List<double>();
        public List<double> phifa        { get; set; } = new List<double>();
        /// <summary>
        /// Holds ints, unlike the double lists around it.
        /// </summary>
        public List<int> rad_uml         { get; set; } = new List<int>();
        public List<double> did          { get; set; } = new List<double>();
        public List<double> pvd          { get; set; } = new List<double>();

        public bool dataset_found        { get; set; }
        /// <summary>
        /// Stored, not computed here; it is not derived from Tw or from any list.
        /// </summary>
        public double tw_sum             { get; set; }
        public double pv                 { get; set; }
        public string file_output        { get; set; }
        public double umlFr_C            { get; set; }

        /// <summary>
        /// Empty. The list initialisers have already run when its body executes.
        /// </summary>
        public data_lrg() { }
    }
}
