using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

#pragma warning disable 1591

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas
{
    [GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/PropertiesRelations")]
    public class PropertiesRelationsPropertiesRelation
    {
        private string idField;
        private string propertyKey1Field;
        private string propertyValue1Field;
        private string propertyKey2Field;
        private string propertyValue2Field;
        private string relationTypeField;

        [XmlAttributeAttribute()]
        public string Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string PropertyKey1
        {
            get
            {
                return this.propertyKey1Field;
            }
            set
            {
                this.propertyKey1Field = value;
            }
        }

        [XmlAttributeAttribute()]
        public string PropertyValue1
        {
            get
            {
                return this.propertyValue1Field;
            }
            set
            {
                this.propertyValue1Field = value;
            }
        }

        [XmlAttributeAttribute()]
        public string PropertyKey2
        {
            get
            {
                return this.propertyKey2Field;
            }
            set
            {
                this.propertyKey2Field = value;
            }
        }

        [XmlAttributeAttribute()]
        public string PropertyValue2
        {
            get
            {
                return this.propertyValue2Field;
            }
            set
            {
                this.propertyValue2Field = value;
            }
        }

        [XmlAttributeAttribute()]
        public string RelationType
        {
            get
            {
                return this.relationTypeField;
            }
            set
            {
                this.relationTypeField = value;
            }
        }
    }
}

#pragma warning restore 1591
