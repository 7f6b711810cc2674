/*
 * One Insert row: an MLFB key and ordered column-value pairs.
 */
namespace Siemens.Dalrilin.PmdDataLib.Database
{
    public class PmdSqlEntryModel
    {
        public string Mlfb { get; set; }
        public IReadOnlyList<(string Key, string Value)> PmdValuesByKey { get; set; }
    }
}
