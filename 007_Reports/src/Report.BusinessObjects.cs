/*
 * Declares a tree of Stimulsoft business-object definitions, nested inside the partial report
 * class, that name the data a device-overview report can bind to and give it types. Constructing
 * CommonOverviewDataBusinessObject builds the whole tree at once. Each constructor creates its
 * child objects, adds their typed columns and registers each child in its own BusinessObjects
 * collection, so parents own their children and nothing is shared between branches. Each read-only
 * property reads the current value of one named column through the base indexer and converts it
 * with StiReport.ChangeType, so a column name string and its property must stay in step.
 * LogoDataBusinessObject stands alone as a second root that carries only an image.
 */
using System;
using System.Collections;
using System.Drawing;
using Stimulsoft.Report;
namespace Reports
{
    public partial class Report : Stimulsoft.Report.StiReport
    {
        /// <summary>
        /// Root object of the overview data. The first constructor argument is a non-empty
        /// "CommonOverviewData" here, while every nested object passes an empty string, so only the
        /// two roots in this file carry that first value.
        /// </summary>
        public class CommonOverviewDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
        {
            /// <summary>
            /// Child holding the message section; its constructor also builds the nested
            /// MessageList, so this field is populated only after the root constructor runs.
            /// </summary>
            public Report.CommonOverviewDataBusinessObject.DeviceStatusMessagesBusinessObject DeviceStatusMessages;
            /// <summary>
            /// Flat set of string labels, with 8 columns declared in the constructor, and no
            /// children of its own.
            /// </summary>
            public Report.CommonOverviewDataBusinessObject.GeneralLabelsBusinessObject GeneralLabels;
            /// <summary>
            /// Child whose subtree goes two levels deeper (DataDictionary, then Comparer, Keys and
            /// Values); it is built entirely inside its own constructor.
            /// </summary>
            public Report.CommonOverviewDataBusinessObject.SpecialProductPropertiesBusinessObject SpecialProductProperties;
            /// <summary>
            /// Child with an image column (StateIcon as byte[]) and a string header; it has no
            /// children.
            /// </summary>
            public Report.CommonOverviewDataBusinessObject.OverallStateBusinessObject OverallState;
            /// <summary>
            /// Largest child, holding three sub-objects (DataDictionary, Headers, Rows) that its
            /// own constructor creates and registers.
            /// </summary>
            public Report.CommonOverviewDataBusinessObject.AxesInformationDataBusinessObject AxesInformationData;
            /// <summary>
            /// Besides the empty-vs-named first argument, this constructor and
            /// AxesInformationDataBusinessObject are the only ones shown that pass a non-null fifth
            /// argument; every other constructor passes null there.
            /// </summary>
            public CommonOverviewDataBusinessObject() :
                    base("CommonOverviewData", "CommonOverviewData", "CommonOverviewData", "f7fe3ed52cb34bb4ab324ea658c04c9e", "01625aef48f34fd290cc5974e1b84dad")
            {
                // Each child follows the same three steps: create it, add its columns, then add it
                // to BusinessObjects. The field must be assigned first because the next two
                // statements go through it.
                this.DeviceStatusMessages = new Report.CommonOverviewDataBusinessObject.DeviceStatusMessagesBusinessObject();
                // The three identical strings given to each StiDataColumn repeat the column name,
                // and that name must match the indexer key used by the getter in the child class;
                // here "DetailsLabel" pairs with DeviceStatusMessagesBusinessObject.DetailsLabel.
                this.DeviceStatusMessages.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                        new Stimulsoft.Report.Dictionary.StiDataColumn("DetailsLabel", "DetailsLabel", "DetailsLabel", typeof(string), null)});
                // Registering the child makes it part of this object's tree. Leaving this call out
                // would leave the field set but the child missing from the BusinessObjects
                // collection.
                this.BusinessObjects.Add(this.DeviceStatusMessages);
                this.GeneralLabels = new Report.CommonOverviewDataBusinessObject.GeneralLabelsBusinessObject();
                // These 8 string columns map one-to-one to the 8 getters in
                // GeneralLabelsBusinessObject, in the same order. Adding a column here without a
                // getter, or the reverse, breaks that pairing.
                this.GeneralLabels.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                        new Stimulsoft.Report.Dictionary.StiDataColumn("GroupName", "GroupName", "GroupName", typeof(string), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("DeviceName", "DeviceName", "DeviceName", typeof(string), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("DeviceNameText", "DeviceNameText", "DeviceNameText", typeof(string), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("SpecialProductPropertiesText", "SpecialProductPropertiesText", "SpecialProductPropertiesText", typeof(string), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("DetailedInformationText", "DetailedInformationText", "DetailedInformationText", typeof(string), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("MessagesText", "MessagesText", "MessagesText", typeof(string), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("MotorCharacteristicsText", "MotorCharacteristicsText", "MotorCharacteristicsText", typeof(string), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("MechanicalBrakeText", "MechanicalBrakeText", "MechanicalBrakeText", typeof(string), null)});
                // Registration order follows construction order: DeviceStatusMessages,
                // GeneralLabels, SpecialProductProperties, OverallState, AxesInformationData.
                this.BusinessObjects.Add(this.GeneralLabels);
                this.SpecialProductProperties = new Report.CommonOverviewDataBusinessObject.SpecialProductPropertiesBusinessObject();
                // Only HeaderText is declared at this level. The DataDictionary columns are added
                // inside SpecialProductPropertiesBusinessObject's own constructor, not here.
                this.SpecialProductProperties.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                        new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string), null)});
                this.BusinessObjects.Add(this.SpecialProductProperties);
                this.OverallState = new Report.CommonOverviewDataBusinessObject.OverallStateBusinessObject();
                // StateIcon is declared as System.Byte[], the same type the StateIcon getter
                // converts to, so the image stays raw bytes all the way through.
                this.OverallState.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                        new Stimulsoft.Report.Dictionary.StiDataColumn("StateIcon", "StateIcon", "StateIcon", typeof(System.Byte[]), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string), null)});
                this.BusinessObjects.Add(this.OverallState);
                this.AxesInformationData = new Report.CommonOverviewDataBusinessObject.AxesInformationDataBusinessObject();
                // As with SpecialProductProperties, only the header column is declared from the
                // parent; the three sub-objects and their columns are set up in
                // AxesInformationDataBusinessObject's constructor.
                this.AxesInformationData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                        new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string), null)});
                this.BusinessObjects.Add(this.AxesInformationData);
            }
            /// <summary>
            /// Read-only flag taken from the "IsFilled" value of the current row; no setter exists
            /// here, so it can only be supplied through the data behind the indexer.
            /// </summary>
            public virtual bool IsFilled
            {
                get
                {
                    // ChangeType returns object, and the cast to bool unboxes it, so the
                    // conversion has to yield a boxed bool. A null result would throw on unboxing,
                    // not turn into false.
                    return ((bool)(Stimulsoft.Report.StiReport.ChangeType(this["IsFilled"], typeof(bool), true)));
                }
            }
            /// <summary>
            /// Holds the label for the details part plus the MessageList child, which carries the
            /// per-message rows.
            /// </summary>
            public class DeviceStatusMessagesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Created and registered in the constructor below. Its three columns are declared
                /// there, not in MessageListBusinessObject itself.
                /// </summary>
                public Report.CommonOverviewDataBusinessObject.DeviceStatusMessagesBusinessObject.MessageListBusinessObject MessageList;
                /// <summary>
                /// Nested objects pass an empty first argument and a null fifth argument, unlike
                /// the root.
                /// </summary>
                public DeviceStatusMessagesBusinessObject() : 
                        base("", "DeviceStatusMessages", "DeviceStatusMessages", "1e463cf0504b4773a94147695d2d9ad2", null)
                {
                    this.MessageList = new Report.CommonOverviewDataBusinessObject.DeviceStatusMessagesBusinessObject.MessageListBusinessObject();
                    // Label and Details are strings and Icon is a byte array, and these types
                    // match the conversions done in MessageListBusinessObject's getters.
                    this.MessageList.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Label", "Label", "Label", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Icon", "Icon", "Icon", typeof(System.Byte[]), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Details", "Details", "Details", typeof(string), null)});
                    // Once added, MessageList sits two levels below the root: CommonOverviewData,
                    // then DeviceStatusMessages, then MessageList.
                    this.BusinessObjects.Add(this.MessageList);
                }
                /// <summary>
                /// Reads "DetailsLabel", the single column declared for this object in the root
                /// constructor.
                /// </summary>
                public virtual string DetailsLabel
                {
                    get
                    {
                        // The getter reads the value fresh on each call and keeps no cache, so it
                        // reflects whatever row the base object is positioned on at that moment.
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["DetailsLabel"], typeof(string), true)));
                    }
                }
                /// <summary>
                /// Leaf object with no children; its constructor only passes the identifying
                /// strings to the base.
                /// </summary>
                public class MessageListBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public MessageListBusinessObject() : 
                            base("", "MessageList", "MessageList", "5ef051b8174b44f89c2dfc7b8b1f7921", null)
                    {
                    }
                    /// <summary>
                    /// Pairs with the "Label" column added in DeviceStatusMessagesBusinessObject's
                    /// constructor.
                    /// </summary>
                    public virtual string Label
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Label"], typeof(string), true)));
                        }
                    }
                    /// <summary>
                    /// Returns the icon as raw bytes; the same byte[] pattern appears for StateIcon
                    /// and Logo.
                    /// </summary>
                    public virtual byte[] Icon
                    {
                        get
                        {
                            // The cast to byte[] is a reference cast, so a null from ChangeType
                            // comes back as null rather than throwing.
                            return ((byte[])(Stimulsoft.Report.StiReport.ChangeType(this["Icon"], typeof(byte[]), true)));
                        }
                    }
                    /// <summary>
                    /// Pairs with the third "Details" column. The getter's key string and the
                    /// column name must be identical, or the lookup targets a different column.
                    /// </summary>
                    public virtual string Details
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Details"], typeof(string), true)));
                        }
                    }
                }
            }
            /// <summary>
            /// Leaf object made only of string getters. Its columns are defined by the root
            /// constructor, and the 8 getters below follow that same order.
            /// </summary>
            public class GeneralLabelsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// The constructor adds nothing beyond the base call; the parent's constructor
                /// attaches the columns after this one returns.
                /// </summary>
                public GeneralLabelsBusinessObject() : 
                        base("", "GeneralLabels", "GeneralLabels", "32fe7de780144639a21b7ab15f744345", null)
                {
                }
                /// <summary>
                /// Each getter in this class uses the same pattern: index by its own name, convert
                /// to string, cast.
                /// </summary>
                public virtual string GroupName
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["GroupName"], typeof(string), true)));
                    }
                }
                public virtual string DeviceName
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["DeviceName"], typeof(string), true)));
                    }
                }
                /// <summary>
                /// DeviceName and DeviceNameText are separate columns, each with its own getter, so
                /// they can hold different values.
                /// </summary>
                public virtual string DeviceNameText
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["DeviceNameText"], typeof(string), true)));
                    }
                }
                /// <summary>
                /// Reads a text column; it does not read the SpecialProductProperties object whose
                /// name it shares.
                /// </summary>
                public virtual string SpecialProductPropertiesText
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SpecialProductPropertiesText"], typeof(string), true)));
                    }
                }
                public virtual string DetailedInformationText
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["DetailedInformationText"], typeof(string), true)));
                    }
                }
                public virtual string MessagesText
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["MessagesText"], typeof(string), true)));
                    }
                }
                /// <summary>
                /// Like the other getters here, it returns string; any formatting of the value
                /// happens before it reaches the indexer.
                /// </summary>
                public virtual string MotorCharacteristicsText
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["MotorCharacteristicsText"], typeof(string), true)));
                    }
                }
                public virtual string MechanicalBrakeText
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["MechanicalBrakeText"], typeof(string), true)));
                    }
                }
            }
            /// <summary>
            /// Header text plus a DataDictionary child. The child and the grandchildren beneath it
            /// are all built inside this constructor.
            /// </summary>
            public class SpecialProductPropertiesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Its columns Count (int) and Item (string), together with its children Comparer,
                /// Keys and Values, share their names with the public members of a .NET generic
                /// dictionary.
                /// </summary>
                public Report.CommonOverviewDataBusinessObject.SpecialProductPropertiesBusinessObject.DataDictionaryBusinessObject DataDictionary;
                public SpecialProductPropertiesBusinessObject() : 
                        base("", "SpecialProductProperties", "SpecialProductProperties", "02732b85882a48eaa64cde5f2f49bee5", null)
                {
                    this.DataDictionary = new Report.CommonOverviewDataBusinessObject.SpecialProductPropertiesBusinessObject.DataDictionaryBusinessObject();
                    // Count is declared as int, the only non-string, non-byte[] column type in
                    // this branch. The int getters further down depend on that.
                    this.DataDictionary.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(string), null)});
                    // Adding DataDictionary at this point runs its constructor first, so Comparer,
                    // Keys and Values already exist under it when it is registered.
                    this.BusinessObjects.Add(this.DataDictionary);
                }
                /// <summary>
                /// Reads the "HeaderText" column that the root constructor declared for this
                /// object.
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true)));
                    }
                }
                /// <summary>
                /// Middle level of this branch. It declares three children and exposes its own
                /// Count and Item.
                /// </summary>
                public class DataDictionaryBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Comparer gets no columns at all. It is registered only to appear as a named
                    /// child.
                    /// </summary>
                    public Report.CommonOverviewDataBusinessObject.SpecialProductPropertiesBusinessObject.DataDictionaryBusinessObject.ComparerBusinessObject Comparer;
                    /// <summary>
                    /// Keys and Values each get a single int column named Count.
                    /// </summary>
                    public Report.CommonOverviewDataBusinessObject.SpecialProductPropertiesBusinessObject.DataDictionaryBusinessObject.KeysBusinessObject Keys;
                    public Report.CommonOverviewDataBusinessObject.SpecialProductPropertiesBusinessObject.DataDictionaryBusinessObject.ValuesBusinessObject Values;
                    /// <summary>
                    /// Children are built in the order Comparer, Keys, Values, and each one is
                    /// registered right after it is created and configured.
                    /// </summary>
                    public DataDictionaryBusinessObject() : 
                            base("", "DataDictionary", "DataDictionary", "af36800287fa4cfcb2a50d019c677e10", null)
                    {
                        this.Comparer = new Report.CommonOverviewDataBusinessObject.SpecialProductPropertiesBusinessObject.DataDictionaryBusinessObject.ComparerBusinessObject();
                        // Comparer is registered straight after creation, since it has no columns
                        // to add first.
                        this.BusinessObjects.Add(this.Comparer);
                        this.Keys = new Report.CommonOverviewDataBusinessObject.SpecialProductPropertiesBusinessObject.DataDictionaryBusinessObject.KeysBusinessObject();
                        // This Count belongs to Keys and is separate from the Count columns of
                        // DataDictionary and Values, even though the names match.
                        this.Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null)});
                        this.BusinessObjects.Add(this.Keys);
                        this.Values = new Report.CommonOverviewDataBusinessObject.SpecialProductPropertiesBusinessObject.DataDictionaryBusinessObject.ValuesBusinessObject();
                        // The same shape as Keys: one int Count column.
                        this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null)});
                        this.BusinessObjects.Add(this.Values);
                    }
                    /// <summary>
                    /// Converts "Count" to int and unboxes it, so the converted value must be a
                    /// boxed int. A null result throws on unboxing instead of giving 0.
                    /// </summary>
                    public virtual int Count
                    {
                        get
                        {
                            return ((int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true)));
                        }
                    }
                    /// <summary>
                    /// Item is declared as a string column, so this getter returns a string and
                    /// never a collection.
                    /// </summary>
                    public virtual string Item
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Item"], typeof(string), true)));
                        }
                    }
                    /// <summary>
                    /// Empty leaf. It has no columns and no getters, only the base identity.
                    /// </summary>
                    public class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public ComparerBusinessObject() : 
                                base("", "Comparer", "Comparer", "1c2395770e2e4aeaad3f56b460953244", null)
                        {
                        }
                    }
                    /// <summary>
                    /// Leaf exposing only its own Count.
                    /// </summary>
                    public class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public KeysBusinessObject() : 
                                base("", "Keys", "Keys", "35c0973175784c5d97aec57c24515fdc", null)
                        {
                        }
                        /// <summary>
                        /// Reads this object's own "Count" column, not its parent's, because the
                        /// indexer belongs to the KeysBusinessObject instance.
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
                    /// Mirrors KeysBusinessObject: one int Count column and one getter.
                    /// </summary>
                    public class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public ValuesBusinessObject() : 
                                base("", "Values", "Values", "4b97515bb3134ff5aaafffc5c88c011c", null)
                        {
                        }
                        /// <summary>
                        /// Same int unboxing rule as the other Count getters: the converted value
                        /// must be a boxed int.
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
            /// Leaf object whose two columns come from the root constructor; its own constructor
            /// adds nothing.
            /// </summary>
            public class OverallStateBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public OverallStateBusinessObject() : 
                        base("", "OverallState", "OverallState", "f5089af359ec42dfa21c2d508b93f1d1", null)
                {
                }
                /// <summary>
                /// The icon comes back as raw bytes. A null here stays null because the cast is a
                /// reference cast.
                /// </summary>
                public virtual byte[] StateIcon
                {
                    get
                    {
                        return ((byte[])(Stimulsoft.Report.StiReport.ChangeType(this["StateIcon"], typeof(byte[]), true)));
                    }
                }
                /// <summary>
                /// Same column name as the HeaderText getters on SpecialProductProperties and
                /// AxesInformationData, but each reads its own object's value.
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true)));
                    }
                }
            }
            /// <summary>
            /// Axis section. It owns a key/value DataDictionary, a 16-column Headers object and an
            /// 18-column Rows object, all built in this constructor.
            /// </summary>
            public class AxesInformationDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// This DataDictionary is a different class from the one under
                /// SpecialProductProperties. It has string Key and Value columns, with no Count or
                /// children.
                /// </summary>
                public Report.CommonOverviewDataBusinessObject.AxesInformationDataBusinessObject.DataDictionaryBusinessObject DataDictionary;
                /// <summary>
                /// Headers declares 16 string columns, the last two being Key and Value, the same
                /// names used by DataDictionary.
                /// </summary>
                public Report.CommonOverviewDataBusinessObject.AxesInformationDataBusinessObject.HeadersBusinessObject Headers;
                /// <summary>
                /// Rows declares 18 string columns, several of which share names with Headers, such
                /// as AxisName, ControllerName, ControlType, CycleClock and Safety.
                /// </summary>
                public Report.CommonOverviewDataBusinessObject.AxesInformationDataBusinessObject.RowsBusinessObject Rows;
                /// <summary>
                /// Along with the root constructor, this is the only constructor shown that passes
                /// a non-null fifth argument to the base.
                /// </summary>
                public AxesInformationDataBusinessObject() : 
                        base("", "AxesInformationData", "AxesInformationData", "c744af3b61ac494e948c9ed3163ca188", "72d456e885f94f038b6cc87490248356")
                {
                    this.DataDictionary = new Report.CommonOverviewDataBusinessObject.AxesInformationDataBusinessObject.DataDictionaryBusinessObject();
                    // Both columns are strings, matching the Key and Value getters of the nested
                    // DataDictionaryBusinessObject.
                    this.DataDictionary.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string), null)});
                    this.BusinessObjects.Add(this.DataDictionary);
                    this.Headers = new Report.CommonOverviewDataBusinessObject.AxesInformationDataBusinessObject.HeadersBusinessObject();
                    // The 16 columns line up in order with the 16 getters of
                    // HeadersBusinessObject, from AxisName through Value. Every value is typed as
                    // string, so numeric-looking items such as RatedTorque arrive as text.
                    this.Headers.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("AxisName", "AxisName", "AxisName", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("DimensioningMethod", "DimensioningMethod", "DimensioningMethod", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("MotorType", "MotorType", "MotorType", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("StaticTorque", "StaticTorque", "StaticTorque", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("RatedTorque", "RatedTorque", "RatedTorque", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("RatedSpeed", "RatedSpeed", "RatedSpeed", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("RatedPower", "RatedPower", "RatedPower", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("PowerUnit", "PowerUnit", "PowerUnit", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Current", "Current", "Current", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("ControlUnit", "ControlUnit", "ControlUnit", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("ControllerName", "ControllerName", "ControllerName", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("ControlType", "ControlType", "ControlType", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("CycleClock", "CycleClock", "CycleClock", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Safety", "Safety", "Safety", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string), null)});
                    // Headers is registered after DataDictionary and before Rows, matching the
                    // order the fields are assigned.
                    this.BusinessObjects.Add(this.Headers);
                    this.Rows = new Report.CommonOverviewDataBusinessObject.AxesInformationDataBusinessObject.RowsBusinessObject();
                    // The 18 columns line up in order with the 18 getters of RowsBusinessObject.
                    // The three header-text columns (MainGroupHeaderText, ConverterHeaderText,
                    // GroupHeaderText) sit on each row next to the axis values.
                    this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("MainGroupHeaderText", "MainGroupHeaderText", "MainGroupHeaderText", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("ConverterHeaderText", "ConverterHeaderText", "ConverterHeaderText", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("ConverterHeaderFlag", "ConverterHeaderFlag", "ConverterHeaderFlag", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("AxisName", "AxisName", "AxisName", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("DimensioningMethod", "DimensioningMethod", "DimensioningMethod", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("PowerUnitType", "PowerUnitType", "PowerUnitType", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("RatedCurrent", "RatedCurrent", "RatedCurrent", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("MotorSeries", "MotorSeries", "MotorSeries", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("MotorStaticTorque", "MotorStaticTorque", "MotorStaticTorque", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("MotorRatedTorque", "MotorRatedTorque", "MotorRatedTorque", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("MotorRatedSpeed", "MotorRatedSpeed", "MotorRatedSpeed", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("MotorRatedPower", "MotorRatedPower", "MotorRatedPower", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("ControlUnitNameAndType", "ControlUnitNameAndType", "ControlUnitNameAndType", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("ControllerName", "ControllerName", "ControllerName", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("ControlType", "ControlType", "ControlType", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("CycleClock", "CycleClock", "CycleClock", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Safety", "Safety", "Safety", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("GroupHeaderText", "GroupHeaderText", "GroupHeaderText", typeof(string), null)});
                    // After this line all three children are registered, and the
                    // AxesInformationData subtree is complete.
                    this.BusinessObjects.Add(this.Rows);
                }
                /// <summary>
                /// Reads "HeaderText", the one column declared for this object in the root
                /// constructor.
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true)));
                    }
                }
                /// <summary>
                /// Leaf with the string Key and Value getters. Its columns are added by
                /// AxesInformationDataBusinessObject's constructor.
                /// </summary>
                public class DataDictionaryBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public DataDictionaryBusinessObject() : 
                            base("", "DataDictionary", "DataDictionary", "2a6077c41d894c2f9793a31770a0508e", null)
                    {
                    }
                    /// <summary>
                    /// The getter looks the value up by the literal "Key", so renaming the column
                    /// requires changing this string too.
                    /// </summary>
                    public virtual string Key
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Key"], typeof(string), true)));
                        }
                    }
                    public virtual string Value
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value"], typeof(string), true)));
                        }
                    }
                }
                /// <summary>
                /// Leaf made only of string getters, one for each of the 16 columns its parent
                /// declares.
                /// </summary>
                public class HeadersBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public HeadersBusinessObject() : 
                            base("", "Headers", "Headers", "b15122c4eb6a450db7c4e418ad446099", null)
                    {
                    }
                    /// <summary>
                    /// Same pattern as the other getters: look up the value by name, convert it to
                    /// string and cast.
                    /// </summary>
                    public virtual string AxisName
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["AxisName"], typeof(string), true)));
                        }
                    }
                    public virtual string DimensioningMethod
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["DimensioningMethod"], typeof(string), true)));
                        }
                    }
                    /// <summary>
                    /// Headers has MotorType, while Rows has MotorSeries and other Motor-prefixed
                    /// names. The two sets of names differ, so values do not carry across by name.
                    /// </summary>
                    public virtual string MotorType
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["MotorType"], typeof(string), true)));
                        }
                    }
                    public virtual string StaticTorque
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["StaticTorque"], typeof(string), true)));
                        }
                    }
                    public virtual string RatedTorque
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["RatedTorque"], typeof(string), true)));
                        }
                    }
                    public virtual string RatedSpeed
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["RatedSpeed"], typeof(string), true)));
                        }
                    }
                    public virtual string RatedPower
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["RatedPower"], typeof(string), true)));
                        }
                    }
                    /// <summary>
                    /// PowerUnit belongs to Headers only; Rows uses PowerUnitType instead.
                    /// </summary>
                    public virtual string PowerUnit
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["PowerUnit"], typeof(string), true)));
                        }
                    }
                    /// <summary>
                    /// Headers names this column Current, while Rows uses RatedCurrent. Code that
                    /// reads both objects has to use the right name for each one.
                    /// </summary>
                    public virtual string Current
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Current"], typeof(string), true)));
                        }
                    }
                    public virtual string ControlUnit
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["ControlUnit"], typeof(string), true)));
                        }
                    }
                    public virtual string ControllerName
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["ControllerName"], typeof(string), true)));
                        }
                    }
                    public virtual string ControlType
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["ControlType"], typeof(string), true)));
                        }
                    }
                    public virtual string CycleClock
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["CycleClock"], typeof(string), true)));
                        }
                    }
                    public virtual string Safety
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Safety"], typeof(string), true)));
                        }
                    }
                    /// <summary>
                    /// Key and Value here belong to Headers and are separate from the Key and Value
                    /// of the sibling DataDictionary object.
                    /// </summary>
                    public virtual string Key
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Key"], typeof(string), true)));
                        }
                    }
                    public virtual string Value
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value"], typeof(string), true)));
                        }
                    }
                }
                /// <summary>
                /// Leaf made only of string getters, one for each of the 18 columns its parent
                /// declares.
                /// </summary>
                public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public RowsBusinessObject() : 
                            base("", "Rows", "Rows", "f3fe1820690a42bc962f6f48ba0b82af", null)
                    {
                    }
                    /// <summary>
                    /// Rows carries header text on each row, so a value is available from any row
                    /// and no separate header object is needed to read it.
                    /// </summary>
                    public virtual string MainGroupHeaderText
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["MainGroupHeaderText"], typeof(string), true)));
                        }
                    }
                    public virtual string ConverterHeaderText
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["ConverterHeaderText"], typeof(string), true)));
                        }
                    }
                    /// <summary>
                    /// Named a flag but declared and converted as a string, so callers receive text
                    /// and not a bool.
                    /// </summary>
                    public virtual string ConverterHeaderFlag
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["ConverterHeaderFlag"], typeof(string), true)));
                        }
                    }
                    public virtual string AxisName
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["AxisName"], typeof(string), true)));
                        }
                    }
                    public virtual string DimensioningMethod
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["DimensioningMethod"], typeof(string), true)));
                        }
                    }
                    public virtual string PowerUnitType
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["PowerUnitType"], typeof(string), true)));
                        }
                    }
                    public virtual string RatedCurrent
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["RatedCurrent"], typeof(string), true)));
                        }
                    }
                    public virtual string MotorSeries
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["MotorSeries"], typeof(string), true)));
                        }
                    }
                    public virtual string MotorStaticTorque
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["MotorStaticTorque"], typeof(string), true)));
                        }
                    }
                    public virtual string MotorRatedTorque
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["MotorRatedTorque"], typeof(string), true)));
                        }
                    }
                    public virtual string MotorRatedSpeed
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["MotorRatedSpeed"], typeof(string), true)));
                        }
                    }
                    public virtual string MotorRatedPower
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["MotorRatedPower"], typeof(string), true)));
                        }
                    }
                    /// <summary>
                    /// One combined text column. Headers keeps ControlUnit and ControllerName as
                    /// separate columns, while Rows has both ControlUnitNameAndType and
                    /// ControllerName.
                    /// </summary>
                    public virtual string ControlUnitNameAndType
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["ControlUnitNameAndType"], typeof(string), true)));
                        }
                    }
                    public virtual string ControllerName
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["ControllerName"], typeof(string), true)));
                        }
                    }
                    public virtual string ControlType
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["ControlType"], typeof(string), true)));
                        }
                    }
                    public virtual string CycleClock
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["CycleClock"], typeof(string), true)));
                        }
                    }
                    public virtual string Safety
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Safety"], typeof(string), true)));
                        }
                    }
                    /// <summary>
                    /// Last of the 18 row columns; it matches the final StiDataColumn in the
                    /// parent's AddRange.
                    /// </summary>
                    public virtual string GroupHeaderText
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["GroupHeaderText"], typeof(string), true)));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Second root, separate from CommonOverviewData. Its first constructor argument is
        /// "LogoData", and it has no child objects.
        /// </summary>
        public class LogoDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
        {
            /// <summary>
            /// No columns are added here, so the Logo getter relies only on the indexer key "Logo".
            /// </summary>
            public LogoDataBusinessObject() : 
                    base("LogoData", "LogoData", "LogoData", "7c23f853716649b190bbb5f55916d8ea", null)
            {
            }
            /// <summary>
            /// Returns the logo as raw bytes through the same reference-cast pattern as the icons,
            /// so a null from ChangeType comes back as null.
            /// </summary>
            public virtual byte[] Logo
            {
                get
                {
                    return ((byte[])(Stimulsoft.Report.StiReport.ChangeType(this["Logo"], typeof(byte[]), true)));
                }
            }
        }
    }
}
