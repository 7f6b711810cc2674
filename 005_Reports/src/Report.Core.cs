/*
 * Declares, inside the partial Report class that derives from StiReport, a tree of
 * StiBusinessObject subclasses that describes the data the report binds to. There are four
 * top-level objects, and two of them, TopologyData and ControlUnitData, own nested children
 * several levels deep. Each constructor passes its names and a literal string to the
 * StiBusinessObject base. Where a constructor has children, it creates each one, gives every child
 * except Comparer its StiDataColumn list through Columns.AddRange, and adds the child to its own
 * BusinessObjects collection, so building a top-level object builds its whole subtree in one call.
 * Every getter reads the value stored under its own name through the base indexer, converts it
 * with StiReport.ChangeType and casts it to the declared type. The TopologyData and
 * ControlUnitData trees repeat the same nested class names as separate types, and ControlUnitData
 * adds an IsImageFilled value and a Table child.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using System.Windows.Forms;
using Stimulsoft.Report.Components;

namespace Reports
{
    /// <summary>
    /// Represents a report class.
    /// </summary>
    public partial class Report : Stimulsoft.Report.StiReport
    {
        /// <summary>
        /// A flat top-level object with two getters and no child objects, so its constructor only
        /// forwards arguments to the base class.
        /// </summary>
        public class DevicePropertiesDataBusinessObject : StiBusinessObject
        {
            /// <summary>
            /// Top-level objects repeat their own name in the first three base arguments, while
            /// each nested object in this file passes an empty string first; the last argument is
            /// null in every constructor here.
            /// </summary>
            public DevicePropertiesDataBusinessObject() : 
                    base("DevicePropertiesData", "DevicePropertiesData", "DevicePropertiesData", "85f9d627cb4f44d3ae76cb65f97de60b", null)
            {
            }

            /// <summary>
            /// Exposes the HeaderLogoBytes value as a byte array; like every getter in this file it
            /// is virtual, so a subclass can replace the lookup.
            /// </summary>
            public virtual byte[] HeaderLogoBytes
            {
                get
                {
                    // Looks up the raw value by the exact text "HeaderLogoBytes" through the
                    // indexer, converts it with StiReport.ChangeType to byte[], and then casts the
                    // returned object; the key string is the only link between this getter and the
                    // data, so it has to be spelled the same as the data name.
                    return (byte[])StiReport.ChangeType(this["HeaderLogoBytes"], typeof(System.Byte[]), true);
                }
            }

            /// <summary>
            /// Same lookup, convert and cast sequence as HeaderLogoBytes, with string as the target
            /// type.
            /// </summary>
            public virtual string IdentifiableText
            {
                get
                {
                    return (string)StiReport.ChangeType(this["IdentifiableText"], typeof(System.String), true);
                }
            }
        }

        /// <summary>
        /// Another flat top-level object, holding a single byte-array value and no children.
        /// </summary>
        public class LogoDataBusinessObject : StiBusinessObject
        {
            public LogoDataBusinessObject() : 
                    base("LogoData", "LogoData", "LogoData", "aef10413cd78435282c6647b590934ce", null)
            {
            }

            /// <summary>
            /// Returns the value named Logo, converted to byte[] through the same ChangeType call
            /// that the other getters use.
            /// </summary>
            public virtual byte[] Logo
            {
                get
                {
                    return (byte[])StiReport.ChangeType(this["Logo"], typeof(System.Byte[]), true);
                }
            }
        }

        /// <summary>
        /// Root of a tree with four direct children, each built and attached in the constructor;
        /// its own Title, Image and IsFilled values are read from this object and not from any
        /// child.
        /// </summary>
        public class TopologyDataBusinessObject : StiBusinessObject
        {
            /// <summary>
            /// Holds the same instance that the constructor adds to BusinessObjects, so code that
            /// reaches the child through this field and code that reaches it through the collection
            /// work on one object.
            /// </summary>
            public DeviceStatusMessagesBusinessObject DeviceStatusMessages;

            /// <summary>
            /// Child that carries the eight label strings; the constructor fills its columns.
            /// </summary>
            public GeneralLabelsBusinessObject GeneralLabels;

            /// <summary>
            /// Child that carries HeaderText and owns the DataDictionary grandchild.
            /// </summary>
            public SpecialProductPropertiesBusinessObject SpecialProductProperties;

            /// <summary>
            /// Child that carries the state icon bytes and a header string.
            /// </summary>
            public OverallStateBusinessObject OverallState;

            /// <summary>
            /// Runs the same three steps for each of the four children in turn: create the child,
            /// add its columns, attach it. The order of the Add calls fixes the order of the
            /// entries in BusinessObjects, with DeviceStatusMessages first and OverallState last.
            /// </summary>
            public TopologyDataBusinessObject() : 
                    base("TopologyData", "TopologyData", "TopologyData", "517d06c6a0cb4a4cb50b19dfbb7c36f4", null)
            {
                this.DeviceStatusMessages = new DeviceStatusMessagesBusinessObject();
                // The child gets its columns before it is attached. DeviceStatusMessages declares
                // only the DetailsLabel string column here, because its MessageList grandchild was
                // already created and attached by the child's own constructor.
                this.DeviceStatusMessages.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("DetailsLabel", "DetailsLabel", "DetailsLabel", typeof(System.String), null)});
                this.BusinessObjects.Add(this.DeviceStatusMessages);
                this.GeneralLabels = new GeneralLabelsBusinessObject();
                // Eight string columns, one for each getter of GeneralLabelsBusinessObject; the
                // column names are the same strings those getters pass to the indexer, so renaming
                // one side means renaming the other.
                this.GeneralLabels.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("GroupName", "GroupName", "GroupName", typeof(System.String), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("DeviceName", "DeviceName", "DeviceName", typeof(System.String), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("DeviceNameText", "DeviceNameText", "DeviceNameText", typeof(System.String), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("SpecialProductPropertiesText", "SpecialProductPropertiesText", "SpecialProductPropertiesText", typeof(System.String), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("DetailedInformationText", "DetailedInformationText", "DetailedInformationText", typeof(System.String), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("MessagesText", "MessagesText", "MessagesText", typeof(System.String), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("MotorCharacteristicsText", "MotorCharacteristicsText", "MotorCharacteristicsText", typeof(System.String), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("MechanicalBrakeText", "MechanicalBrakeText", "MechanicalBrakeText", typeof(System.String), null)});
                this.BusinessObjects.Add(this.GeneralLabels);
                this.SpecialProductProperties = new SpecialProductPropertiesBusinessObject();
                // A single string column, HeaderText; the DataDictionary grandchild and its Count
                // and Item columns come from the SpecialProductProperties constructor, not from
                // here.
                this.SpecialProductProperties.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(System.String), null)});
                this.BusinessObjects.Add(this.SpecialProductProperties);
                this.OverallState = new OverallStateBusinessObject();
                // Two columns of different types, StateIcon as byte[] and HeaderText as string,
                // which match the types the two OverallState getters convert to.
                this.OverallState.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("StateIcon", "StateIcon", "StateIcon", typeof(System.Byte[]), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(System.String), null)});
                // Last child attached. After this the whole TopologyData subtree exists, reaching
                // three levels below this object at its deepest through SpecialProductProperties,
                // DataDictionary, and then Comparer, Keys or Values.
                this.BusinessObjects.Add(this.OverallState);
            }

            /// <summary>
            /// Read from the TopologyData object itself and converted to string.
            /// </summary>
            public virtual System.String Title
            {
                get
                {
                    return (System.String)StiReport.ChangeType(this["Title"], typeof(System.String), true);
                }
            }

            /// <summary>
            /// Image bytes for this object, converted to byte[] before the cast.
            /// </summary>
            public virtual System.Byte[] Image
            {
                get
                {
                    return (System.Byte[])StiReport.ChangeType(this["Image"], typeof(System.Byte[]), true);
                }
            }

            /// <summary>
            /// Converted to Boolean by ChangeType and then unboxed by the cast to System.Boolean.
            /// </summary>
            public virtual System.Boolean IsFilled
            {
                get
                {
                    return (System.Boolean)StiReport.ChangeType(this["IsFilled"], typeof(System.Boolean), true);
                }
            }

            /// <summary>
            /// Status-message child: it exposes a DetailsLabel value and owns a MessageList
            /// grandchild that its constructor builds.
            /// </summary>
            public class DeviceStatusMessagesBusinessObject : StiBusinessObject
            {
                public MessageListBusinessObject MessageList;

                /// <summary>
                /// Creates MessageList with its three columns and attaches it, so every
                /// DeviceStatusMessages instance, including the one built by TopologyData, already
                /// holds its message schema when it is returned.
                /// </summary>
                public DeviceStatusMessagesBusinessObject() : 
                        base("", "DeviceStatusMessages", "DeviceStatusMessages", "b590f2c84e6a44b19578ab7654baa4dc", null)
                {
                    this.MessageList = new MessageListBusinessObject();
                    // Label and Details are string columns and Icon is a byte-array column, which
                    // matches the types the three MessageList getters convert to.
                    this.MessageList.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Label", "Label", "Label", typeof(System.String), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Icon", "Icon", "Icon", typeof(System.Byte[]), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Details", "Details", "Details", typeof(System.String), null)});
                    this.BusinessObjects.Add(this.MessageList);
                }

                /// <summary>
                /// Reads the DetailsLabel column that the TopologyData constructor registers for
                /// this child.
                /// </summary>
                public virtual System.String DetailsLabel
                {
                    get
                    {
                        return (System.String)StiReport.ChangeType(this["DetailsLabel"], typeof(System.String), true);
                    }
                }

                /// <summary>
                /// Leaf object with no children; each of its three getters reads one of the columns
                /// that DeviceStatusMessages registered for it.
                /// </summary>
                public class MessageListBusinessObject : StiBusinessObject
                {
                    public MessageListBusinessObject() : 
                            base("", "MessageList", "MessageList", "bb1bd5052bff4285aaa128d87cd28bf9", null)
                    {
                    }

                    /// <summary>
                    /// Text of a message, converted to string.
                    /// </summary>
                    public virtual System.String Label
                    {
                        get
                        {
                            return (System.String)StiReport.ChangeType(this["Label"], typeof(System.String), true);
                        }
                    }

                    /// <summary>
                    /// Icon bytes of a message, converted to byte[].
                    /// </summary>
                    public virtual System.Byte[] Icon
                    {
                        get
                        {
                            return (System.Byte[])StiReport.ChangeType(this["Icon"], typeof(System.Byte[]), true);
                        }
                    }

                    /// <summary>
                    /// Details text of a message, converted to string.
                    /// </summary>
                    public virtual System.String Details
                    {
                        get
                        {
                            return (System.String)StiReport.ChangeType(this["Details"], typeof(System.String), true);
                        }
                    }
                }
            }

            /// <summary>
            /// Leaf object with eight string getters and no children; its columns are added by the
            /// TopologyData constructor and not by its own constructor.
            /// </summary>
            public class GeneralLabelsBusinessObject : StiBusinessObject
            {
                public GeneralLabelsBusinessObject() : 
                        base("", "GeneralLabels", "GeneralLabels", "9074f879f252443f815f36733ad2a64c", null)
                {
                }

                /// <summary>
                /// This getter and the seven that follow each read the value stored under their own
                /// name and convert it to string. Every key has a matching column among the eight
                /// registered in the TopologyData constructor.
                /// </summary>
                public virtual System.String GroupName
                {
                    get
                    {
                        return (System.String)StiReport.ChangeType(this["GroupName"], typeof(System.String), true);
                    }
                }

                public virtual System.String DeviceName
                {
                    get
                    {
                        return (System.String)StiReport.ChangeType(this["DeviceName"], typeof(System.String), true);
                    }
                }

                public virtual System.String DeviceNameText
                {
                    get
                    {
                        return (System.String)StiReport.ChangeType(this["DeviceNameText"], typeof(System.String), true);
                    }
                }

                public virtual System.String SpecialProductPropertiesText
                {
                    get
                    {
                        return (System.String)StiReport.ChangeType(this["SpecialProductPropertiesText"], typeof(System.String), true);
                    }
                }

                public virtual System.String DetailedInformationText
                {
                    get
                    {
                        return (System.String)StiReport.ChangeType(this["DetailedInformationText"], typeof(System.String), true);
                    }
                }

                public virtual System.String MessagesText
                {
                    get
                    {
                        return (System.String)StiReport.ChangeType(this["MessagesText"], typeof(System.String), true);
                    }
                }

                public virtual System.String MotorCharacteristicsText
                {
                    get
                    {
                        return (System.String)StiReport.ChangeType(this["MotorCharacteristicsText"], typeof(System.String), true);
                    }
                }

                public virtual System.String MechanicalBrakeText
                {
                    get
                    {
                        return (System.String)StiReport.ChangeType(this["MechanicalBrakeText"], typeof(System.String), true);
                    }
                }
            }

            /// <summary>
            /// Child that exposes HeaderText and owns a DataDictionary whose columns are declared
            /// here as Count then Item, the reverse of the order used under ControlUnitData.
            /// </summary>
            public class SpecialProductPropertiesBusinessObject : StiBusinessObject
            {
                /// <summary>
                /// Holds the instance that the constructor also adds to BusinessObjects.
                /// </summary>
                public DataDictionaryBusinessObject DataDictionary;

                /// <summary>
                /// Creates DataDictionary, gives it an Int32 Count column and a string Item column,
                /// and attaches it, so the grandchild is complete before TopologyData adds this
                /// object's own HeaderText column.
                /// </summary>
                public SpecialProductPropertiesBusinessObject() : 
                        base("", "SpecialProductProperties", "SpecialProductProperties", "574f188996604c44b9c6fd632c731f70", null)
                {
                    this.DataDictionary = new DataDictionaryBusinessObject();
                    this.DataDictionary.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(System.Int32), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(System.String), null)});
                    this.BusinessObjects.Add(this.DataDictionary);
                }

                /// <summary>
                /// Reads the HeaderText column that the parent constructor registers, converted to
                /// string.
                /// </summary>
                public virtual System.String HeaderText
                {
                    get
                    {
                        return (System.String)StiReport.ChangeType(this["HeaderText"], typeof(System.String), true);
                    }
                }

                /// <summary>
                /// The object with the most branches: three children. Comparer is attached with no
                /// columns, while Keys and Values each get a single Int32 Count column.
                /// </summary>
                public class DataDictionaryBusinessObject : StiBusinessObject
                {
                    /// <summary>
                    /// Child that declares no getters or columns.
                    /// </summary>
                    public ComparerBusinessObject Comparer;

                    /// <summary>
                    /// Child exposing an Int32 Count.
                    /// </summary>
                    public KeysBusinessObject Keys;

                    /// <summary>
                    /// Child exposing an Int32 Count, shaped like Keys.
                    /// </summary>
                    public ValuesBusinessObject Values;

                    /// <summary>
                    /// Attaches Comparer, then Keys, then Values, so they appear in BusinessObjects
                    /// in that order.
                    /// </summary>
                    public DataDictionaryBusinessObject() : 
                            base("", "DataDictionary", "DataDictionary", "a13288eeed5a4c73b24dadd1d6beb985", null)
                    {
                        // Comparer is attached without any AddRange call, unlike every other child
                        // in this file except the matching Comparer under ControlUnitData.
                        this.Comparer = new ComparerBusinessObject();
                        this.BusinessObjects.Add(this.Comparer);
                        this.Keys = new KeysBusinessObject();
                        // Keys and Values get identical single-column lists, each built from a new
                        // StiDataColumn instance rather than one shared column.
                        this.Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(System.Int32), null)});
                        this.BusinessObjects.Add(this.Keys);
                        this.Values = new ValuesBusinessObject();
                        this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(System.Int32), null)});
                        this.BusinessObjects.Add(this.Values);
                    }

                    /// <summary>
                    /// Count, converted to Int32 and then unboxed by the cast.
                    /// </summary>
                    public virtual System.Int32 Count
                    {
                        get
                        {
                            return (System.Int32)StiReport.ChangeType(this["Count"], typeof(System.Int32), true);
                        }
                    }

                    /// <summary>
                    /// Item, converted to string.
                    /// </summary>
                    public virtual System.String Item
                    {
                        get
                        {
                            return (System.String)StiReport.ChangeType(this["Item"], typeof(System.String), true);
                        }
                    }

                    /// <summary>
                    /// No getters and no columns; it appears only as a named entry in
                    /// DataDictionary's BusinessObjects.
                    /// </summary>
                    public class ComparerBusinessObject : StiBusinessObject
                    {
                        public ComparerBusinessObject() : 
                                base("", "Comparer", "Comparer", "1e0f5f2961d845f58add6a9cb33770dd", null)
                        {
                        }
                    }

                    /// <summary>
                    /// Leaf with one Int32 Count getter that reads the column DataDictionary
                    /// registers for it.
                    /// </summary>
                    public class KeysBusinessObject : StiBusinessObject
                    {
                        public KeysBusinessObject() : 
                                base("", "Keys", "Keys", "ba4643853e97440887418733eee2ec33", null)
                        {
                        }

                        public virtual System.Int32 Count
                        {
                            get
                            {
                                return (System.Int32)StiReport.ChangeType(this["Count"], typeof(System.Int32), true);
                            }
                        }
                    }

                    /// <summary>
                    /// Same shape as Keys, but a separate type with its own base arguments.
                    /// </summary>
                    public class ValuesBusinessObject : StiBusinessObject
                    {
                        public ValuesBusinessObject() : 
                                base("", "Values", "Values", "14ad4b854a1441018c536e75f5b87220", null)
                        {
                        }

                        public virtual System.Int32 Count
                        {
                            get
                            {
                                return (System.Int32)StiReport.ChangeType(this["Count"], typeof(System.Int32), true);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Leaf object with a byte-array StateIcon and a string HeaderText, both registered by
            /// the TopologyData constructor.
            /// </summary>
            public class OverallStateBusinessObject : StiBusinessObject
            {
                public OverallStateBusinessObject() : 
                        base("", "OverallState", "OverallState", "580635c1bd8b4779928e773264ea9166", null)
                {
                }

                /// <summary>
                /// Icon bytes, converted to byte[].
                /// </summary>
                public virtual System.Byte[] StateIcon
                {
                    get
                    {
                        return (System.Byte[])StiReport.ChangeType(this["StateIcon"], typeof(System.Byte[]), true);
                    }
                }

                /// <summary>
                /// Header string, converted to string.
                /// </summary>
                public virtual System.String HeaderText
                {
                    get
                    {
                        return (System.String)StiReport.ChangeType(this["HeaderText"], typeof(System.String), true);
                    }
                }
            }
        }

        public partial class ControlUnitDataBusinessObject : StiBusinessObject
        {
            /// <summary>
            /// Inside this class the field types resolve to ControlUnitData's own nested classes,
            /// not to TopologyData's classes of the same name, because C# looks up nested types in
            /// the enclosing class first.
            /// </summary>
            public DeviceStatusMessagesBusinessObject DeviceStatusMessages;

            public GeneralLabelsBusinessObject GeneralLabels;

            public SpecialProductPropertiesBusinessObject SpecialProductProperties;

            public OverallStateBusinessObject OverallState;

            /// <summary>
            /// Fifth child, which TopologyData does not have.
            /// </summary>
            public TableBusinessObject Table;

            /// <summary>
            /// Repeats TopologyData's create, add columns and attach steps for the same four
            /// children, then builds Table last, so Table is the final entry in BusinessObjects.
            /// </summary>
            public ControlUnitDataBusinessObject() : 
                    base("ControlUnitData", "ControlUnitData", "ControlUnitData", "18cdb3ff58074eb0af8ce27810eaf8f5", null)
            {
                // DeviceStatusMessages here gets the same single DetailsLabel column as under
                // TopologyData.
                this.DeviceStatusMessages = new DeviceStatusMessagesBusinessObject();
                this.DeviceStatusMessages.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("DetailsLabel", "DetailsLabel", "DetailsLabel", typeof(System.String), null)});
                this.BusinessObjects.Add(this.DeviceStatusMessages);
                this.GeneralLabels = new GeneralLabelsBusinessObject();
                // The same eight string label columns as under TopologyData, listed in the same
                // order.
                this.GeneralLabels.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("GroupName", "GroupName", "GroupName", typeof(System.String), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("DeviceName", "DeviceName", "DeviceName", typeof(System.String), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("DeviceNameText", "DeviceNameText", "DeviceNameText", typeof(System.String), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("SpecialProductPropertiesText", "SpecialProductPropertiesText", "SpecialProductPropertiesText", typeof(System.String), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("DetailedInformationText", "DetailedInformationText", "DetailedInformationText", typeof(System.String), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("MessagesText", "MessagesText", "MessagesText", typeof(System.String), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("MotorCharacteristicsText", "MotorCharacteristicsText", "MotorCharacteristicsText", typeof(System.String), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("MechanicalBrakeText", "MechanicalBrakeText", "MechanicalBrakeText", typeof(System.String), null)});
                this.BusinessObjects.Add(this.GeneralLabels);
                this.SpecialProductProperties = new SpecialProductPropertiesBusinessObject();
                // One HeaderText string column; the DataDictionary grandchild is built by the
                // child's own constructor.
                this.SpecialProductProperties.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(System.String), null)});
                this.BusinessObjects.Add(this.SpecialProductProperties);
                this.OverallState = new OverallStateBusinessObject();
                // StateIcon as byte[] and HeaderText as string, as under TopologyData.
                this.OverallState.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("StateIcon", "StateIcon", "StateIcon", typeof(System.Byte[]), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(System.String), null)});
                this.BusinessObjects.Add(this.OverallState);
                // Table gets only a HeaderText string column before it is attached.
                this.Table = new TableBusinessObject();
                this.Table.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(System.String), null)});
                this.BusinessObjects.Add(this.Table);
            }

            /// <summary>
            /// Read from this object and converted to string.
            /// </summary>
            public virtual System.String Title
            {
                get
                {
                    return (System.String)StiReport.ChangeType(this["Title"], typeof(System.String), true);
                }
            }

            /// <summary>
            /// Image bytes, converted to byte[].
            /// </summary>
            public virtual System.Byte[] Image
            {
                get
                {
                    return (System.Byte[])StiReport.ChangeType(this["Image"], typeof(System.Byte[]), true);
                }
            }

            /// <summary>
            /// Present only on ControlUnitData; converted to Boolean and then unboxed by the cast.
            /// </summary>
            public virtual System.Boolean IsImageFilled
            {
                get
                {
                    return (System.Boolean)StiReport.ChangeType(this["IsImageFilled"], typeof(System.Boolean), true);
                }
            }

            /// <summary>
            /// Converted to Boolean, like the IsFilled value under TopologyData.
            /// </summary>
            public virtual System.Boolean IsFilled
            {
                get
                {
                    return (System.Boolean)StiReport.ChangeType(this["IsFilled"], typeof(System.Boolean), true);
                }
            }

            /// <summary>
            /// ControlUnitData's own status-message type: the same schema as TopologyData's
            /// version, with a different literal passed to the base constructor.
            /// </summary>
            public class DeviceStatusMessagesBusinessObject : StiBusinessObject
            {
                public MessageListBusinessObject MessageList;

                public DeviceStatusMessagesBusinessObject() : 
                        base("", "DeviceStatusMessages", "DeviceStatusMessages", "cd844b385d5b4f6b90a5922b95b1bafc", null)
                {
                    // Builds MessageList with Label, Icon and Details columns and attaches it, as
                    // the TopologyData version does.
                    this.MessageList = new MessageListBusinessObject();
                    this.MessageList.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Label", "Label", "Label", typeof(System.String), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Icon", "Icon", "Icon", typeof(System.Byte[]), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Details", "Details", "Details", typeof(System.String), null)});
                    this.BusinessObjects.Add(this.MessageList);
                }

                /// <summary>
                /// Reads the DetailsLabel column that the ControlUnitData constructor registers.
                /// </summary>
                public virtual System.String DetailsLabel
                {
                    get
                    {
                        return (System.String)StiReport.ChangeType(this["DetailsLabel"], typeof(System.String), true);
                    }
                }

                /// <summary>
                /// Leaf with three getters whose keys match the columns added above.
                /// </summary>
                public class MessageListBusinessObject : StiBusinessObject
                {
                    public MessageListBusinessObject() : 
                            base("", "MessageList", "MessageList", "624a7b909dcb4fdd92ccb3aee15689ff", null)
                    {
                    }

                    public virtual System.String Label
                    {
                        get
                        {
                            return (System.String)StiReport.ChangeType(this["Label"], typeof(System.String), true);
                        }
                    }

                    public virtual System.Byte[] Icon
                    {
                        get
                        {
                            return (System.Byte[])StiReport.ChangeType(this["Icon"], typeof(System.Byte[]), true);
                        }
                    }

                    public virtual System.String Details
                    {
                        get
                        {
                            return (System.String)StiReport.ChangeType(this["Details"], typeof(System.String), true);
                        }
                    }
                }
            }

            /// <summary>
            /// Leaf with eight string getters whose keys match the columns added by the
            /// ControlUnitData constructor.
            /// </summary>
            public class GeneralLabelsBusinessObject : StiBusinessObject
            {
                public GeneralLabelsBusinessObject() : 
                        base("", "GeneralLabels", "GeneralLabels", "fed464235b364d1998269dd1c883c72d", null)
                {
                }

                /// <summary>
                /// This getter and the seven that follow read their own named value and convert it
                /// to string, the same way the TopologyData version does.
                /// </summary>
                public virtual System.String GroupName
                {
                    get
                    {
                        return (System.String)StiReport.ChangeType(this["GroupName"], typeof(System.String), true);
                    }
                }

                public virtual System.String DeviceName
                {
                    get
                    {
                        return (System.String)StiReport.ChangeType(this["DeviceName"], typeof(System.String), true);
                    }
                }

                public virtual System.String DeviceNameText
                {
                    get
                    {
                        return (System.String)StiReport.ChangeType(this["DeviceNameText"], typeof(System.String), true);
                    }
                }

                public virtual System.String SpecialProductPropertiesText
                {
                    get
                    {
                        return (System.String)StiReport.ChangeType(this["SpecialProductPropertiesText"], typeof(System.String), true);
                    }
                }

                public virtual System.String DetailedInformationText
                {
                    get
                    {
                        return (System.String)StiReport.ChangeType(this["DetailedInformationText"], typeof(System.String), true);
                    }
                }

                public virtual System.String MessagesText
                {
                    get
                    {
                        return (System.String)StiReport.ChangeType(this["MessagesText"], typeof(System.String), true);
                    }
                }

                public virtual System.String MotorCharacteristicsText
                {
                    get
                    {
                        return (System.String)StiReport.ChangeType(this["MotorCharacteristicsText"], typeof(System.String), true);
                    }
                }

                public virtual System.String MechanicalBrakeText
                {
                    get
                    {
                        return (System.String)StiReport.ChangeType(this["MechanicalBrakeText"], typeof(System.String), true);
                    }
                }
            }

            /// <summary>
            /// Same structure as TopologyData's SpecialProductProperties, except that its
            /// DataDictionary lists Item before Count.
            /// </summary>
            public class SpecialProductPropertiesBusinessObject : StiBusinessObject
            {
                public DataDictionaryBusinessObject DataDictionary;

                public SpecialProductPropertiesBusinessObject() : 
                        base("", "SpecialProductProperties", "SpecialProductProperties", "962d0b1d48a442aaa6fdb3bbe20b3d52", null)
                {
                    this.DataDictionary = new DataDictionaryBusinessObject();
                    // Item comes before Count here, so the Columns collection of this
                    // DataDictionary holds them in the reverse order of the TopologyData one,
                    // while the names and types are the same.
                    this.DataDictionary.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(System.String), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(System.Int32), null)});
                    this.BusinessObjects.Add(this.DataDictionary);
                }

                /// <summary>
                /// Header string, converted to string.
                /// </summary>
                public virtual System.String HeaderText
                {
                    get
                    {
                        return (System.String)StiReport.ChangeType(this["HeaderText"], typeof(System.String), true);
                    }
                }

                /// <summary>
                /// Same three children as the TopologyData DataDictionary, built in the same order.
                /// </summary>
                public class DataDictionaryBusinessObject : StiBusinessObject
                {
                    public ComparerBusinessObject Comparer;

                    public KeysBusinessObject Keys;

                    public ValuesBusinessObject Values;

                    public DataDictionaryBusinessObject() : 
                            base("", "DataDictionary", "DataDictionary", "7b1108831ac1422ba366051c9648cad2", null)
                    {
                        // Attached with no columns, as under TopologyData.
                        this.Comparer = new ComparerBusinessObject();
                        this.BusinessObjects.Add(this.Comparer);
                        this.Keys = new KeysBusinessObject();
                        // Keys and Values each receive their own new Int32 Count column.
                        this.Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(System.Int32), null)});
                        this.BusinessObjects.Add(this.Keys);
                        this.Values = new ValuesBusinessObject();
                        this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(System.Int32), null)});
                        this.BusinessObjects.Add(this.Values);
                    }

                    /// <summary>
                    /// Item, converted to string.
                    /// </summary>
                    public virtual System.String Item
                    {
                        get
                        {
                            return (System.String)StiReport.ChangeType(this["Item"], typeof(System.String), true);
                        }
                    }

                    /// <summary>
                    /// Count, converted to Int32 and unboxed.
                    /// </summary>
                    public virtual System.Int32 Count
                    {
                        get
                        {
                            return (System.Int32)StiReport.ChangeType(this["Count"], typeof(System.Int32), true);
                        }
                    }

                    /// <summary>
                    /// Declares no getters; it appears only as a named child of DataDictionary.
                    /// </summary>
                    public class ComparerBusinessObject : StiBusinessObject
                    {
                        public ComparerBusinessObject() : 
                                base("", "Comparer", "Comparer", "8d084424faf54d62adc18f6c23936d62", null)
                        {
                        }
                    }

                    /// <summary>
                    /// Leaf with one Int32 Count getter.
                    /// </summary>
                    public class KeysBusinessObject : StiBusinessObject
                    {
                        public KeysBusinessObject() : 
                                base("", "Keys", "Keys", "409881fa9f7f4ffc867c17d078e76e63", null)
                        {
                        }

                        public virtual System.Int32 Count
                        {
                            get
                            {
                                return (System.Int32)StiReport.ChangeType(this["Count"], typeof(System.Int32), true);
                            }
                        }
                    }

                    /// <summary>
                    /// Same shape as Keys, as a separate type.
                    /// </summary>
                    public class ValuesBusinessObject : StiBusinessObject
                    {
                        public ValuesBusinessObject() : 
                                base("", "Values", "Values", "e40f7a68dd274809904951c3ac16729b", null)
                        {
                        }

                        public virtual System.Int32 Count
                        {
                            get
                            {
                                return (System.Int32)StiReport.ChangeType(this["Count"], typeof(System.Int32), true);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Leaf exposing StateIcon bytes and a HeaderText string, both registered by the
            /// ControlUnitData constructor.
            /// </summary>
            public class OverallStateBusinessObject : StiBusinessObject
            {
                public OverallStateBusinessObject() : 
                        base("", "OverallState", "OverallState", "32131ceca04044dbb0eede7ff4d6cb2b", null)
                {
                }

                /// <summary>
                /// Icon bytes, converted to byte[].
                /// </summary>
                public virtual System.Byte[] StateIcon
                {
                    get
                    {
                        return (System.Byte[])StiReport.ChangeType(this["StateIcon"], typeof(System.Byte[]), true);
                    }
                }

                /// <summary>
                /// Header string, converted to string.
                /// </summary>
                public virtual System.String HeaderText
                {
                    get
                    {
                        return (System.String)StiReport.ChangeType(this["HeaderText"], typeof(System.String), true);
                    }
                }
            }

            public partial class TableBusinessObject : StiBusinessObject
            {
                /// <summary>
                /// Headers child of Table, typed as HeadersBusinessObject; the Table column list
                /// built by ControlUnitData holds only HeaderText.
                /// </summary>
                public HeadersBusinessObject Headers;

                /// <summary>
                /// Rows child of Table, typed as RowsBusinessObject.
                /// </summary>
                public RowsBusinessObject Rows;
            }
        }
    }
}
