/*
 * Defines a tree of Stimulsoft business objects that a report binds to, covering status messages,
 * overall and mechanics states, and mechanics tables for gears, parameters and objects with
 * inertia values. Every constructor hands an empty category, a name used as both name and alias,
 * and a fixed key string to the StiBusinessObject base. Container objects then build their
 * children top-down: each child is created, its columns are declared on it by the parent, and it
 * is added to the parent's BusinessObjects collection. Every read-only property reads the current
 * value by column name through the base indexer and converts it with ChangeType to the declared
 * type. The column names given to StiDataColumn and the indexer keys in the getters are the same
 * strings, so renaming one side means renaming the other.
 */
namespace Reports
{
    using Stimulsoft.Base;
    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Units;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using Path = System.IO.Path;

    public partial class Report : StiReport
    {
        public partial class OverviewPropertiesDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
        {
            public partial class DriveDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public partial class DataDictionaryBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// A business object with no columns and no properties. Its key string differs
                    /// from that of the same-named class under the gears headers, so the two are
                    /// separate entries even though their name and alias are identical.
                    /// </summary>
                    public class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        /// <summary>
                        /// Passes an empty category and uses "Comparer" as both name and alias.
                        /// Nothing else is set here, so this object contributes only its identity
                        /// to the tree.
                        /// </summary>
                        public ComparerBusinessObject()
                            : base("", "Comparer", "Comparer", "16dc49ea723a48509aad51ce23e3a56c")
                        {
                        }
                    }

                    /// <summary>
                    /// Exposes a Data and a Count value. The constructor declares no columns, so
                    /// the columns its getters read must be registered by whichever parent creates
                    /// it.
                    /// </summary>
                    public class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        /// <summary>
                        /// Only registers name, alias and key with the base. The fixed key string
                        /// is what tells this Keys object apart from the other Keys classes in the
                        /// tree.
                        /// </summary>
                        public KeysBusinessObject()
                            : base("", "Keys", "Keys", "d22b78f467b749c2bdea97fdd75e3039")
                        {
                        }

                        /// <summary>
                        /// Looks up the "Data" entry of the current row through the base indexer
                        /// and converts it to string before the cast.
                        /// </summary>
                        public virtual string Data
                        {
                            get
                            {
                                return ((string)(ChangeType(this["Data"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// ChangeType turns the raw "Count" value into an int-typed object, and the
                        /// outer cast then unboxes it. The key must match a column registered as
                        /// "Count" by the parent.
                        /// </summary>
                        public virtual int Count
                        {
                            get
                            {
                                return ((int)(ChangeType(this["Count"], typeof(int), true)));
                            }
                        }
                    }

                    /// <summary>
                    /// Has the same shape as the Keys object beside it, with Data and Count read by
                    /// name. Only its key string and name differ.
                    /// </summary>
                    public class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        /// <summary>
                        /// Registers "Values" as name and alias together with its own key. No
                        /// columns are added here.
                        /// </summary>
                        public ValuesBusinessObject()
                            : base("", "Values", "Values", "3a3597f6945f4ff9b102e11fd0d7c5c8")
                        {
                        }

                        /// <summary>
                        /// Reads the "Data" entry as a string, in the same way as the sibling Keys
                        /// object.
                        /// </summary>
                        public virtual string Data
                        {
                            get
                            {
                                return ((string)(ChangeType(this["Data"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// Converts the "Count" entry to int and then unboxes it, so the stored
                        /// value must be convertible to an integer.
                        /// </summary>
                        public virtual int Count
                        {
                            get
                            {
                                return ((int)(ChangeType(this["Count"], typeof(int), true)));
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Container whose only child is the message list. It also reads a DetailsLabel value
            /// from its own row rather than from the list.
            /// </summary>
            public class DeviceStatusMessagesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Public child handle. The constructor assigns it, and the same instance is added
                /// to BusinessObjects, so the field and the collection refer to one object.
                /// </summary>
                public MessageListBusinessObject MessageList;

                /// <summary>
                /// Builds the message list child and declares its six columns before adding it. The
                /// list's getters depend on those column names.
                /// </summary>
                public DeviceStatusMessagesBusinessObject()
                    : base("", "DeviceStatusMessages", "DeviceStatusMessages", "f446fa39c8f146eeabeaa396c1acbae3")
                {
                    // The child is created first so that its Columns collection exists before the
                    // column definitions are added.
                    this.MessageList = new MessageListBusinessObject();
                    // Declares Label, Icon, Details, Type, Source and Created on the child. Icon
                    // is the only column typed as byte[]; the other five are strings, Created
                    // included, so it is kept as text and never parsed as a date here.
                    this.MessageList.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Label", "Label", "Label", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Icon", "Icon", "Icon", typeof(byte[])),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Details", "Details", "Details", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Type", "Type", "Type", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Source", "Source", "Source", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Created", "Created", "Created", typeof(string))});
                    // Registers the child in this object's BusinessObjects collection, which nests
                    // it under the messages object in the tree.
                    this.BusinessObjects.Add(this.MessageList);
                }

                /// <summary>
                /// Read from this object's own row through the indexer rather than from the message
                /// list. No column with this name is registered in this constructor.
                /// </summary>
                public virtual string DetailsLabel
                {
                    get
                    {
                        return ((string)(ChangeType(this["DetailsLabel"], typeof(string), true)));
                    }
                }

                /// <summary>
                /// One row per message. The parent's constructor defines its columns, and each
                /// getter below reads one of them by the same name.
                /// </summary>
                public class MessageListBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Registers only its identity with the base. Its schema comes entirely from
                    /// the constructor of the enclosing messages object.
                    /// </summary>
                    public MessageListBusinessObject()
                        : base("", "MessageList", "MessageList", "d2c8bf0d59b04e59bb8c5784660dd7cc")
                    {
                    }

                    /// <summary>
                    /// Reads the "Label" column declared by the parent and converts it to string.
                    /// </summary>
                    public virtual string Label
                    {
                        get
                        {
                            return ((string)(ChangeType(this["Label"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Converts the "Icon" value to byte[] to match the byte[] column declared by
                    /// the parent. The bytes are handed back as they are, without decoding or
                    /// checking.
                    /// </summary>
                    public virtual byte[] Icon
                    {
                        get
                        {
                            return ((byte[])(ChangeType(this["Icon"], typeof(byte[]), true)));
                        }
                    }

                    /// <summary>
                    /// Reads the "Details" column as a string.
                    /// </summary>
                    public virtual string Details
                    {
                        get
                        {
                            return ((string)(ChangeType(this["Details"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Inside this class the property name Type hides System.Type for simple-name
                    /// lookups. The typeof expressions in this class are unaffected, because typeof
                    /// names types directly.
                    /// </summary>
                    public virtual string Type
                    {
                        get
                        {
                            return ((string)(ChangeType(this["Type"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Reads the "Source" column as a string.
                    /// </summary>
                    public virtual string Source
                    {
                        get
                        {
                            return ((string)(ChangeType(this["Source"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Handed back as a string because the parent declares Created with
                    /// typeof(string). Any date formatting is left to the producer of the data or
                    /// to the report expression.
                    /// </summary>
                    public virtual string Created
                    {
                        get
                        {
                            return ((string)(ChangeType(this["Created"], typeof(string), true)));
                        }
                    }
                }
            }

            /// <summary>
            /// A leaf object exposing an icon and a header text. It creates no children and
            /// declares no columns itself.
            /// </summary>
            public class OverallStateBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Registers "OverallState" as name and alias with its own key string.
                /// </summary>
                public OverallStateBusinessObject()
                    : base("", "OverallState", "OverallState", "8c3be42f6fe4472bbedc26b1529c363c")
                {
                }

                /// <summary>
                /// Converts the "StateIcon" value to byte[]. The image bytes are handed back as
                /// they are.
                /// </summary>
                public virtual byte[] StateIcon
                {
                    get
                    {
                        return ((byte[])(ChangeType(this["StateIcon"], typeof(byte[]), true)));
                    }
                }

                /// <summary>
                /// Reads "HeaderText" as a string from this object's current row.
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        return ((string)(ChangeType(this["HeaderText"], typeof(string), true)));
                    }
                }
            }

            /// <summary>
            /// Has the same two properties as the overall state object but is a separate class with
            /// its own key, so the two can be bound to different data.
            /// </summary>
            public class MechanicsStateBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Registers "MechanicsState" with its own key. No children and no columns are
                /// created here.
                /// </summary>
                public MechanicsStateBusinessObject()
                    : base("", "MechanicsState", "MechanicsState", "5d6242ed42214f46bf1b609b948c7fa9")
                {
                }

                /// <summary>
                /// Converts "StateIcon" to byte[], as the overall state object does.
                /// </summary>
                public virtual byte[] StateIcon
                {
                    get
                    {
                        return ((byte[])(ChangeType(this["StateIcon"], typeof(byte[]), true)));
                    }
                }

                /// <summary>
                /// Reads "HeaderText" from this object's row as a string.
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        return ((string)(ChangeType(this["HeaderText"], typeof(string), true)));
                    }
                }
            }

            public partial class MechanicsDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Handle to the gears child. It is assigned in the constructor, and that same
                /// instance is then added to BusinessObjects.
                /// </summary>
                public GearsBusinessObject Gears;

                /// <summary>
                /// Handle to the parameter list child, which is set up in the constructor.
                /// </summary>
                public ParameterListBusinessObject ParameterList;

                /// <summary>
                /// Handle to the objects editor child, which is set up in the constructor.
                /// </summary>
                public ObjectsEditorBusinessObject ObjectsEditor;

                /// <summary>
                /// Handle to the transmission child. Its only column declared here is HeaderText.
                /// </summary>
                public TransmissionBusinessObject Transmission;

                /// <summary>
                /// Builds four children in the order gears, parameter list, objects editor,
                /// transmission. Each gets a single HeaderText column and is then added to
                /// BusinessObjects, so the tree holds them in that order.
                /// </summary>
                public MechanicsDataBusinessObject()
                    : base("", "MechanicsData", "MechanicsData", "2933588714854e05b4c6ef8190506d65")
                {
                    // Constructing the gears object also builds its headers and rows children
                    // through the gears constructor, before its HeaderText column is added here.
                    this.Gears = new GearsBusinessObject();
                    // Declares HeaderText as the gears child's only column at this level. Its
                    // HeaderText getter reads from this column.
                    this.Gears.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                    this.BusinessObjects.Add(this.Gears);
                    // Constructing the parameter list also builds its DataRows child. The column
                    // added next belongs to the parameter list itself, not to DataRows.
                    this.ParameterList = new ParameterListBusinessObject();
                    this.ParameterList.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                    this.BusinessObjects.Add(this.ParameterList);
                    // Constructing the objects editor also builds its headers and rows children
                    // before the HeaderText column is added.
                    this.ObjectsEditor = new ObjectsEditorBusinessObject();
                    this.ObjectsEditor.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                    this.BusinessObjects.Add(this.ObjectsEditor);
                    // Created and registered in the same way as the other three children, with one
                    // HeaderText column.
                    this.Transmission = new TransmissionBusinessObject();
                    this.Transmission.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                    this.BusinessObjects.Add(this.Transmission);
                }

                /// <summary>
                /// Converts the "MechanicsImage" value of this object's own row to byte[]. No
                /// column with this name is declared in this constructor.
                /// </summary>
                public virtual byte[] MechanicsImage
                {
                    get
                    {
                        return ((byte[])(ChangeType(this["MechanicsImage"], typeof(byte[]), true)));
                    }
                }

                /// <summary>
                /// Holds two children: Headers, whose rows carry column titles and their own Keys
                /// and Values children, and Rows, which carries parameter values that include a
                /// second value column.
                /// </summary>
                public class GearsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Handle to the headers child, which its constructor gives eight columns.
                    /// </summary>
                    public HeadersBusinessObject Headers;

                    /// <summary>
                    /// Handle to the rows child, which its constructor gives five string columns.
                    /// </summary>
                    public RowsBusinessObject Rows;

                    /// <summary>
                    /// Builds Headers and then Rows, declaring each child's columns before adding
                    /// it. Creating Headers first also builds its Comparer, Keys and Values
                    /// children.
                    /// </summary>
                    public GearsBusinessObject()
                        : base("", "Gears", "Gears", "5c3e7fa527134349929b61a1fe6e6172")
                    {
                        // The headers constructor runs here and creates its three inner children
                        // before any column is added to Headers itself.
                        this.Headers = new HeadersBusinessObject();
                        // Declares Symbol, Description, NearLoad, NearMotor, Count, Item, Key and
                        // Value. Count is the only int column; the rest are strings, and each
                        // matches a getter on the headers class.
                        this.Headers.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Description", "Description", "Description", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("NearLoad", "NearLoad", "NearLoad", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("NearMotor", "NearMotor", "NearMotor", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string))});
                        this.BusinessObjects.Add(this.Headers);
                        // Created after Headers, so in BusinessObjects it comes second.
                        this.Rows = new RowsBusinessObject();
                        // Declares ValueSecond, ParameterGroup, Symbol, Name and Value, all as
                        // strings. The last four have the same names as the parameter list's
                        // DataRows columns.
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("ValueSecond", "ValueSecond", "ValueSecond", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("ParameterGroup", "ParameterGroup", "ParameterGroup", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string))});
                        this.BusinessObjects.Add(this.Rows);
                    }

                    /// <summary>
                    /// Reads the HeaderText column that the mechanics data constructor registered
                    /// on this object.
                    /// </summary>
                    public virtual string HeaderText
                    {
                        get
                        {
                            return ((string)(ChangeType(this["HeaderText"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Header row for the gear table. Its getters read the eight columns declared
                    /// by the gears constructor, and its constructor builds Comparer, Keys and
                    /// Values children.
                    /// </summary>
                    public class HeadersBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        /// <summary>
                        /// Here the type resolves to the Comparer class nested in this headers
                        /// class, not to the one under the data dictionary object.
                        /// </summary>
                        public ComparerBusinessObject Comparer;

                        /// <summary>
                        /// Resolves to the Keys class nested in this headers class, which has an
                        /// int Count and a string Data.
                        /// </summary>
                        public KeysBusinessObject Keys;

                        /// <summary>
                        /// Resolves to the Values class nested in this headers class.
                        /// </summary>
                        public ValuesBusinessObject Values;

                        /// <summary>
                        /// Adds Comparer with no columns, then Keys and Values, each with Count
                        /// (int) and Data (string). The column types match the getters on those
                        /// nested classes.
                        /// </summary>
                        public HeadersBusinessObject()
                            : base("", "Headers", "Headers", "f61f549542c5427f8d3943659ed19805")
                        {
                            // Added without any columns, so it appears in the tree only as an
                            // empty node.
                            this.Comparer = new ComparerBusinessObject();
                            this.BusinessObjects.Add(this.Comparer);
                            this.Keys = new KeysBusinessObject();
                            // Count is declared before Data here. Lookups in the getters go by
                            // name, so this order does not affect the values they read.
                            this.Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string))});
                            this.BusinessObjects.Add(this.Keys);
                            this.Values = new ValuesBusinessObject();
                            // Declares the same two columns as on Keys so that the getters on the
                            // Values class can read them.
                            this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string))});
                            this.BusinessObjects.Add(this.Values);
                        }

                        /// <summary>
                        /// Reads the "Symbol" column as a string.
                        /// </summary>
                        public virtual string Symbol
                        {
                            get
                            {
                                return ((string)(ChangeType(this["Symbol"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// Reads the "Description" column as a string.
                        /// </summary>
                        public virtual string Description
                        {
                            get
                            {
                                return ((string)(ChangeType(this["Description"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// Reads the "NearLoad" column as a string. The value is not parsed as a
                        /// number.
                        /// </summary>
                        public virtual string NearLoad
                        {
                            get
                            {
                                return ((string)(ChangeType(this["NearLoad"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// Reads the "NearMotor" column as a string.
                        /// </summary>
                        public virtual string NearMotor
                        {
                            get
                            {
                                return ((string)(ChangeType(this["NearMotor"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// Converts "Count" to int and unboxes it. This matches the column the
                        /// gears constructor declares with typeof(int).
                        /// </summary>
                        public virtual int Count
                        {
                            get
                            {
                                return ((int)(ChangeType(this["Count"], typeof(int), true)));
                            }
                        }

                        /// <summary>
                        /// Reads the "Item" column as a string.
                        /// </summary>
                        public virtual string Item
                        {
                            get
                            {
                                return ((string)(ChangeType(this["Item"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// Reads the "Key" column as a string. It is a column of this headers row,
                        /// separate from the Keys child object.
                        /// </summary>
                        public virtual string Key
                        {
                            get
                            {
                                return ((string)(ChangeType(this["Key"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// Reads the "Value" column as a string. It is separate from the Values
                        /// child object.
                        /// </summary>
                        public virtual string Value
                        {
                            get
                            {
                                return ((string)(ChangeType(this["Value"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// An empty node under the gears headers, with its own key string.
                        /// </summary>
                        public class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            /// <summary>
                            /// Registers "Comparer" with a key that differs from the other Comparer
                            /// class in this file.
                            /// </summary>
                            public ComparerBusinessObject()
                                : base("", "Comparer", "Comparer", "8d1ac1e4e45346e39d27e49f06fcc266")
                            {
                            }
                        }

                        /// <summary>
                        /// Exposes Count and Data. The headers constructor declares both columns
                        /// with matching types.
                        /// </summary>
                        public class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            /// <summary>
                            /// Registers "Keys" with its own key string. No columns are added here.
                            /// </summary>
                            public KeysBusinessObject()
                                : base("", "Keys", "Keys", "02787bee44fe46fc9a96431815c4192d")
                            {
                            }

                            /// <summary>
                            /// Converts "Count" to int and unboxes it, which relies on the int
                            /// column declared by the headers constructor.
                            /// </summary>
                            public virtual int Count
                            {
                                get
                                {
                                    return ((int)(ChangeType(this["Count"], typeof(int), true)));
                                }
                            }

                            /// <summary>
                            /// Reads "Data" as a string.
                            /// </summary>
                            public virtual string Data
                            {
                                get
                                {
                                    return ((string)(ChangeType(this["Data"], typeof(string), true)));
                                }
                            }
                        }

                        /// <summary>
                        /// Has the same shape as the Keys sibling, with a distinct key.
                        /// </summary>
                        public class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            /// <summary>
                            /// Registers "Values" with its own key string.
                            /// </summary>
                            public ValuesBusinessObject()
                                : base("", "Values", "Values", "a612db7ed38443d8884b9da8891bbacc")
                            {
                            }

                            /// <summary>
                            /// Converts "Count" to int and unboxes it.
                            /// </summary>
                            public virtual int Count
                            {
                                get
                                {
                                    return ((int)(ChangeType(this["Count"], typeof(int), true)));
                                }
                            }

                            /// <summary>
                            /// Reads "Data" as a string.
                            /// </summary>
                            public virtual string Data
                            {
                                get
                                {
                                    return ((string)(ChangeType(this["Data"], typeof(string), true)));
                                }
                            }
                        }
                    }

                    /// <summary>
                    /// Row object for the gear table. Its five getters read the columns declared by
                    /// the gears constructor.
                    /// </summary>
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        /// <summary>
                        /// Registers "Rows" with its own key string. Its schema comes from the
                        /// gears constructor.
                        /// </summary>
                        public RowsBusinessObject()
                            : base("", "Rows", "Rows", "e4fd15ff09504e8ab5bf15769a31a6fa")
                        {
                        }

                        /// <summary>
                        /// Reads the "ValueSecond" column as a string. Of the two row classes in
                        /// the gear and parameter tables, only this one declares that column.
                        /// </summary>
                        public virtual string ValueSecond
                        {
                            get
                            {
                                return ((string)(ChangeType(this["ValueSecond"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// Reads "ParameterGroup" as a string.
                        /// </summary>
                        public virtual string ParameterGroup
                        {
                            get
                            {
                                return ((string)(ChangeType(this["ParameterGroup"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// Reads "Symbol" as a string.
                        /// </summary>
                        public virtual string Symbol
                        {
                            get
                            {
                                return ((string)(ChangeType(this["Symbol"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// Reads "Name" as a string.
                        /// </summary>
                        public virtual string Name
                        {
                            get
                            {
                                return ((string)(ChangeType(this["Name"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// Reads "Value" as a string.
                        /// </summary>
                        public virtual string Value
                        {
                            get
                            {
                                return ((string)(ChangeType(this["Value"], typeof(string), true)));
                            }
                        }
                    }
                }

                /// <summary>
                /// Has a single DataRows child with four string columns, plus its own HeaderText.
                /// </summary>
                public class ParameterListBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Handle to the rows child, which is assigned and registered in the
                    /// constructor.
                    /// </summary>
                    public DataRowsBusinessObject DataRows;

                    /// <summary>
                    /// Builds DataRows and declares its columns before adding it to
                    /// BusinessObjects.
                    /// </summary>
                    public ParameterListBusinessObject()
                        : base("", "ParameterList", "ParameterList", "3c2a75090b5d4e8e9065a83b2630f095")
                    {
                        // Creating the child first makes its Columns collection available for the
                        // column definitions that follow.
                        this.DataRows = new DataRowsBusinessObject();
                        // Declares ParameterGroup, Symbol, Name and Value, all as strings,
                        // matching the four getters on DataRows.
                        this.DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("ParameterGroup", "ParameterGroup", "ParameterGroup", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string))});
                        this.BusinessObjects.Add(this.DataRows);
                    }

                    /// <summary>
                    /// Reads the HeaderText column registered on this object by the mechanics data
                    /// constructor.
                    /// </summary>
                    public virtual string HeaderText
                    {
                        get
                        {
                            return ((string)(ChangeType(this["HeaderText"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Row object for the parameter list. Each getter reads one of the four columns
                    /// declared by the parent.
                    /// </summary>
                    public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        /// <summary>
                        /// Registers "DataRows" with its own key string. No columns are added here.
                        /// </summary>
                        public DataRowsBusinessObject()
                            : base("", "DataRows", "DataRows", "647b450e30a04ab7b6120edfc7b7dad5")
                        {
                        }

                        /// <summary>
                        /// Reads "ParameterGroup" as a string.
                        /// </summary>
                        public virtual string ParameterGroup
                        {
                            get
                            {
                                return ((string)(ChangeType(this["ParameterGroup"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// Reads "Symbol" as a string.
                        /// </summary>
                        public virtual string Symbol
                        {
                            get
                            {
                                return ((string)(ChangeType(this["Symbol"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// Reads "Name" as a string.
                        /// </summary>
                        public virtual string Name
                        {
                            get
                            {
                                return ((string)(ChangeType(this["Name"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// Reads "Value" as a string.
                        /// </summary>
                        public virtual string Value
                        {
                            get
                            {
                                return ((string)(ChangeType(this["Value"], typeof(string), true)));
                            }
                        }
                    }
                }

                public partial class ObjectsEditorBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Handle to the headers child, which is given 25 columns in the constructor.
                    /// </summary>
                    public HeadersBusinessObject Headers;

                    /// <summary>
                    /// Handle to the rows child, which is given 12 string columns in the
                    /// constructor.
                    /// </summary>
                    public RowsBusinessObject Rows;

                    /// <summary>
                    /// Builds Headers and then Rows, each with its columns declared before it is
                    /// added. Building Headers first also creates its Comparer, Keys and Values
                    /// children.
                    /// </summary>
                    public ObjectsEditorBusinessObject()
                        : base("", "ObjectsEditor", "ObjectsEditor", "ee99b6f97bf544d98a015cf1c0525ee4")
                    {
                        // The headers constructor runs first and adds its three inner children
                        // before the columns below are declared.
                        this.Headers = new HeadersBusinessObject();
                        // Declares twelve value columns, each with a matching "_Symbol" column,
                        // then Item and Count. Count is the only int column.
                        this.Headers.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("ObjectName", "ObjectName", "ObjectName", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("PolarDistance", "PolarDistance", "PolarDistance", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("PolarAngle", "PolarAngle", "PolarAngle", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Mass", "Mass", "Mass", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("MHole", "MHole", "MHole", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Outerradius", "Outerradius", "Outerradius", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Innerradius", "Innerradius", "Innerradius", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Length", "Length", "Length", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Width", "Width", "Width", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("InertiaOwn", "InertiaOwn", "InertiaOwn", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("InertiaParallel", "InertiaParallel", "InertiaParallel", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("MomentOfInertia", "MomentOfInertia", "MomentOfInertia", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("PolarDistance_Symbol", "PolarDistance_Symbol", "PolarDistance_Symbol", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("PolarAngle_Symbol", "PolarAngle_Symbol", "PolarAngle_Symbol", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Mass_Symbol", "Mass_Symbol", "Mass_Symbol", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("MHole_Symbol", "MHole_Symbol", "MHole_Symbol", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Outerradius_Symbol", "Outerradius_Symbol", "Outerradius_Symbol", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Innerradius_Symbol", "Innerradius_Symbol", "Innerradius_Symbol", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Length_Symbol", "Length_Symbol", "Length_Symbol", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Width_Symbol", "Width_Symbol", "Width_Symbol", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("InertiaOwn_Symbol", "InertiaOwn_Symbol", "InertiaOwn_Symbol", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("InertiaParallel_Symbol", "InertiaParallel_Symbol", "InertiaParallel_Symbol", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("MomentOfInertia_Symbol", "MomentOfInertia_Symbol", "MomentOfInertia_Symbol", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int))});
                        this.BusinessObjects.Add(this.Headers);
                        // Created after Headers, so it is the second entry in this object's
                        // BusinessObjects.
                        this.Rows = new RowsBusinessObject();
                        // Declares twelve string columns. Some names are spelled differently from
                        // the header columns (InnerRadius and OuterRadius here, Innerradius and
                        // Outerradius in Headers), and name lookup has to match the exact spelling
                        // on each side.
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("PolarDistance", "PolarDistance", "PolarDistance", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("PolarAngle", "PolarAngle", "PolarAngle", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Mass", "Mass", "Mass", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("InertiaOwn", "InertiaOwn", "InertiaOwn", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("InertiaParallel", "InertiaParallel", "InertiaParallel", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("InertiaJ", "InertiaJ", "InertiaJ", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Length", "Length", "Length", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("MassOfMissing", "MassOfMissing", "MassOfMissing", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("InnerRadius", "InnerRadius", "InnerRadius", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("OuterRadius", "OuterRadius", "OuterRadius", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Width", "Width", "Width", typeof(string))});
                        this.BusinessObjects.Add(this.Rows);
                    }

                    /// <summary>
                    /// Reads the HeaderText column registered on this object by the mechanics data
                    /// constructor.
                    /// </summary>
                    public virtual string HeaderText
                    {
                        get
                        {
                            return ((string)(ChangeType(this["HeaderText"], typeof(string), true)));
                        }
                    }

                    public partial class HeadersBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        /// <summary>
                        /// Handle to an empty Comparer node, which is added to BusinessObjects in
                        /// the constructor.
                        /// </summary>
                        public ComparerBusinessObject Comparer;

                        /// <summary>
                        /// Handle to a Keys node. This constructor gives it only a Count column.
                        /// </summary>
                        public KeysBusinessObject Keys;

                        /// <summary>
                        /// Handle to a Values node. This constructor gives it only a Count column.
                        /// </summary>
                        public ValuesBusinessObject Values;

                        /// <summary>
                        /// Adds Comparer with no columns, then Keys and Values, each with only an
                        /// int Count. Unlike the gears headers, no Data column is declared on
                        /// either.
                        /// </summary>
                        public HeadersBusinessObject()
                            : base("", "Headers", "Headers", "a0584ce41d544162b180778cce3f25ce")
                        {
                            // Registered without columns, as the gears headers also do.
                            this.Comparer = new ComparerBusinessObject();
                            this.BusinessObjects.Add(this.Comparer);
                            this.Keys = new KeysBusinessObject();
                            // Only Count is declared, so a getter on this Keys object that reads
                            // another column by name has no matching column from this constructor.
                            this.Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int))});
                            this.BusinessObjects.Add(this.Keys);
                            this.Values = new ValuesBusinessObject();
                            // Gets the same single Count column as Keys.
                            this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int))});
                            this.BusinessObjects.Add(this.Values);
                        }

                        /// <summary>
                        /// Reads the "ObjectName" column declared by the objects editor
                        /// constructor.
                        /// </summary>
                        public virtual string ObjectName
                        {
                            get
                            {
                                return ((string)(ChangeType(this["ObjectName"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// Reads "PolarDistance" as a string. The matching "PolarDistance_Symbol"
                        /// column is declared alongside it.
                        /// </summary>
                        public virtual string PolarDistance
                        {
                            get
                            {
                                return ((string)(ChangeType(this["PolarDistance"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// Reads "PolarAngle" as a string.
                        /// </summary>
                        public virtual string PolarAngle
                        {
                            get
                            {
                                return ((string)(ChangeType(this["PolarAngle"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// Reads "Mass" as a string. The value is not parsed as a number.
                        /// </summary>
                        public virtual string Mass
                        {
                            get
                            {
                                return ((string)(ChangeType(this["Mass"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// Reads the "MHole" column as a string. The name is used exactly as it is
                        /// registered.
                        /// </summary>
                        public virtual string MHole
                        {
                            get
                            {
                                return ((string)(ChangeType(this["MHole"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// Reads "Outerradius" with a lowercase r, which matches the header column
                        /// spelling but not the rows column "OuterRadius".
                        /// </summary>
                        public virtual string Outerradius
                        {
                            get
                            {
                                return ((string)(ChangeType(this["Outerradius"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// Reads "Innerradius", spelled as in the header column list. The rows
                        /// object spells its column "InnerRadius".
                        /// </summary>
                        public virtual string Innerradius
                        {
                            get
                            {
                                return ((string)(ChangeType(this["Innerradius"], typeof(string), true)));
                            }
                        }
                    }
                }
            }
        }
    }
}
