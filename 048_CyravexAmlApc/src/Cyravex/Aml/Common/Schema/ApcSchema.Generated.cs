namespace Cyravex.Aml.Common.Schema {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class CAEXFileSystemUnitClassLib : CAEXObject {
        
        private SystemUnitFamilyType[] systemUnitClassField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SystemUnitClass")]
        public SystemUnitFamilyType[] SystemUnitClass {
            get {
                return this.systemUnitClassField;
            }
            set {
                this.systemUnitClassField = value;
            }
        }
    }
}
