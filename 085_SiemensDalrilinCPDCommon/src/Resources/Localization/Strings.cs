// Resource class of Strings.resx, as its designer file would be (the designer file is not in the tree).
using System.Resources;

namespace Siemens.Dalrilin.CPD.Common.Resources.Localization
{
    /// <summary>
    /// The localized texts of the control-panel designer.
    /// </summary>
    public static class Strings
    {
        public static ResourceManager ResourceManager { get; } =
            new ResourceManager("Siemens.Dalrilin.CPD.Common.Resources.Localization.Strings", typeof(Strings).Assembly);
    }
}
