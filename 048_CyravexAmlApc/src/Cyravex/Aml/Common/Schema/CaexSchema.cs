// The CAEX 3.0 document classes (xsd style: arrays, XmlSerializer attributes) with the members that
// the APC model and the AutomationML export use. CAEXFileSystemUnitClassLib and ChangeMode stand beside.
using System.Xml.Serialization;

namespace Cyravex.Aml.Common.Schema
{
    /// <summary>
    /// Base of the CAEX elements. XmlInclude lets XmlSerializer accept a CAEXObject wherever a
    /// CAEXBasicObject is declared.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(CAEXObject))]
    public class CAEXBasicObject
    {
        public string Description { get; set; }

        public string Version { get; set; }

        [XmlElement("AdditionalInformation")]
        public object[] AdditionalInformation { get; set; }

        /// <summary>
        /// By XmlSerializer's Specified-suffix convention, ChangeMode is written only while
        /// ChangeModeSpecified is true; the flag itself is marked XmlIgnore and never appears in
        /// the XML.
        /// </summary>
        [XmlAttribute]
        public ChangeMode ChangeMode { get; set; }

        [XmlIgnore]
        public bool ChangeModeSpecified { get; set; }
    }

    [Serializable]
    public class CAEXObject : CAEXBasicObject
    {
        [XmlAttribute]
        public string ID { get; set; }

        [XmlAttribute]
        public string Name { get; set; }
    }

    /// <summary>
    /// Root element CAEXFile in the CAEX namespace.
    /// </summary>
    [Serializable]
    [XmlRoot("CAEXFile", Namespace = "http://www.dke.de/CAEX", IsNullable = false)]
    [XmlType(AnonymousType = true, Namespace = "http://www.dke.de/CAEX")]
    public class CAEXFile : CAEXBasicObject
    {
        /// <summary>
        /// XmlElement on an array gives a flat list: each entry becomes its own InstanceHierarchy
        /// child, with no wrapper element around them.
        /// </summary>
        [XmlElement("InstanceHierarchy")]
        public CAEXFileInstanceHierarchy[] InstanceHierarchy { get; set; }

        [XmlElement("SystemUnitClassLib")]
        public CAEXFileSystemUnitClassLib[] SystemUnitClassLib { get; set; }

        [XmlAttribute]
        public string FileName { get; set; }

        /// <summary>
        /// New files declare schema version 3.0 unless the caller sets another value.
        /// </summary>
        [XmlAttribute]
        public string SchemaVersion { get; set; } = "3.0";
    }

    [Serializable]
    [XmlType(AnonymousType = true)]
    public class CAEXFileInstanceHierarchy : CAEXObject
    {
        [XmlElement("InternalElement")]
        public InternalElementType[] InternalElement { get; set; }
    }

    [Serializable]
    public class AttributeType : CAEXObject
    {
        /// <summary>
        /// Typed as object, so XmlSerializer marks the written element with the xsi:type of the
        /// runtime value.
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// Attributes nest: an attribute can hold child attributes of the same type, to any depth.
        /// </summary>
        [XmlElement("Attribute")]
        public AttributeType[] Attribute { get; set; }

        [XmlAttribute]
        public string Unit { get; set; }

        /// <summary>
        /// Data type of Value, held as text; nothing here checks Value against it.
        /// </summary>
        [XmlAttribute]
        public string AttributeDataType { get; set; }
    }

    [Serializable]
    public class InterfaceClassType : CAEXObject
    {
        [XmlElement("Attribute")]
        public AttributeType[] Attribute { get; set; }

        /// <summary>
        /// Interfaces nest the same way, with each child being another InterfaceClassType.
        /// </summary>
        [XmlElement("ExternalInterface")]
        public InterfaceClassType[] ExternalInterface { get; set; }

        [XmlAttribute]
        public string RefBaseClassPath { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true)]
    public class SystemUnitClassTypeSupportedRoleClass : CAEXBasicObject
    {
        [XmlAttribute]
        public string RefRoleClassPath { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true)]
    public class SystemUnitClassTypeInternalLink : CAEXObject
    {
        /// <summary>
        /// The two ends of the link are plain reference strings, which are not resolved here.
        /// </summary>
        [XmlAttribute]
        public string RefPartnerSideA { get; set; }

        [XmlAttribute]
        public string RefPartnerSideB { get; set; }
    }

    [Serializable]
    public class SystemUnitClassType : CAEXObject
    {
        [XmlElement("Attribute")]
        public AttributeType[] Attribute { get; set; }

        [XmlElement("ExternalInterface")]
        public InterfaceClassType[] ExternalInterface { get; set; }

        [XmlElement("InternalElement")]
        public InternalElementType[] InternalElement { get; set; }

        [XmlElement("SupportedRoleClass")]
        public SystemUnitClassTypeSupportedRoleClass[] SupportedRoleClass { get; set; }

        [XmlElement("InternalLink")]
        public SystemUnitClassTypeInternalLink[] InternalLink { get; set; }
    }

    /// <summary>
    /// An instance element: it has every member of a system unit class plus RefBaseSystemUnitPath.
    /// Because SystemUnitClassType holds InternalElement, instances nest to any depth.
    /// </summary>
    [Serializable]
    public class InternalElementType : SystemUnitClassType
    {
        [XmlAttribute]
        public string RefBaseSystemUnitPath { get; set; }
    }

    /// <summary>
    /// A library class that can contain further SystemUnitClass children, forming a class tree.
    /// </summary>
    [Serializable]
    public class SystemUnitFamilyType : SystemUnitClassType
    {
        [XmlElement("SystemUnitClass")]
        public SystemUnitFamilyType[] SystemUnitClass { get; set; }

        /// <summary>
        /// This type names its base through RefBaseClassPath, as InterfaceClassType does, whereas
        /// InternalElementType uses RefBaseSystemUnitPath.
        /// </summary>
        [XmlAttribute]
        public string RefBaseClassPath { get; set; }
    }
}
