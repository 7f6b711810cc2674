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
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/DeviceTypes")]
    public class DeviceTypesDeviceType
    {
        private string deviceFamilyField;

        private string deviceTypeField;

        private int sortField;

        private bool publishedField;

        private bool primaryDeviceFamilyField;

        private int _milestone;

        [XmlAttributeAttribute()]
        public string DeviceFamily
        {
            get
            {
                return this.deviceFamilyField;
            }
            set
            {
                this.deviceFamilyField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string DeviceType
        {
            get
            {
                return this.deviceTypeField;
            }
            set
            {
                this.deviceTypeField = value;
            }
        }

        [XmlAttributeAttribute()]
        public int Sort
        {
            get
            {
                return this.sortField;
            }
            set
            {
                this.sortField = value;
            }
        }

        [XmlAttributeAttribute()]
        public bool Published
        {
            get
            {
                return this.publishedField;
            }
            set
            {
                this.publishedField = value;
            }
        }

        [XmlAttributeAttribute()]
        public bool PrimaryDeviceFamily
        {
            get
            {
                return this.primaryDeviceFamilyField;
            }
            set
            {
                this.primaryDeviceFamilyField = value;
            }
        }

        [XmlAttributeAttribute()]
        public int Milestone
        {
            get
            {
                return this._milestone;
            }
            set
            {
                this._milestone = value;
            }
        }
    }
}

#pragma warning restore 1591
