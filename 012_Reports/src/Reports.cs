/*
 * Declares the data shape that reports bind to, as StiBusinessObject classes nested inside Report.
 * Each class describes one named source, its typed columns and its child sources. Constructors
 * build the tree from the top down: a parent creates each child, registers any StiDataColumn
 * entries on it with Columns.AddRange, stores it in a field and adds it to its own BusinessObjects
 * collection, so building a parent also builds everything below it. The read-only properties are
 * the matching accessors: each one reads the current value by name through the object's indexer
 * and converts it with StiReport.ChangeType to the property's type. A column name given to a
 * constructor and the string its property passes to the indexer must stay identical, because
 * nothing else ties them together.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using System.Drawing.Design;


namespace Reports
{
    /// <summary>
    /// Represents the class for managing a report.
    /// </summary>
    public partial class Report : Stimulsoft.Report.StiReport
    {
        #region MotionProfileDevicePropertiesData
        /// <summary>
        /// Represents the collection for MotionProfileDevicePropertiesData.
        /// </summary>
        public partial class MotionProfileDevicePropertiesDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
        {
            #region TableData
            /// <summary>
            /// Represents the collection for TableData.
            /// </summary>
            public partial class TableDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                #region GearedLoadData
                /// <summary>
                /// Represents the collection for GearedLoadData.
                /// </summary>
                public partial class GearedLoadDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Builds the GearedLoadData source. The base call passes an empty first
                    /// argument, the source name twice, a fixed identifier string and null.
                    /// Constructing it also builds its whole subtree: Rows with its Values child,
                    /// and Headers with its Comparer, Keys and Values children.
                    /// </summary>
                    public GearedLoadDataBusinessObject() : base("", "GearedLoadData", "GearedLoadData", "a83a09b3a0044fc9a1f408f2c832b2a7", null)
                    {
                        #region Rows
                        // Rows is created and kept in a field so its typed accessors can be
                        // reached from here. The RowsBusinessObject constructor has already
                        // attached its own Values child before control returns to this line.
                        Rows = new MotionProfileDevicePropertiesDataBusinessObject.TableDataBusinessObject.GearedLoadDataBusinessObject.RowsBusinessObject();
                        // Registers four string columns on Rows. Each first argument must equal
                        // the key that the matching RowsBusinessObject property passes to the
                        // indexer, for example "Symbol" here and this["Symbol"] in Symbol.
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
			new Stimulsoft.Report.Dictionary.StiDataColumn("Id", "Id", "Id", typeof(System.String)),
			new Stimulsoft.Report.Dictionary.StiDataColumn("Description", "Description", "Description", typeof(System.String)),
			new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(System.String)),
			new Stimulsoft.Report.Dictionary.StiDataColumn("Unit", "Unit", "Unit", typeof(System.String)),
			});
                        // Makes Rows a child source of GearedLoadData. The field and the
                        // collection entry are the same instance.
                        this.BusinessObjects.Add(Rows);

                        #endregion
                        #region Headers
                        // Headers is built the same way as Rows. Its constructor has attached
                        // Comparer, Keys and Values before the columns below are added.
                        Headers = new MotionProfileDevicePropertiesDataBusinessObject.TableDataBusinessObject.GearedLoadDataBusinessObject.HeadersBusinessObject();
                        // Count is typed Int32 and the other two columns are strings.
                        // HeadersBusinessObject.Count converts to Int32 and casts to int, so the
                        // column type and the accessor type must change together.
                        this.Headers.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
			new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(System.String)),
			new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(System.Int32)),
			new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(System.String)),
			});
                        // Second child of GearedLoadData. Children are added in the order Rows,
                        // then Headers.
                        this.BusinessObjects.Add(Headers);

                        #endregion
                    }
                    /// <summary>
                    /// HeaderText is looked up by name like every other accessor. Unlike Id or
                    /// Item, it is not one of the columns this constructor registers on the
                    /// children.
                    /// </summary>
                    public virtual string HeaderText
                    {
                        get
                        {
                            // The indexer returns the raw value for the named column. ChangeType
                            // converts it to String, passing true as its third argument, and the
                            // cast turns the object result into the property's type.
                            return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(System.String), true);
                        }
                    }

                    #region Rows
                    /// <summary>
                    /// Represents the collection for Rows.
                    /// </summary>
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        /// <summary>
                        /// Represents the Stimulsoft.Report.Dictionary.MotionProfileDevicePropertiesDataBusinessObject.TableDataBusinessObject.GearedLoadDataBusinessObject.Rows.Values.
                        /// </summary>
                        public MotionProfileDevicePropertiesDataBusinessObject.TableDataBusinessObject.GearedLoadDataBusinessObject.RowsBusinessObject.ValuesBusinessObject Values;

                        /// <summary>
                        /// Rows owns a single child, Values, so every new Rows object also creates
                        /// Values with its Data column.
                        /// </summary>
                        public RowsBusinessObject() : base("", "Rows", "Rows", "f8cf359b01dd4b9e821f235d2af76fae", null)
                        {
                            #region Values
                            // Values is held in a field so that Values.Data can be reached from
                            // Rows.
                            Values = new MotionProfileDevicePropertiesDataBusinessObject.TableDataBusinessObject.GearedLoadDataBusinessObject.RowsBusinessObject.ValuesBusinessObject();
                            // Values gets one string column, Data, which ValuesBusinessObject.Data
                            // reads back by the same name.
                            this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
			new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(System.String)),
			});
                            // Attaches Values as the only child of Rows.
                            this.BusinessObjects.Add(Values);

                            #endregion
                        }
                        /// <summary>
                        /// Id, Description, Symbol and Unit correspond to the four columns that the
                        /// GearedLoadData constructor registers on Rows. Renaming a column there
                        /// means changing the string key here too.
                        /// </summary>
                        public virtual string Id
                        {
                            get
                            {
                                // Read by the key "Id" and converted to String before the cast.
                                return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Id"], typeof(System.String), true);
                            }
                        }
                        /// <summary>
                        /// Same lookup-and-convert pattern as Id, using the key "Description".
                        /// </summary>
                        public virtual string Description
                        {
                            get
                            {
                                return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Description"], typeof(System.String), true);
                            }
                        }
                        /// <summary>
                        /// Reads the "Symbol" column. EmergencyStopByFreqConv's Rows type has a
                        /// property of the same name, but it is a separate class with its own
                        /// column list.
                        /// </summary>
                        public virtual string Symbol
                        {
                            get
                            {
                                return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Symbol"], typeof(System.String), true);
                            }
                        }
                        /// <summary>
                        /// Reads the "Unit" column registered on Rows and returns it as a string.
                        /// </summary>
                        public virtual string Unit
                        {
                            get
                            {
                                return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Unit"], typeof(System.String), true);
                            }
                        }

                        #region Values
                        /// <summary>
                        /// Represents the collection for Values.
                        /// </summary>
                        public class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            /// <summary>
                            /// Values adds no columns and no children in its own constructor. Its
                            /// single Data column is registered by the Rows constructor.
                            /// </summary>
                            public ValuesBusinessObject() : base("", "Values", "Values", "3797e71044bc4e0c920f0ed43270071c", null)
                            {
                            }
                            /// <summary>
                            /// The only accessor on this Values type. It reads the Data column
                            /// added when Rows was built.
                            /// </summary>
                            public virtual string Data
                            {
                                get
                                {
                                    return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Data"], typeof(System.String), true);
                                }
                            }

                        }
                        #endregion
                    }
                    #endregion

                    #region Headers
                    /// <summary>
                    /// Represents the collection for Headers.
                    /// </summary>
                    public class HeadersBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        /// <summary>
                        /// Represents the Stimulsoft.Report.Dictionary.MotionProfileDevicePropertiesDataBusinessObject.TableDataBusinessObject.GearedLoadDataBusinessObject.Headers.Comparer.
                        /// </summary>
                        public MotionProfileDevicePropertiesDataBusinessObject.TableDataBusinessObject.GearedLoadDataBusinessObject.HeadersBusinessObject.ComparerBusinessObject Comparer;

                        /// <summary>
                        /// Represents the Stimulsoft.Report.Dictionary.MotionProfileDevicePropertiesDataBusinessObject.TableDataBusinessObject.GearedLoadDataBusinessObject.Headers.Keys.
                        /// </summary>
                        public MotionProfileDevicePropertiesDataBusinessObject.TableDataBusinessObject.GearedLoadDataBusinessObject.HeadersBusinessObject.KeysBusinessObject Keys;

                        /// <summary>
                        /// Represents the Stimulsoft.Report.Dictionary.MotionProfileDevicePropertiesDataBusinessObject.TableDataBusinessObject.GearedLoadDataBusinessObject.Headers.Values.
                        /// </summary>
                        public MotionProfileDevicePropertiesDataBusinessObject.TableDataBusinessObject.GearedLoadDataBusinessObject.HeadersBusinessObject.ValuesBusinessObject Values;

                        /// <summary>
                        /// Headers owns three children, attached in this order: Comparer, Keys,
                        /// Values.
                        /// </summary>
                        public HeadersBusinessObject() : base("", "Headers", "Headers", "3fbd1a4aa46645bc9a1c142bc631c78d", null)
                        {
                            #region Comparer
                            // Comparer is created with no columns. Its class has no properties, so
                            // it only adds a named node to the tree.
                            Comparer = new MotionProfileDevicePropertiesDataBusinessObject.TableDataBusinessObject.GearedLoadDataBusinessObject.HeadersBusinessObject.ComparerBusinessObject();
                            // Attached to BusinessObjects without any AddRange call, unlike Keys
                            // and Values.
                            this.BusinessObjects.Add(Comparer);

                            #endregion
                            #region Keys
                            // Keys is kept in a field so that Keys.Count is reachable from
                            // Headers.
                            Keys = new MotionProfileDevicePropertiesDataBusinessObject.TableDataBusinessObject.GearedLoadDataBusinessObject.HeadersBusinessObject.KeysBusinessObject();
                            // The single Int32 column Count matches the int accessor on
                            // KeysBusinessObject.
                            this.Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
			new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(System.Int32)),
			});
                            // Second child of Headers.
                            this.BusinessObjects.Add(Keys);

                            #endregion
                            #region Values
                            // Values here is a different nested type from Rows' Values, even
                            // though the names are the same. This one carries an Int32 Count
                            // column instead of a string Data column.
                            Values = new MotionProfileDevicePropertiesDataBusinessObject.TableDataBusinessObject.GearedLoadDataBusinessObject.HeadersBusinessObject.ValuesBusinessObject();
                            // Registers the Count column that ValuesBusinessObject.Count reads.
                            this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
			new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(System.Int32)),
			});
                            // Third and last child of Headers.
                            this.BusinessObjects.Add(Values);

                            #endregion
                        }
                        /// <summary>
                        /// Reads the "Item" string column registered on Headers by the
                        /// GearedLoadData constructor.
                        /// </summary>
                        public virtual string Item
                        {
                            get
                            {
                                return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Item"], typeof(System.String), true);
                            }
                        }
                        /// <summary>
                        /// The value is converted to Int32 and then unboxed by the cast. The cast
                        /// succeeds only if ChangeType hands back a boxed Int32, which is why the
                        /// conversion target here is typeof(System.Int32).
                        /// </summary>
                        public virtual int Count
                        {
                            get
                            {
                                return (System.Int32)Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(System.Int32), true);
                            }
                        }
                        /// <summary>
                        /// Reads the "Data" column, the third column registered on Headers.
                        /// </summary>
                        public virtual string Data
                        {
                            get
                            {
                                return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Data"], typeof(System.String), true);
                            }
                        }

                        #region Comparer
                        /// <summary>
                        /// Represents the collection for Comparer.
                        /// </summary>
                        public class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            /// <summary>
                            /// Comparer does nothing beyond the base call. It has no columns and no
                            /// accessors.
                            /// </summary>
                            public ComparerBusinessObject() : base("", "Comparer", "Comparer", "301e3a8b69cd43c4b7389f139ec3e6d6", null)
                            {
                            }
                        }
                        #endregion

                        #region Keys
                        /// <summary>
                        /// Represents the collection for Keys.
                        /// </summary>
                        public class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            /// <summary>
                            /// Keys gets its single Count column from the Headers constructor, not
                            /// from here.
                            /// </summary>
                            public KeysBusinessObject() : base("", "Keys", "Keys", "b9aa05c0c2004490a6d34a26549706f9", null)
                            {
                            }
                            /// <summary>
                            /// Same Int32 convert-then-unbox pattern as Headers.Count, applied to
                            /// the Keys child's own Count column.
                            /// </summary>
                            public virtual int Count
                            {
                                get
                                {
                                    return (System.Int32)Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(System.Int32), true);
                                }
                            }

                        }
                        #endregion

                        #region Values
                        /// <summary>
                        /// Represents the collection for Values.
                        /// </summary>
                        public class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            /// <summary>
                            /// Like Keys, this Values type relies on the Headers constructor for
                            /// its Count column.
                            /// </summary>
                            public ValuesBusinessObject() : base("", "Values", "Values", "c09155736c7947748caa2e4f7fc46478", null)
                            {
                            }
                            /// <summary>
                            /// Returns the Count column of this Values child as an int, through the
                            /// same convert-and-unbox steps.
                            /// </summary>
                            public virtual int Count
                            {
                                get
                                {
                                    return (System.Int32)Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(System.Int32), true);
                                }
                            }

                        }
                        #endregion
                    }
                    #endregion
                }
                #endregion
            }
            #endregion

            #region DeviceStatusMessages
            /// <summary>
            /// Represents the collection for DeviceStatusMessages.
            /// </summary>
            public class DeviceStatusMessagesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Represents the Stimulsoft.Report.Dictionary.MotionProfileDevicePropertiesDataBusinessObject.DeviceStatusMessages.MessageList.
                /// </summary>
                public MotionProfileDevicePropertiesDataBusinessObject.DeviceStatusMessagesBusinessObject.MessageListBusinessObject MessageList;

                /// <summary>
                /// DeviceStatusMessages has one child, MessageList, which carries six columns. Its
                /// own accessor, DetailsLabel, sits on the parent rather than on the list.
                /// </summary>
                public DeviceStatusMessagesBusinessObject() : base("", "DeviceStatusMessages", "DeviceStatusMessages", "e187b6fe52264467b3189fb55ffee32f", null)
                {
                    #region MessageList
                    // MessageList is stored in a field so its six accessors are reachable from the
                    // parent.
                    MessageList = new MotionProfileDevicePropertiesDataBusinessObject.DeviceStatusMessagesBusinessObject.MessageListBusinessObject();
                    // Icon is the only byte-array column. Created is declared as a string, so
                    // ChangeType to String is the only conversion it receives in this code. The
                    // order here has no effect on the accessors, which look columns up by name.
                    this.MessageList.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
			new Stimulsoft.Report.Dictionary.StiDataColumn("Label", "Label", "Label", typeof(System.String)),
			new Stimulsoft.Report.Dictionary.StiDataColumn("Icon", "Icon", "Icon", typeof(System.Byte[])),
			new Stimulsoft.Report.Dictionary.StiDataColumn("Details", "Details", "Details", typeof(System.String)),
			new Stimulsoft.Report.Dictionary.StiDataColumn("Type", "Type", "Type", typeof(System.String)),
			new Stimulsoft.Report.Dictionary.StiDataColumn("Source", "Source", "Source", typeof(System.String)),
			new Stimulsoft.Report.Dictionary.StiDataColumn("Created", "Created", "Created", typeof(System.String)),
			});
                    // Attaches MessageList as the only child of DeviceStatusMessages.
                    this.BusinessObjects.Add(MessageList);

                    #endregion
                }
                /// <summary>
                /// Read from the DeviceStatusMessages level, not from a MessageList row. It is not
                /// among the six columns registered above.
                /// </summary>
                public virtual string DetailsLabel
                {
                    get
                    {
                        return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["DetailsLabel"], typeof(System.String), true);
                    }
                }

                #region MessageList
                /// <summary>
                /// Represents the collection for MessageList.
                /// </summary>
                public class MessageListBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// The MessageList constructor adds nothing. All six of its columns come from
                    /// the DeviceStatusMessages constructor.
                    /// </summary>
                    public MessageListBusinessObject() : base("", "MessageList", "MessageList", "9725ce53f7444ad0be059c0b50a97d4f", null)
                    {
                    }
                    /// <summary>
                    /// Reads "Label", the first column registered on MessageList.
                    /// </summary>
                    public virtual string Label
                    {
                        get
                        {
                            return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Label"], typeof(System.String), true);
                        }
                    }
                    /// <summary>
                    /// Converts to a byte array. Here the cast is a reference conversion, so a null
                    /// result passes through as null instead of throwing, unlike the int accessors.
                    /// </summary>
                    public virtual byte[] Icon
                    {
                        get
                        {
                            return (System.Byte[])Stimulsoft.Report.StiReport.ChangeType(this["Icon"], typeof(System.Byte[]), true);
                        }
                    }
                    /// <summary>
                    /// Reads the "Details" column as a string.
                    /// </summary>
                    public virtual string Details
                    {
                        get
                        {
                            return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Details"], typeof(System.String), true);
                        }
                    }
                    /// <summary>
                    /// Reads the string column named "Type". The property name hides the inherited
                    /// Object.GetType only in name, not in signature, so both remain usable.
                    /// </summary>
                    public virtual string Type
                    {
                        get
                        {
                            return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Type"], typeof(System.String), true);
                        }
                    }
                    /// <summary>
                    /// Reads the "Source" column as a string.
                    /// </summary>
                    public virtual string Source
                    {
                        get
                        {
                            return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Source"], typeof(System.String), true);
                        }
                    }
                    /// <summary>
                    /// Returns "Created" as a string, matching the String type it was registered
                    /// with.
                    /// </summary>
                    public virtual string Created
                    {
                        get
                        {
                            return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Created"], typeof(System.String), true);
                        }
                    }

                }
                #endregion
            }
            #endregion

            #region TableLabels
            /// <summary>
            /// Represents the collection for TableLabels.
            /// </summary>
            public class TableLabelsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// The only business object constructor here that passes a second identifier string
                /// as the last base argument instead of null. It registers no columns and no
                /// children.
                /// </summary>
                public TableLabelsBusinessObject() : base("", "TableLabels", "TableLabels", "98dcf4c609d64348a22371e39cbc027e", "e3b58d989b9046cb87295a53f62404b7")
                {
                }
                /// <summary>
                /// TableLabels exposes ten string accessors, from LoadData to Value, each read by
                /// its exact name through the indexer.
                /// </summary>
                public virtual string LoadData
                {
                    get
                    {
                        // Converted to String. A label value is returned as text whatever its
                        // stored type.
                        return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["LoadData"], typeof(System.String), true);
                    }
                }
                /// <summary>
                /// Reads "Symbol" at the TableLabels level, separate from the Symbol columns on the
                /// Rows types.
                /// </summary>
                public virtual string Symbol
                {
                    get
                    {
                        return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Symbol"], typeof(System.String), true);
                    }
                }
                /// <summary>
                /// Reads "Description" and returns it as a string.
                /// </summary>
                public virtual string Description
                {
                    get
                    {
                        return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Description"], typeof(System.String), true);
                    }
                }
                /// <summary>
                /// Reads "Unit" and returns it as a string.
                /// </summary>
                public virtual string Unit
                {
                    get
                    {
                        return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Unit"], typeof(System.String), true);
                    }
                }
                /// <summary>
                /// The underscore is part of the key, so the indexer string "Movement_Section" must
                /// match the name exactly.
                /// </summary>
                public virtual string Movement_Section
                {
                    get
                    {
                        return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Movement_Section"], typeof(System.String), true);
                    }
                }
                /// <summary>
                /// Reads the key "BreakingRequirements" exactly as spelled.
                /// </summary>
                public virtual string BreakingRequirements
                {
                    get
                    {
                        return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["BreakingRequirements"], typeof(System.String), true);
                    }
                }
                /// <summary>
                /// Reads "EmergencyStopByFreqConvHeader" and returns it as a string.
                /// </summary>
                public virtual string EmergencyStopByFreqConvHeader
                {
                    get
                    {
                        return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["EmergencyStopByFreqConvHeader"], typeof(System.String), true);
                    }
                }
                /// <summary>
                /// Reads "EmergencyStop" and returns it as a string.
                /// </summary>
                public virtual string EmergencyStop
                {
                    get
                    {
                        return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["EmergencyStop"], typeof(System.String), true);
                    }
                }
                /// <summary>
                /// Reads "Key" and returns it as a string.
                /// </summary>
                public virtual string Key
                {
                    get
                    {
                        return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Key"], typeof(System.String), true);
                    }
                }
                /// <summary>
                /// Reads "Value". Key and Value are the last two of the ten TableLabels accessors.
                /// </summary>
                public virtual string Value
                {
                    get
                    {
                        return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Value"], typeof(System.String), true);
                    }
                }
            }
            #endregion

            #region OverallState
            /// <summary>
            /// Represents the collection for OverallState.
            /// </summary>
            public class OverallStateBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// OverallState has no children or columns of its own. It exposes a byte-array
                /// StateIcon and a string HeaderText.
                /// </summary>
                public OverallStateBusinessObject() : base("", "OverallState", "OverallState", "8e28181a5bb84b4db89f23bf1b917f12", null)
                {
                }
                /// <summary>
                /// Converted to a byte array. As with Icon, a null result stays null through the
                /// reference cast.
                /// </summary>
                public virtual byte[] StateIcon
                {
                    get
                    {
                        return (System.Byte[])Stimulsoft.Report.StiReport.ChangeType(this["StateIcon"], typeof(System.Byte[]), true);
                    }
                }
                /// <summary>
                /// Reads "HeaderText" with the same string pattern used by the chart sources below.
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(System.String), true);
                    }
                }
            }
            #endregion

            #region MotionProfileChart
            /// <summary>
            /// Represents the collection for MotionProfileChart.
            /// </summary>
            public class MotionProfileChartBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// MotionProfileChart is one of five chart sources that share the Chart and
                /// HeaderText pair. It is the only one that adds MechanicName.
                /// </summary>
                public MotionProfileChartBusinessObject() : base("", "MotionProfileChart", "MotionProfileChart", "5cf78e41c479450eba04ffe54b7e6ac5", null)
                {
                }
                /// <summary>
                /// Binary column returned as a byte array through ChangeType and a reference cast.
                /// </summary>
                public virtual byte[] Chart
                {
                    get
                    {
                        return (System.Byte[])Stimulsoft.Report.StiReport.ChangeType(this["Chart"], typeof(System.Byte[]), true);
                    }
                }
                /// <summary>
                /// Reads "HeaderText" as a string.
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(System.String), true);
                    }
                }
                /// <summary>
                /// Only MotionProfileChart exposes MechanicName.
                /// </summary>
                public virtual string MechanicName
                {
                    get
                    {
                        return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["MechanicName"], typeof(System.String), true);
                    }
                }
            }
            #endregion

            #region Transmission1Chart
            /// <summary>
            /// Represents the collection for Transmission1Chart.
            /// </summary>
            public class Transmission1ChartBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Same shape as MotionProfileChart without MechanicName: a base call only, with
                /// Chart and HeaderText accessors.
                /// </summary>
                public Transmission1ChartBusinessObject() : base("", "Transmission1Chart", "Transmission1Chart", "d6ca5340c8f84600bc713433d69083ca", null)
                {
                }
                /// <summary>
                /// Reads "Chart" and returns it as a byte array.
                /// </summary>
                public virtual byte[] Chart
                {
                    get
                    {
                        return (System.Byte[])Stimulsoft.Report.StiReport.ChangeType(this["Chart"], typeof(System.Byte[]), true);
                    }
                }
                /// <summary>
                /// Reads "HeaderText" and returns it as a string.
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(System.String), true);
                    }
                }
            }
            #endregion

            #region Transmission2Chart
            /// <summary>
            /// Represents the collection for Transmission2Chart.
            /// </summary>
            public class Transmission2ChartBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Same shape as Transmission1Chart, with its own name and identifier passed to the
                /// base.
                /// </summary>
                public Transmission2ChartBusinessObject() : base("", "Transmission2Chart", "Transmission2Chart", "04df0d68cd8545039705d1416abd086c", null)
                {
                }
                /// <summary>
                /// Reads "Chart" and returns it as a byte array.
                /// </summary>
                public virtual byte[] Chart
                {
                    get
                    {
                        return (System.Byte[])Stimulsoft.Report.StiReport.ChangeType(this["Chart"], typeof(System.Byte[]), true);
                    }
                }
                /// <summary>
                /// Reads "HeaderText" and returns it as a string.
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(System.String), true);
                    }
                }
            }
            #endregion

            #region MotorOutputChart
            /// <summary>
            /// Represents the collection for MotorOutputChart.
            /// </summary>
            public class MotorOutputChartBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Same Chart-plus-HeaderText shape as the other chart sources.
                /// </summary>
                public MotorOutputChartBusinessObject() : base("", "MotorOutputChart", "MotorOutputChart", "a2e05ed6ee2d41c58b6209695b4e842a", null)
                {
                }
                /// <summary>
                /// Reads "Chart" and returns it as a byte array.
                /// </summary>
                public virtual byte[] Chart
                {
                    get
                    {
                        return (System.Byte[])Stimulsoft.Report.StiReport.ChangeType(this["Chart"], typeof(System.Byte[]), true);
                    }
                }
                /// <summary>
                /// Reads "HeaderText" and returns it as a string.
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(System.String), true);
                    }
                }
            }
            #endregion

            #region MotorGearOutputChart
            /// <summary>
            /// Represents the collection for MotorGearOutputChart.
            /// </summary>
            public class MotorGearOutputChartBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Last of the five chart sources. Same two accessors, and no columns or children
                /// are registered.
                /// </summary>
                public MotorGearOutputChartBusinessObject() : base("", "MotorGearOutputChart", "MotorGearOutputChart", "b8df1c31a2814c9a891ca93192472fca", null)
                {
                }
                /// <summary>
                /// Reads "Chart" and returns it as a byte array.
                /// </summary>
                public virtual byte[] Chart
                {
                    get
                    {
                        return (System.Byte[])Stimulsoft.Report.StiReport.ChangeType(this["Chart"], typeof(System.Byte[]), true);
                    }
                }
                /// <summary>
                /// Reads "HeaderText" and returns it as a string.
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(System.String), true);
                    }
                }
            }
            #endregion

            #region EmergencyStopByFreqConv
            /// <summary>
            /// Represents the collection for EmergencyStopByFreqConv.
            /// </summary>
            public class EmergencyStopByFreqConvBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Represents the Stimulsoft.Report.Dictionary.MotionProfileDevicePropertiesDataBusinessObject.EmergencyStopByFreqConv.Headers.
                /// </summary>
                public MotionProfileDevicePropertiesDataBusinessObject.EmergencyStopByFreqConvBusinessObject.HeadersBusinessObject Headers;

                /// <summary>
                /// Represents the Stimulsoft.Report.Dictionary.MotionProfileDevicePropertiesDataBusinessObject.EmergencyStopByFreqConv.Rows.
                /// </summary>
                public MotionProfileDevicePropertiesDataBusinessObject.EmergencyStopByFreqConvBusinessObject.RowsBusinessObject Rows;

                /// <summary>
                /// Builds EmergencyStopByFreqConv with two children, attached as Headers first and
                /// then Rows. That is the reverse of the order GearedLoadData uses.
                /// </summary>
                public EmergencyStopByFreqConvBusinessObject() : base("", "EmergencyStopByFreqConv", "EmergencyStopByFreqConv", "ccc50fcc7e6f46ab962a710444caa98a", null)
                {
                    #region Headers
                    // Its HeadersBusinessObject is a separate nested type from the one under
                    // GearedLoadData, with different columns and children.
                    Headers = new MotionProfileDevicePropertiesDataBusinessObject.EmergencyStopByFreqConvBusinessObject.HeadersBusinessObject();
                    // Headers here has Item, Count, Key and Value, whereas GearedLoadData's
                    // Headers has Item, Count and Data. Each set must match the accessors on its
                    // own type.
                    this.Headers.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
			new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(System.String)),
			new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(System.Int32)),
			new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(System.String)),
			new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(System.String)),
			});
                    // First child of EmergencyStopByFreqConv.
                    this.BusinessObjects.Add(Headers);

                    #endregion
                    #region Rows
                    // This Rows type, unlike GearedLoadData's Rows, has no child sources.
                    Rows = new MotionProfileDevicePropertiesDataBusinessObject.EmergencyStopByFreqConvBusinessObject.RowsBusinessObject();
                    // Four string columns. ParameterGroup and Name appear only here.
                    this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
			new Stimulsoft.Report.Dictionary.StiDataColumn("ParameterGroup", "ParameterGroup", "ParameterGroup", typeof(System.String)),
			new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(System.String)),
			new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(System.String)),
			new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(System.String)),
			});
                    // Second child, added after Headers.
                    this.BusinessObjects.Add(Rows);

                    #endregion
                }
                /// <summary>
                /// Reads HeaderText from the EmergencyStopByFreqConv level. It is not one of the
                /// columns registered on its two children.
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(System.String), true);
                    }
                }

                #region Headers
                /// <summary>
                /// Represents the collection for Headers.
                /// </summary>
                public class HeadersBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Represents the Stimulsoft.Report.Dictionary.MotionProfileDevicePropertiesDataBusinessObject.EmergencyStopByFreqConv.Headers.Comparer.
                    /// </summary>
                    public MotionProfileDevicePropertiesDataBusinessObject.EmergencyStopByFreqConvBusinessObject.HeadersBusinessObject.ComparerBusinessObject Comparer;

                    /// <summary>
                    /// Represents the Stimulsoft.Report.Dictionary.MotionProfileDevicePropertiesDataBusinessObject.EmergencyStopByFreqConv.Headers.Keys.
                    /// </summary>
                    public MotionProfileDevicePropertiesDataBusinessObject.EmergencyStopByFreqConvBusinessObject.HeadersBusinessObject.KeysBusinessObject Keys;

                    /// <summary>
                    /// Represents the Stimulsoft.Report.Dictionary.MotionProfileDevicePropertiesDataBusinessObject.EmergencyStopByFreqConv.Headers.Values.
                    /// </summary>
                    public MotionProfileDevicePropertiesDataBusinessObject.EmergencyStopByFreqConvBusinessObject.HeadersBusinessObject.ValuesBusinessObject Values;

                    /// <summary>
                    /// Same three children as GearedLoadData's Headers, in the same order. Here,
                    /// though, Keys and Values each receive both a Count and a Data column.
                    /// </summary>
                    public HeadersBusinessObject() : base("", "Headers", "Headers", "635a9ee2607a4296bcce8f31e419ecbf", null)
                    {
                        #region Comparer
                        // Comparer is again created without columns.
                        Comparer = new MotionProfileDevicePropertiesDataBusinessObject.EmergencyStopByFreqConvBusinessObject.HeadersBusinessObject.ComparerBusinessObject();
                        // Attached without an AddRange call, so it has no columns.
                        this.BusinessObjects.Add(Comparer);

                        #endregion
                        #region Keys
                        // Keys is kept in a field so its Count and Data accessors are reachable.
                        Keys = new MotionProfileDevicePropertiesDataBusinessObject.EmergencyStopByFreqConvBusinessObject.HeadersBusinessObject.KeysBusinessObject();
                        // An Int32 Count column plus a string Data column, matching the two
                        // accessors on KeysBusinessObject below.
                        this.Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
			new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(System.Int32)),
			new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(System.String)),
			});
                        // Second child of Headers.
                        this.BusinessObjects.Add(Keys);

                        #endregion
                        #region Values
                        // Values is created the same way as Keys.
                        Values = new MotionProfileDevicePropertiesDataBusinessObject.EmergencyStopByFreqConvBusinessObject.HeadersBusinessObject.ValuesBusinessObject();
                        // Same two columns as Keys. Values.Count and Values.Data read them by
                        // these names.
                        this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
			new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(System.Int32)),
			new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(System.String)),
			});
                        // Third and last child of Headers.
                        this.BusinessObjects.Add(Values);

                        #endregion
                    }
                    /// <summary>
                    /// Reads "Item" as a string.
                    /// </summary>
                    public virtual string Item
                    {
                        get
                        {
                            return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Item"], typeof(System.String), true);
                        }
                    }
                    /// <summary>
                    /// Unboxes the converted value as int, so the Count column must stay Int32 both
                    /// here and in the constructor above.
                    /// </summary>
                    public virtual int Count
                    {
                        get
                        {
                            return (System.Int32)Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(System.Int32), true);
                        }
                    }
                    /// <summary>
                    /// Key and Value read the two columns that distinguish this Headers type from
                    /// GearedLoadData's.
                    /// </summary>
                    public virtual string Key
                    {
                        get
                        {
                            return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Key"], typeof(System.String), true);
                        }
                    }
                    /// <summary>
                    /// Reads "Value" as a string.
                    /// </summary>
                    public virtual string Value
                    {
                        get
                        {
                            return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Value"], typeof(System.String), true);
                        }
                    }

                    #region Comparer
                    /// <summary>
                    /// Represents the collection for Comparer.
                    /// </summary>
                    public class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        /// <summary>
                        /// Comparer has nothing beyond the base call.
                        /// </summary>
                        public ComparerBusinessObject() : base("", "Comparer", "Comparer", "1bf6a487668942b6b456796e16fcbd1a", null)
                        {
                        }
                    }
                    #endregion

                    #region Keys
                    /// <summary>
                    /// Represents the collection for Keys.
                    /// </summary>
                    public class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        /// <summary>
                        /// Both of Keys' columns are registered by the Headers constructor.
                        /// </summary>
                        public KeysBusinessObject() : base("", "Keys", "Keys", "443584398b7b4594ae8776a2b3c286f2", null)
                        {
                        }
                        /// <summary>
                        /// Converts "Count" to Int32 and unboxes it with the cast.
                        /// </summary>
                        public virtual int Count
                        {
                            get
                            {
                                return (System.Int32)Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(System.Int32), true);
                            }
                        }
                        /// <summary>
                        /// Reads "Data", the string column added alongside Count.
                        /// </summary>
                        public virtual string Data
                        {
                            get
                            {
                                return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Data"], typeof(System.String), true);
                            }
                        }

                    }
                    #endregion

                    #region Values
                    /// <summary>
                    /// Represents the collection for Values.
                    /// </summary>
                    public class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        /// <summary>
                        /// Like Keys, this type's columns come from the Headers constructor.
                        /// </summary>
                        public ValuesBusinessObject() : base("", "Values", "Values", "4b54925e625b4461938a0b80b2c8135b", null)
                        {
                        }
                        /// <summary>
                        /// Returns the Count column of this Values child as an int.
                        /// </summary>
                        public virtual int Count
                        {
                            get
                            {
                                return (System.Int32)Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(System.Int32), true);
                            }
                        }
                        /// <summary>
                        /// Reads "Data" as a string.
                        /// </summary>
                        public virtual string Data
                        {
                            get
                            {
                                return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Data"], typeof(System.String), true);
                            }
                        }

                    }
                    #endregion

                }
                #endregion

                #region Rows
                /// <summary>
                /// Represents the collection for Rows.
                /// </summary>
                public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// The Rows constructor adds nothing. Its four columns come from the
                    /// EmergencyStopByFreqConv constructor.
                    /// </summary>
                    public RowsBusinessObject() : base("", "Rows", "Rows", "1d0d01ee71a9410180c75ba696d9687c", null)
                    {
                    }
                    /// <summary>
                    /// Reads "ParameterGroup", the first of the four Rows columns.
                    /// </summary>
                    public virtual string ParameterGroup
                    {
                        get
                        {
                            return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["ParameterGroup"], typeof(System.String), true);
                        }
                    }
                    /// <summary>
                    /// Reads "Symbol" as a string.
                    /// </summary>
                    public virtual string Symbol
                    {
                        get
                        {
                            return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Symbol"], typeof(System.String), true);
                        }
                    }
                    /// <summary>
                    /// Reads the "Name" column as a string.
                    /// </summary>
                    public virtual string Name
                    {
                        get
                        {
                            return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(System.String), true);
                        }
                    }
                    /// <summary>
                    /// Reads "Value", the last column registered on Rows.
                    /// </summary>
                    public virtual string Value
                    {
                        get
                        {
                            return (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Value"], typeof(System.String), true);
                        }
                    }

                }
                #endregion
            }
            #endregion
        }
        #endregion
    }
}
