/*
 * Keeps a disclaimer's RTF text exactly as passed in. The section name is looked up from the
 * localized resources in the object's culture.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Siemens.Dalrilin.CPD.Common.Resources.Localization;
namespace Siemens.Dalrilin.CPD.Product.Reporting.Objects.Disclaimer
{
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    public class DisclaimerObject : PropertiesObjectBase
    {
        private readonly string m_RtfText;

        public DisclaimerObject(CultureInfo culture, string rtf) : base(culture)
        {
            m_RtfText = rtf;
            // Culture comes from the base class, which base(culture) has already set. A missing
            // resource key gives whatever ResourceManager.GetString returns for it.
            Name = CpdResManager.GetString("Disclaimer_Headline", Culture);
        }

        #region Properties

        public string RtfText
        {
            get { return m_RtfText; }
        }

        #endregion
    }
}
