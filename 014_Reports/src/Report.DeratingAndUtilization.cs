/*
 * Defines a tree of Stimulsoft business objects that describes the data a report reads for
 * derating, device status, options, charts, inertia ratio, and motor and gearbox utilization. Each
 * constructor creates its child business objects and gives each child a list of StiDataColumn
 * entries, each a name and a CLR type. It then adds that child to its own BusinessObjects
 * collection and keeps it in a public field. Every property is read-only: it looks up its value in
 * the indexer by a column name and converts it with StiReport.ChangeType to the declared type. The
 * column name strings registered in a parent constructor must match the strings the child's
 * properties read. Repeated names such as Comparer, Keys, Values and DataRows are separate nested
 * types, scoped by the class that contains them.
 */
namespace Reports 
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Drawing.Printing;
    using System.Drawing.Design;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Components;
    
    public partial class Report : Stimulsoft.Report.StiReport
    {
        public partial class RotaryMotorDevicePropertiesDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
        {
            public partial class OperatingConditionsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public partial class DataDictionaryBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Builds three children in a fixed sequence: Comparer, then Keys, then Values.
                    /// Keys and Values each get a string Data column and an int Count column before
                    /// they are added to BusinessObjects. This constructor registers no columns on
                    /// DataDictionary itself, even though it exposes Key, Value, Count and Item
                    /// below.
                    /// </summary>
                    public DataDictionaryBusinessObject() : 
                            base("", "DataDictionary", "DataDictionary", "fb8a104244c846508e1760ca87aa51f3", null)
                    {
                        // Comparer is registered as a child but receives no columns. It exposes
                        // only its name in the tree.
                        this.Comparer = new ComparerBusinessObject();
                        this.BusinessObjects.Add(this.Comparer);
                        this.Keys = new KeysBusinessObject();
                        // The strings "Data" and "Count" here are the same keys that
                        // KeysBusinessObject.Data and KeysBusinessObject.Count pass to the
                        // indexer, so a rename has to be made on both sides.
                        this.Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null)});
                        // Keys is added only after its columns are attached, so it enters the
                        // collection already carrying its full two-column layout.
                        this.BusinessObjects.Add(this.Keys);
                        this.Values = new ValuesBusinessObject();
                        // Values gets the same two columns as Keys, with Data as a string and
                        // Count as an int. It is still a separate nested type with its own key
                        // string.
                        this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null)});
                        // After this line, BusinessObjects holds three children in this order:
                        // Comparer, Keys, Values.
                        this.BusinessObjects.Add(this.Values);
                    }
                    
                    /// <summary>
                    /// Reads the "Key" entry of the current record and converts it to string.
                    /// Value, Count and Item below follow the same lookup-then-convert pattern,
                    /// each with its own name and target type.
                    /// </summary>
                    public virtual string Key
                    {
                        get
                        {
                            // The indexer name must match the column name exactly, since this
                            // string is the only link between the property and its data.
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Key"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Same pattern as Key, reading the "Value" entry as a string.
                    /// </summary>
                    public virtual string Value
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Converts the "Count" entry to int with typeof(int), and then unboxes the
                    /// result with an int cast.
                    /// </summary>
                    public virtual int Count
                    {
                        get
                        {
                            return ((int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Reads "Item" as a string. This name is not among the columns that this
                    /// constructor registers on its children.
                    /// </summary>
                    public virtual string Item
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Item"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Declares no properties. The base call gives it the name "Comparer" and a key
                    /// string that differs from the other Comparer types in this tree.
                    /// </summary>
                    public class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public ComparerBusinessObject() : 
                                base("", "Comparer", "Comparer", "92827c1ad77348628fc0af5277304d69", null)
                        {
                        }
                    }
                    
                    /// <summary>
                    /// Typed access to the Data and Count columns that the DataDictionary
                    /// constructor attaches to this child.
                    /// </summary>
                    public class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public KeysBusinessObject() : 
                                base("", "Keys", "Keys", "9118317f9ee848f18c473bfd13ee5c8f", null)
                        {
                        }
                        
                        /// <summary>
                        /// Returns the "Data" column of the current Keys record as a string.
                        /// </summary>
                        public virtual string Data
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Data"], typeof(string), true)));
                            }
                        }
                        
                        /// <summary>
                        /// Returns the "Count" column as an int, the type under which the parent
                        /// registered it.
                        /// </summary>
                        public virtual int Count
                        {
                            get
                            {
                                return ((int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true)));
                            }
                        }
                    }
                    
                    /// <summary>
                    /// Mirrors KeysBusinessObject, with the same two accessors over the columns
                    /// registered for Values.
                    /// </summary>
                    public class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public ValuesBusinessObject() : 
                                base("", "Values", "Values", "3b413ab4d1f84d5791476d6bee80a34d", null)
                        {
                        }
                        
                        /// <summary>
                        /// Returns the "Data" column of the current Values record as a string.
                        /// </summary>
                        public virtual string Data
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Data"], typeof(string), true)));
                            }
                        }
                        
                        /// <summary>
                        /// Returns the "Count" column of the current Values record as an int.
                        /// </summary>
                        public virtual int Count
                        {
                            get
                            {
                                return ((int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true)));
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Holds one child, OptionWMlfbs, with five string columns, plus a HeaderText value
            /// that is read from this object's own record.
            /// </summary>
            public class DetailsAndOptionsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Refers to the same instance that the constructor adds to BusinessObjects.
                /// </summary>
                public OptionWMlfbsBusinessObject OptionWMlfbs;
                /// <summary>
                /// Creates OptionWMlfbs, attaches its columns, and then adds it, so the child is
                /// registered with its complete layout.
                /// </summary>
                public DetailsAndOptionsBusinessObject() : 
                        base("", "DetailsAndOptions", "DetailsAndOptions", "b735744b51c847308e19304f82767f23", null)
                {
                    this.OptionWMlfbs = new OptionWMlfbsBusinessObject();
                    // All five columns are strings: CollectionName, GroupName, Name, Value and
                    // Mlfb. Their names match the five accessors of OptionWMlfbsBusinessObject one
                    // for one.
                    this.OptionWMlfbs.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("CollectionName", "CollectionName", "CollectionName", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("GroupName", "GroupName", "GroupName", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Mlfb", "Mlfb", "Mlfb", typeof(string), null)});
                    this.BusinessObjects.Add(this.OptionWMlfbs);
                }
                
                /// <summary>
                /// Reads "HeaderText" from this object's indexer. No column of that name is added
                /// in this constructor.
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true)));
                    }
                }
                
                /// <summary>
                /// One accessor per column registered in the parent constructor. Each one converts
                /// its entry to string.
                /// </summary>
                public class OptionWMlfbsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public OptionWMlfbsBusinessObject() : 
                            base("", "OptionWMlfbs", "OptionWMlfbs", "228fabd1ef304ad19d0a4a5b5215392d", null)
                    {
                    }
                    
                    /// <summary>
                    /// Returns the "CollectionName" column as a string.
                    /// </summary>
                    public virtual string CollectionName
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["CollectionName"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Returns the "GroupName" column as a string.
                    /// </summary>
                    public virtual string GroupName
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["GroupName"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Returns the "Name" column as a string.
                    /// </summary>
                    public virtual string Name
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Returns the "Value" column as a string.
                    /// </summary>
                    public virtual string Value
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Returns the "Mlfb" column as a string. The name is kept exactly as
                    /// registered.
                    /// </summary>
                    public virtual string Mlfb
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Mlfb"], typeof(string), true)));
                        }
                    }
                }
            }
            
            /// <summary>
            /// Holds a MessageList child with six columns and exposes a DetailsLabel string read
            /// from its own record.
            /// </summary>
            public class DeviceStatusMessagesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Refers to the same MessageList instance that the constructor adds to
                /// BusinessObjects.
                /// </summary>
                public MessageListBusinessObject MessageList;
                public DeviceStatusMessagesBusinessObject() : 
                        base("", "DeviceStatusMessages", "DeviceStatusMessages", "b417c935483c4e4394c10c2e80365797", null)
                {
                    this.MessageList = new MessageListBusinessObject();
                    // Icon is the only byte[] column. Label, Details, Type, Source and Created are
                    // strings, so Created is carried as text rather than as a date type.
                    this.MessageList.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Label", "Label", "Label", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Icon", "Icon", "Icon", typeof(byte[]), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Details", "Details", "Details", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Type", "Type", "Type", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Source", "Source", "Source", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Created", "Created", "Created", typeof(string), null)});
                    this.BusinessObjects.Add(this.MessageList);
                }
                
                /// <summary>
                /// Reads "DetailsLabel" from this object's indexer and converts it to string.
                /// </summary>
                public virtual string DetailsLabel
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["DetailsLabel"], typeof(string), true)));
                    }
                }
                
                /// <summary>
                /// Typed access to the six MessageList columns, in the order they are registered.
                /// </summary>
                public class MessageListBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public MessageListBusinessObject() : 
                            base("", "MessageList", "MessageList", "1ddaf89615764b8f8edb4a8806355d49", null)
                    {
                    }
                    
                    /// <summary>
                    /// Returns the "Label" column as a string.
                    /// </summary>
                    public virtual string Label
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Label"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Converts the "Icon" entry to byte[], matching the column type registered
                    /// above.
                    /// </summary>
                    public virtual byte[] Icon
                    {
                        get
                        {
                            return ((byte[])(Stimulsoft.Report.StiReport.ChangeType(this["Icon"], typeof(byte[]), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Returns the "Details" column as a string.
                    /// </summary>
                    public virtual string Details
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Details"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Returns the "Type" column as a string. The property name shadows nothing
                    /// here because it is an instance property of this nested class.
                    /// </summary>
                    public virtual string Type
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Type"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Returns the "Source" column as a string.
                    /// </summary>
                    public virtual string Source
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Source"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Returns "Created" as a string. Any date ordering would have to parse this
                    /// text.
                    /// </summary>
                    public virtual string Created
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Created"], typeof(string), true)));
                        }
                    }
                }
            }
            
            /// <summary>
            /// Holds two children, Type and DataDictionary. Each has its own nested Comparer, Keys
            /// and Values triple, and these types are distinct from the ones under
            /// OperatingConditions.
            /// </summary>
            public class DeratedDataValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Names the field Type, so inside this class the simple name Type means this field
                /// and not System.Type.
                /// </summary>
                public TypeBusinessObject Type;
                /// <summary>
                /// Refers to DeratedDataValuesBusinessObject.DataDictionaryBusinessObject, the type
                /// declared further down in this class, not the one under OperatingConditions.
                /// </summary>
                public DataDictionaryBusinessObject DataDictionary;
                public DeratedDataValuesBusinessObject() : 
                        base("", "DeratedDataValues", "DeratedDataValues", "176103f740124383971b76fa844da11f", null)
                {
                    // Type is built and registered before DataDictionary, so BusinessObjects holds
                    // them in that order.
                    this.Type = new TypeBusinessObject();
                    // Registers four columns: int Count, string Item, string Key and string Value.
                    // These match the four accessors of TypeBusinessObject.
                    this.Type.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string), null)});
                    this.BusinessObjects.Add(this.Type);
                    this.DataDictionary = new DataDictionaryBusinessObject();
                    // DataDictionary gets only Count and Item, so it has no Key or Value, unlike
                    // the Type child.
                    this.DataDictionary.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(string), null)});
                    this.BusinessObjects.Add(this.DataDictionary);
                }
                
                /// <summary>
                /// Reads "HeaderText" from this object's record as a string.
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true)));
                    }
                }
                
                /// <summary>
                /// Its constructor builds Comparer, Keys and Values. Here Keys and Values carry
                /// only an int Count column, with no Data column.
                /// </summary>
                public class TypeBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public ComparerBusinessObject Comparer;
                    public KeysBusinessObject Keys;
                    public ValuesBusinessObject Values;
                    /// <summary>
                    /// Same three-step build as the other dictionary-like children: create the
                    /// child, attach its columns if it has any, then add it to BusinessObjects.
                    /// </summary>
                    public TypeBusinessObject() : 
                            base("", "Type", "Type", "8ca98d19e36d4b5aa0177f0c8dc50a8e", null)
                    {
                        this.Comparer = new ComparerBusinessObject();
                        this.BusinessObjects.Add(this.Comparer);
                        this.Keys = new KeysBusinessObject();
                        // Keys has a single column, "Count" of type int, which
                        // KeysBusinessObject.Count reads.
                        this.Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null)});
                        this.BusinessObjects.Add(this.Keys);
                        this.Values = new ValuesBusinessObject();
                        // Values has the same single Count column as Keys.
                        this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null)});
                        this.BusinessObjects.Add(this.Values);
                    }
                    
                    /// <summary>
                    /// Returns "Count" as an int. Item, Key and Value below read the other three
                    /// columns the parent registered.
                    /// </summary>
                    public virtual int Count
                    {
                        get
                        {
                            return ((int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Returns the "Item" column as a string.
                    /// </summary>
                    public virtual string Item
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Item"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Returns the "Key" column as a string.
                    /// </summary>
                    public virtual string Key
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Key"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Returns the "Value" column as a string.
                    /// </summary>
                    public virtual string Value
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// No columns and no properties. Only its name and key string set it apart.
                    /// </summary>
                    public class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public ComparerBusinessObject() : 
                                base("", "Comparer", "Comparer", "e18affb5c4fb4c5d9f82ea82d382ddba", null)
                        {
                        }
                    }
                    
                    /// <summary>
                    /// Exposes only Count, matching the single column attached in the
                    /// TypeBusinessObject constructor.
                    /// </summary>
                    public class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public KeysBusinessObject() : 
                                base("", "Keys", "Keys", "eba428972afb4c329a590dcb6191f3ca", null)
                        {
                        }
                        
                        public virtual int Count
                        {
                            get
                            {
                                return ((int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true)));
                            }
                        }
                    }
                    
                    /// <summary>
                    /// Exposes only Count, matching the single column attached for Values.
                    /// </summary>
                    public class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public ValuesBusinessObject() : 
                                base("", "Values", "Values", "2b046d42f9ec4e1e9e4ba04c0681bb92", null)
                        {
                        }
                        
                        public virtual int Count
                        {
                            get
                            {
                                return ((int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true)));
                            }
                        }
                    }
                }
                
                /// <summary>
                /// Has the same Comparer, Keys and Values layout as TypeBusinessObject. It exposes
                /// only Count and Item, matching the two columns the parent registers for it.
                /// </summary>
                public class DataDictionaryBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public ComparerBusinessObject Comparer;
                    public KeysBusinessObject Keys;
                    public ValuesBusinessObject Values;
                    /// <summary>
                    /// Keys and Values each get one int Count column before being added, in the
                    /// order Comparer, Keys, Values.
                    /// </summary>
                    public DataDictionaryBusinessObject() : 
                            base("", "DataDictionary", "DataDictionary", "89d0765367d846608d040d043de317df", null)
                    {
                        this.Comparer = new ComparerBusinessObject();
                        this.BusinessObjects.Add(this.Comparer);
                        this.Keys = new KeysBusinessObject();
                        this.Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null)});
                        this.BusinessObjects.Add(this.Keys);
                        this.Values = new ValuesBusinessObject();
                        this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null)});
                        this.BusinessObjects.Add(this.Values);
                    }
                    
                    /// <summary>
                    /// Returns "Count" as an int.
                    /// </summary>
                    public virtual int Count
                    {
                        get
                        {
                            return ((int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Returns "Item" as a string.
                    /// </summary>
                    public virtual string Item
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Item"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Has no columns. Its key string differs from every other Comparer here.
                    /// </summary>
                    public class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public ComparerBusinessObject() : 
                                base("", "Comparer", "Comparer", "eab9cec349fa4adf90051e2b5a1880a7", null)
                        {
                        }
                    }
                    
                    /// <summary>
                    /// Reads only the Count column registered for it at construction.
                    /// </summary>
                    public class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public KeysBusinessObject() : 
                                base("", "Keys", "Keys", "3c26303edc5945c784fad396c60cac77", null)
                        {
                        }
                        
                        public virtual int Count
                        {
                            get
                            {
                                return ((int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true)));
                            }
                        }
                    }
                    
                    /// <summary>
                    /// Reads only the Count column registered for it at construction.
                    /// </summary>
                    public class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public ValuesBusinessObject() : 
                                base("", "Values", "Values", "b533141fe0a848769c3f3da572bf9a2c", null)
                        {
                        }
                        
                        public virtual int Count
                        {
                            get
                            {
                                return ((int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true)));
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Has no children and registers no columns. Its four properties read this object's own
            /// record by name.
            /// </summary>
            public class ChartDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public ChartDataBusinessObject() : 
                        base("", "ChartData", "ChartData", "58ed9d7b8e844a4fa249f18ca6581e72", null)
                {
                }
                
                /// <summary>
                /// Converts the "Chart" entry to byte[].
                /// </summary>
                public virtual byte[] Chart
                {
                    get
                    {
                        return ((byte[])(Stimulsoft.Report.StiReport.ChangeType(this["Chart"], typeof(byte[]), true)));
                    }
                }
                
                /// <summary>
                /// Returns "HeaderText" as a string.
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true)));
                    }
                }
                
                /// <summary>
                /// Returns "MechanicName" as a string.
                /// </summary>
                public virtual string MechanicName
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["MechanicName"], typeof(string), true)));
                    }
                }
                
                /// <summary>
                /// Converts the "HasChart" entry to bool, then unboxes it with a bool cast.
                /// </summary>
                public virtual bool HasChart
                {
                    get
                    {
                        return ((bool)(Stimulsoft.Report.StiReport.ChangeType(this["HasChart"], typeof(bool), true)));
                    }
                }
            }
            
            /// <summary>
            /// Holds a Headers child, which has Count and Item and its own Comparer, Keys and
            /// Values triple, and a Rows child with three string columns.
            /// </summary>
            public class InertiaRatioDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Refers to the Headers instance registered first in the constructor.
                /// </summary>
                public HeadersBusinessObject Headers;
                /// <summary>
                /// Refers to the Rows instance registered second, after Headers.
                /// </summary>
                public RowsBusinessObject Rows;
                public InertiaRatioDataBusinessObject() : 
                        base("", "InertiaRatioData", "InertiaRatioData", "867f1ca692df4706bd6f7d19b12edcb0", null)
                {
                    this.Headers = new HeadersBusinessObject();
                    // Headers gets int Count and string Item, the same pair that
                    // HeadersBusinessObject reads.
                    this.Headers.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(string), null)});
                    this.BusinessObjects.Add(this.Headers);
                    this.Rows = new RowsBusinessObject();
                    // Rows gets Symbol, Name and Value, all strings, in the order its accessors
                    // read them.
                    this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string), null)});
                    this.BusinessObjects.Add(this.Rows);
                }
                
                /// <summary>
                /// Returns "HeaderText" from this object's record as a string.
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true)));
                    }
                }
                
                /// <summary>
                /// Builds Comparer, Keys and Values the same way as the dictionary-like children
                /// under DeratedDataValues. Keys and Values carry only int Count.
                /// </summary>
                public class HeadersBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public ComparerBusinessObject Comparer;
                    public KeysBusinessObject Keys;
                    public ValuesBusinessObject Values;
                    public HeadersBusinessObject() : 
                            base("", "Headers", "Headers", "dd7227d0a7bb43ab9098e580302f9811", null)
                    {
                        this.Comparer = new ComparerBusinessObject();
                        this.BusinessObjects.Add(this.Comparer);
                        this.Keys = new KeysBusinessObject();
                        // Keys gets its single int Count column before it is added.
                        this.Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null)});
                        this.BusinessObjects.Add(this.Keys);
                        this.Values = new ValuesBusinessObject();
                        // Values gets the same single Count column as Keys.
                        this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null)});
                        this.BusinessObjects.Add(this.Values);
                    }
                    
                    /// <summary>
                    /// Returns "Count" as an int.
                    /// </summary>
                    public virtual int Count
                    {
                        get
                        {
                            return ((int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Returns "Item" as a string.
                    /// </summary>
                    public virtual string Item
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Item"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Has no columns. Its name is "Comparer", with a key string unique to this
                    /// nested type.
                    /// </summary>
                    public class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public ComparerBusinessObject() : 
                                base("", "Comparer", "Comparer", "da38bf5259114464a517b4d02de4aa9d", null)
                        {
                        }
                    }
                    
                    /// <summary>
                    /// Reads only the Count column attached in the Headers constructor.
                    /// </summary>
                    public class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public KeysBusinessObject() : 
                                base("", "Keys", "Keys", "31676e62fe4c495e9e13d1a4670ee70b", null)
                        {
                        }
                        
                        public virtual int Count
                        {
                            get
                            {
                                return ((int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true)));
                            }
                        }
                    }
                    
                    /// <summary>
                    /// Reads only the Count column attached in the Headers constructor.
                    /// </summary>
                    public class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public ValuesBusinessObject() : 
                                base("", "Values", "Values", "c29264891b384851b07f8a4d1c675fbf", null)
                        {
                        }
                        
                        public virtual int Count
                        {
                            get
                            {
                                return ((int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true)));
                            }
                        }
                    }
                }
                
                /// <summary>
                /// Typed access to the Symbol, Name and Value columns, all converted to string.
                /// </summary>
                public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public RowsBusinessObject() : 
                            base("", "Rows", "Rows", "497ff0997864494ea2a2f47f00b54c3f", null)
                    {
                    }
                    
                    /// <summary>
                    /// Returns "Symbol" as a string.
                    /// </summary>
                    public virtual string Symbol
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Symbol"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Returns "Name" as a string.
                    /// </summary>
                    public virtual string Name
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Returns "Value" as a string.
                    /// </summary>
                    public virtual string Value
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value"], typeof(string), true)));
                        }
                    }
                }
            }
            
            /// <summary>
            /// Holds a DataRows child with five columns and a HeaderText read from its own record.
            /// </summary>
            public class MotorUtilizationBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Refers to the DataRows instance that the constructor adds to BusinessObjects.
                /// </summary>
                public DataRowsBusinessObject DataRows;
                public MotorUtilizationBusinessObject() : 
                        base("", "MotorUtilization", "MotorUtilization", "842778667ec9472ba6492c1abb2d8c9f", null)
                {
                    this.DataRows = new DataRowsBusinessObject();
                    // ActualValue and LimitValue are strings, not numbers, so any comparison
                    // between them would need parsing first. StatusIcon is byte[], and Name and
                    // Unit are strings.
                    this.DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("ActualValue", "ActualValue", "ActualValue", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("LimitValue", "LimitValue", "LimitValue", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Unit", "Unit", "Unit", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("StatusIcon", "StatusIcon", "StatusIcon", typeof(byte[]), null)});
                    // This class is not partial and declares no BusinessObjects member, so
                    // base.BusinessObjects is the same collection the other constructors reach
                    // through this.
                    base.BusinessObjects.Add(this.DataRows);
                }
                
                /// <summary>
                /// Returns "HeaderText" from this object's record as a string.
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true)));
                    }
                }
                
                /// <summary>
                /// One accessor per DataRows column, with names and types matching the registration
                /// in the parent constructor.
                /// </summary>
                public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public DataRowsBusinessObject() : 
                            base("", "DataRows", "DataRows", "bdecfdedd86b47fab0f646f5e6b31037", null)
                    {
                    }
                    
                    /// <summary>
                    /// Returns "Name" as a string.
                    /// </summary>
                    public virtual string Name
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Returns "ActualValue" as a string, exactly as registered.
                    /// </summary>
                    public virtual string ActualValue
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["ActualValue"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Returns "LimitValue" as a string, exactly as registered.
                    /// </summary>
                    public virtual string LimitValue
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["LimitValue"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Returns "Unit" as a string.
                    /// </summary>
                    public virtual string Unit
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Unit"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Converts "StatusIcon" to byte[], matching its column type.
                    /// </summary>
                    public virtual byte[] StatusIcon
                    {
                        get
                        {
                            return ((byte[])(Stimulsoft.Report.StiReport.ChangeType(this["StatusIcon"], typeof(byte[]), true)));
                        }
                    }
                }
            }
            
            public partial class GearboxUtilizationBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Refers to the DataRows instance that the constructor registers.
                /// </summary>
                public DataRowsBusinessObject DataRows;
                /// <summary>
                /// Registers the same five columns as MotorUtilization.DataRows, with the same
                /// names and types, under a different name and key string.
                /// </summary>
                public GearboxUtilizationBusinessObject() : 
                        base("", "GearboxUtilization", "GearboxUtilization", "96fe25fd4e2b48618e12dbf55cf880e3", null)
                {
                    this.DataRows = new DataRowsBusinessObject();
                    // ActualValue and LimitValue are strings here too, so the two utilization
                    // tables share one column layout.
                    this.DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("ActualValue", "ActualValue", "ActualValue", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("LimitValue", "LimitValue", "LimitValue", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Unit", "Unit", "Unit", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("StatusIcon", "StatusIcon", "StatusIcon", typeof(byte[]), null)});
                    base.BusinessObjects.Add(this.DataRows);
                }
                
                /// <summary>
                /// Returns "HeaderText" from this object's record as a string.
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true)));
                    }
                }
            }
        }
    }
}
