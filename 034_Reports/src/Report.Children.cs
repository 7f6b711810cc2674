// The children of LoadFeederPropertiesBusinessObject that Reportvorlage.cs creates and registers (Devices, Infobox and
// FeederProperties.FeederSettingsTable) and that the first commit does not hold in this part. They are taken from the
// same CPD template family in 035_Reports/src/Report.Children.cs (same names and GUIDs); FeederProperties is partial here
// because Reportvorlage.cs declares its FeederSettingsTable field.
namespace Reports
{
    public partial class Report
    {
        public partial class LoadFeederPropertiesBusinessObject
        {
            public partial class FeederPropertiesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                
                /// <summary>
                /// Builds the FeederSettingsTable child, gives it its single string column
                /// SettingsName, then registers it in BusinessObjects. Because the parent defines
                /// that column, a FeederSettingsTableBusinessObject created on its own has no
                /// SettingsName column.
                /// </summary>
                public FeederPropertiesBusinessObject() : 
                        base("", "FeederProperties", "FeederProperties", "3ef50c87f24148e2b95f68ef1a8e56fc", null)
                {
                    // The field is assigned before it is added, and the object registered is the
                    // one the field holds; replacing the field later would leave the old object
                    // registered.
                    this.FeederSettingsTable = new FeederSettingsTableBusinessObject();
                    this.FeederSettingsTable.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("SettingsName", "SettingsName", "SettingsName", typeof(string), null)});
                    this.BusinessObjects.Add(FeederSettingsTable);
                }
                
                /// <summary>
                /// Reads the value of the SLD column through the indexer and converts it to byte[]
                /// with StiReport.ChangeType, so the string passed must equal the column name
                /// exactly. The other getters in this file follow the same pattern with their own
                /// names and types.
                /// </summary>
                public virtual byte[] SLD
                {
                    get
                    {
                        return ((byte[])(Stimulsoft.Report.StiReport.ChangeType(this["SLD"], typeof(byte[]), true)));
                    }
                }
                
                /// <summary>
                /// Reads this object's own Name value; DevicesBusinessObject and
                /// InfoboxBusinessObject have getters of the same name that read their own objects.
                /// </summary>
                public virtual string Name
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(string), true)));
                    }
                }
                
                public virtual string SingleLineDiagramSectionName
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SingleLineDiagramSectionName"], typeof(string), true)));
                    }
                }
                
                /// <summary>
                /// Second level of the hierarchy FeederProperties, FeederSettingsTable, Rows. Its
                /// constructor builds and registers the Rows child with columns Value1 and Value2,
                /// while its own SettingsName column comes from the parent's constructor.
                /// </summary>
                public class FeederSettingsTableBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    
                    public FeederSettingsTableBusinessObject() : 
                            base("", "FeederSettingsTable", "FeederSettingsTable", "84124abb00b94865b15a4ca848382109", null)
                    {
                        // Rows is created and given its columns before it is added, so the
                        // registered object already carries both columns.
                        this.Rows = new RowsBusinessObject();
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value1", "Value1", "Value1", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value2", "Value2", "Value2", typeof(string), null)});
                        this.BusinessObjects.Add(Rows);
                    }
                    
                    /// <summary>
                    /// Public field holding the same Rows instance that the constructor registers
                    /// in BusinessObjects.
                    /// </summary>
                    public RowsBusinessObject Rows;
                    
                    /// <summary>
                    /// Reads SettingsName, the column the parent constructor added to this object.
                    /// </summary>
                    public virtual string SettingsName
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SettingsName"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Leaf of the hierarchy: its constructor registers no columns or children, so
                    /// Value1 and Value2 exist only because FeederSettingsTableBusinessObject adds
                    /// them.
                    /// </summary>
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        
                        public RowsBusinessObject() : 
                                base("", "Rows", "Rows", "4e8ec4f5a2834d149f0fedf1694e2919", null)
                        {
                        }
                        
                        /// <summary>
                        /// Returned as string, matching the typeof(string) the columns were
                        /// declared with in the parent constructor.
                        /// </summary>
                        public virtual string Value1
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value1"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string Value2
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value2"], typeof(string), true)));
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Same pattern as FeederProperties: the constructor creates DevicesTable with one
            /// column, SettingsName, and registers it. DevicesTable in turn builds Rows with four
            /// string columns, Value1 to Value4.
            /// </summary>
            public class DevicesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                
                public DevicesBusinessObject() : 
                        base("", "Devices", "Devices", "d233d4e8a52640478777f7917d71b052", null)
                {
                    this.DevicesTable = new DevicesTableBusinessObject();
                    this.DevicesTable.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("SettingsName", "SettingsName", "SettingsName", typeof(string), null)});
                    this.BusinessObjects.Add(DevicesTable);
                }
                
                /// <summary>
                /// Public field holding the same instance the constructor registers in
                /// BusinessObjects.
                /// </summary>
                public DevicesTableBusinessObject DevicesTable;
                
                public virtual string Name
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(string), true)));
                    }
                }
                
                /// <summary>
                /// Its Rows child gets four columns, where the feeder settings table's Rows gets
                /// two; the getters of its RowsBusinessObject read exactly those four names.
                /// </summary>
                public class DevicesTableBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    
                    public DevicesTableBusinessObject() : 
                            base("", "DevicesTable", "DevicesTable", "f970459578d84c6aa1068c8ff993ea27", null)
                    {
                        // Columns are added before Rows is registered, so the registered object is
                        // complete when added.
                        this.Rows = new RowsBusinessObject();
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value1", "Value1", "Value1", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value2", "Value2", "Value2", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value3", "Value3", "Value3", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value4", "Value4", "Value4", typeof(string), null)});
                        this.BusinessObjects.Add(Rows);
                    }
                    
                    public RowsBusinessObject Rows;
                    
                    /// <summary>
                    /// Reads the SettingsName column that DevicesBusinessObject's constructor added
                    /// to this table.
                    /// </summary>
                    public virtual string SettingsName
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SettingsName"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Nested apart from the RowsBusinessObject of the feeder settings table, so
                    /// the two classes share a name but not a type; each passes its own key string
                    /// to the base constructor.
                    /// </summary>
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        
                        public RowsBusinessObject() : 
                                base("", "Rows", "Rows", "544a6133ea994712b1b47a6bc0e99c06", null)
                        {
                        }
                        
                        public virtual string Value1
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value1"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string Value2
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value2"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string Value3
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value3"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string Value4
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value4"], typeof(string), true)));
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Has no children and registers no columns in its constructor; it only exposes getters
            /// for Name and the byte[] View.
            /// </summary>
            public class InfoboxBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                
                /// <summary>
                /// Passes the name Infobox twice and its own key string to the base constructor,
                /// like the other business objects here.
                /// </summary>
                public InfoboxBusinessObject() : 
                        base("", "Infobox", "Infobox", "dfff8700e436490ca3addcfa6eff0183", null)
                {
                }
                
                public virtual string Name
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(string), true)));
                    }
                }
                
                /// <summary>
                /// Read as byte[] through ChangeType, like SLD in FeederProperties.
                /// </summary>
                public virtual byte[] View
                {
                    get
                    {
                        return ((byte[])(Stimulsoft.Report.StiReport.ChangeType(this["View"], typeof(byte[]), true)));
                    }
                }
            }
        }
    }
}
