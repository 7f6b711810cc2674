// The system clipboard behind IClipboardWrapper (the shell registers it); kept in the shell because a Services namespace in 024 would capture its files' relative Services.* names.
using System.Windows;
using System.Windows.Media.Imaging;
using Cyravex.Windows.Clipboard;

namespace Cyravex.Base.Windows.Prism.Services
{
    public class ClipboardWrapper : IClipboardWrapper
    {
        public void Clear() => System.Windows.Clipboard.Clear();

        public System.Windows.IDataObject GetDataObject() => System.Windows.Clipboard.GetDataObject();

        public string GetText() => System.Windows.Clipboard.GetText();

        public void SetDataObject(object data, bool copy) => System.Windows.Clipboard.SetDataObject(data, copy);

        public void SetDataObject(object data) => System.Windows.Clipboard.SetDataObject(data);

        public void SetImage(BitmapSource image) => System.Windows.Clipboard.SetImage(image);
    }
}
