/*
 * Describes, as nested Stimulsoft business objects, a tree of data sources for the report: a
 * feeder-properties object holding a settings table, a devices object holding a devices table, an
 * infobox, and three soft-starter tables under the electrical load properties. Each parent
 * constructor builds its child, declares the child's columns on the child's Columns collection,
 * and then adds the child to its own BusinessObjects, so a parent's subtree is complete once the
 * parent is constructed. Every property is read-only and fetches its value by field name through
 * the base indexer, converting it with StiReport.ChangeType and casting to the declared type. The
 * column names a parent declares match the property names the child reads, which is how data
 * fields line up with these accessors.
 */
#region StiGenerator CS

namespace Reports
{
    
    
    #region LoadFeederPropertiesBusinessObject
    public partial class Report : Stimulsoft.Report.StiReport
    {
        public partial class LoadFeederPropertiesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
        {
            
            /// <summary>
            /// Root of the feeder-properties branch; owns a single FeederSettingsTable child with
            /// one declared column, and that child in turn owns a Rows child with two.
            /// </summary>
            public class FeederPropertiesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                
                /// <summary>
                /// Name and alias are passed as the same string; the fixed identifier after them
                /// and the trailing null are passed through unchanged to the base.
                /// </summary>
                public FeederPropertiesBusinessObject() : 
                        base("", "FeederProperties", "FeederProperties", "3ef50c87f24148e2b95f68ef1a8e56fc", null)
                {
                    // The child must exist before the next statement adds columns to it; swapping
                    // the two statements would dereference a null field.
                    this.FeederSettingsTable = new FeederSettingsTableBusinessObject();
                    // Declares SettingsName on the child, not on this object; the child's
                    // SettingsName property reads this same name, so renaming one side without the
                    // other leaves that property with no matching column.
                    this.FeederSettingsTable.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("SettingsName", "SettingsName", "SettingsName", typeof(string), null)});
                    // Adding the child after its columns are set means it is registered already
                    // described; without this call the child is reachable only through the public
                    // field, not through BusinessObjects.
                    this.BusinessObjects.Add(FeederSettingsTable);
                }
                
                /// <summary>
                /// Public field kept alongside the BusinessObjects entry; both refer to the same
                /// instance, so assigning a new object to the field later would not replace the
                /// registered child.
                /// </summary>
                public FeederSettingsTableBusinessObject FeederSettingsTable;
                
                /// <summary>
                /// Binary field read by name; the ChangeType result is cast to byte[], so a value
                /// that converts to some other type throws InvalidCastException on read.
                /// </summary>
                public virtual byte[] SLD
                {
                    get
                    {
                        // ChangeType converts the raw indexer value before the cast; the third
                        // argument is passed as true in every accessor in this tree.
                        return ((byte[])(Stimulsoft.Report.StiReport.ChangeType(this["SLD"], typeof(byte[]), true)));
                    }
                }
                
                /// <summary>
                /// Nothing is cached here or in any accessor: each get performs a fresh indexer
                /// lookup and conversion.
                /// </summary>
                public virtual string Name
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(string), true)));
                    }
                }
                
                /// <summary>
                /// The indexer key is the full property name, so it must match the field name the
                /// data supplies for the lookup to find it.
                /// </summary>
                public virtual string SingleLineDiagramSectionName
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SingleLineDiagramSectionName"], typeof(string), true)));
                    }
                }
                
                /// <summary>
                /// Nested one level below FeederProperties; its own column comes from the parent's
                /// constructor, while it declares the columns of its Rows child in turn.
                /// </summary>
                public class FeederSettingsTableBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    
                    public FeederSettingsTableBusinessObject() : 
                            base("", "FeederSettingsTable", "FeederSettingsTable", "84124abb00b94865b15a4ca848382109", null)
                    {
                        // Same build, describe, register order as the parent: the Rows child gets
                        // Value1 and Value2 before being added to BusinessObjects.
                        this.Rows = new RowsBusinessObject();
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value1", "Value1", "Value1", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value2", "Value2", "Value2", typeof(string), null)});
                        this.BusinessObjects.Add(Rows);
                    }
                    
                    /// <summary>
                    /// Holds the same instance that is registered in BusinessObjects.
                    /// </summary>
                    public RowsBusinessObject Rows;
                    
                    /// <summary>
                    /// Reads the SettingsName column that FeederPropertiesBusinessObject declared
                    /// on this object.
                    /// </summary>
                    public virtual string SettingsName
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SettingsName"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Leaf of the feeder-settings branch: it creates no children, and its two
                    /// columns are declared by the enclosing table's constructor, so each row pairs
                    /// a Value1 with a Value2.
                    /// </summary>
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        
                        /// <summary>
                        /// Empty body: this leaf adds no nested objects, so BusinessObjects stays
                        /// as the base constructor leaves it.
                        /// </summary>
                        public RowsBusinessObject() : 
                                base("", "Rows", "Rows", "4e8ec4f5a2834d149f0fedf1694e2919", null)
                        {
                        }
                        
                        /// <summary>
                        /// Value1 and Value2 are the only columns declared for this leaf, so these
                        /// two accessors cover every field it has.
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
            /// Root of the devices branch, built the same way as FeederProperties but with a wider
            /// Rows leaf of four columns.
            /// </summary>
            public class DevicesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                
                public DevicesBusinessObject() : 
                        base("", "Devices", "Devices", "d233d4e8a52640478777f7917d71b052", null)
                {
                    // DevicesTable must be created before its single SettingsName column is added
                    // on the next statement.
                    this.DevicesTable = new DevicesTableBusinessObject();
                    this.DevicesTable.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("SettingsName", "SettingsName", "SettingsName", typeof(string), null)});
                    // Registers the table so it is nested under Devices, after its column is in
                    // place.
                    this.BusinessObjects.Add(DevicesTable);
                }
                
                /// <summary>
                /// Same instance as the entry added to BusinessObjects.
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
                /// Middle level of the devices branch; its SettingsName column is declared by
                /// DevicesBusinessObject, and it declares four columns on its own Rows child.
                /// </summary>
                public class DevicesTableBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    
                    public DevicesTableBusinessObject() : 
                            base("", "DevicesTable", "DevicesTable", "f970459578d84c6aa1068c8ff993ea27", null)
                    {
                        this.Rows = new RowsBusinessObject();
                        // Column order Value1 to Value4 matches the four accessors below; a column
                        // added here without a matching property stays reachable only by name
                        // through the indexer.
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value1", "Value1", "Value1", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value2", "Value2", "Value2", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value3", "Value3", "Value3", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value4", "Value4", "Value4", typeof(string), null)});
                        this.BusinessObjects.Add(Rows);
                    }
                    
                    /// <summary>
                    /// Same instance as the one registered in BusinessObjects two statements
                    /// earlier in the constructor.
                    /// </summary>
                    public RowsBusinessObject Rows;
                    
                    public virtual string SettingsName
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SettingsName"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Leaf with four string fields; each accessor converts independently, so a
                    /// value that fails to convert breaks only its own property.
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
            /// Standalone leaf: it builds no children and declares no columns on itself here; its
            /// Name and View properties read their fields directly by name.
            /// </summary>
            public class InfoboxBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                
                /// <summary>
                /// Passes null as the final argument, like the feeder and device objects, and has
                /// an empty body because nothing is nested under it.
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
                /// Binary payload; the same byte[] cast as SLD applies, so a non-binary value
                /// throws when read.
                /// </summary>
                public virtual byte[] View
                {
                    get
                    {
                        return ((byte[])(Stimulsoft.Report.StiReport.ChangeType(this["View"], typeof(byte[]), true)));
                    }
                }
            }
            
            public partial class ElectricalLoadPropertiesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                
                /// <summary>
                /// Soft-starter table under ElectricalLoadProperties, shaped like the feeder
                /// settings table: a SettingsName field on itself and a two-column Rows child.
                /// </summary>
                public class SoftStarterAdditionalFuncTableBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    
                    /// <summary>
                    /// Unlike the feeder and device branches, the last base argument is a second
                    /// identifier string rather than null; each soft-starter object, including its
                    /// Rows, passes a different pair.
                    /// </summary>
                    public SoftStarterAdditionalFuncTableBusinessObject() : 
                            base("", "SoftStarterAdditionalFuncTable", "SoftStarterAdditionalFuncTable", "6fbb0079edbd417a8bb6865f8b333c45", "8c6d3119d3124d3db8520bee13c48ade")
                    {
                        this.Rows = new RowsBusinessObject();
                        // Value1 and Value2 are declared before the Rows child is registered on
                        // the following statement.
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value1", "Value1", "Value1", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value2", "Value2", "Value2", typeof(string), null)});
                        this.BusinessObjects.Add(Rows);
                    }
                    
                    public RowsBusinessObject Rows;
                    
                    public virtual string SettingsName
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SettingsName"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Leaf holding the two string fields of each additional-function row; it
                    /// builds nothing in its constructor.
                    /// </summary>
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        
                        public RowsBusinessObject() : 
                                base("", "Rows", "Rows", "a066dbe93fd547e695d0575604b359c5", "b8c1022e006049328b9c68a69a02e863")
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
                    }
                }
                
                public partial class SoftStarterLoadTypeTableBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    
                    /// <summary>
                    /// Same layout as the other soft-starter tables; the constructor assigns Rows,
                    /// declares its two columns and registers it, in that order.
                    /// </summary>
                    public SoftStarterLoadTypeTableBusinessObject() : 
                            base("", "SoftStarterLoadTypeTable", "SoftStarterLoadTypeTable", "8caf834a19fc441d9240bb76809856e7", "722d6aa6fec746d5bdb6cf2cefef6326")
                    {
                        this.Rows = new RowsBusinessObject();
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value1", "Value1", "Value1", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value2", "Value2", "Value2", typeof(string), null)});
                        this.BusinessObjects.Add(Rows);
                    }
                    
                    /// <summary>
                    /// Reads SettingsName by name, like its sibling soft-starter tables.
                    /// </summary>
                    public virtual string SettingsName
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SettingsName"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Leaf for the load-type table: two string fields and no nested objects.
                    /// </summary>
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        
                        public RowsBusinessObject() : 
                                base("", "Rows", "Rows", "165d02e6290c4f22b69cb21b333121fe", "2fe701b4a6214eda9df62ee0005ddd6c")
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
                    }
                }
                
                /// <summary>
                /// Third soft-starter table, identical in shape: one SettingsName field and a
                /// two-column Rows child built in the constructor.
                /// </summary>
                public class SoftStarterAppParamTableBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    
                    public SoftStarterAppParamTableBusinessObject() : 
                            base("", "SoftStarterAppParamTable", "SoftStarterAppParamTable", "6d6014fdf2cb490497c28bc029c1aa35", "5dcc5646399c443d8afcf3dde021f0ff")
                    {
                        // Creates the leaf first so the column declaration and registration that
                        // follow operate on a live instance.
                        this.Rows = new RowsBusinessObject();
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value1", "Value1", "Value1", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value2", "Value2", "Value2", typeof(string), null)});
                        this.BusinessObjects.Add(Rows);
                    }
                    
                    /// <summary>
                    /// Same instance as the one added to BusinessObjects.
                    /// </summary>
                    public RowsBusinessObject Rows;
                    
                    public virtual string SettingsName
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SettingsName"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Leaf for the application-parameter table; like the other soft-starter
                    /// leaves, its identifier pair differs from its siblings'.
                    /// </summary>
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        
                        public RowsBusinessObject() : 
                                base("", "Rows", "Rows", "2b280d38d9f24bb393656efbab63f812", "a778edcda58b4e26a347bf5767b7077c")
                        {
                        }
                        
                        public virtual string Value1
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value1"], typeof(string), true)));
                            }
                        }
                        
                        /// <summary>
                        /// Last declared field for this leaf; the accessors here match the
                        /// two-column declaration in the enclosing constructor.
                        /// </summary>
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
        }
    }
    #endregion LoadFeederPropertiesBusinessObject
}
#endregion StiGenerator CS
