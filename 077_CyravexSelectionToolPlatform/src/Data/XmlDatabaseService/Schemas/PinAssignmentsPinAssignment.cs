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
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/PinAssignments")]
    public class PinAssignmentsPinAssignment
    {
        private int autoIdField;

        private string mlfbField;

        private string tablePositionField;

        private string tablePositionTextField;

        private string mappingField;

        private string mappingValueField;

        [XmlAttributeAttribute()]
        public int AutoId
        {
            get
            {
                return this.autoIdField;
            }
            set
            {
                this.autoIdField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string Mlfb
        {
            get
            {
                return this.mlfbField;
            }
            set
            {
                this.mlfbField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string TablePosition
        {
            get
            {
                return this.tablePositionField;
            }
            set
            {
                this.tablePositionField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string TablePositionText
        {
            get
            {
                return this.tablePositionTextField;
            }
            set
            {
                this.tablePositionTextField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string Mapping
        {
            get
            {
                return this.mappingField;
            }
            set
            {
                this.mappingField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string MappingValue
        {
            get
            {
                return this.mappingValueField;
            }
            set
            {
                this.mappingValueField = value;
            }
        }
    }
}

#pragma warning restore 1591
