// Missing from the first commit: writes a CAEX document as an AutomationML file with its writer header, and reads one back.
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Common.Serialization;

public class AutomationMlSerializer
{
    private const string WriterHeaderElement = "WriterHeader";

    private static readonly XmlSerializer Serializer = new(typeof(CAEXFile));

    /// <summary>
    /// The document with a WriterHeader element (writer name, id and the APC version of the model, which
    /// the import reads back through <see cref="ModelInitializerFactory.GetApcVersion" />) as its first
    /// additional information, in a stream positioned at its start.
    /// </summary>
    public Stream Serialize(CaexWrapper caexWrapper, WriterHeader writerHeader)
    {
        var header = new XmlDocument().CreateElement(WriterHeaderElement);
        if (writerHeader?.Name != null)
        {
            header.SetAttribute("Name", writerHeader.Name);
        }

        if (writerHeader?.Id != null)
        {
            header.SetAttribute("Id", writerHeader.Id);
        }

        header.SetAttribute("Version", ToVersionString(caexWrapper.ApcVersion));
        caexWrapper.CaexFile.AdditionalInformation = [new XmlNode[] { header }];

        var stream = new MemoryStream();
        Serializer.Serialize(stream, ToSchemaObject(caexWrapper.CaexFile));
        stream.Position = 0;
        return stream;
    }

    /// <summary>
    /// Reads a CAEX document; a document without a known version header gets <see cref="ApcVersion.Unknown" />.
    /// </summary>
    public static CaexWrapper Deserialize(Stream stream)
    {
        using var reader = XmlReader.Create(stream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });
        var caexFile = (CAEXFile)Serializer.Deserialize(reader);
        var apcVersion = ApcVersion.Unknown;
        if (caexFile?.AdditionalInformation != null)
        {
            try
            {
                apcVersion = ModelInitializerFactory.GetApcVersion(caexFile);
            }
            catch (InvalidDataException)
            {
            }
        }

        return new CaexWrapper(apcVersion, caexFile);
    }

    /// <summary>
    /// The APC model objects are CAEX elements of non-public types, which the XmlSerializer can't write: the
    /// document is copied into the public CAEX schema types (the nearest schema base type of each object).
    /// </summary>
    private static object ToSchemaObject(object value)
    {
        if (value == null || value is string || value is XmlNode || value is XmlNode[] || value.GetType().IsPrimitive || value.GetType().IsEnum)
        {
            return value;
        }

        if (value is Array array)
        {
            var copy = Array.CreateInstance(array.GetType().GetElementType()!, array.Length);
            for (var i = 0; i < array.Length; i++)
            {
                copy.SetValue(ToSchemaObject(array.GetValue(i)), i);
            }

            return copy;
        }

        var schemaType = value.GetType();
        while (schemaType != null && !(schemaType.Namespace == typeof(CAEXFile).Namespace && (schemaType.IsPublic || schemaType.IsNestedPublic)))
        {
            schemaType = schemaType.BaseType;
        }

        if (schemaType == null)
        {
            return value;
        }

        var schemaObject = Activator.CreateInstance(schemaType);
        foreach (var property in schemaType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
            {
                property.SetValue(schemaObject, ToSchemaObject(property.GetValue(value)));
            }
        }

        return schemaObject;
    }

    private static string ToVersionString(ApcVersion apcVersion) => apcVersion switch
    {
        ApcVersion.V100 => "1.0.0",
        ApcVersion.V110 => "1.1.0",
        ApcVersion.V120 => "1.2.0",
        ApcVersion.V130 => "1.3.0",
        _ => "1.4.0"
    };
}
