/*
 * Result containers for bearing, shaft and gearbox utilisation calculations. Every list property
 * starts as an empty outer list, so callers can add to it without a null check. The shaft minimums
 * start at double.MaxValue.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices.Marshalling;
using System.Security.Cryptography;

namespace ShaftCalcDemo
{
    public class calc_result_brg
    {
        /// <summary>
        /// Only the outer list exists at first; inner lists must be added before they can be
        /// indexed.
        /// </summary>
        public List<List<string>> name { get; set; } = new List<List<string>>();
        public List<List<double>> fr { get; set; } = new List<List<double>>();
        public List<List<double>> fa { get; set; } = new List<List<double>>();
        public List<List<double>> lh10 { get; set; } = new List<List<double>>();
        public List<List<double>> fs { get; set; } = new List<List<double>>();
        public List<List<double>> lh10aDin { get; set; } = new List<List<double>>();
        public List<List<string>> file_output { get; set; } = new List<List<string>>();
    }
    public class calc_result_wle
    {
        /// <summary>
        /// Reads double.MaxValue until a value is assigned.
        /// </summary>
        public double Sd_min
        {
            get { return sd_min; }
            set { this.sd_min = value; }
        }

        public double Sf_min
        {
            get { return sf_min; }
            set { this.sf_min = value; }
        }

        public List<List<double>> sd { get; set; } = new List<List<double>>();
        public List<List<double>> sf { get; set; } = new List<List<double>>();

        public List<List<string>> file_output { get; set; } = new List<List<string>>();

        /// <summary>
        /// Starting at MaxValue means any real safety value compares lower.
        /// </summary>
        private double sd_min = double.MaxValue;
        private double sf_min = double.MaxValue;

    }

    public class calc_result_gearboxutil
    {
        /// <summary>
        /// CalcMechUtil does not write Util_SD, Util_Lh10 or Util_OutputShaft, so they stay 0
        /// unless set elsewhere.
        /// </summary>
        public double Util_SD { get; set; }
        public double Util_Lh10 { get; set; }
        public double Util_SF { get; set; }
        public double Util_SH { get; set; }
        public double Util_Seqmin { get; set; }

        public double Util_OutputShaft { get; set; }

        /// <summary>
        /// Holds the overall percentage chosen by CalcMechUtil.
        /// </summary>
        public double gearbox {  get; set; }
    }

}
