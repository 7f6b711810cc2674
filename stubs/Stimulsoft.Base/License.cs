// Stand-in for the Stimulsoft report engine (Stimulsoft.Base), written from its callers: the licence key that the
// program sets before it creates a report. The stand-in only keeps it.
namespace Stimulsoft.Base
{
    public static class StiLicense
    {
        public static string Key { get; set; }
    }
}
