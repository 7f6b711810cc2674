/*
 * Base for assistant sidebar modules. It supplies the localized title and a PNG icon that is
 * loaded once, in the constructor.
 */
using System.Globalization;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Cyravex.Base.Ui.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.Assistant
{
    public abstract class CpdAssistantModuleBase : SideBarPluginModule
    {
        private BitmapIconResource? m_IconImage;

        public override object Icon => m_IconImage!;

        protected CpdAssistantModuleBase()
        {
            LoadPngIcon();
        }

        public override string GetTitle(CultureInfo culture) =>
            TextProvider.GetText("CpdAssistantName", culture);

        /// <summary>
        /// Any exception during loading is swallowed and m_IconImage stays null. Icon then returns
        /// null, even though the null-forgiving operator hides this from the compiler.
        /// </summary>
        private void LoadPngIcon()
        {
            try
            {
                var bitmapSource = ImageHelper.GetGraphic("Images/CPDAssistant_Icon_Play.png");
                m_IconImage = new BitmapIconResource { BitmapIconSource = bitmapSource };
            }
            catch
            {
            }
        }
    }
}
