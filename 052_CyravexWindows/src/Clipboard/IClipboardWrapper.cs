using System.Windows;
using System.Windows.Media.Imaging;


namespace Cyravex.Windows.Clipboard
{

    /// <summary>
    /// Wrapper for the Windows <see cref="Clipboard"/> class.
    /// Simulates its main methods to be testable in unit test environments.
    /// </summary>
    public interface IClipboardWrapper
    {

        /// <summary>
        /// Clears the Clipboard.
        /// </summary>
        void Clear();


        /// <summary>
        /// Retrieves the data that is currently on the system Clipboard.
        /// </summary>
        /// <returns>
        /// An <see cref="IDataObject"/> that represents the data that is currently on the Clipboard, or a null reference (Nothing in Visual Basic) if the Clipboard is empty.
        /// </returns>
        /// <exception cref="COMException">The operation did not succeed.</exception>
        /// <exception cref="ExternalException">The Clipboard could not be opened.</exception>
        IDataObject GetDataObject();


        /// <summary>
        /// Retrieves any text data that is currently on the system Clipboard.
        /// </summary>
        /// <returns>
        /// A <see cref="String"/> that represents the text that is currently on the Clipboard.
        /// </returns>
        /// <exception cref="COMException">The operation did not succeed.</exception>
        /// <exception cref="ExternalException">The Clipboard could not be opened.</exception>
        string GetText();


        /// <summary>
        /// Basically copies data to the clipboard.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="copy">if <c>true</c> data will be cloned; <c>false</c> otherwise.</param>
        /// <exception cref="COMException">The operation did not succeed.</exception>
        /// <exception cref="ExternalException">The Clipboard could not be opened.</exception>
        void SetDataObject(object data, bool copy);



        /// <summary>
        /// Basically copies data into the systems clipboard.
        /// </summary>
        /// <param name="data">The data object.</param>
        void SetDataObject(object data);


        /// <summary>
        /// Copies a bitmap image directly into the clipboard.
        /// </summary>
        /// <param name="image">The image source.</param>
        void SetImage(BitmapSource image);

    }

}
