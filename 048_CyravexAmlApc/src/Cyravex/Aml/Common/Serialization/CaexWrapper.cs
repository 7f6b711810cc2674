// Missing from the first commit: a CAEX document together with the APC version of its model, as the AutomationML import and export of 077 pass it on.
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Common.Serialization;

public class CaexWrapper
{
    public CaexWrapper(ApcVersion apcVersion, CAEXFile caexFile)
    {
        ApcVersion = apcVersion;
        CaexFile = caexFile;
    }

    public ApcVersion ApcVersion { get; }

    public CAEXFile CaexFile { get; }
}
