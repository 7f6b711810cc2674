/*
 * Aggregates one instance of each data record into a single object, creating every member eagerly
 * so no field starts null. These are public fields rather than properties, so any caller can
 * replace them wholesale or pass them by ref. The four lists start empty, and the threshold
 * properties carry non-zero defaults.
 */
using HydraShaftCalcInterfaces;
using System.Collections.Generic;

namespace ShaftCalcDemo
{
    public class data_all
    {
        public DriveData          drv       = new DriveData();
        public CalcOptions        opt       = new CalcOptions();
        public data_stru          str       = new data_stru();
        public data_dzp           dzp       = new data_dzp();
        /// <summary>
        /// The lists start empty, not null, so Count is 0 until items are added.
        /// </summary>
        public List<data_wle>     wle       = new List<data_wle>();
        public List<data_lrg>     lrg       = new List<data_lrg>();
        public List<data_lag>     lag       = new List<data_lag>();
        public List<data_vzg>     vzg       = new List<data_vzg>();
        public data_oil           oil       = new data_oil();
        public IntermediateData   imd       = new IntermediateData();
        public data_mechutil      mechutil  = new data_mechutil();
        public data_worm          worm_gear = new data_worm();
        public data_hworm         hworm_gear= new data_hworm();

        /// <summary>
        /// Both default to 2000 and can be set independently of each other.
        /// </summary>
        public double lh10_zul_zwe { get; set; } = 2000;
        public double lh10_zul_awe { get; set; } = 2000;

        /// <summary>
        /// sd_zul and sf_zul default to 1.2 and fs_zul to 1.0. These plain properties have no range
        /// check, so 0 or negative values are accepted.
        /// </summary>
        public double sd_zul { get; set; } = 1.2;
        public double sf_zul { get; set; } = 1.2;
        public double fs_zul { get; set; } = 1.0;

        public data_all() { }
    }
}
