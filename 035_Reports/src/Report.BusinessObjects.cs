/*
 * Builds the nested data schema that a Stimulsoft report binds against. At the top is a
 * LoadFeederProperties business object whose children describe the electrical load, the feeder,
 * the devices and an infobox, and the electrical load in turn holds a set of settings tables, each
 * with a Rows child that has two string values. Each constructor creates its children, fills their
 * column lists and registers them in its own BusinessObjects collection, so constructing the top
 * object builds the whole tree. A child's columns are declared by its parent, while the child's
 * typed properties read those same columns back through the indexer and StiReport.ChangeType, so
 * every name used in a getter must match the name given in the parent's AddRange call. Compiler
 * warning 1591, for public members without XML documentation, is turned off for the file and
 * restored at its end.
 */
#pragma warning disable 1591

#region Designer generated code

namespace Reports {
    using Stimulsoft.Base;
    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Dictionary;
    using System.ComponentModel;
    
    
    public partial class Report : Stimulsoft.Report.StiReport {
        public partial class LoadFeederPropertiesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
            /// <summary>
            /// This is the only object here whose base call passes a non-empty first argument. The
            /// nested objects below pass an empty string there. The literal identifier strings are
            /// passed through unchanged.
            /// </summary>
            public LoadFeederPropertiesBusinessObject() : 
                    base("LoadFeederProperties", "LoadFeederProperties", "LoadFeederProperties", "573cec2be7ea49ffb474338a9293c122", null) {
                // Each of the four children goes through the same three steps: construct, add
                // columns, register. The field must be assigned first because AddRange is reached
                // through it, and calling Columns on a still-null field would throw
                // NullReferenceException.
                this.ElectricalLoadProperties = new ElectricalLoadPropertiesBusinessObject();
                // Declares a byte[] column and a string column for the child.
                // ElectricalLoadPropertiesBusinessObject reads them back through its LoadSymbol
                // and Name getters, so the names here and there must match exactly.
                this.ElectricalLoadProperties.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("LoadSymbol", "LoadSymbol", "LoadSymbol", typeof(byte[]), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null)});
                // The instance registered here is the same one held in the field. Columns added
                // through the field are therefore the columns of the object in BusinessObjects.
                this.BusinessObjects.Add(this.ElectricalLoadProperties);
                this.FeederProperties = new FeederPropertiesBusinessObject();
                // FeederProperties gets three columns: SLD as byte[] and two strings. They are
                // added in the order they appear in the array.
                this.FeederProperties.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("SLD", "SLD", "SLD", typeof(byte[]), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("SingleLineDiagramSectionName", "SingleLineDiagramSectionName", "SingleLineDiagramSectionName", typeof(string), null)});
                // Registered second, after ElectricalLoadProperties, because the Add calls run in
                // constructor order.
                this.BusinessObjects.Add(this.FeederProperties);
                this.Devices = new DevicesBusinessObject();
                // Devices declares a single string column, the fewest of the four children.
                this.Devices.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null)});
                this.BusinessObjects.Add(this.Devices);
                this.Infobox = new InfoboxBusinessObject();
                // Infobox pairs a Name string with a View byte[] column. It is the fourth and last
                // child registered, after ElectricalLoadProperties, FeederProperties and Devices.
                this.Infobox.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("View", "View", "View", typeof(byte[]), null)});
                this.BusinessObjects.Add(this.Infobox);
            }
            /// <summary>
            /// Reads Name for the current item through the indexer. StiReport.ChangeType's result
            /// is then cast to string, so a null passes through as null, while a non-string result
            /// would make the cast throw InvalidCastException.
            /// </summary>
            public virtual string Name {
                get {
                    return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(string), true)));
                }
            }
            /// <summary>
            /// Follows the same pattern as Name but reads the "Bookmark" key. This constructor
            /// configures only its children's columns and none for the object itself.
            /// </summary>
            public virtual string Bookmark {
                get {
                    return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Bookmark"], typeof(string), true)));
                }
            }
            /// <summary>
            /// The four child fields are public and set once in the constructor. Assigning a new
            /// instance later would not update BusinessObjects, which keeps the instance added at
            /// construction.
            /// </summary>
            public Report.LoadFeederPropertiesBusinessObject.ElectricalLoadPropertiesBusinessObject ElectricalLoadProperties;
            public Report.LoadFeederPropertiesBusinessObject.FeederPropertiesBusinessObject FeederProperties;
            public Report.LoadFeederPropertiesBusinessObject.DevicesBusinessObject Devices;
            public Report.LoadFeederPropertiesBusinessObject.InfoboxBusinessObject Infobox;
            public partial class ElectricalLoadPropertiesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                /// <summary>
                /// Because this is a nested object, the first base argument is empty. The
                /// constructor builds ten settings tables, gives each one a string column named
                /// SettingsName, and then registers it.
                /// </summary>
                public ElectricalLoadPropertiesBusinessObject() : 
                        base("", "ElectricalLoadProperties", "ElectricalLoadProperties", "63e15d70d8e1434c86a39406dc8ef0ec", null) {
                    // Each table goes through construct, add SettingsName, register. The table's
                    // own SettingsName getter reads this column, so the column is declared here in
                    // the parent rather than in the table's constructor.
                    this.InfeedSettingsTable = new InfeedSettingsTableBusinessObject();
                    this.InfeedSettingsTable.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("SettingsName", "SettingsName", "SettingsName", typeof(string), null)});
                    this.BusinessObjects.Add(this.InfeedSettingsTable);
                    // Same steps as the first table. Only the field and the class differ.
                    this.ElectricalLoadSettingsTable = new ElectricalLoadSettingsTableBusinessObject();
                    this.ElectricalLoadSettingsTable.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("SettingsName", "SettingsName", "SettingsName", typeof(string), null)});
                    this.BusinessObjects.Add(this.ElectricalLoadSettingsTable);
                    this.CableCharacteristicsOutsideTable = new CableCharacteristicsOutsideTableBusinessObject();
                    this.CableCharacteristicsOutsideTable.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("SettingsName", "SettingsName", "SettingsName", typeof(string), null)});
                    this.BusinessObjects.Add(this.CableCharacteristicsOutsideTable);
                    this.ElectricalLoadAdvancedSettingsTable = new ElectricalLoadAdvancedSettingsTableBusinessObject();
                    this.ElectricalLoadAdvancedSettingsTable.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("SettingsName", "SettingsName", "SettingsName", typeof(string), null)});
                    this.BusinessObjects.Add(this.ElectricalLoadAdvancedSettingsTable);
                    // The spelling ParameterPeriodecIntermittentOperationTable appears in the
                    // field, the class name and the base-call literal alike. Changing it in one
                    // place without the others breaks that match.
                    this.ParameterPeriodecIntermittentOperationTable = new ParameterPeriodecIntermittentOperationTableBusinessObject();
                    this.ParameterPeriodecIntermittentOperationTable.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("SettingsName", "SettingsName", "SettingsName", typeof(string), null)});
                    this.BusinessObjects.Add(this.ParameterPeriodecIntermittentOperationTable);
                    // Five SoftStarter tables follow in a row: basic config, motor, load type, app
                    // param and additional func. Each gets the same single SettingsName column as
                    // the tables before it.
                    this.SoftStarterBasicConfigTable = new SoftStarterBasicConfigTableBusinessObject();
                    this.SoftStarterBasicConfigTable.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("SettingsName", "SettingsName", "SettingsName", typeof(string), null)});
                    this.BusinessObjects.Add(this.SoftStarterBasicConfigTable);
                    this.SoftStarterMotorTable = new SoftStarterMotorTableBusinessObject();
                    this.SoftStarterMotorTable.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("SettingsName", "SettingsName", "SettingsName", typeof(string), null)});
                    this.BusinessObjects.Add(this.SoftStarterMotorTable);
                    this.SoftStarterLoadTypeTable = new SoftStarterLoadTypeTableBusinessObject();
                    this.SoftStarterLoadTypeTable.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("SettingsName", "SettingsName", "SettingsName", typeof(string), null)});
                    this.BusinessObjects.Add(this.SoftStarterLoadTypeTable);
                    this.SoftStarterAppParamTable = new SoftStarterAppParamTableBusinessObject();
                    this.SoftStarterAppParamTable.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("SettingsName", "SettingsName", "SettingsName", typeof(string), null)});
                    this.BusinessObjects.Add(this.SoftStarterAppParamTable);
                    this.SoftStarterAdditionalFuncTable = new SoftStarterAdditionalFuncTableBusinessObject();
                    this.SoftStarterAdditionalFuncTable.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("SettingsName", "SettingsName", "SettingsName", typeof(string), null)});
                    // Registers the tenth and last table, so the ten appear in BusinessObjects in
                    // the order they were built above.
                    this.BusinessObjects.Add(this.SoftStarterAdditionalFuncTable);
                }
                /// <summary>
                /// Casts ChangeType's result to byte[], matching the byte[] type the parent
                /// declared for LoadSymbol. A value of another type would make the cast throw
                /// InvalidCastException.
                /// </summary>
                public virtual byte[] LoadSymbol {
                    get {
                        return ((byte[])(Stimulsoft.Report.StiReport.ChangeType(this["LoadSymbol"], typeof(byte[]), true)));
                    }
                }
                /// <summary>
                /// Reads the Name column that LoadFeederPropertiesBusinessObject declares for this
                /// child. It is a separate property from that parent's own Name, which reads the
                /// parent's item.
                /// </summary>
                public virtual string Name {
                    get {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(string), true)));
                    }
                }
                /// <summary>
                /// Ten public table fields follow, one per settings table. Each is assigned once in
                /// the constructor above, before its columns are added.
                /// </summary>
                public Report.LoadFeederPropertiesBusinessObject.ElectricalLoadPropertiesBusinessObject.InfeedSettingsTableBusinessObject InfeedSettingsTable;
                public Report.LoadFeederPropertiesBusinessObject.ElectricalLoadPropertiesBusinessObject.ElectricalLoadSettingsTableBusinessObject ElectricalLoadSettingsTable;
                public Report.LoadFeederPropertiesBusinessObject.ElectricalLoadPropertiesBusinessObject.CableCharacteristicsOutsideTableBusinessObject CableCharacteristicsOutsideTable;
                public Report.LoadFeederPropertiesBusinessObject.ElectricalLoadPropertiesBusinessObject.ElectricalLoadAdvancedSettingsTableBusinessObject ElectricalLoadAdvancedSettingsTable;
                public Report.LoadFeederPropertiesBusinessObject.ElectricalLoadPropertiesBusinessObject.ParameterPeriodecIntermittentOperationTableBusinessObject ParameterPeriodecIntermittentOperationTable;
                public Report.LoadFeederPropertiesBusinessObject.ElectricalLoadPropertiesBusinessObject.SoftStarterBasicConfigTableBusinessObject SoftStarterBasicConfigTable;
                public Report.LoadFeederPropertiesBusinessObject.ElectricalLoadPropertiesBusinessObject.SoftStarterMotorTableBusinessObject SoftStarterMotorTable;
                public Report.LoadFeederPropertiesBusinessObject.ElectricalLoadPropertiesBusinessObject.SoftStarterLoadTypeTableBusinessObject SoftStarterLoadTypeTable;
                public Report.LoadFeederPropertiesBusinessObject.ElectricalLoadPropertiesBusinessObject.SoftStarterAppParamTableBusinessObject SoftStarterAppParamTable;
                public Report.LoadFeederPropertiesBusinessObject.ElectricalLoadPropertiesBusinessObject.SoftStarterAdditionalFuncTableBusinessObject SoftStarterAdditionalFuncTable;
                /// <summary>
                /// Each settings table class keeps its Rows child in a field and builds it in the
                /// constructor, declaring Value1 and Value2 as string columns. It reads its own
                /// SettingsName column, which its parent declared.
                /// </summary>
                public class InfeedSettingsTableBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                    /// <summary>
                    /// Null until the constructor below assigns it.
                    /// </summary>
                    public Report.LoadFeederPropertiesBusinessObject.ElectricalLoadPropertiesBusinessObject.InfeedSettingsTableBusinessObject.RowsBusinessObject Rows;
                    public InfeedSettingsTableBusinessObject() : 
                            base("", "InfeedSettingsTable", "InfeedSettingsTable", "6df292ebb4a046b5bb3685ad88348c94", null) {
                        // A value is reached in four hops, for example
                        // LoadFeederProperties.ElectricalLoadProperties.InfeedSettingsTable.Rows.Value1.
                        // Each hop is a field set by the constructor one level up.
                        this.Rows = new RowsBusinessObject();
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value1", "Value1", "Value1", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value2", "Value2", "Value2", typeof(string), null)});
                        this.BusinessObjects.Add(this.Rows);
                    }
                    /// <summary>
                    /// Reads SettingsName for this table's current item. The column comes from the
                    /// AddRange call in ElectricalLoadPropertiesBusinessObject, not from this
                    /// constructor.
                    /// </summary>
                    public virtual string SettingsName {
                        get {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SettingsName"], typeof(string), true)));
                        }
                    }
                    /// <summary>
                    /// RowsBusinessObject is nested in each table class, so each table's Rows is a
                    /// distinct type despite the shared name. Its constructor adds no children,
                    /// which makes it a leaf of the tree.
                    /// </summary>
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                        public RowsBusinessObject() : 
                                base("", "Rows", "Rows", "7294666f761e4c63bcce48adb7eb62eb", null) {
                        }
                        /// <summary>
                        /// Value1 and Value2 read the two string columns that the enclosing table's
                        /// constructor declared for Rows.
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
                /// Same layout as InfeedSettingsTableBusinessObject: a Rows child with Value1 and
                /// Value2, plus a SettingsName getter. Only the base-call literals differ.
                /// </summary>
                public class ElectricalLoadSettingsTableBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                    public Report.LoadFeederPropertiesBusinessObject.ElectricalLoadPropertiesBusinessObject.ElectricalLoadSettingsTableBusinessObject.RowsBusinessObject Rows;
                    public ElectricalLoadSettingsTableBusinessObject() : 
                            base("", "ElectricalLoadSettingsTable", "ElectricalLoadSettingsTable", "0c6043b905d1481c883bfa13fce1a06d", null) {
                        this.Rows = new RowsBusinessObject();
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value1", "Value1", "Value1", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value2", "Value2", "Value2", typeof(string), null)});
                        this.BusinessObjects.Add(this.Rows);
                    }
                    /// <summary>
                    /// Reads the SettingsName column declared for this table in
                    /// ElectricalLoadPropertiesBusinessObject.
                    /// </summary>
                    public virtual string SettingsName {
                        get {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SettingsName"], typeof(string), true)));
                        }
                    }
                    /// <summary>
                    /// A Rows type of its own, distinct from the one in
                    /// InfeedSettingsTableBusinessObject. A reference from outside must name the
                    /// enclosing table to pick the right one, as the field type above does.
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
                /// Same pattern again: Rows with Value1 and Value2, and SettingsName read from the
                /// column the parent declared.
                /// </summary>
                public class CableCharacteristicsOutsideTableBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                    public Report.LoadFeederPropertiesBusinessObject.ElectricalLoadPropertiesBusinessObject.CableCharacteristicsOutsideTableBusinessObject.RowsBusinessObject Rows;
                    public CableCharacteristicsOutsideTableBusinessObject() : 
                            base("", "CableCharacteristicsOutsideTable", "CableCharacteristicsOutsideTable", "743bd25730b44eb79ed0d0240ac70df0", null) {
                        this.Rows = new RowsBusinessObject();
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value1", "Value1", "Value1", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value2", "Value2", "Value2", typeof(string), null)});
                        this.BusinessObjects.Add(this.Rows);
                    }
                    public virtual string SettingsName {
                        get {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SettingsName"], typeof(string), true)));
                        }
                    }
                    /// <summary>
                    /// Leaf object whose two getters read the columns added by the
                    /// CableCharacteristicsOutsideTableBusinessObject constructor.
                    /// </summary>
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
                /// Follows the settings-table pattern, but its base call, and that of its Rows,
                /// passes a second non-null identifier as the last argument where most objects here
                /// pass null.
                /// </summary>
                public class ElectricalLoadAdvancedSettingsTableBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                    public Report.LoadFeederPropertiesBusinessObject.ElectricalLoadPropertiesBusinessObject.ElectricalLoadAdvancedSettingsTableBusinessObject.RowsBusinessObject Rows;
                    public ElectricalLoadAdvancedSettingsTableBusinessObject() : 
                            base("", "ElectricalLoadAdvancedSettingsTable", "ElectricalLoadAdvancedSettingsTable", "402eb46112ff4f47ab5bdba883f5a5d0", "687b55cd069841e5ae571a88c5b04d0f") {
                        this.Rows = new RowsBusinessObject();
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value1", "Value1", "Value1", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value2", "Value2", "Value2", typeof(string), null)});
                        this.BusinessObjects.Add(this.Rows);
                    }
                    public virtual string SettingsName {
                        get {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SettingsName"], typeof(string), true)));
                        }
                    }
                    /// <summary>
                    /// Like its enclosing table, this Rows passes a non-null last base argument.
                    /// Its Value1 and Value2 getters follow the usual pattern.
                    /// </summary>
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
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
                /// The Rows child and SettingsName getter follow the same pattern as the tables
                /// before it. Only the identifiers in the base call differ.
                /// </summary>
                public class ParameterPeriodecIntermittentOperationTableBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                    public Report.LoadFeederPropertiesBusinessObject.ElectricalLoadPropertiesBusinessObject.ParameterPeriodecIntermittentOperationTableBusinessObject.RowsBusinessObject Rows;
                    public ParameterPeriodecIntermittentOperationTableBusinessObject() : 
                            base("", "ParameterPeriodecIntermittentOperationTable", "ParameterPeriodecIntermittentOperationTable", "4463000356ee43e8b62b89dbc7586c6f", null) {
                        this.Rows = new RowsBusinessObject();
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value1", "Value1", "Value1", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value2", "Value2", "Value2", typeof(string), null)});
                        this.BusinessObjects.Add(this.Rows);
                    }
                    public virtual string SettingsName {
                        get {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SettingsName"], typeof(string), true)));
                        }
                    }
                    /// <summary>
                    /// Leaf object whose columns come from the
                    /// ParameterPeriodecIntermittentOperationTableBusinessObject constructor.
                    /// </summary>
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
                /// Like the advanced settings table, this class and its Rows pass a non-null last
                /// base argument. The columns and getters are unchanged.
                /// </summary>
                public class SoftStarterBasicConfigTableBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                    public Report.LoadFeederPropertiesBusinessObject.ElectricalLoadPropertiesBusinessObject.SoftStarterBasicConfigTableBusinessObject.RowsBusinessObject Rows;
                    public SoftStarterBasicConfigTableBusinessObject() : 
                            base("", "SoftStarterBasicConfigTable", "SoftStarterBasicConfigTable", "377e47f3b814442e845368fbd1d4be4b", "84805826af574eedb8f5d6aa8a9565bd") {
                        this.Rows = new RowsBusinessObject();
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value1", "Value1", "Value1", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value2", "Value2", "Value2", typeof(string), null)});
                        this.BusinessObjects.Add(this.Rows);
                    }
                    public virtual string SettingsName {
                        get {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SettingsName"], typeof(string), true)));
                        }
                    }
                    /// <summary>
                    /// Its Value1 and Value2 read the two string columns that
                    /// SoftStarterBasicConfigTableBusinessObject adds.
                    /// </summary>
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                        public RowsBusinessObject() : 
                                base("", "Rows", "Rows", "29975e50511c4f62ab74ec95f5ead6fa", "e97e1ed5640c4c818ba50796376c2f2b") {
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
                /// Also passes a non-null last base argument, for both the table and its Rows. Its
                /// structure matches the other settings tables.
                /// </summary>
                public class SoftStarterMotorTableBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                    public Report.LoadFeederPropertiesBusinessObject.ElectricalLoadPropertiesBusinessObject.SoftStarterMotorTableBusinessObject.RowsBusinessObject Rows;
                    public SoftStarterMotorTableBusinessObject() : 
                            base("", "SoftStarterMotorTable", "SoftStarterMotorTable", "275dc9efae7c48e4a673d61e9eaf3464", "6b35d09d393743e4b2b875d7a2685585") {
                        this.Rows = new RowsBusinessObject();
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value1", "Value1", "Value1", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value2", "Value2", "Value2", typeof(string), null)});
                        this.BusinessObjects.Add(this.Rows);
                    }
                    public virtual string SettingsName {
                        get {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SettingsName"], typeof(string), true)));
                        }
                    }
                    /// <summary>
                    /// Leaf object whose two string getters read the columns declared by the
                    /// SoftStarterMotorTableBusinessObject constructor.
                    /// </summary>
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                        public RowsBusinessObject() : 
                                base("", "Rows", "Rows", "5837db93db5642a1acec2bfab486ebd4", "bd9a64b46af345f68cb31e7f46828abd") {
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
                public partial class SoftStarterLoadTypeTableBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                    /// <summary>
                    /// Unlike the fields in the other table classes, this one uses the short name
                    /// RowsBusinessObject. C# resolves that name starting from this class's own
                    /// nested types, so it names this table's Rows type rather than another
                    /// table's.
                    /// </summary>
                    public RowsBusinessObject Rows;
                }
            }
        }
    }
}

#endregion Designer generated code

#pragma warning restore 1591
