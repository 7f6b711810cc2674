/*
 * Base class for print objects that carry a header logo. The constructor exports the logo graphic
 * as 96-DPI PNG bytes. Any exception, or a null service or presenter, leaves HeaderLogoBytes null
 * instead of throwing.
 */
using Cyravex.ServiceLocation;
using Cyravex.Windows;

namespace Cyravex.Base.Prism.SelectionTool.Printing.Utility
{
    public abstract class PrintObjectWithSiemensHeader
    {
        public byte[]? HeaderLogoBytes { get; set; }

        protected PrintObjectWithSiemensHeader()
        {
            // This runs before a derived constructor's body, so subclasses already see the logo
            // set.
            HeaderLogoBytes = GetSiemensHeaderBytes();
        }
        public static byte[] GetSiemensHeaderBytes()
        {
            try
            {
                return ServiceLocator.Current.GetInstance<IGraphicPresenterService>()
                           ?.GetGraphicPresenter("Siemens-Logo", "Direct")
                           ?.ExportImage(ImageEncoders.Png, ImageExportFormats.Bytes, 96d) as
                           byte[];
            }
            catch
            {
                return null;
            }
        }
    }
}
