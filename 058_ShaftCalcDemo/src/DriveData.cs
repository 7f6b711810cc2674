/*
 * Plain data holders for the shaft calculation: the drive input, values derived per stage and
 * shaft, one shaft with its notches, and the housing check of the output stage. They hold no
 * logic, so every rule about consistent values rests with the code that fills and reads them.
 * Every list is created empty on construction, never null, so callers can Add to it or read Count
 * straight away. Fields that belong together per load case, stage or notch are kept as separate
 * parallel lists joined only by their index.
 */
using System.Collections.Generic;

namespace ShaftCalcDemo
{
    /// <summary>
    /// Drive input of one calculation (gearbox, motor, output loads), as SetAlvisData fills it and the
    /// dataset readers and calculators read it. Lengths in mm, torques in Nm, speeds in 1/min.
    /// </summary>
    public class DriveData
    {
        public string projekt { get; set; }
        public string kommentar { get; set; }
        /// <summary>
        /// A plain int with no range checks. Any value set here reaches the readers as it is.
        /// </summary>
        public int sprache { get; set; }
        public string getriebetyp { get; set; }
        public string stufenzahl { get; set; }
        public string getriebebaugroesse { get; set; }
        public string getriebebefestigung { get; set; }
        public string montagenorm { get; set; }
        public string seite_abtrieb { get; set; }
        public string art_abtrieb { get; set; }
        public string art_antrieb { get; set; }
        public string art_lagerung { get; set; }
        public string dmr_abtrieb { get; set; }
        public string lwe_abtrieb { get; set; }
        /// <summary>
        /// Kept next to the double uebersetzung. Nothing in this class ties the three together, so
        /// whoever sets one must keep the others in step.
        /// </summary>
        public long uebersetzung_z { get; set; }
        public long uebersetzung_n { get; set; }
        public double uebersetzung { get; set; }
        public string motor_art { get; set; }
        public string motorbaugroesse_iec { get; set; }
        public double motornennleistung { get; set; }
        public bool motor_mit_luefter { get; set; }
        public bool antrieb_welle1 { get; set; }
        /// <summary>
        /// The two flags sit next to t_an and n_an. This class keeps no link between a flag and its
        /// value, and a value stays 0 unless it is set.
        /// </summary>
        public bool eingabe_t_an { get; set; }
        public bool eingabe_n_an { get; set; }
        public double t_an { get; set; }
        public double n_an { get; set; }
        public double t_ab { get; set; }
        public double n_ab { get; set; }
        public int drehricht_abtrieb { get; set; }
        public string oelname_block { get; set; }
        public double oel_temperatur { get; set; }
        public double umgebungstemperatur { get; set; }
        public double c_b { get; set; }
        public double c_s { get; set; }
        // output loads, one entry per load case: radial forces 1/2, axial forces 1/2 with lever arm,
        // angle and (axial) radius
        public List<double> fr1_ab { get; set; } = new List<double>();
        /// <summary>
        /// Index i of every load list belongs to the same load case. Nothing here keeps the lists
        /// the same length, so code that adds a case must add to each list.
        /// </summary>
        public List<double> hfr1_ab { get; set; } = new List<double>();
        public List<double> phifr1_ab { get; set; } = new List<double>();
        /// <summary>
        /// The only int list among the load lists. It follows the same per-case index as the double
        /// lists.
        /// </summary>
        public List<int> frad_umlaufend { get; set; } = new List<int>();
        public List<double> fr2_ab { get; set; } = new List<double>();
        public List<double> hfr2_ab { get; set; } = new List<double>();
        public List<double> phifr2_ab { get; set; } = new List<double>();
        public List<double> fa1_ab { get; set; } = new List<double>();
        public List<double> hfa1_ab { get; set; } = new List<double>();
        public List<double> phifa1_ab { get; set; } = new List<double>();
        public List<double> rfa1_ab { get; set; } = new List<double>();
        public List<double> fa2_ab { get; set; } = new List<double>();
        public List<double> hfa2_ab { get; set; } = new List<double>();
        public List<double> phifa2_ab { get; set; } = new List<double>();
        public List<double> rfa2_ab { get; set; } = new List<double>();
    }

    /// <summary>
    /// Values derived from the datasets per stage and shaft (stage count, single ratios, speeds,
    /// torques, directions of rotation, gearing and bearing kinds).
    /// </summary>
    public class IntermediateData
    {
        /// <summary>
        /// Nothing ties these counts to the lengths of the lists below. The code that fills the
        /// lists has to keep them matching.
        /// </summary>
        public int anz_stufen { get; set; }
        public int anz_wellen { get; set; }
        /// <summary>
        /// The three ratio lists run in parallel, with one entry per stage at the same index.
        /// </summary>
        public List<double> einzeluebersetzung { get; set; } = new List<double>();
        public List<double> einzeluebersetzung_z1 { get; set; } = new List<double>();
        public List<double> einzeluebersetzung_z2 { get; set; } = new List<double>();
        public List<double> achsabstand { get; set; } = new List<double>();
        public List<string> verz_art { get; set; } = new List<string>();
        public List<string> art_lagerung { get; set; } = new List<string>();
        /// <summary>
        /// Speeds, torques and directions of rotation share one index per shaft. The summary lists
        /// them per shaft, not per stage.
        /// </summary>
        public List<double> n { get; set; } = new List<double>();
        public List<double> t { get; set; } = new List<double>();
        public List<int> drehricht { get; set; } = new List<int>();
        public double t2fb1 { get; set; }
        public double fbload { get; set; }
        public double fbmotor { get; set; }
    }

    /// <summary>
    /// One shaft (table Wellen): identification, shaft end, material and per notch the geometry, notch
    /// factors, section loads and the resulting safeties sd and sf.
    /// </summary>
    public class data_wle
    {
        /// <summary>
        /// Defaults to false, so a new instance reads as not found until a reader sets it.
        /// </summary>
        public bool dataset_found { get; set; }
        public string gtyp { get; set; }
        public string gstufen { get; set; }
        public string bgr { get; set; }
        public string montage { get; set; }
        public bool frei { get; set; }
        public double i2 { get; set; }
        public double fl { get; set; }
        public string AZE { get; set; }
        public double i_ab { get; set; }
        public double i_an { get; set; }
        public double we_lowe { get; set; }
        public double we_dmr { get; set; }
        public double we_lng { get; set; }
        public string materialname { get; set; }
        public int materialgruppe { get; set; }
        public int waermebehandlung { get; set; }
        public double sigma_b { get; set; }
        public double sigma_s { get; set; }
        public double sigma_bw { get; set; }
        public double sigma_zdw { get; set; }
        public double sigma_tw { get; set; }
        public int lastfall { get; set; }
        public int iversion { get; set; }
        public bool freistich_interpoliert { get; set; }
        /// <summary>
        /// Kept apart from the per-notch lists. Nothing here keeps it equal to their Count, so it
        /// must be updated whenever a notch is added.
        /// </summary>
        public int anzahl_kerben { get; set; }
        /// <summary>
        /// From here to the end of the class, every list holds one entry per notch, and the same
        /// index means the same notch in each list.
        /// </summary>
        public List<double> pos { get; set; } = new List<double>();
        public List<double> d_nenn { get; set; } = new List<double>();
        public List<int> kerbtyp { get; set; } = new List<int>();
        public List<double> d { get; set; } = new List<double>();
        public List<double> d1 { get; set; } = new List<double>();
        public List<double> da { get; set; } = new List<double>();
        public List<double> di { get; set; } = new List<double>();
        public List<double> r { get; set; } = new List<double>();
        public List<double> rz { get; set; } = new List<double>();
        /// <summary>
        /// The notch factors are read by notch index like the geometry above. A list shorter than
        /// anzahl_kerben leaves later notches without a factor.
        /// </summary>
        public List<double> k1b { get; set; } = new List<double>();
        public List<double> k1s { get; set; } = new List<double>();
        public List<double> beta_zd { get; set; } = new List<double>();
        public List<double> beta_b { get; set; } = new List<double>();
        public List<double> beta_tau { get; set; } = new List<double>();
        /// <summary>
        /// The section loads come in groups of three with the suffixes m, a and x, for bending,
        /// tension and torsion. Each group shares the notch index.
        /// </summary>
        public List<double> mbm { get; set; } = new List<double>();
        public List<double> mba { get; set; } = new List<double>();
        public List<double> mbx { get; set; } = new List<double>();
        public List<double> fzm { get; set; } = new List<double>();
        public List<double> fza { get; set; } = new List<double>();
        public List<double> fzx { get; set; } = new List<double>();
        public List<double> ttm { get; set; } = new List<double>();
        public List<double> tta { get; set; } = new List<double>();
        public List<double> ttx { get; set; } = new List<double>();
        /// <summary>
        /// These start empty like the inputs and get one value per notch once the calculation fills
        /// them.
        /// </summary>
        public List<double> sd { get; set; } = new List<double>();
        public List<double> sf { get; set; } = new List<double>();
    }

    /// <summary>
    /// Housing check of the output stage: present and permissible radial force, bending moment and axial force.
    /// </summary>
    public class calc_result_brs
    {
        /// <summary>
        /// Each present value pairs with its permissible one. All six stay 0 until set.
        /// </summary>
        public double fr_vorh { get; set; }
        public double fr_zul { get; set; }
        public double Mb_vorh { get; set; }
        public double Mb_zul { get; set; }
        public double fa_vorh { get; set; }
        public double fa_zul { get; set; }
    }
}
