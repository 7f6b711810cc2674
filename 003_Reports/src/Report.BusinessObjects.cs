/*
 * Defines the typed data schema for a Stimulsoft report as a tree of StiBusinessObject subclasses
 * nested inside the partial Report class. Each class exposes read-only properties that look up a
 * named value through the base indexer and convert it with ChangeType to the declared type.
 * Constructors build the tree top-down: a parent creates each child, stores it in a public field,
 * gives it its StiDataColumn list and adds it to its own BusinessObjects collection. A nested
 * child's columns are therefore declared by its parent, not by itself.
 * LoadCycleDevicePropertiesData is the root of the large tree, while the constructors of
 * DevicePropertiesData and LogoData add no children or columns.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace Reports
{
    /// <summary>
    /// Summary description for Report.
    /// </summary>
    public partial class Report : Stimulsoft.Report.StiReport
    {
        /// <summary>
        /// Top-level business object holding a header logo as bytes and one text value. Unlike
        /// every nested object in this file, it passes a real name rather than an empty string as
        /// its first base argument.
        /// </summary>
        public class DevicePropertiesDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
        {
            /// <summary>
            /// Passes the same name for the first three base arguments, a fixed identifier string,
            /// and null as the last argument. No columns are registered here, so the getters below
            /// depend on columns named exactly HeaderLogoBytes and IdentifiableText being defined
            /// for this object.
            /// </summary>
            public DevicePropertiesDataBusinessObject() :
                base("DevicePropertiesData", "DevicePropertiesData", "DevicePropertiesData", "85f9d627cb4f44d3ae76cb65f97de60b", null)
            {
            }

            public virtual byte[] HeaderLogoBytes
            {
                get
                {
                    // Looks the value up by the key HeaderLogoBytes and converts it to byte[]. The
                    // key must match the column name character for character, because the indexer
                    // resolves values by that string.
                    return (byte[])ChangeType(this["HeaderLogoBytes"], typeof(byte[]), true);
                }
            }
            public virtual string IdentifiableText
            {
                get
                {
                    // Same lookup pattern as above, converting to string. Renaming the property
                    // alone does not change the key it reads.
                    return (string)ChangeType(this["IdentifiableText"], typeof(string), true);
                }
            }
        }
        /// <summary>
        /// Second standalone top-level object, carrying only one byte-array value. Like
        /// DevicePropertiesData, its constructor adds no columns and no children.
        /// </summary>
        public class LogoDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
        {
            /// <summary>
            /// Base arguments follow the same layout as DevicePropertiesData: the name three times,
            /// a fixed identifier string, and null.
            /// </summary>
            public LogoDataBusinessObject() :
                base("LogoData", "LogoData", "LogoData", "aef10413cd78435282c6647b590934ce", null)
            {
            }

            public virtual byte[] Logo
            {
                get
                {
                    // Returns whatever array is stored under Logo. This getter does no image
                    // decoding or validation.
                    return (byte[])ChangeType(this["Logo"], typeof(byte[]), true);
                }
            }
        }
        public partial class LoadCycleDevicePropertiesDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
        {
            /// <summary>
            /// First child of the root. It holds fourteen string columns, all declared by the root
            /// constructor, and passes an empty first base argument, as every nested object in this
            /// file does.
            /// </summary>
            public class GeneralLabelsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public GeneralLabelsBusinessObject() :
                    base("", "GeneralLabels", "GeneralLabels", "57b72adabddc436b90f664fed71f3ccf", null)
                {
                }

                public virtual string LoadCycleData
                {
                    get
                    {
                        // Each getter in this class reads one string column by its literal key.
                        // The key list must stay in step with the StiDataColumn list the root
                        // constructor registers for GeneralLabels.
                        return (string)ChangeType(this["LoadCycleData"], typeof(string), true);
                    }
                }
                public virtual string GroupName
                {
                    get
                    {
                        return (string)ChangeType(this["GroupName"], typeof(string), true);
                    }
                }
                public virtual string DeviceName
                {
                    get
                    {
                        return (string)ChangeType(this["DeviceName"], typeof(string), true);
                    }
                }
                public virtual string DeviceNameText
                {
                    get
                    {
                        return (string)ChangeType(this["DeviceNameText"], typeof(string), true);
                    }
                }
                public virtual string SpecialProductPropertiesText
                {
                    get
                    {
                        return (string)ChangeType(this["SpecialProductPropertiesText"], typeof(string), true);
                    }
                }
                public virtual string DetailedInformationText
                {
                    get
                    {
                        return (string)ChangeType(this["DetailedInformationText"], typeof(string), true);
                    }
                }
                public virtual string MessagesText
                {
                    get
                    {
                        return (string)ChangeType(this["MessagesText"], typeof(string), true);
                    }
                }
                /// <summary>
                /// MotorCharacteristicsText and MotorCharacteristicText further down are two
                /// separate keys that differ by one letter. Both are registered as columns, so
                /// merging or renaming either breaks its own lookup.
                /// </summary>
                public virtual string MotorCharacteristicsText
                {
                    get
                    {
                        return (string)ChangeType(this["MotorCharacteristicsText"], typeof(string), true);
                    }
                }
                public virtual string MechanicalBrakeText
                {
                    get
                    {
                        return (string)ChangeType(this["MechanicalBrakeText"], typeof(string), true);
                    }
                }
                /// <summary>
                /// ConstantLoad and ConstantLoadDataHeader are two distinct string columns. Neither
                /// getter derives its value from the other.
                /// </summary>
                public virtual string ConstantLoad
                {
                    get
                    {
                        return (string)ChangeType(this["ConstantLoad"], typeof(string), true);
                    }
                }
                public virtual string ConstantLoadDataHeader
                {
                    get
                    {
                        return (string)ChangeType(this["ConstantLoadDataHeader"], typeof(string), true);
                    }
                }
                public virtual string InputParameters
                {
                    get
                    {
                        return (string)ChangeType(this["InputParameters"], typeof(string), true);
                    }
                }
                /// <summary>
                /// The key is spelled LoadCylceImportData, and the root constructor registers the
                /// column with the identical spelling. Changing either spelling on its own breaks
                /// the lookup.
                /// </summary>
                public virtual string LoadCylceImportData
                {
                    get
                    {
                        return (string)ChangeType(this["LoadCylceImportData"], typeof(string), true);
                    }
                }
                public virtual string MotorCharacteristicText
                {
                    get
                    {
                        return (string)ChangeType(this["MotorCharacteristicText"], typeof(string), true);
                    }
                }
            }

            /// <summary>
            /// Child of the root with one byte-array column and two strings. All three columns are
            /// declared in the root constructor.
            /// </summary>
            public class ChartDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public ChartDataBusinessObject() :
                    base("", "ChartData", "ChartData", "a2b921d856754d9682da46f4025bbe2a", null)
                {
                }

                public virtual byte[] Chart
                {
                    get
                    {
                        // Returns the raw bytes as stored. The parent declares the Chart column as
                        // typeof(byte[]), so the declared type and the conversion target agree.
                        return (byte[])ChangeType(this["Chart"], typeof(byte[]), true);
                    }
                }
                public virtual string HeaderText
                {
                    get
                    {
                        return (string)ChangeType(this["HeaderText"], typeof(string), true);
                    }
                }
                public virtual string MechanicName
                {
                    get
                    {
                        // Plain string column, registered by the root constructor next to Chart
                        // and HeaderText.
                        return (string)ChangeType(this["MechanicName"], typeof(string), true);
                    }
                }
            }

            /// <summary>
            /// Child of the root pairing a state icon, as bytes, with a header string.
            /// </summary>
            public class OverallStateBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public OverallStateBusinessObject() :
                    base("", "OverallState", "OverallState", "fc7f8d555d04422fa28f296e542ee9a0", null)
                {
                }

                public virtual byte[] StateIcon
                {
                    get
                    {
                        // Byte-array lookup like Chart. This getter does not check whether the
                        // array is empty.
                        return (byte[])ChangeType(this["StateIcon"], typeof(byte[]), true);
                    }
                }
                public virtual string HeaderText
                {
                    get
                    {
                        // Uses the same key as ChartData.HeaderText. Each object resolves the key
                        // against its own data, so the two values are independent.
                        return (string)ChangeType(this["HeaderText"], typeof(string), true);
                    }
                }
            }

            /// <summary>
            /// Child of the root that owns two children, Headers and Rows, both built in its
            /// constructor. Its own HeaderText column is added by the root constructor.
            /// </summary>
            public class OptionalValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Owns three children, Comparer, Keys and Values, created in its constructor. Its
                /// own Count and Item columns are declared by the OptionalValues constructor.
                /// </summary>
                public class HeadersBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Declares no properties and never receives a Columns.AddRange call, so it
                    /// only adds a node to the tree.
                    /// </summary>
                    public class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public ComparerBusinessObject() :
                            base("", "Comparer", "Comparer", "59fe227942f5433d9026943f6d8335c7", null)
                        {
                        }

                    }
                    /// <summary>
                    /// Child of Headers with a single int column. That column is declared in the
                    /// Headers constructor.
                    /// </summary>
                    public class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public KeysBusinessObject() :
                            base("", "Keys", "Keys", "73cf0c4d222e4c1c87c7a147f1bc07ed", null)
                        {
                        }

                        public virtual int Count
                        {
                            get
                            {
                                // The cast to int unboxes the result, so ChangeType must return a
                                // boxed int for the cast to succeed. The Count column is
                                // registered as typeof(int), which keeps the declared type and the
                                // conversion target the same.
                                return (int)ChangeType(this["Count"], typeof(int), true);
                            }
                        }
                    }
                    /// <summary>
                    /// Same shape as Keys: one int column named Count, declared by the Headers
                    /// constructor.
                    /// </summary>
                    public class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public ValuesBusinessObject() :
                            base("", "Values", "Values", "9799d39864d14589875b085ec4fa09ae", null)
                        {
                        }

                        public virtual int Count
                        {
                            get
                            {
                                // Reads the Values object's own Count. It is separate from the
                                // Count on Keys and the Count on Headers.
                                return (int)ChangeType(this["Count"], typeof(int), true);
                            }
                        }
                    }

                    /// <summary>
                    /// Builds the children in the order Comparer, Keys, Values. Each one is
                    /// assigned to its field before Add, so the field and the collection entry
                    /// refer to the same instance.
                    /// </summary>
                    public HeadersBusinessObject() :
                        base("", "Headers", "Headers", "08d1c1fb5afe43c8ad0a08eeae21837a", null)
                    {
                        // Comparer is added without any columns, unlike Keys and Values.
                        Comparer = new ComparerBusinessObject();
                        this.BusinessObjects.Add(Comparer);

                        Keys = new KeysBusinessObject();
                        // A single int column named Count, which matches the only getter on
                        // KeysBusinessObject.
                        Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[]{
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int))
                        });
                        this.BusinessObjects.Add(Keys);

                        Values = new ValuesBusinessObject();
                        // Mirrors the Keys setup so that both children expose an identically typed
                        // Count.
                        Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[]{
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int))
                        });
                        this.BusinessObjects.Add(Values);
                    }

                    public virtual int Count
                    {
                        get
                        {
                            // The int column backing this getter is added by the OptionalValues
                            // constructor together with Item.
                            return (int)ChangeType(this["Count"], typeof(int), true);
                        }
                    }
                    public virtual string Item
                    {
                        get
                        {
                            // The Item column is typed string in the parent's column list, so this
                            // getter returns text only.
                            return (string)ChangeType(this["Item"], typeof(string), true);
                        }
                    }

                    /// <summary>
                    /// These fields are public and writable. Reassigning one after construction
                    /// would not replace the instance already added to BusinessObjects, so the
                    /// field and the collection would then disagree.
                    /// </summary>
                    public ComparerBusinessObject Comparer;

                    public KeysBusinessObject Keys;

                    public ValuesBusinessObject Values;
                }
                /// <summary>
                /// Row object for the optional values with five columns: a bool flag followed by
                /// four strings. All five are declared in the OptionalValues constructor.
                /// </summary>
                public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public RowsBusinessObject() :
                        base("", "Rows", "Rows", "07e1375482884b2e99c5874a24b17d16", null)
                    {
                    }

                    public virtual bool HasWarning
                    {
                        get
                        {
                            // The cast to bool unboxes the result, so ChangeType must yield a
                            // boxed bool. The column is registered as typeof(bool) to match.
                            return (bool)ChangeType(this["HasWarning"], typeof(bool), true);
                        }
                    }
                    public virtual string ParameterGroup
                    {
                        get
                        {
                            return (string)ChangeType(this["ParameterGroup"], typeof(string), true);
                        }
                    }
                    public virtual string Symbol
                    {
                        get
                        {
                            return (string)ChangeType(this["Symbol"], typeof(string), true);
                        }
                    }
                    public virtual string Name
                    {
                        get
                        {
                            return (string)ChangeType(this["Name"], typeof(string), true);
                        }
                    }
                    public virtual string Value
                    {
                        get
                        {
                            // Value is declared as a string column, so any numeric content comes
                            // back as text and is not converted here.
                            return (string)ChangeType(this["Value"], typeof(string), true);
                        }
                    }
                }

                /// <summary>
                /// Creates Headers with Count and Item columns, then Rows with five columns, adding
                /// each to BusinessObjects after its columns are set.
                /// </summary>
                public OptionalValuesBusinessObject() :
                    base("", "OptionalValues", "OptionalValues", "3c3f09a3a2e8432bb5f514db2943b986", null)
                {
                    // Headers is configured here, while its own children are already built by its
                    // constructor by the time AddRange runs.
                    Headers = new HeadersBusinessObject();
                    Headers.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[]{
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(string))
                    });
                    this.BusinessObjects.Add(Headers);

                    Rows = new RowsBusinessObject();
                    // The order and types of these five columns match the five getters on
                    // RowsBusinessObject, and every name here must match a getter's key.
                    Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[]{
                            new Stimulsoft.Report.Dictionary.StiDataColumn("HasWarning", "HasWarning", "HasWarning", typeof(bool)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("ParameterGroup", "ParameterGroup", "ParameterGroup", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string))
                    });
                    this.BusinessObjects.Add(Rows);
                }

                public HeadersBusinessObject Headers;

                public RowsBusinessObject Rows;

                /// <summary>
                /// The HeaderText column for OptionalValues is registered by the root constructor,
                /// not in the constructor above.
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        return (string)ChangeType(this["HeaderText"], typeof(string), true);
                    }
                }
            }

            /// <summary>
            /// Child of the root holding one list child, MessageList, plus a DetailsLabel string.
            /// </summary>
            public class DeviceStatusMessagesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Child with six columns, declared by the DeviceStatusMessages constructor: five
                /// strings and one byte-array icon.
                /// </summary>
                public class MessageListBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public MessageListBusinessObject() :
                        base("", "MessageList", "MessageList", "88f5365c1bed451eb9378f20ffe04d73", null)
                    {
                    }

                    public virtual string Label
                    {
                        get
                        {
                            return (string)ChangeType(this["Label"], typeof(string), true);
                        }
                    }
                    public virtual byte[] Icon
                    {
                        get
                        {
                            // Byte-array column, registered as typeof(byte[]) in the parent's
                            // list.
                            return (byte[])ChangeType(this["Icon"], typeof(byte[]), true);
                        }
                    }
                    public virtual string Details
                    {
                        get
                        {
                            return (string)ChangeType(this["Details"], typeof(string), true);
                        }
                    }
                    public virtual string Type
                    {
                        get
                        {
                            return (string)ChangeType(this["Type"], typeof(string), true);
                        }
                    }
                    public virtual string Source
                    {
                        get
                        {
                            return (string)ChangeType(this["Source"], typeof(string), true);
                        }
                    }
                    public virtual string Created
                    {
                        get
                        {
                            // Created is typed string in both the getter and the column list, so
                            // this getter does no date parsing or formatting.
                            return (string)ChangeType(this["Created"], typeof(string), true);
                        }
                    }
                }

                /// <summary>
                /// Creates MessageList, gives it its six columns and registers it. The DetailsLabel
                /// column of this object is added later by the root constructor.
                /// </summary>
                public DeviceStatusMessagesBusinessObject() :
                    base("", "DeviceStatusMessages", "DeviceStatusMessages", "31263d2dc2f34cc28f615610a08310b7", null)
                {
                    MessageList = new MessageListBusinessObject();
                    // Column names here must match the getter keys on MessageListBusinessObject
                    // exactly, including case.
                    MessageList.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[]{
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Label", "Label", "Label", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Icon", "Icon", "Icon", typeof(byte[])),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Details", "Details", "Details", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Type", "Type", "Type", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Source", "Source", "Source", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Created", "Created", "Created", typeof(string))
                    });
                    this.BusinessObjects.Add(MessageList);
                }

                public MessageListBusinessObject MessageList;

                public virtual string DetailsLabel
                {
                    get
                    {
                        // Backed by the column the root constructor adds to DeviceStatusMessages.
                        return (string)ChangeType(this["DetailsLabel"], typeof(string), true);
                    }
                }
            }

            /// <summary>
            /// Child of the root holding one child, DataDictionary, plus its own HeaderText.
            /// </summary>
            public class SpecialProductPropertiesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Has the same Comparer, Keys and Values children as OptionalValues.Headers. Here,
                /// though, Keys and Values also carry a Data string column, and the object itself
                /// adds Key and Value columns beside Count and Item.
                /// </summary>
                public class DataDictionaryBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// A different type from the ComparerBusinessObject under Headers, because each
                    /// is nested in its own parent class. Like that one, it has no columns.
                    /// </summary>
                    public class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public ComparerBusinessObject() :
                            base("", "Comparer", "Comparer", "656a2e0b4aae44c29cce47795dea0279", null)
                        {
                        }

                    }
                    public class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public KeysBusinessObject() :
                            base("", "Keys", "Keys", "ee50c2a16dcc448b92c54ba8cdd98568", null)
                        {
                        }

                        public virtual string Data
                        {
                            get
                            {
                                // String column registered alongside Count in the DataDictionary
                                // constructor.
                                return (string)ChangeType(this["Data"], typeof(string), true);
                            }
                        }
                        public virtual int Count
                        {
                            get
                            {
                                return (int)ChangeType(this["Count"], typeof(int), true);
                            }
                        }
                    }
                    public class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public ValuesBusinessObject() :
                            base("", "Values", "Values", "4255019ec1904580b3283f5c52082e18", null)
                        {
                        }

                        public virtual string Data
                        {
                            get
                            {
                                // Same pair of columns as KeysBusinessObject: a Data string and a
                                // Count int.
                                return (string)ChangeType(this["Data"], typeof(string), true);
                            }
                        }
                        public virtual int Count
                        {
                            get
                            {
                                return (int)ChangeType(this["Count"], typeof(int), true);
                            }
                        }
                    }

                    /// <summary>
                    /// Builds Comparer, Keys and Values in the same order as the Headers
                    /// constructor. Keys and Values each get two columns here.
                    /// </summary>
                    public DataDictionaryBusinessObject() :
                        base("", "DataDictionary", "DataDictionary", "7d59c037519a4e67b4aa313cd0c1a20a", null)
                    {
                        Comparer = new ComparerBusinessObject();
                        this.BusinessObjects.Add(Comparer);

                        Keys = new KeysBusinessObject();
                        // Data comes before Count in this list. The getters use name lookups, so
                        // they do not depend on this order.
                        Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[]{
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int))
                        });
                        this.BusinessObjects.Add(Keys);

                        Values = new ValuesBusinessObject();
                        Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[]{
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int))
                        });
                        this.BusinessObjects.Add(Values);
                    }

                    /// <summary>
                    /// Key, Value, Count and Item are all declared by the SpecialProductProperties
                    /// constructor.
                    /// </summary>
                    public virtual string Key
                    {
                        get
                        {
                            return (string)ChangeType(this["Key"], typeof(string), true);
                        }
                    }
                    public virtual string Value
                    {
                        get
                        {
                            return (string)ChangeType(this["Value"], typeof(string), true);
                        }
                    }
                    public virtual int Count
                    {
                        get
                        {
                            // Unboxes to int, which relies on the Count column being registered as
                            // typeof(int).
                            return (int)ChangeType(this["Count"], typeof(int), true);
                        }
                    }
                    public virtual string Item
                    {
                        get
                        {
                            return (string)ChangeType(this["Item"], typeof(string), true);
                        }
                    }

                    public ComparerBusinessObject Comparer;

                    public KeysBusinessObject Keys;

                    public ValuesBusinessObject Values;
                }

                /// <summary>
                /// Creates DataDictionary with four columns and registers it. This object's own
                /// HeaderText column comes from the root constructor.
                /// </summary>
                public SpecialProductPropertiesBusinessObject() :
                    base("", "SpecialProductProperties", "SpecialProductProperties", "54e1f7f86b1748a1964a53d2f7dec1c6", null)
                {
                    DataDictionary = new DataDictionaryBusinessObject();
                    // Three string columns and one int column. The types here must match the casts
                    // in the DataDictionary getters.
                    DataDictionary.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[]{
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(string))
                    });
                    this.BusinessObjects.Add(DataDictionary);
                }

                public DataDictionaryBusinessObject DataDictionary;

                /// <summary>
                /// Looks up HeaderText on SpecialProductProperties, independent of the other
                /// HeaderText properties.
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        return (string)ChangeType(this["HeaderText"], typeof(string), true);
                    }
                }
            }

            public partial class TableDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Typed references to child objects. The root constructor gives TableData only a
                /// HeaderText column and does not touch these fields.
                /// </summary>
                public HeadersBusinessObject Headers;

                public RowsBusinessObject Rows;
            }

            /// <summary>
            /// This is the only constructor in the file that passes a non-null fifth base argument.
            /// It creates nine children, and for each one assigns the field, adds its columns and
            /// then adds it to BusinessObjects, so every child field is set and registered once the
            /// constructor returns.
            /// </summary>
            public LoadCycleDevicePropertiesDataBusinessObject() :
                base("LoadCycleDevicePropertiesData", "LoadCycleDevicePropertiesData", "LoadCycleDevicePropertiesData", "ee2a2e44b9234c3c8be072cab2c3b6da", "c3e80db48ffe4851ae2fffa536402038")
            {
                // GeneralLabels is built first, and its fourteen string columns match its fourteen
                // getters one to one.
                GeneralLabels = new GeneralLabelsBusinessObject();
                GeneralLabels.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[]{
                        new Stimulsoft.Report.Dictionary.StiDataColumn("LoadCycleData", "LoadCycleData", "LoadCycleData", typeof(string)),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("GroupName", "GroupName", "GroupName", typeof(string)),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("DeviceName", "DeviceName", "DeviceName", typeof(string)),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("DeviceNameText", "DeviceNameText", "DeviceNameText", typeof(string)),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("SpecialProductPropertiesText", "SpecialProductPropertiesText", "SpecialProductPropertiesText", typeof(string)),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("DetailedInformationText", "DetailedInformationText", "DetailedInformationText", typeof(string)),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("MessagesText", "MessagesText", "MessagesText", typeof(string)),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("MotorCharacteristicsText", "MotorCharacteristicsText", "MotorCharacteristicsText", typeof(string)),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("MechanicalBrakeText", "MechanicalBrakeText", "MechanicalBrakeText", typeof(string)),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("ConstantLoad", "ConstantLoad", "ConstantLoad", typeof(string)),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("ConstantLoadDataHeader", "ConstantLoadDataHeader", "ConstantLoadDataHeader", typeof(string)),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("InputParameters", "InputParameters", "InputParameters", typeof(string)),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("LoadCylceImportData", "LoadCylceImportData", "LoadCylceImportData", typeof(string)),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("MotorCharacteristicText", "MotorCharacteristicText", "MotorCharacteristicText", typeof(string))
                });
                this.BusinessObjects.Add(GeneralLabels);

                // One byte-array column followed by two strings, matching ChartDataBusinessObject.
                ChartData = new ChartDataBusinessObject();
                ChartData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[]{
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Chart", "Chart", "Chart", typeof(byte[])),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string)),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("MechanicName", "MechanicName", "MechanicName", typeof(string))
                });
                this.BusinessObjects.Add(ChartData);

                // StateIcon as bytes and HeaderText as a string, matching
                // OverallStateBusinessObject.
                OverallState = new OverallStateBusinessObject();
                OverallState.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[]{
                        new Stimulsoft.Report.Dictionary.StiDataColumn("StateIcon", "StateIcon", "StateIcon", typeof(byte[])),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))
                });
                this.BusinessObjects.Add(OverallState);

                // Only HeaderText is added here. Headers and Rows were already built and
                // registered by OptionalValues' own constructor.
                OptionalValues = new OptionalValuesBusinessObject();
                OptionalValues.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[]{
                        new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))
                });
                this.BusinessObjects.Add(OptionalValues);

                // Adds DetailsLabel on top of the MessageList child that the DeviceStatusMessages
                // constructor registered.
                DeviceStatusMessages = new DeviceStatusMessagesBusinessObject();
                DeviceStatusMessages.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[]{
                        new Stimulsoft.Report.Dictionary.StiDataColumn("DetailsLabel", "DetailsLabel", "DetailsLabel", typeof(string))
                });
                this.BusinessObjects.Add(DeviceStatusMessages);

                // Adds HeaderText on top of the DataDictionary child that SpecialProductProperties
                // already holds.
                SpecialProductProperties = new SpecialProductPropertiesBusinessObject();
                SpecialProductProperties.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[]{
                        new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))
                });
                this.BusinessObjects.Add(SpecialProductProperties);

                // TableData receives the same single HeaderText column as several siblings.
                TableData = new TableDataBusinessObject();
                TableData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[]{
                        new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))
                });
                this.BusinessObjects.Add(TableData);

                // The single column is typed byte[], so any value bound to MechanicsImage is
                // expected as raw bytes.
                MechanicsData = new MechanicsDataBusinessObject();
                MechanicsData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[]{
                        new Stimulsoft.Report.Dictionary.StiDataColumn("MechanicsImage", "MechanicsImage", "MechanicsImage", typeof(byte[]))
                });
                this.BusinessObjects.Add(MechanicsData);

                // Last child registered. Like several siblings, it gets only a HeaderText column
                // here.
                ConstantLoadValues = new ConstantLoadValuesBusinessObject();
                ConstantLoadValues.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[]{
                        new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))
                });
                this.BusinessObjects.Add(ConstantLoadValues);
            }

            /// <summary>
            /// Public, writable child references set once by the constructor above. Replacing one
            /// later does not update the BusinessObjects entry.
            /// </summary>
            public GeneralLabelsBusinessObject GeneralLabels;

            public ChartDataBusinessObject ChartData;

            public OverallStateBusinessObject OverallState;

            public OptionalValuesBusinessObject OptionalValues;

            public DeviceStatusMessagesBusinessObject DeviceStatusMessages;

            public SpecialProductPropertiesBusinessObject SpecialProductProperties;

            public TableDataBusinessObject TableData;

            public MechanicsDataBusinessObject MechanicsData;

            public ConstantLoadValuesBusinessObject ConstantLoadValues;

            public virtual int Mode
            {
                get
                {
                    // Unboxes to int. The constructor adds columns only to children, never to the
                    // root, so no Mode column is registered here.
                    return (int)ChangeType(this["Mode"], typeof(int), true);
                }
            }
            public virtual bool IsFilled
            {
                get
                {
                    // Unboxes to bool and reads from the root itself. As with Mode, this
                    // constructor registers no column under this key.
                    return (bool)ChangeType(this["IsFilled"], typeof(bool), true);
                }
            }
            public virtual byte[] WarningIcon
            {
                get
                {
                    // Byte-array lookup on the root, separate from the per-row MessageList Icon
                    // and from the OverallState StateIcon.
                    return (byte[])ChangeType(this["WarningIcon"], typeof(byte[]), true);
                }
            }
        }
    }
}
