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
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/NetworkPorts")]
    public class NetworkPortsNetworkPort
    {
        private int networkInterfacesIdField;

        private int networkPortSortField;

        private string networkPortNameField;

        private string plugTypeGroupField;

        private string nameInGraficField;

        [XmlAttributeAttribute()]
        public int NetworkInterfacesId
        {
            get
            {
                return this.networkInterfacesIdField;
            }
            set
            {
                this.networkInterfacesIdField = value;
            }
        }

        [XmlAttributeAttribute()]
        public int NetworkPortSort
        {
            get
            {
                return this.networkPortSortField;
            }
            set
            {
                this.networkPortSortField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string NetworkPortName
        {
            get
            {
                return this.networkPortNameField;
            }
            set
            {
                this.networkPortNameField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string PlugTypeGroup
        {
            get
            {
                return this.plugTypeGroupField;
            }
            set
            {
                this.plugTypeGroupField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string NameInGrafic
        {
            get
            {
                return this.nameInGraficField;
            }
            set
            {
                this.nameInGraficField = value;
            }
        }
    }
}

#pragma warning restore 1591
