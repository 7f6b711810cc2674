/*
 * Represents an information box holding caller-supplied RTF text under a fixed localized headline.
 * It has no image.
 */
using System.Globalization;
using Siemens.Dalrilin.CPD.Common.Resources.Localization;
namespace Siemens.Dalrilin.CPD.Product.Reporting.Objects.Infobox
{
    public class InfoboxObject : PropertiesObjectBase
    {
        private readonly byte[] m_View;

        private readonly string m_RtfText;

        public InfoboxObject(CultureInfo culture, string rtfString) : base(culture)
        {
            // The name joins two resource strings with " - ", for example "Information" and a
            // calculation tab title give "Information - <title>" in the object's culture.
            Name = CpdResManager.GetString("Information", Culture) + " - " + CpdResManager.GetString("CalculationTabTitle", Culture);
            // View is set to null here and never assigned anywhere else in this class.
            m_View = null;
            m_RtfText = rtfString;
        }

        #region Properties

        public byte[] View
        {
            get { return m_View; }
        }

        public string RtfText
        {
            get { return m_RtfText; }
        }

        #endregion
    }
}
