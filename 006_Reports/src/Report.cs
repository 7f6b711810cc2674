/*
 * Defines, inside the report class, nested Stimulsoft business objects that shape the data a
 * report reads: option entries, status messages, utilization rows, resistor suitability rows and
 * resistor catalog rows. Each container creates its child list in a field initializer, gives that
 * child its typed columns in the container's own constructor, and then adds the child to its
 * BusinessObjects collection, so a child's columns exist only once its parent has been built.
 * Every property getter reads one named column through the base indexer and converts it with
 * StiReport.ChangeType to the property's declared type. The indexer keys have to match the
 * registered column names exactly.
 */
using Stimulsoft.Report;

namespace Reports {
    public partial class Report : StiReport {
        public partial class FreqConvDevicePropertiesDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
            public partial class DetailsAndOptionsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                public partial class OptionWMlfbsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                    /// <summary>
                    /// No constructor here registers columns for this object, so its five getters
                    /// depend on the bound data carrying fields with exactly these names; a
                    /// misspelled key compiles without error and only shows up when the report
                    /// reads it.
                    /// </summary>
                    public virtual string CollectionName { get { return ((string)(StiReport.ChangeType(this["CollectionName"], typeof(string), true))); } }
                    
                    public virtual string GroupName { get { return ((string)(StiReport.ChangeType(this["GroupName"], typeof(string), true))); } }
                    
                    public virtual string Name { get { return ((string)(StiReport.ChangeType(this["Name"], typeof(string), true))); } }
                    
                    public virtual string Value { get { return ((string)(StiReport.ChangeType(this["Value"], typeof(string), true))); } }
                    
                    public virtual string Mlfb { get { return ((string)(StiReport.ChangeType(this["Mlfb"], typeof(string), true))); } }
                    
                }
            } 
            /// <summary>
            /// A container with one scalar, DetailsLabel, and one child list, MessageList, whose
            /// six columns are defined in this constructor rather than in the child class.
            /// </summary>
            public class DeviceStatusMessagesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                /// <summary>
                /// In C#, field initializers run before the constructor body, so MessageList
                /// already exists when the body adds columns to it. Assigning a new instance to
                /// this public field later would leave an object that has no columns and is not in
                /// BusinessObjects.
                /// </summary>
                public MessageListBusinessObject MessageList = new MessageListBusinessObject();
                
                /// <summary>
                /// The identifier string passed to the base differs from every other one in this
                /// code, and the name DeviceStatusMessages is passed twice.
                /// </summary>
                public DeviceStatusMessagesBusinessObject() : 
                        base("", "DeviceStatusMessages", "DeviceStatusMessages", "b417c935483c4e4394c10c2e80365797", null) {
                    // Icon is the only byte[] column in this list. Created is declared as a
                    // string, not a date, so the report receives it as text and nothing here
                    // parses it.
                    this.MessageList.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Label", "Label", "Label", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Icon", "Icon", "Icon", typeof(byte[])),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Details", "Details", "Details", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Type", "Type", "Type", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Source", "Source", "Source", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Created", "Created", "Created", typeof(string))});
                    // The child is added only after its columns are set, so it enters the
                    // collection complete. The parent can then reach the list both through this
                    // field and through BusinessObjects.
                    this.BusinessObjects.Add(this.MessageList);
                }
                
                /// <summary>
                /// A value on the container itself rather than on a message row, read through the
                /// same indexer and ChangeType path as the list columns.
                /// </summary>
                public virtual string DetailsLabel { get { return ((string)(StiReport.ChangeType(this["DetailsLabel"], typeof(string), true))); } }
                
                /// <summary>
                /// Its constructor registers no columns, so an instance created on its own, outside
                /// DeviceStatusMessagesBusinessObject, has no columns for these getters to read.
                /// </summary>
                public class MessageListBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                    public MessageListBusinessObject() : 
                            base("", "MessageList", "MessageList", "1ddaf89615764b8f8edb4a8806355d49", null) {
                    }
                    
                    /// <summary>
                    /// Each key in the getters below must match a column name added in the parent's
                    /// constructor. Renaming a column in one place and not the other breaks the
                    /// lookup without a compile error.
                    /// </summary>
                    public virtual string Label { get { return ((string)(StiReport.ChangeType(this["Label"], typeof(string), true))); } }
                    
                    /// <summary>
                    /// The getter converts to byte[] because the Icon column was registered with
                    /// typeof(byte[]); changing one type without the other gives a mismatch.
                    /// </summary>
                    public virtual byte[] Icon { get { return ((byte[])(StiReport.ChangeType(this["Icon"], typeof(byte[]), true))); } }
                    
                    public virtual string Details { get { return ((string)(StiReport.ChangeType(this["Details"], typeof(string), true))); } }
                    
                    public virtual string Type { get { return ((string)(StiReport.ChangeType(this["Type"], typeof(string), true))); } }
                    
                    public virtual string Source { get { return ((string)(StiReport.ChangeType(this["Source"], typeof(string), true))); } }
                    
                    public virtual string Created { get { return ((string)(StiReport.ChangeType(this["Created"], typeof(string), true))); } }
                }
            } 
            /// <summary>
            /// A container with two child lists, DataList and DataRows, which get identical
            /// five-column layouts, plus a HeaderText scalar.
            /// </summary>
            public class UtilizationBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                /// <summary>
                /// Both lists are created by field initializers before the constructor body runs,
                /// so the body can configure them directly.
                /// </summary>
                public DataListBusinessObject DataList = new DataListBusinessObject();
                
                public DataRowsBusinessObject DataRows = new DataRowsBusinessObject();
                
                public UtilizationBusinessObject() : 
                        base("", "Utilization", "Utilization", "733c01ade36e4b4997cf16497923fb71", null) {
                    // This column set duplicates the one given to DataRows below, and the two
                    // child classes expose the same five properties. A change to one layout has to
                    // be repeated in the other to keep them aligned.
                    this.DataList.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("ActualValue", "ActualValue", "ActualValue", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("LimitValue", "LimitValue", "LimitValue", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Unit", "Unit", "Unit", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("StatusIcon", "StatusIcon", "StatusIcon", typeof(byte[]))});
                    // DataList is added before DataRows, which fixes their order within
                    // BusinessObjects.
                    this.BusinessObjects.Add(this.DataList);
                    this.DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("ActualValue", "ActualValue", "ActualValue", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("LimitValue", "LimitValue", "LimitValue", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Unit", "Unit", "Unit", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("StatusIcon", "StatusIcon", "StatusIcon", typeof(byte[]))});
                    this.BusinessObjects.Add(this.DataRows);
                }
                
                /// <summary>
                /// A scalar on the container rather than on a row.
                /// </summary>
                public virtual string HeaderText { get { return ((string)(StiReport.ChangeType(this["HeaderText"], typeof(string), true))); } }
                
                /// <summary>
                /// Its member names are the same as DataRowsBusinessObject's, but it is a separate
                /// type with its own identifier string.
                /// </summary>
                public class DataListBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                    public DataListBusinessObject() : 
                            base("", "DataList", "DataList", "da8b0ab3f1d340ba8a08f52b0acb68a0", null) {
                    }
                    
                    public virtual string Name { get { return ((string)(StiReport.ChangeType(this["Name"], typeof(string), true))); } }
                    
                    public virtual string ActualValue { get { return ((string)(StiReport.ChangeType(this["ActualValue"], typeof(string), true))); } }
                    
                    public virtual string LimitValue { get { return ((string)(StiReport.ChangeType(this["LimitValue"], typeof(string), true))); } }
                    
                    public virtual string Unit { get { return ((string)(StiReport.ChangeType(this["Unit"], typeof(string), true))); } }
                    
                    /// <summary>
                    /// The only non-string column in this list. It converts to byte[] to match the
                    /// typeof(byte[]) registration in the parent.
                    /// </summary>
                    public virtual byte[] StatusIcon { get { return ((byte[])(StiReport.ChangeType(this["StatusIcon"], typeof(byte[]), true))); } }
                }
                
                /// <summary>
                /// Because this class is nested inside UtilizationBusinessObject, it is a different
                /// type from the two other classes named DataRowsBusinessObject further down, and
                /// each has its own identifier string.
                /// </summary>
                public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                    public DataRowsBusinessObject() : 
                            base("", "DataRows", "DataRows", "e5ea729293f147f6a4f633b14a337cf8", null) {
                    }
                    
                    public virtual string Name { get { return ((string)(StiReport.ChangeType(this["Name"], typeof(string), true))); } }
                    
                    /// <summary>
                    /// ActualValue and LimitValue are both strings, so nothing in this code parses
                    /// them or compares one against the other.
                    /// </summary>
                    public virtual string ActualValue { get { return ((string)(StiReport.ChangeType(this["ActualValue"], typeof(string), true))); } }
                    
                    public virtual string LimitValue { get { return ((string)(StiReport.ChangeType(this["LimitValue"], typeof(string), true))); } }
                    
                    public virtual string Unit { get { return ((string)(StiReport.ChangeType(this["Unit"], typeof(string), true))); } }
                    
                    public virtual byte[] StatusIcon { get { return ((byte[])(StiReport.ChangeType(this["StatusIcon"], typeof(byte[]), true))); } }
                }
            }
            
            /// <summary>
            /// Uses the same five-column row layout as the Utilization lists but holds only one
            /// child list.
            /// </summary>
            public class BreakingResistorSuitabilityBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                public DataRowsBusinessObject DataRows = new DataRowsBusinessObject();
                
                public BreakingResistorSuitabilityBusinessObject() : 
                        base("", "BreakingResistorSuitability", "BreakingResistorSuitability", "b07e65ae4df848b8929927fe1618fe08", null) {
                    // These columns are repeated here rather than shared with the Utilization
                    // containers, so each copy has to be edited on its own.
                    this.DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("ActualValue", "ActualValue", "ActualValue", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("LimitValue", "LimitValue", "LimitValue", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Unit", "Unit", "Unit", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("StatusIcon", "StatusIcon", "StatusIcon", typeof(byte[]))});
                    // Adding DataRows to BusinessObjects after its columns exist is what makes the
                    // list reachable from this container.
                    this.BusinessObjects.Add(this.DataRows);
                }
                
                /// <summary>
                /// A scalar on the container rather than on a row.
                /// </summary>
                public virtual string HeaderText { get { return ((string)(StiReport.ChangeType(this["HeaderText"], typeof(string), true))); } }
                
                /// <summary>
                /// This is its own nested type, distinct from the other DataRowsBusinessObject
                /// classes, and its own constructor registers no columns.
                /// </summary>
                public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                    public DataRowsBusinessObject() : 
                            base("", "DataRows", "DataRows", "ebc38af0aac24eed86411eee61f36a78", null) {
                    }
                    
                    public virtual string Name { get { return ((string)(StiReport.ChangeType(this["Name"], typeof(string), true))); } }
                    
                    public virtual string ActualValue { get { return ((string)(StiReport.ChangeType(this["ActualValue"], typeof(string), true))); } }
                    
                    public virtual string LimitValue { get { return ((string)(StiReport.ChangeType(this["LimitValue"], typeof(string), true))); } }
                    
                    public virtual string Unit { get { return ((string)(StiReport.ChangeType(this["Unit"], typeof(string), true))); } }
                    
                    /// <summary>
                    /// The key and the byte[] type must match the StatusIcon column registered in
                    /// the constructor above.
                    /// </summary>
                    public virtual byte[] StatusIcon { get { return ((byte[])(StiReport.ChangeType(this["StatusIcon"], typeof(byte[]), true))); } }
                }
            } 
            
            /// <summary>
            /// A catalog container whose rows carry four string columns (Name, Symbol, Value and
            /// DeratedValue) and which also exposes a bool flag and a header.
            /// </summary>
            public class BreakingResistorCatalogDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                public DataRowsBusinessObject DataRows = new DataRowsBusinessObject();
                
                public BreakingResistorCatalogDataBusinessObject() : 
                        base("", "BreakingResistorCatalogData", "BreakingResistorCatalogData", "dc7b1d63da2c4e31bd92e7e2ad2b0f3f", null) {
                    // Unlike the other row lists, this one has no unit or status icon column, so
                    // its getters below differ from theirs.
                    this.DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("DeratedValue", "DeratedValue", "DeratedValue", typeof(string))});
                    this.BusinessObjects.Add(this.DataRows);
                }
                
                /// <summary>
                /// This is the only bool property in this code. ChangeType converts the column to
                /// bool, and the cast then unboxes the returned object.
                /// </summary>
                public virtual bool HasDeratedValues { get { return ((bool)(StiReport.ChangeType(this["HasDeratedValues"], typeof(bool), true))); } }
                
                public virtual string HeaderText { get { return ((string)(StiReport.ChangeType(this["HeaderText"], typeof(string), true))); } }
                
                /// <summary>
                /// Yet another nested DataRowsBusinessObject with its own identifier string; it is
                /// referenced through the DataRows field of the catalog container.
                /// </summary>
                public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                    public DataRowsBusinessObject() : 
                            base("", "DataRows", "DataRows", "bc6f47336df0452ab27bd7012c024692", null) {
                    }
                    
                    public virtual string Name { get { return ((string)(StiReport.ChangeType(this["Name"], typeof(string), true))); } }
                    
                    public virtual string Symbol { get { return ((string)(StiReport.ChangeType(this["Symbol"], typeof(string), true))); } }
                    
                    public virtual string Value { get { return ((string)(StiReport.ChangeType(this["Value"], typeof(string), true))); } }
                    
                    /// <summary>
                    /// DeratedValue is read as text like the other columns, and nothing in this
                    /// class ties it to the parent's HasDeratedValues flag.
                    /// </summary>
                    public virtual string DeratedValue { get { return ((string)(StiReport.ChangeType(this["DeratedValue"], typeof(string), true))); } }
                }
            }
        }
    }
}
