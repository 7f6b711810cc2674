/*
 * Holds three mutable property bags that carry inputs and results between calculation steps, with
 * no logic beyond storage. Every value stays at its C# default (0, false or null) until a caller
 * assigns it, except the two fixed-length arrays and the explicit initialisers in
 * kerbbeschreibung. kerbbeschreibung keeps its arrays in private backing fields and hands out the
 * references directly. data_vzg holds scalars, strings and two lists that start as null.
 */
using System.Collections.Generic;

namespace ShaftCalcDemo
{
    /// <summary>A safety/utilisation factor with a calculated value and optional override.</summary>
    public class faktor
    {
        /// <summary>
        /// The class keeps one number. No second field holds a separate calculated value, so
        /// setting ist_vorgabe does not preserve anything wert held before.
        /// </summary>
        public double wert        { get; set; }
        /// <summary>
        /// Defaults to false. The flag is only stored, and nothing in this class reacts to it or
        /// guards writes to wert.
        /// </summary>
        public bool   ist_vorgabe { get; set; }
    }

    /// <summary>Notch geometry description for fatigue strength calculation.</summary>
    public class kerbbeschreibung
    {
        /// <summary>
        /// A plain int with no range check; an instance that was never assigned reports 0.
        /// </summary>
        public int kerbtyp { get; set; }

        /// <summary>
        /// The geometry values are unvalidated doubles that start at 0, so the class cannot tell an
        /// unset dimension from one set to zero.
        /// </summary>
        public double d      { get; set; }
        public double d_a    { get; set; }
        public double d_1    { get; set; }
        public double d_b    { get; set; }
        public double d_eff  { get; set; }
        public double d_i    { get; set; }
        public double d_bk   { get; set; }
        public double r      { get; set; }
        public double m      { get; set; }
        public double t      { get; set; }
        /// <summary>
        /// The getter and setter go straight to rz. A caller holding the returned array sees later
        /// element writes, and assigning replaces the reference with no length or null check. The
        /// initial array has 3 elements, all 0.
        /// </summary>
        public double[] Rz   { get { return rz;   } set { rz = value;   } }
        public int    ipf    { get; set; }
        public double a      { get; set; }
        public double wb     { get; set; }
        public double wt     { get; set; }

        /// <summary>
        /// Allocated per instance during construction. Two kerbbeschreibung objects share these
        /// arrays only if a caller assigns the same array to both through Rz or Last.
        /// </summary>
        private double[] rz   = new double[3];
        /// <summary>
        /// Nine elements, all 0 initially; Last exposes this exact reference.
        /// </summary>
        private double[] last = new double[9];

        public string materialname   { get; set; }
        /// <summary>
        /// These int codes have no range checks; each reads 0 until set.
        /// </summary>
        public int    materialgruppe { get; set; }
        public int    waermebehandlung { get; set; }
        public int    lastfall       { get; set; }
        public int    lasttyp        { get; set; }
        /// <summary>
        /// The same pass-through pattern as Rz. Null or an array of another length is accepted as
        /// is, so reading Last[8] depends on whichever array was last assigned.
        /// </summary>
        public double[] Last         { get { return last; } set { last = value; } }

        public double sd     { get; set; }
        public double sf     { get; set; }
        public double sa     { get; set; }
        /// <summary>
        /// Defaults to false; it is stored beside pf and sig1 without affecting them.
        /// </summary>
        public bool   fkm276 { get; set; }
        public double pf     { get; set; }
        public double sig1   { get; set; }

        public string norm    { get; set; }
        public string version { get; set; }
        /// <summary>
        /// Kept separately from the version string; assigning one does not update the other.
        /// </summary>
        public int    iversion{ get; set; }

        public bool freistich_interpoliert { get; set; }
        /// <summary>
        /// The = false initialisers match the bool default, so a new instance reads the same with
        /// or without them.
        /// </summary>
        public bool ist_motoxn             { get; set; } = false;
        public bool pf_1997                { get; set; } = false;

        public string prot_name  { get; set; }
        public int    language   { get; set; }

        public string txt_programm  { get; set; }
        public string txt_projekt   { get; set; }
        public string txt_kommentar { get; set; }

        /// <summary>
        /// Null, not empty, when no text was assigned, so readers must allow for null.
        /// </summary>
        public string fehlertext { get; set; }
    }

    /// <summary>Gear stage design data.</summary>
    public class data_vzg
    {
        public string gtyp    { get; set; }
        public string gstufen { get; set; }
        public string bgr     { get; set; }
        public string art     { get; set; }

        public double a     { get; set; }
        public double i     { get; set; }
        public double alfa  { get; set; }
        public double beta1 { get; set; }
        public double beta2 { get; set; }
        /// <summary>
        /// The = 0 initialiser equals the double default; gamma behaves like the unset doubles
        /// around it.
        /// </summary>
        public double gamma { get; set; } = 0;
        public bool rechts  { get; set; }

        /// <summary>
        /// Ints that start at 0. The ratio i is stored separately and is not computed from z1 and
        /// z2 here, so the values can disagree.
        /// </summary>
        public int z1 { get; set; }
        public int z2 { get; set; }

        public double mn  { get; set; }
        public double mx  { get; set; }
        public double b1n { get; set; }
        public double b2n { get; set; }
        public double b1  { get; set; }
        public double b2  { get; set; }
        public double bm  { get; set; }
        public double x1  { get; set; }
        public double x2  { get; set; }
        public double xs1 { get; set; }
        public double xs2 { get; set; }

        public double da1 { get; set; }
        public double da2 { get; set; }
        public double dm1 { get; set; }
        public double dm2 { get; set; }
        public double df1 { get; set; }
        public double df2 { get; set; }
        public double re1 { get; set; }
        public double re2 { get; set; }
        public double delta1 { get; set; }
        public double delta2 { get; set; }
        public double c1 { get; set; }
        public double c2 { get; set; }
        public double de2 { get; set; }
        public double s { get; set; }
        public double theta { get; set; }
        public double a_theta { get; set; }
        public double r { get; set; }
        public double kranzdicke { get; set; }

        public string flform { get; set; }

        public int Qual1 { get; set; }
        public int Qual2 { get; set; }
        public int QualA { get; set; }
        public double rzfl1 { get; set; }
        public double rzfl2 { get; set; }
        public double rzfu1 { get; set; }
        public double rzfu2 { get; set; }
        public double ra { get; set; }
        public string abm1 { get; set; }
        public string abm2 { get; set; }
        public double asne1 { get; set; }
        public double asni1 { get; set; }
        public double asne2 { get; set; }
        public double asni2 { get; set; }
        public double ms1 { get; set; }
        public double ms2 { get; set; }
        public double kw1 { get; set; }
        public double kw2 { get; set; }
        public double aae { get; set; }
        public double aai { get; set; }

        public bool  flschnitt        { get; set; }
        public bool  brkorr           { get; set; }
        public bool  housing_with_fan { get; set; }
        public int   fertbearb        { get; set; }
        public int   schneidverf      { get; set; }
        public double bohrg1          { get; set; }
        public double bohrg2          { get; set; }
        public string wzv1 { get; set; }
        public string wzv2 { get; set; }
        public double q1   { get; set; }
        public double q2   { get; set; }
        public string wzf1 { get; set; }
        public string wzf2 { get; set; }
        public double khap1 { get; set; }
        public double khap2 { get; set; }
        public double khfp1 { get; set; }
        public double khfp2 { get; set; }
        public double rc0   { get; set; }
        public double rhoa01 { get; set; }
        public double rhoa02 { get; set; }
        public string ws1 { get; set; }
        public string ws2 { get; set; }
        public double eht     { get; set; }
        public double eht_tol { get; set; }
        public double eht_min { get; set; }
        public double eht_max { get; set; }
        public double eht_ist     { get; set; }
        public double eht_ist_tol { get; set; }

        public double sigma_HP1 { get; set; }
        public double sigma_HP2 { get; set; }
        public double sigma_Hlim1 { get; set; }
        public double sigma_Hlim2 { get; set; }
        public double sigma_HP_dauer1 { get; set; }
        public double sigma_HP_dauer2 { get; set; }
        public double sigma_FP_dauer1 { get; set; }
        public double sigma_FP_dauer2 { get; set; }
        public double sigma_FP_stat1  { get; set; }
        public double sigma_FP_stat2  { get; set; }
        public double Y_S1 { get; set; }
        public double Y_S2 { get; set; }
        public double sigma_F1 { get; set; }
        public double sigma_F2 { get; set; }
        public double sigma_Flim1 { get; set; }
        public double sigma_Flim2 { get; set; }
        /// <summary>
        /// SF_stat1/SF_stat2 and S_F1_stat/S_F2_stat are four separate properties, since C# names
        /// are case sensitive. Writing one leaves the others unchanged, and sf1_stat further down
        /// is separate storage again.
        /// </summary>
        public double SF_stat1 { get; set; }
        public double SF_stat2 { get; set; }
        public double S_F1_stat { get; set; }
        public double S_F2_stat { get; set; }

        public double c_gamma { get; set; }

        public double t1 { get; set; }
        public double n1 { get; set; }
        public double t2 { get; set; }
        public double n2 { get; set; }
        /// <summary>
        /// Both flags default to false. They sit beside t1 and n1 but do not gate reads or writes
        /// of them.
        /// </summary>
        public bool use_t1 { get; set; }
        public bool use_n1 { get; set; }
        public double lifetime { get; set; }
        public int driver { get; set; }
        public double l1 { get; set; }
        public double ka { get; set; }
        public double khbeta { get; set; }
        public double kfbeta { get; set; }
        public double khalfa { get; set; }
        public double kfalfa { get; set; }
        public double zr { get; set; }
        public string oilname { get; set; }
        public double oilsump_temp { get; set; }
        public double ambient_temp { get; set; }
        public bool do_koll { get; set; }
        /// <summary>
        /// Unlike the lists in data_lag and data_lrg, this list has no initialiser and starts null.
        /// It must be created before items are added, and do_koll is not linked to whether it
        /// exists.
        /// </summary>
        public List<double> kollDrehmoment { get; set; }
        /// <summary>
        /// Also starts null. Nothing keeps its Count in step with kollDrehmoment.
        /// </summary>
        public List<double> kollLastspiele { get; set; }
        public double n_an { get; set; }

        /// <summary>
        /// False on a new instance until a caller sets it.
        /// </summary>
        public bool dataset_found { get; set; }
        public double muemz { get; set; }
        public double vzp { get; set; }
        public double hv { get; set; }
        public double pvzp { get; set; }
        public double pvz0 { get; set; }
        public double pv { get; set; }
        public double etav { get; set; }

        public double sh1 { get; set; }
        public double sh2 { get; set; }
        public double sf1 { get; set; }
        public double sf2 { get; set; }
        public double sh1_stat { get; set; }
        public double sh2_stat { get; set; }
        public double sf1_stat { get; set; }
        public double sf2_stat { get; set; }
        public double SF2n { get; set; }
        public double SF2v { get; set; }
        public double lh_03 { get; set; }
        public double lh_spitz { get; set; }
        public double eta_z { get; set; }
        public double eta_A { get; set; }
        public double sb { get; set; }
        public double sd { get; set; }
        public double sbk { get; set; }

        /// <summary>
        /// Plain doubles, not instances of the faktor class above, so they carry no ist_vorgabe
        /// flag.
        /// </summary>
        public double faktorH1 { get; set; }
        public double faktorH2 { get; set; }
        public double faktorF1 { get; set; }
        public double faktorF2 { get; set; }
    }
}
