/*
 * Holds a four-part version whose first three parts are kept as text and whose build number is an
 * integer. AssemblyHelper.GetEntryAssemblyVersion fills it from the entry assembly version.
 */
using System.Reflection;
using System.Diagnostics;

namespace Cyravex.Reflection
{
    [DebuggerDisplay("Full={ToString()}, Major={Major}, Minor={Minor}, Bugfix={Bugfix}, BuildNumber={BuildNumber}")]
    public class AssemblyVersion
	{
        public AssemblyVersion(string major, string minor, string bugfix, int buildNumber )
            {
            Major = major;
            Minor = minor;
            Bugfix = bugfix;
            BuildNumber = buildNumber;
        }

        public string Bugfix { get; }

        public int BuildNumber { get; }

        public string Major { get; }

        public string Minor { get; }

        public override string ToString()
        {
            return string.Format("{0}{1}{2}{3}{4}{5}{6}", this.Major, '.', this.Minor, '.', this.Bugfix, '.', this.BuildNumber);
        }
	}
}
