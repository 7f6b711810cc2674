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
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/NetworkInterfaces")]
    public class NetworkInterfacesNetworkInterface
    {

        private int networkInterfaceIdField;

        private string mlfbField;

        private int sortField;

        private string interfaceNameField;

        private string networkTypeField;

        private bool runningModeMasterField;

        private bool runningModeSlaveField;

        private int slavesField;

        private int hwKonfigSubSlotField;

        private string nameInGraficField;

        private bool virtualInterfaceField;

        [XmlAttributeAttribute()]
        public int NetworkInterfaceId
        {
            get
            {
                return this.networkInterfaceIdField;
            }
            set
            {
                this.networkInterfaceIdField = value;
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
        public string InterfaceName
        {
            get
            {
                return this.interfaceNameField;
            }
            set
            {
                this.interfaceNameField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string NetworkType
        {
            get
            {
                return this.networkTypeField;
            }
            set
            {
                this.networkTypeField = value;
            }
        }

        [XmlAttributeAttribute()]
        public bool RunningModeMaster
        {
            get
            {
                return this.runningModeMasterField;
            }
            set
            {
                this.runningModeMasterField = value;
            }
        }

        [XmlAttributeAttribute()]
        public bool RunningModeSlave
        {
            get
            {
                return this.runningModeSlaveField;
            }
            set
            {
                this.runningModeSlaveField = value;
            }
        }

        [XmlAttributeAttribute()]
        public int Slaves
        {
            get
            {
                return this.slavesField;
            }
            set
            {
                this.slavesField = value;
            }
        }

        [XmlAttributeAttribute()]
        public int HwKonfigSubSlot
        {
            get
            {
                return this.hwKonfigSubSlotField;
            }
            set
            {
                this.hwKonfigSubSlotField = value;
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

        [XmlAttributeAttribute()]
        public bool VirtualInterface
        {
            get
            {
                return this.virtualInterfaceField;
            }
            set
            {
                this.virtualInterfaceField = value;
            }
        }
    }
}

#pragma warning restore 1591
