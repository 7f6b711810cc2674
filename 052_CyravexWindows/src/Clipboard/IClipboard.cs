using System.Collections.Generic;
using System.Data;
using System.Windows.Media;
using Cyravex.Runtime.Serialization;


namespace Cyravex.Windows.Clipboard
{

    /// <summary>
    /// Named formats for placing data on the clipboard.
    /// </summary>
    public enum ClipboardFormat
    {

        Csv,
        Text

    }

    /// <summary>
    /// Represents a standard application Clipboard.
    /// </summary>
    public interface IClipboard
    {

        /// <summary>
        /// Clears the Clipboard from data.
        /// </summary>
        void Clear();


        /// <summary>
        /// Gets a value determing whether the clipboard contains
        /// copiable data of any kind.
        /// </summary>
        bool ExistsData { get; }


        /// <summary>
        /// Gets the current buffered data from the memory.
        /// </summary>
        /// <typeparam name="T">The type to use for deserialization.</typeparam>
        T GetData<T>() where T : IBinarySerializable;



        /// <summary>
        /// Gets the current buffered data list from the memory.
        /// </summary>
        /// <typeparam name="T">The type to use for deserialization.</typeparam>
        IEnumerable<T> GetDataList<T>() where T : IBinarySerializable;



        /// <summary>
        /// Gets a string representation of the clipboard data.
        /// </summary>
        string GetDataString();



        /// <summary>
        /// Sets object data to the clipboard.
        /// </summary>
        /// <typeparam name="T">The type.</typeparam>
        /// <param name="data">List of data objects.</param>
        void SetData<T>(IEnumerable<T> data) where T : IBinarySerializable;


        /// <summary>
        /// Sets object data to the clipboard with the given <see cref="ClipboardFormat"/>.
        /// </summary>
        /// <param name="format">The format to use.</param>
        /// <param name="data">List of objects.</param>
        void SetData(ClipboardFormat format, IBinarySerializable data);


        /// <summary>
        /// Sets string data to the clipboard with the given <see cref="ClipboardFormat"/>.
        /// </summary>
        /// <param name="format">The format to use.</param>
        /// <param name="data">The string data.</param>
        void SetData(ClipboardFormat format, string data);


        /// <summary>
        /// Sets arbitrary serializable objects to the clipboard with a given format.
        /// The format may be something similar to "MyFormat".
        /// </summary>
        /// <param name="format">The format to use.</param>
        /// <param name="obj">The object to set.</param>
        void SetData(string format, IBinarySerializable obj);


        /// <summary>
        /// Sets string data to the clipboard with a given format.
        /// The format may be something similar to "MyFormat".
        /// </summary>
        /// <param name="format">The format to use.</param>
        /// <param name="data">The string data.</param>
        void SetData(string format, string data);


        /// <summary>
        /// Sets an single arbitrary serializable object to the clipboard.
        /// </summary>
        /// <typeparam name="T">Type of object.</typeparam>
        /// <param name="obj">The object to set.</param>
        void SetData<T>(T obj) where T : IBinarySerializable;


        /// <summary>
        /// Sets a simple comma sepparated string value to the clipboard.
        /// </summary>
        /// <param name="data">The comma seppareted values.</param>
        void SetData(string data);


        /// <summary>
        /// Sets table data to the clipboard.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="includeHeaders">if set to <c>true</c> [include headers].</param>
        void SetData(DataTable table, bool includeHeaders);


        /// <summary>
        /// Sets an image to the clipboard.
        /// </summary>
        /// <param name="element">The element to create a image of.</param>
        /// <param name="dpiX">The dpi X value.</param>
        /// <param name="dpiY">The dpi Y value.</param>
        /// <param name="pixelFormat">The pixel format to use to create the image.</param>
        void SetImage(object element, double dpiX = 300d, double dpiY = 300d, PixelFormat pixelFormat = default);

    }

}
