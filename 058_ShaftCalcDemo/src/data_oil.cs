/*
 * Stores one lubricant record. Strings start null, numbers at 0 and dataset_found at false, and
 * nothing is validated, so a nue40 or rho15 of 0 may mean the value was never set.
 */
namespace ShaftCalcDemo
{
    /// <summary>
    /// Lubricant data.
    /// </summary>
    public class data_oil
    {
        public string bezeichnung   { get; set; }
        public string schmierstoffart { get; set; }
        public double nue40         { get; set; }
        public double nue100        { get; set; }
        public double rho15         { get; set; }
        public int    eopo          { get; set; }
        public int    fzgkraftstufe { get; set; }
        public string graufleckentest { get; set; }
        public int    graufleckenstufe{ get; set; }
        public bool dataset_found   { get; set; }

        public data_oil() { }
    }
}
