/*
 * XML-serializable classes for a configuration document. A root config element carries a status
 * attribute and repeated instance elements. Each instance has an mlfb element, a cstic element,
 * and status, quantity and id attributes. All types share one XML namespace and are declared
 * anonymous, so their class names never appear as schema type names. Attributes on the nested
 * classes are namespace-qualified, while the root's status attribute keeps the default unqualified
 * form. The characteristic's value class is declared separately as another partial class in the
 * same namespace.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects.PowerFailureBridging
{
    [Serializable()]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true, Namespace="http://www.vendor.example/jomconfig")]
    [XmlRootAttribute(Namespace="http://www.vendor.example/jomconfig", IsNullable=false)]
    public partial class config
    {
        private configInstance[] instanceField;
        
        private string statusField;
        
        /// <summary>
        /// XmlElement("instance") makes each array entry a sibling instance element directly under
        /// config, with no wrapping array element.
        /// </summary>
        [XmlElementAttribute("instance")]
        public configInstance[] instance
        {
            get
            {
                return this.instanceField;
            }
            set
            {
                this.instanceField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string status
        {
            get
            {
                return this.statusField;
            }
            set
            {
                this.statusField = value;
            }
        }
    }
    
    [Serializable()]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true, Namespace="http://www.vendor.example/jomconfig")]
    public partial class configInstanceCstic
    {
        private configInstanceCsticValue valueField;
        
        private string nameField;
        
        /// <summary>
        /// This is an XML boolean, so "true", "false", "1" and "0" deserialize and any other text
        /// fails.
        /// </summary>
        private bool isnumericField;

        /// <summary>
        /// With no attribute, this serializes as a child element named value inside cstic.
        /// </summary>
        public configInstanceCsticValue value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
        
        [XmlAttributeAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        [XmlAttributeAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public bool isnumeric
        {
            get
            {
                return this.isnumericField;
            }
            set
            {
                this.isnumericField = value;
            }
        }
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true, Namespace="http://www.vendor.example/jomconfig")]
    public partial class configInstance
    {
        private configInstanceMlfb mlfbField;

        private configInstanceCstic csticField;
        
        private string statusField;
        
        /// <summary>
        /// A byte holds only 0 through 255, so a larger quantity attribute makes deserialization
        /// fail.
        /// </summary>
        private byte quantityField;
        
        private string idField;
        
        /// <summary>
        /// Each instance carries one mlfb and one cstic child element, named after these
        /// properties.
        /// </summary>
        public configInstanceMlfb mlfb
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

        public configInstanceCstic cstic
        {
            get
            {
                return this.csticField;
            }
            set
            {
                this.csticField = value;
            }
        }

        [XmlAttributeAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public string status
        {
            get
            {
                return this.statusField;
            }
            set
            {
                this.statusField = value;
            }
        }

        [XmlAttributeAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public byte quantity
        {
            get
            {
                return this.quantityField;
            }
            set
            {
                this.quantityField = value;
            }
        }

        [XmlAttributeAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public string id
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
    }

[Serializable()]
[DesignerCategory("code")]
[XmlTypeAttribute(AnonymousType = true, Namespace="http://www.vendor.example/jomconfig")]
public partial class configInstanceMlfb {    
    /// <summary>
    /// Like the instance quantity, this accepts only 0 through 255.
    /// </summary>
    private byte quantityField;
    
    private string ordernumberField;
    
    [XmlAttributeAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
    public byte quantity {
        get {
            return this.quantityField;
        }
        set {
            this.quantityField = value;
        }
    }
    
    [XmlAttributeAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
    public string ordernumber {
        get {
            return this.ordernumberField;
        }
        set {
            this.ordernumberField = value;
        }
    }
}
}
