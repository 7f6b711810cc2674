/*
 * Turns objects into XAML and back. CloneObject writes an object to an in-memory XAML stream and
 * reads it back as a new object graph. CreateObject parses a XAML string. XamlResourceCache loads
 * a XAML file by path and wraps any load failure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Markup;
using System.Xml;

using System.Resources;
using System.Windows;

namespace Cyravex.Windows
{
    public class XamlHelper
    {
        /// <summary>
        /// Clones a WPF-XAML-Object.
        /// <br/>
        /// Note:<br/>
        /// To use as clone simply use the return value, like: <br/>
        /// <code>
        /// var _ClonedElement = (ClonedElementType)CloneObject(MyObject);
        /// </code>
        /// </summary>
        /// <param name="xamlObject">XamlObject</param>
        /// <returns>Returns the cloned XamlObject</returns>
        public static Object CloneObject(Object xamlObject)
        {
            if (xamlObject == null)
                return null;

            Object clonedObject;

            using (MemoryStream tmpmyStream = new MemoryStream())
            {
                XamlWriter.Save(xamlObject, tmpmyStream);
                // The stream must be rewound after writing, or the reader would start at its end.
                tmpmyStream.Seek(0, SeekOrigin.Begin);

                clonedObject = XamlReader.Load(tmpmyStream);
            }

            return clonedObject;
        }       

        public static object CreateObject(string xamlObject)
        {
            var stringReader = new StringReader(xamlObject);
            XmlReader xmlReader = XmlReader.Create(stringReader);

            var value = XamlReader.Load(xmlReader);

            return value;
        }
    }

    public class XamlResourceCache : IDisposable
    {
        readonly IDictionary<string, object> _cacheXaml;

        public XamlResourceCache()
        {
            _cacheXaml = new Dictionary<string, object>();
        }       

        public object GetXamlObject(string id)
        {
           
            // Each call reads and parses the file again.
            return LoadXamlObject(id);
        }

      
       
        
        object LoadXamlObject(string id)
        {
           
            try
            {
                // The file is first parsed as plain XML, so malformed XML throws here, before the
                // XAML load.
                var root = System.Xml.Linq.XElement.Load(id);
                return System.Xaml.XamlServices.Load(id);
            }
            catch (Exception ex)
            {

                // Any failure is rethrown with the file id, and the original error is kept as the
                // inner exception.
                throw new Exception("Xaml-File (" + id + ") is incorrect.", ex);
            }

        }

        public void Dispose()
        {
            // Dispose only empties the dictionary.
            _cacheXaml.Clear();
        }
    }
}
