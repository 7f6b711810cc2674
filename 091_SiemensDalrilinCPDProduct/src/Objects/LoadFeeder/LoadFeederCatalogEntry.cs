/*
 * Base for load feeder catalog entries: subclasses supply a parent, a position and two text ids.
 * The entry resolves its display text and description for a culture through TextProvider, and uses
 * one image for both graphic and thumbnail.
 */
using System.Globalization;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadFeeder
{
    public abstract class LoadFeederCatalogEntry : CpdCustomPluginCatalogEntry
    {
        /// <summary>
        /// A text id resolved by GetText, not the display text itself.
        /// </summary>
        protected readonly string m_Id_Text;

        protected readonly string m_Id_Description;

        public override object Graphic => "Images/P_IC01_XX_00684J.jpg";

        public override object Thumbnail => "Images/P_IC01_XX_00684J.jpg";

        protected LoadFeederCatalogEntry(CatalogEntry parent, int position, string id_Text, string id_Desc)
            : base(parent, position)
        {
            m_Id_Text = id_Text;
            m_Id_Description = id_Desc;
        }

        public override string GetText(CultureInfo culture)
        {
            return TextProvider.GetText(m_Id_Text, culture);
        }

        public override string GetDescription(CultureInfo culture)
        {
            return TextProvider.GetText(m_Id_Description, culture);
        }
    }
}
