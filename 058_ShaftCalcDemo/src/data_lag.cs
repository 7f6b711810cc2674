/*
 * Collects rolling bearing inputs, catalogue values and results in one mutable record whose only
 * method is an empty constructor. Each scalar starts at its default, while the three lists are
 * created empty per instance so callers can add to them at once. The comment groups order the
 * properties, but no property depends on another.
 */
using System.Collections.Generic;

namespace ShaftCalcDemo
{
    // data_lag.cs

    /// <summary>
    /// Rolling bearing data.
    /// </summary>
    public class data_lag
    {
        // Selection flags
        public bool c_a23  { get; set; }
        /// <summary>
        /// Like c_a23, these default to false. Any combination may be set, because the class does
        /// not make them exclusive.
        /// </summary>
        public bool c_aMLC { get; set; }
        public bool c_aGPhi { get; set; }
        public bool c_aDIN { get; set; }
        public bool c_pv   { get; set; }

        /// <summary>
        /// Ints starting at 0, with no check against any list of shafts or bearings.
        /// </summary>
        public int wellennummer    { get; set; }
        public int lagernummer     { get; set; }
        public int bear_opmode     { get; set; }

        // Bearing identity
        public string kurzz        { get; set; }
        public string nachs        { get; set; }
        public string reihe        { get; set; }
        public string art          { get; set; }
        public int lluft           { get; set; }

        // Geometry
        public double d            { get; set; }
        public double da           { get; set; }
        public double b            { get; set; }
        public double a            { get; set; }
        public double r            { get; set; }
        public double c            { get; set; }
        public double e            { get; set; }
        public double x1           { get; set; }
        public double y0           { get; set; }
        public double y1           { get; set; }
        public double y2           { get; set; }
        public double c0           { get; set; }

        public double nkin         { get; set; }
        public double ntrm         { get; set; }
        public double mass         { get; set; }
        public double steif_c      { get; set; }
        public double steif_d      { get; set; }
        public double Fv           { get; set; }
        public double Tw           { get; set; }

        /// <summary>
        /// No check keeps min_CN at or below max_CN, or min_C3 at or below max_C3.
        /// </summary>
        public double min_CN       { get; set; }
        public double max_CN       { get; set; }
        public double min_C3       { get; set; }
        public double max_C3       { get; set; }
        public double xGaGr        { get; set; }
        public double f0           { get; set; }

        public string kurzz_wtp    { get; set; }

        // Calculated values
        public bool dataset_found  { get; set; }
        public double fr           { get; set; }
        public double fa           { get; set; }
        /// <summary>
        /// Stored separately and not derived from fa and fr here, so it can disagree with them
        /// until it is reassigned.
        /// </summary>
        public double fa_fr        { get; set; }
        public double fx           { get; set; }
        public double fy           { get; set; }
        public double n            { get; set; }
        public double dm           { get; set; }
        public double phi          { get; set; }
        public double cb           { get; set; }
        public double cs           { get; set; }

        /// <summary>
        /// These lubricant values are held on each bearing and are not linked to any data_oil
        /// instance; each bearing keeps whatever was assigned to it.
        /// </summary>
        public string oilname      { get; set; }
        public string oilbase      { get; set; }
        public double nue40        { get; set; }
        public double nue100       { get; set; }
        public double nue          { get; set; }
        public double oiltemp      { get; set; }

        private char c_art         { get; set; }
        public double p_exp        { get; set; }
        public double cc           { get; set; }
        public double cc0          { get; set; }
        public double xx           { get; set; }
        public double yy           { get; set; }
        public double p            { get; set; }
        public double xx0          { get; set; }
        public double yy0          { get; set; }
        public double p0           { get; set; }
        public double nue_b        { get; set; }
        public double nue_1        { get; set; }
        public double kappa        { get; set; }
        public double fs_stern     { get; set; }
        public double k1           { get; set; }
        public double k2           { get; set; }
        public double k            { get; set; }
        public double a23II        { get; set; }
        public double v            { get; set; }
        public double s            { get; set; }
        public double a23          { get; set; }
        public double lh10na       { get; set; }
        public double aM           { get; set; }
        public double aLC          { get; set; }
        public double lh10_FAG     { get; set; }
        public double AG           { get; set; }
        public double aPhi         { get; set; }
        public double lh10_SKF     { get; set; }
        public double ec           { get; set; }
        public double nue_1_aDIN   { get; set; }
        public double kappa_aDIN   { get; set; }
        public double aDIN         { get; set; }
        public double Cu           { get; set; }
        public double lh10aDIN     { get; set; }

        public double pvf0         { get; set; }
        public double pvf1         { get; set; }
        public double pvfa         { get; set; }
        public double pvM0         { get; set; }
        public double pvM1         { get; set; }
        public double pvMa         { get; set; }
        public double pv           { get; set; }
        public double fn           { get; set; }
        public double fl           { get; set; }
        public double fs           { get; set; }
        public double l10          { get; set; }
        public double lh10         { get; set; }

        /// <summary>
        /// Created empty for each instance, although the setter still accepts null or a shared
        /// list. Nothing keeps Fzul, Lh and winkel at the same Count.
        /// </summary>
        public List<double> Fzul   { get; set; } = new List<double>();
        public List<double> Lh     { get; set; } = new List<double>();
        public List<double> winkel { get; set; } = new List<double>();

        /// <summary>
        /// Null until a path or text is assigned.
        /// </summary>
        public string file_output  { get; set; }

        /// <summary>
        /// Empty. The list initialisers run before its body, so the three lists exist once
        /// construction finishes.
        /// </summary>
        public data_lag() { }
    }
}
