/*
 * Holds the value of an instance characteristic in the same XML namespace as the other
 * configuration classes. Its single name attribute is namespace-qualified, matching the attributes
 * on the other nested classes.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects.PowerFailureBridging
{
    [Serializable()]
    [DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "http://www.vendor.example/jomconfig")]
    public partial class configInstanceCsticValue
    {
        private string nameField;

        [System.Xml.Serialization.XmlAttributeAttribute(Form = XmlSchemaForm.Qualified)]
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
    }
}
