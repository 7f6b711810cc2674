/*
 * Builds a tree of business objects inside a Stimulsoft report class, shaped like the data the
 * report reads for a load feeder. There is a root object with four children, and one of those
 * children holds eight settings tables, each with its own Rows child. Each parent constructor
 * creates a child, registers that child's data columns, and only then adds it to its own
 * BusinessObjects collection, so the parent, not the child, decides which columns the child has.
 * Public fields hold the same instances that were registered, and typed getters read column values
 * through the indexer and convert them with StiReport.ChangeType. Constructing the root builds the
 * whole tree at once: 1 root, 4 children, 8 tables and 8 Rows objects, 21 business objects in all.
 */
namespace Reports {
    using Stimulsoft.Base;
    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Components;
    using System.Collections.Generic;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Drawing.Printing;
    using System.Windows.Forms;
    
    
    /// <summary>
    /// Represents the object of Stimulsoft Report.
    /// </summary>
    public partial class Report : Stimulsoft.Report.StiReport {
        
        public partial class LoadFeederPropertiesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
            
            /// <summary>
            /// Creates the four direct children and adds them in this order:
            /// ElectricalLoadProperties, FeederProperties, Devices, Infobox. Each child has its
            /// columns set before it is added, so no child ever sits in BusinessObjects with an
            /// empty column set.
            /// </summary>
            public LoadFeederPropertiesBusinessObject() : 
                    base("LoadFeederProperties", "LoadFeederProperties", "LoadFeederProperties", "573cec2be7ea49ffb474338a9293c122", null) {
                // The nested constructor builds its own eight tables. The three columns of this
                // object itself are supplied in the next statement by the root, not by the nested
                // constructor.
                this.ElectricalLoadProperties = new ElectricalLoadPropertiesBusinessObject();
                // The column names here are the same strings the getters pass to the indexer, and
                // the types match the getters' types: byte[] for both symbols, string for Name. A
                // rename on one side alone leaves a getter asking for a name with no registered
                // column.
                this.ElectricalLoadProperties.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("LoadSymbol", "LoadSymbol", "LoadSymbol", typeof(byte[]), "1c89976b094a4244adeccbaf28231367"),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("TechPreviewSymbol", "TechPreviewSymbol", "TechPreviewSymbol", typeof(byte[]))});
                // Adding after AddRange means the child is fully described when it joins the
                // collection. The field and the collection now refer to one instance.
                this.BusinessObjects.Add(this.ElectricalLoadProperties);
                // Built the same way as the first child, but the FeederSettingsTable field
                // declared on this class is not assigned anywhere in this constructor.
                this.FeederProperties = new FeederPropertiesBusinessObject();
                // SLD is registered as binary data (byte[]), while Name and
                // SingleLineDiagramSectionName are registered as text.
                this.FeederProperties.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("SLD", "SLD", "SLD", typeof(byte[])),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("SingleLineDiagramSectionName", "SingleLineDiagramSectionName", "SingleLineDiagramSectionName", typeof(string))});
                this.BusinessObjects.Add(this.FeederProperties);
                // Devices has no nested objects of its own. Its whole shape is the single column
                // added next.
                this.Devices = new DevicesBusinessObject();
                // Devices exposes only a Name column, typed string.
                this.Devices.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string))});
                this.BusinessObjects.Add(this.Devices);
                // Infobox is the last child added, so it comes after Devices in BusinessObjects.
                this.Infobox = new InfoboxBusinessObject();
                // Infobox pairs a text Name with a binary View column, the same text-plus-bytes
                // mix used by the feeder and load children.
                this.Infobox.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("View", "View", "View", typeof(byte[]))});
                this.BusinessObjects.Add(this.Infobox);
            }
            
            /// <summary>
            /// Same instance that the constructor added to BusinessObjects. Code can reach the
            /// child directly without searching the collection by name.
            /// </summary>
            public ElectricalLoadPropertiesBusinessObject ElectricalLoadProperties;
            
            /// <summary>
            /// Assigned and registered in the constructor right after ElectricalLoadProperties.
            /// </summary>
            public FeederPropertiesBusinessObject FeederProperties;
            
            /// <summary>
            /// Assigned and registered third; its only column is Name.
            /// </summary>
            public DevicesBusinessObject Devices;
            
            /// <summary>
            /// Assigned and registered last; carries the Name and View columns.
            /// </summary>
            public InfoboxBusinessObject Infobox;
            
            /// <summary>
            /// Reads the value stored under "Name" on this root object through the indexer,
            /// converts it with StiReport.ChangeType to string and then casts it. Nested objects
            /// also have a Name getter, but each reads from its own object, so the two values are
            /// independent.
            /// </summary>
            public virtual string Name {
                get {
                    return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(string), true)));
                }
            }
            
            /// <summary>
            /// Uses the same read-convert-cast path as Name, but with the key "Bookmark". Being
            /// virtual, both getters can be overridden by a derived business object.
            /// </summary>
            public virtual string Bookmark {
                get {
                    return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Bookmark"], typeof(string), true)));
                }
            }
            
            /// <summary>
            /// Holds the eight settings tables. Unlike the root, it passes an empty first argument
            /// to the base constructor and a non-null fifth argument.
            /// </summary>
            public class ElectricalLoadPropertiesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                
                /// <summary>
                /// Follows the root's pattern: each table gets a single SettingsName column from
                /// here, while the table's own constructor adds its Rows child. Of the eight
                /// SettingsName columns, only the advanced-settings and power-supply-selection ones
                /// pass an extra fifth argument.
                /// </summary>
                public ElectricalLoadPropertiesBusinessObject() : 
                        base("", "ElectricalLoadProperties", "ElectricalLoadProperties", "63e15d70d8e1434c86a39406dc8ef0ec", "da0abff8d0784fd9b35efeed256fc603") {
                    // Creating the table already builds its Rows child with Value1 and Value2,
                    // because that work sits in the table's constructor.
                    this.InfeedSettingsTable = new InfeedSettingsTableBusinessObject();
                    // SettingsName is the only column the table itself gets, and it matches the
                    // key read by the table's SettingsName getter.
                    this.InfeedSettingsTable.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("SettingsName", "SettingsName", "SettingsName", typeof(string))});
                    // First of the eight tables to be added; the rest follow in the order of the
                    // statements below.
                    this.BusinessObjects.Add(this.InfeedSettingsTable);
                    this.ElectricalLoadSettingsTable = new ElectricalLoadSettingsTableBusinessObject();
                    this.ElectricalLoadSettingsTable.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("SettingsName", "SettingsName", "SettingsName", typeof(string))});
                    this.BusinessObjects.Add(this.ElectricalLoadSettingsTable);
                    // Same shape as the two tables before it: a SettingsName column here, plus
                    // Rows from its own constructor.
                    this.CableCharacteristicsOutsideTable = new CableCharacteristicsOutsideTableBusinessObject();
                    this.CableCharacteristicsOutsideTable.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("SettingsName", "SettingsName", "SettingsName", typeof(string))});
                    this.BusinessObjects.Add(this.CableCharacteristicsOutsideTable);
                    // This is one of the two tables whose SettingsName column carries an extra
                    // identifier argument, and its own base call also passes a non-null fifth
                    // argument.
                    this.ElectricalLoadAdvancedSettingsTable = new ElectricalLoadAdvancedSettingsTableBusinessObject();
                    this.ElectricalLoadAdvancedSettingsTable.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("SettingsName", "SettingsName", "SettingsName", typeof(string), "cdb6b75fc49d44d3999708abde1509fd")});
                    this.BusinessObjects.Add(this.ElectricalLoadAdvancedSettingsTable);
                    // The table type keeps the spelling Periodec used in its name, and that
                    // spelling is also the registered name, so lookups by name must use it
                    // exactly.
                    this.ParameterPeriodecIntermittentOperationTable = new ParameterPeriodecIntermittentOperationTableBusinessObject();
                    this.ParameterPeriodecIntermittentOperationTable.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("SettingsName", "SettingsName", "SettingsName", typeof(string))});
                    this.BusinessObjects.Add(this.ParameterPeriodecIntermittentOperationTable);
                    // Second table whose SettingsName column passes the extra identifier argument.
                    this.PowerSupply_Selection_Table = new PowerSupply_Selection_TableBusinessObject();
                    this.PowerSupply_Selection_Table.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("SettingsName", "SettingsName", "SettingsName", typeof(string), "72ea1048339044fab2de47ebc1752f29")});
                    this.BusinessObjects.Add(this.PowerSupply_Selection_Table);
                    // The properties table follows the selection table and is added after it.
                    this.PowerSupply_Properties_Table = new PowerSupply_Properties_TableBusinessObject();
                    this.PowerSupply_Properties_Table.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("SettingsName", "SettingsName", "SettingsName", typeof(string))});
                    this.BusinessObjects.Add(this.PowerSupply_Properties_Table);
                    // Last of the eight tables created and added, so it ends the BusinessObjects
                    // collection of this object.
                    this.PowerSocket_Selection_Table = new PowerSocket_Selection_TableBusinessObject();
                    this.PowerSocket_Selection_Table.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("SettingsName", "SettingsName", "SettingsName", typeof(string))});
                    this.BusinessObjects.Add(this.PowerSocket_Selection_Table);
                }
                
                /// <summary>
                /// Each of the eight table fields refers to the same instance that the constructor
                /// added to BusinessObjects.
                /// </summary>
                public InfeedSettingsTableBusinessObject InfeedSettingsTable;
                
                public ElectricalLoadSettingsTableBusinessObject ElectricalLoadSettingsTable;
                
                public CableCharacteristicsOutsideTableBusinessObject CableCharacteristicsOutsideTable;
                
                public ElectricalLoadAdvancedSettingsTableBusinessObject ElectricalLoadAdvancedSettingsTable;
                
                public ParameterPeriodecIntermittentOperationTableBusinessObject ParameterPeriodecIntermittentOperationTable;
                
                public PowerSupply_Selection_TableBusinessObject PowerSupply_Selection_Table;
                
                public PowerSupply_Properties_TableBusinessObject PowerSupply_Properties_Table;
                
                /// <summary>
                /// Assigned last in the constructor, in step with its position in the collection.
                /// </summary>
                public PowerSocket_Selection_TableBusinessObject PowerSocket_Selection_Table;
                
                /// <summary>
                /// Converts the raw value under "LoadSymbol" to byte[] with ChangeType before
                /// casting, matching the byte[] type the root registered for this column.
                /// </summary>
                public virtual byte[] LoadSymbol {
                    get {
                        return ((byte[])(Stimulsoft.Report.StiReport.ChangeType(this["LoadSymbol"], typeof(byte[]), true)));
                    }
                }
                
                /// <summary>
                /// Reads "Name" on this nested object, not on the root. The root and this object
                /// each carry their own value.
                /// </summary>
                public virtual string Name {
                    get {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(string), true)));
                    }
                }
                
                /// <summary>
                /// Same conversion path as LoadSymbol, but keyed by "TechPreviewSymbol".
                /// </summary>
                public virtual byte[] TechPreviewSymbol {
                    get {
                        return ((byte[])(Stimulsoft.Report.StiReport.ChangeType(this["TechPreviewSymbol"], typeof(byte[]), true)));
                    }
                }
                
                /// <summary>
                /// Every one of the eight table classes has this shape: a SettingsName getter, a
                /// Rows field, and a nested Rows class with Value1 and Value2 getters. A change to
                /// one usually means matching changes to the other seven.
                /// </summary>
                public class InfeedSettingsTableBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                    
                    /// <summary>
                    /// Builds Rows and gives it two string columns, Value1 and Value2, before
                    /// adding it. The table's own SettingsName column is left to the parent.
                    /// </summary>
                    public InfeedSettingsTableBusinessObject() : 
                            base("", "InfeedSettingsTable", "InfeedSettingsTable", "6df292ebb4a046b5bb3685ad88348c94", null) {
                        // Rows is the only child of a table, so each table object adds exactly one
                        // business object.
                        this.Rows = new RowsBusinessObject();
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value1", "Value1", "Value1", typeof(string)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value2", "Value2", "Value2", typeof(string))});
                        this.BusinessObjects.Add(this.Rows);
                    }
                    
                    /// <summary>
                    /// Same instance as the one in this table's BusinessObjects.
                    /// </summary>
                    public RowsBusinessObject Rows;
                    
                    /// <summary>
                    /// Reads "SettingsName", the column that ElectricalLoadPropertiesBusinessObject
                    /// registers for this table.
                    /// </summary>
                    public virtual string SettingsName {
                        get {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SettingsName"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// The Rows constructor only calls the base constructor. Its Value1 and Value2
                    /// columns come from the enclosing table's constructor, so a Rows object
                    /// created on its own has no columns until a caller adds them.
                    /// </summary>
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                        
                        public RowsBusinessObject() : 
                                base("", "Rows", "Rows", "7294666f761e4c63bcce48adb7eb62eb", null) {
                        }
                        
                        /// <summary>
                        /// Reads "Value1" and converts it to string. Value2 below does the same
                        /// with its own key.
                        /// </summary>
                        public virtual string Value1 {
                            get {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value1"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string Value2 {
                            get {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value2"], typeof(string), true)));
                            }
                        }
                    }
                }
                
                /// <summary>
                /// Same layout as the infeed table: Rows with Value1 and Value2, and SettingsName
                /// supplied by the parent.
                /// </summary>
                public class ElectricalLoadSettingsTableBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                    
                    public ElectricalLoadSettingsTableBusinessObject() : 
                            base("", "ElectricalLoadSettingsTable", "ElectricalLoadSettingsTable", "0c6043b905d1481c883bfa13fce1a06d", null) {
                        this.Rows = new RowsBusinessObject();
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value1", "Value1", "Value1", typeof(string)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value2", "Value2", "Value2", typeof(string))});
                        this.BusinessObjects.Add(this.Rows);
                    }
                    
                    public RowsBusinessObject Rows;
                    
                    public virtual string SettingsName {
                        get {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SettingsName"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Each table declares its own nested RowsBusinessObject type, so the eight
                    /// Rows classes are separate types even though they share one name.
                    /// </summary>
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                        
                        public RowsBusinessObject() : 
                                base("", "Rows", "Rows", "63b2df96d63e4405b7a22c0c8aa0cf43", null) {
                        }
                        
                        public virtual string Value1 {
                            get {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value1"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string Value2 {
                            get {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value2"], typeof(string), true)));
                            }
                        }
                    }
                }
                
                /// <summary>
                /// Built like the other tables; only its registered name and identifier differ.
                /// </summary>
                public class CableCharacteristicsOutsideTableBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                    
                    public CableCharacteristicsOutsideTableBusinessObject() : 
                            base("", "CableCharacteristicsOutsideTable", "CableCharacteristicsOutsideTable", "743bd25730b44eb79ed0d0240ac70df0", null) {
                        this.Rows = new RowsBusinessObject();
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value1", "Value1", "Value1", typeof(string)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value2", "Value2", "Value2", typeof(string))});
                        this.BusinessObjects.Add(this.Rows);
                    }
                    
                    public RowsBusinessObject Rows;
                    
                    public virtual string SettingsName {
                        get {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SettingsName"], typeof(string), true)));
                        }
                    }
                    
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                        
                        public RowsBusinessObject() : 
                                base("", "Rows", "Rows", "4142c2246b3445318f83c9f17272f74a", null) {
                        }
                        
                        public virtual string Value1 {
                            get {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value1"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string Value2 {
                            get {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value2"], typeof(string), true)));
                            }
                        }
                    }
                }
                
                /// <summary>
                /// The only table whose own base call and whose Rows base call both pass a non-null
                /// fifth argument.
                /// </summary>
                public class ElectricalLoadAdvancedSettingsTableBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                    
                    public ElectricalLoadAdvancedSettingsTableBusinessObject() : 
                            base("", "ElectricalLoadAdvancedSettingsTable", "ElectricalLoadAdvancedSettingsTable", "402eb46112ff4f47ab5bdba883f5a5d0", "687b55cd069841e5ae571a88c5b04d0f") {
                        this.Rows = new RowsBusinessObject();
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value1", "Value1", "Value1", typeof(string)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value2", "Value2", "Value2", typeof(string))});
                        this.BusinessObjects.Add(this.Rows);
                    }
                    
                    public RowsBusinessObject Rows;
                    
                    public virtual string SettingsName {
                        get {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SettingsName"], typeof(string), true)));
                        }
                    }
                    
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                        
                        /// <summary>
                        /// Unlike the other Rows classes, this one passes a non-null fifth argument
                        /// to the base constructor.
                        /// </summary>
                        public RowsBusinessObject() : 
                                base("", "Rows", "Rows", "1ab3228791814fcb895dba168296a081", "47017ebadbf24b978a86a94975011468") {
                        }
                        
                        public virtual string Value1 {
                            get {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value1"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string Value2 {
                            get {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value2"], typeof(string), true)));
                            }
                        }
                    }
                }
                
                /// <summary>
                /// The registered name keeps the spelling of the class name, Periodec included.
                /// </summary>
                public class ParameterPeriodecIntermittentOperationTableBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                    
                    public ParameterPeriodecIntermittentOperationTableBusinessObject() : 
                            base("", "ParameterPeriodecIntermittentOperationTable", "ParameterPeriodecIntermittentOperationTable", "4463000356ee43e8b62b89dbc7586c6f", null) {
                        this.Rows = new RowsBusinessObject();
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value1", "Value1", "Value1", typeof(string)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value2", "Value2", "Value2", typeof(string))});
                        this.BusinessObjects.Add(this.Rows);
                    }
                    
                    public RowsBusinessObject Rows;
                    
                    public virtual string SettingsName {
                        get {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SettingsName"], typeof(string), true)));
                        }
                    }
                    
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                        
                        public RowsBusinessObject() : 
                                base("", "Rows", "Rows", "409d446e2d784ddb88abe2c45aba3fc1", null) {
                        }
                        
                        public virtual string Value1 {
                            get {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value1"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string Value2 {
                            get {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value2"], typeof(string), true)));
                            }
                        }
                    }
                }
                
                /// <summary>
                /// Its SettingsName column is registered by the parent with an extra identifier
                /// argument, while its own constructor follows the common pattern.
                /// </summary>
                public class PowerSupply_Selection_TableBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                    
                    public PowerSupply_Selection_TableBusinessObject() : 
                            base("", "PowerSupply_Selection_Table", "PowerSupply_Selection_Table", "2d4d1452549c4208a09757229626697d", null) {
                        this.Rows = new RowsBusinessObject();
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value1", "Value1", "Value1", typeof(string)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value2", "Value2", "Value2", typeof(string))});
                        this.BusinessObjects.Add(this.Rows);
                    }
                    
                    public RowsBusinessObject Rows;
                    
                    public virtual string SettingsName {
                        get {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SettingsName"], typeof(string), true)));
                        }
                    }
                    
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                        
                        public RowsBusinessObject() : 
                                base("", "Rows", "Rows", "d6a314f7556342de8fed6ca4c92c7d23", null) {
                        }
                        
                        public virtual string Value1 {
                            get {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value1"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string Value2 {
                            get {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value2"], typeof(string), true)));
                            }
                        }
                    }
                }
                
                /// <summary>
                /// Identical in structure to the selection table; only the registered name and
                /// identifiers differ.
                /// </summary>
                public class PowerSupply_Properties_TableBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                    
                    public PowerSupply_Properties_TableBusinessObject() : 
                            base("", "PowerSupply_Properties_Table", "PowerSupply_Properties_Table", "2bdc75afc1914a2a8720bb5f6fe03c0d", null) {
                        this.Rows = new RowsBusinessObject();
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value1", "Value1", "Value1", typeof(string)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value2", "Value2", "Value2", typeof(string))});
                        this.BusinessObjects.Add(this.Rows);
                    }
                    
                    public RowsBusinessObject Rows;
                    
                    public virtual string SettingsName {
                        get {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SettingsName"], typeof(string), true)));
                        }
                    }
                    
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                        
                        public RowsBusinessObject() : 
                                base("", "Rows", "Rows", "872ab241637a4740a36ad6527ed9962c", null) {
                        }
                        
                        public virtual string Value1 {
                            get {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value1"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string Value2 {
                            get {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value2"], typeof(string), true)));
                            }
                        }
                    }
                }
                
                /// <summary>
                /// Last table in the collection; its Rows class closes out the nested types of
                /// ElectricalLoadPropertiesBusinessObject.
                /// </summary>
                public class PowerSocket_Selection_TableBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                    
                    public PowerSocket_Selection_TableBusinessObject() : 
                            base("", "PowerSocket_Selection_Table", "PowerSocket_Selection_Table", "f057126e5cfa407a8788712cd9b0d671", null) {
                        this.Rows = new RowsBusinessObject();
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value1", "Value1", "Value1", typeof(string)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value2", "Value2", "Value2", typeof(string))});
                        this.BusinessObjects.Add(this.Rows);
                    }
                    
                    public RowsBusinessObject Rows;
                    
                    public virtual string SettingsName {
                        get {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SettingsName"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Like every other Rows class, it gets its Value1 and Value2 columns from the
                    /// enclosing table's constructor.
                    /// </summary>
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                        
                        public RowsBusinessObject() : 
                                base("", "Rows", "Rows", "e7b66fa97adf404aafbb06de472d1321", null) {
                        }
                        
                        public virtual string Value1 {
                            get {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value1"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string Value2 {
                            get {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value2"], typeof(string), true)));
                            }
                        }
                    }
                }
            }
            
            public partial class FeederPropertiesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                
                /// <summary>
                /// FeederSettingsTable is declared here, but the root constructor that builds
                /// FeederPropertiesBusinessObject never assigns it, so it holds null until some
                /// other code sets it.
                /// </summary>
                public FeederSettingsTableBusinessObject FeederSettingsTable;
            }
        }
    }
}
#pragma warning restore 1591
