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
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/Catalogs")]
    public class CatalogsCatalog
    {
        private string catalogItemIDField;

        private string catalogPositionField;

        private string catalogItemType;

        private string deviceField;

        [XmlAttributeAttribute()]
        public string CatalogItemID
        {
            get
            {
                return this.catalogItemIDField;
            }
            set
            {
                this.catalogItemIDField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string CatalogPosition
        {
            get
            {
                return this.catalogPositionField;
            }
            set
            {
                this.catalogPositionField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string CatalogItemType
        {
            get
            {
                return this.catalogItemType;
            }
            set
            {
                this.catalogItemType = value;
            }
        }

        [XmlAttributeAttribute()]
        public string Device
        {
            get
            {
                return this.deviceField;
            }
            set
            {
                this.deviceField = value;
            }
        }
    }
}

#pragma warning restore 1591
