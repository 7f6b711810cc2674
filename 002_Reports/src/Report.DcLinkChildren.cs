using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace Reports
{
    /// <summary>
    /// Represents the Stimulsoft report.
    /// </summary>
    public partial class Report : Stimulsoft.Report.StiReport
    {
        #region DcLinkDevicePropertiesData
        /// <summary>
        /// Represents the strongly typed business object.
        /// </summary>
        public partial class DcLinkDevicePropertiesDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
        {

            /// <summary>
            /// Gets or sets the value of field ArrangementClusterTitle.
            /// </summary>
            public virtual string ArrangementClusterTitle
            {
                // Each getter reads the column by its string key through the base indexer. The key
                // must stay identical to the column name registered by the parent, or the value is
                // not found.
                get { return (string)StiReport.ChangeType(base["ArrangementClusterTitle"], typeof(string), true); }
            }

            #region GeneralLabels
            /// <summary>
            /// Represents the strongly typed business object.
            /// </summary>
            public class GeneralLabelsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Creates a new object instance.
                /// </summary>
                public GeneralLabelsBusinessObject()
                    : base("", "GeneralLabels", "GeneralLabels", "1e32bc0782c34c23920f5f6b5c444610", null)
                {
                }

                /// <summary>
                /// Gets or sets the value of field GroupName.
                /// </summary>
                public virtual string GroupName
                {
                    // The cast assumes ChangeType returns a string or null for this column.
                    get { return (string)StiReport.ChangeType(base["GroupName"], typeof(string), true); }
                }

                /// <summary>
                /// Gets or sets the value of field DeviceName.
                /// </summary>
                public virtual string DeviceName
                {
                    get { return (string)StiReport.ChangeType(base["DeviceName"], typeof(string), true); }
                }

                /// <summary>
                /// Gets or sets the value of field DeviceNameText.
                /// </summary>
                public virtual string DeviceNameText
                {
                    get { return (string)StiReport.ChangeType(base["DeviceNameText"], typeof(string), true); }
                }

                /// <summary>
                /// Gets or sets the value of field SpecialProductPropertiesText.
                /// </summary>
                public virtual string SpecialProductPropertiesText
                {
                    get { return (string)StiReport.ChangeType(base["SpecialProductPropertiesText"], typeof(string), true); }
                }

                /// <summary>
                /// Gets or sets the value of field DetailedInformationText.
                /// </summary>
                public virtual string DetailedInformationText
                {
                    get { return (string)StiReport.ChangeType(base["DetailedInformationText"], typeof(string), true); }
                }

                /// <summary>
                /// Gets or sets the value of field MessagesText.
                /// </summary>
                public virtual string MessagesText
                {
                    get { return (string)StiReport.ChangeType(base["MessagesText"], typeof(string), true); }
                }

                /// <summary>
                /// Gets or sets the value of field MotorCharacteristicsText.
                /// </summary>
                public virtual string MotorCharacteristicsText
                {
                    get { return (string)StiReport.ChangeType(base["MotorCharacteristicsText"], typeof(string), true); }
                }

                /// <summary>
                /// Gets or sets the value of field MechanicalBrakeText.
                /// </summary>
                public virtual string MechanicalBrakeText
                {
                    get { return (string)StiReport.ChangeType(base["MechanicalBrakeText"], typeof(string), true); }
                }
            }
            #endregion

            #region SpecialProductProperties
            /// <summary>
            /// Represents the strongly typed business object.
            /// </summary>
            public class SpecialProductPropertiesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Creates a new object instance.
                /// </summary>
                public SpecialProductPropertiesBusinessObject()
                    : base("", "SpecialProductProperties", "SpecialProductProperties", "9a8986342fee419aa417e9e4a59dc8d3", null)
                {
                    // Each child object gets its column schema before it is added to
                    // BusinessObjects, so it is fully described when it enters the parent's
                    // collection.
                    this.DataDictionary = new DataDictionaryBusinessObject();
                    // Key and Value are both typed as strings, so the report shows each special
                    // product property as a plain text pair, with no numeric formatting.
                    this.DataDictionary.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(System.String), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(System.String), null)});
                    // Adding the child to BusinessObjects is what makes
                    // SpecialProductProperties.DataDictionary reachable as a nested data band.
                    // Assigning the field alone does not register it.
                    this.BusinessObjects.Add(this.DataDictionary);
                }

                /// <summary>
                /// Gets or sets the value of field HeaderText.
                /// </summary>
                public virtual string HeaderText
                {
                    // HeaderText is registered for this object by
                    // LineModuleReportObjectBusinessObject's constructor, not by this class.
                    get { return (string)StiReport.ChangeType(base["HeaderText"], typeof(string), true); }
                }

                /// <summary>
                /// Gets the child business objects - SpecialProductProperties.DataDictionary.
                /// </summary>
                public DataDictionaryBusinessObject DataDictionary;

                #region DataDictionary
                /// <summary>
                /// Represents the strongly typed business object.
                /// </summary>
                public class DataDictionaryBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Creates a new object instance.
                    /// </summary>
                    public DataDictionaryBusinessObject()
                        : base("", "DataDictionary", "DataDictionary", "bf76707e562e4b23bcc3544c3254652f", null)
                    {
                    }

                    /// <summary>
                    /// Gets or sets the value of field Key.
                    /// </summary>
                    public virtual string Key
                    {
                        // Key and Value are read from each row of the DataDictionary table as the
                        // report walks it.
                        get { return (string)StiReport.ChangeType(base["Key"], typeof(string), true); }
                    }

                    /// <summary>
                    /// Gets or sets the value of field Value.
                    /// </summary>
                    public virtual string Value
                    {
                        get { return (string)StiReport.ChangeType(base["Value"], typeof(string), true); }
                    }
                }
                #endregion
            }
            #endregion

            #region OverallState
            /// <summary>
            /// Represents the strongly typed business object.
            /// </summary>
            public class OverallStateBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Creates a new object instance.
                /// </summary>
                public OverallStateBusinessObject()
                    : base("", "OverallState", "OverallState", "df6cf1f415b643a4b9dbc83c2d541e68", null)
                {
                }

                /// <summary>
                /// Gets or sets the value of field StateIcon.
                /// </summary>
                public virtual System.Byte[] StateIcon
                {
                    // The value is read as raw bytes, and the report component bound to it decodes
                    // the image.
                    get { return (System.Byte[])StiReport.ChangeType(base["StateIcon"], typeof(System.Byte[]), true); }
                }

                /// <summary>
                /// Gets or sets the value of field HeaderText.
                /// </summary>
                public virtual string HeaderText
                {
                    get { return (string)StiReport.ChangeType(base["HeaderText"], typeof(string), true); }
                }
            }
            #endregion

            #region DeviceStatusMessages
            /// <summary>
            /// Represents the strongly typed business object.
            /// </summary>
            public class DeviceStatusMessagesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Creates a new object instance.
                /// </summary>
                public DeviceStatusMessagesBusinessObject()
                    : base("", "DeviceStatusMessages", "DeviceStatusMessages", "b417c935483c4e4394c10c2e80365797", null)
                {
                    // The column list here is the full message schema: label, icon, details, type,
                    // source and creation time. The reduced message lists elsewhere in this file
                    // declare only the first three.
                    this.MessageList = new MessageListBusinessObject();
                    // Created is registered as a string, so any date formatting has to be done
                    // before the value reaches the report.
                    this.MessageList.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Label", "Label", "Label", typeof(System.String), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Icon", "Icon", "Icon", typeof(System.Byte[]), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Details", "Details", "Details", typeof(System.String), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Type", "Type", "Type", typeof(System.String), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Source", "Source", "Source", typeof(System.String), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Created", "Created", "Created", typeof(System.String), null)});
                    // This registers MessageList under DeviceStatusMessages so a band can iterate
                    // its rows.
                    this.BusinessObjects.Add(this.MessageList);
                }

                /// <summary>
                /// Gets or sets the value of field DetailsLabel.
                /// </summary>
                public virtual string DetailsLabel
                {
                    get { return (string)StiReport.ChangeType(base["DetailsLabel"], typeof(string), true); }
                }

                /// <summary>
                /// Gets the child business objects - DeviceStatusMessages.MessageList.
                /// </summary>
                public MessageListBusinessObject MessageList;

                #region MessageList
                /// <summary>
                /// Represents the strongly typed business object.
                /// </summary>
                public class MessageListBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Creates a new object instance.
                    /// </summary>
                    public MessageListBusinessObject()
                        : base("", "MessageList", "MessageList", "1ddaf89615764b8f8edb4a8806355d49", null)
                    {
                    }

                    /// <summary>
                    /// Gets or sets the value of field Label.
                    /// </summary>
                    public virtual string Label
                    {
                        // Label, Icon and Details here match the first three of the six columns
                        // registered by the parent's constructor.
                        get { return (string)StiReport.ChangeType(base["Label"], typeof(string), true); }
                    }

                    /// <summary>
                    /// Gets or sets the value of field Icon.
                    /// </summary>
                    public virtual System.Byte[] Icon
                    {
                        get { return (System.Byte[])StiReport.ChangeType(base["Icon"], typeof(System.Byte[]), true); }
                    }

                    /// <summary>
                    /// Gets or sets the value of field Details.
                    /// </summary>
                    public virtual string Details
                    {
                        get { return (string)StiReport.ChangeType(base["Details"], typeof(string), true); }
                    }

                    /// <summary>
                    /// Gets or sets the value of field Type.
                    /// </summary>
                    public virtual string Type
                    {
                        get { return (string)StiReport.ChangeType(base["Type"], typeof(string), true); }
                    }

                    /// <summary>
                    /// Gets or sets the value of field Source.
                    /// </summary>
                    public virtual string Source
                    {
                        get { return (string)StiReport.ChangeType(base["Source"], typeof(string), true); }
                    }

                    /// <summary>
                    /// Gets or sets the value of field Created.
                    /// </summary>
                    public virtual string Created
                    {
                        get { return (string)StiReport.ChangeType(base["Created"], typeof(string), true); }
                    }
                }
                #endregion
            }
            #endregion

            #region TableData
            /// <summary>
            /// Represents the strongly typed business object.
            /// </summary>
            public class TableDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Creates a new object instance.
                /// </summary>
                public TableDataBusinessObject()
                    : base("", "TableData", "TableData", "789b67dab8434dc5a1b380d118af88a4", null)
                {
                    // The three tables follow the same pattern: a child object with one HeaderText
                    // column, then registration. Each table's rows come from its own nested
                    // DataRows type.
                    this.AssignedAxesData = new AssignedAxesDataBusinessObject();
                    this.AssignedAxesData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(System.String), null)});
                    // The children are added in the order AssignedAxesData, PowerTableData,
                    // ArrangementData, which differs from the order the fields are declared below.
                    // The collection order is the one the dictionary sees.
                    this.BusinessObjects.Add(this.AssignedAxesData);
                    this.PowerTableData = new PowerTableDataBusinessObject();
                    this.PowerTableData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(System.String), null)});
                    this.BusinessObjects.Add(this.PowerTableData);
                    this.ArrangementData = new ArrangementDataBusinessObject();
                    this.ArrangementData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(System.String), null)});
                    this.BusinessObjects.Add(this.ArrangementData);
                }

                /// <summary>
                /// Gets or sets the value of field ArrangementClusterHeader.
                /// </summary>
                public virtual string ArrangementClusterHeader
                {
                    // ArrangementClusterHeader is read by key here, but it is not among the
                    // columns the constructor above registers.
                    get { return (string)StiReport.ChangeType(base["ArrangementClusterHeader"], typeof(string), true); }
                }

                /// <summary>
                /// Gets the child business objects - TableData.AssignedAxesData.
                /// </summary>
                public AssignedAxesDataBusinessObject AssignedAxesData;

                /// <summary>
                /// Gets the child business objects - TableData.ArrangementData.
                /// </summary>
                public ArrangementDataBusinessObject ArrangementData;

                /// <summary>
                /// Gets the child business objects - TableData.PowerTableData.
                /// </summary>
                public PowerTableDataBusinessObject PowerTableData;

                #region AssignedAxesData
                /// <summary>
                /// Represents the strongly typed business object.
                /// </summary>
                public class AssignedAxesDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Creates a new object instance.
                    /// </summary>
                    public AssignedAxesDataBusinessObject()
                        : base("", "AssignedAxesData", "AssignedAxesData", "8c8fa3ee2b234f60a1dbdff0bc77397d", null)
                    {
                        // Inside this class, DataRowsBusinessObject resolves to the nested type
                        // below. The power and arrangement tables each have their own class of the
                        // same name with a different GUID, so these types are not interchangeable.
                        this.DataRows = new DataRowsBusinessObject();
                        // FCRatedPower is carried as a string, so it reaches the report already
                        // formatted and cannot be summed by report totals without conversion.
                        this.DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(System.String), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("AxisName", "AxisName", "AxisName", typeof(System.String), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("FCRatedPower", "FCRatedPower", "FCRatedPower", typeof(System.String), null)});
                        this.BusinessObjects.Add(this.DataRows);
                    }

                    /// <summary>
                    /// Gets or sets the value of field HeaderText.
                    /// </summary>
                    public virtual string HeaderText
                    {
                        // This HeaderText matches the single column TableDataBusinessObject
                        // registers for this child.
                        get { return (string)StiReport.ChangeType(base["HeaderText"], typeof(string), true); }
                    }

                    /// <summary>
                    /// Gets the child business objects - TableData.AssignedAxesData.DataRows.
                    /// </summary>
                    public DataRowsBusinessObject DataRows;

                    #region DataRows
                    /// <summary>
                    /// Represents the strongly typed business object.
                    /// </summary>
                    public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        /// <summary>
                        /// Creates a new object instance.
                        /// </summary>
                        public DataRowsBusinessObject()
                            : base("", "DataRows", "DataRows", "3ef4f8ef883546f7b4b7f7c66d1c0839", null)
                        {
                        }

                        /// <summary>
                        /// Gets or sets the value of field Key.
                        /// </summary>
                        public virtual string Key
                        {
                            // These three getters match the Key, AxisName and FCRatedPower columns
                            // added in the constructor above.
                            get { return (string)StiReport.ChangeType(base["Key"], typeof(string), true); }
                        }

                        /// <summary>
                        /// Gets or sets the value of field AxisName.
                        /// </summary>
                        public virtual string AxisName
                        {
                            get { return (string)StiReport.ChangeType(base["AxisName"], typeof(string), true); }
                        }

                        /// <summary>
                        /// Gets or sets the value of field FCRatedPower.
                        /// </summary>
                        public virtual string FCRatedPower
                        {
                            get { return (string)StiReport.ChangeType(base["FCRatedPower"], typeof(string), true); }
                        }
                    }
                    #endregion
                }
                #endregion

                #region PowerTableData
                /// <summary>
                /// Represents the strongly typed business object.
                /// </summary>
                public class PowerTableDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Creates a new object instance.
                    /// </summary>
                    public PowerTableDataBusinessObject()
                        : base("", "PowerTableData", "PowerTableData", "34e9e9f414f24d07b3e736a81c5218ff", null)
                    {
                        // Power is a string, like the other table values, so units and number
                        // format are fixed before binding.
                        this.DataRows = new DataRowsBusinessObject();
                        this.DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(System.String), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Power", "Power", "Power", typeof(System.String), null)});
                        this.BusinessObjects.Add(this.DataRows);
                    }

                    /// <summary>
                    /// Gets or sets the value of field HeaderText.
                    /// </summary>
                    public virtual string HeaderText
                    {
                        get { return (string)StiReport.ChangeType(base["HeaderText"], typeof(string), true); }
                    }

                    /// <summary>
                    /// Gets the child business objects - TableData.PowerTableData.DataRows.
                    /// </summary>
                    public DataRowsBusinessObject DataRows;

                    #region DataRows
                    /// <summary>
                    /// Represents the strongly typed business object.
                    /// </summary>
                    public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        /// <summary>
                        /// Creates a new object instance.
                        /// </summary>
                        public DataRowsBusinessObject()
                            : base("", "DataRows", "DataRows", "059326a206554b3c81489dc55b13be7e", null)
                        {
                        }

                        /// <summary>
                        /// Gets or sets the value of field Name.
                        /// </summary>
                        public virtual string Name
                        {
                            // Name and Power match the two columns registered for these rows.
                            get { return (string)StiReport.ChangeType(base["Name"], typeof(string), true); }
                        }

                        /// <summary>
                        /// Gets or sets the value of field Power.
                        /// </summary>
                        public virtual string Power
                        {
                            get { return (string)StiReport.ChangeType(base["Power"], typeof(string), true); }
                        }
                    }
                    #endregion
                }
                #endregion

                #region ArrangementData
                /// <summary>
                /// Represents the strongly typed business object.
                /// </summary>
                public class ArrangementDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Creates a new object instance.
                    /// </summary>
                    public ArrangementDataBusinessObject()
                        : base("", "ArrangementData", "ArrangementData", "e46f2dcd7cb740998fc5d94ba3388dc4", null)
                    {
                        // StatusIcon is the only binary column in the arrangement rows. It holds
                        // image bytes for a per-row status indicator, alongside the text columns.
                        this.DataRows = new DataRowsBusinessObject();
                        this.DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("RowHeader", "RowHeader", "RowHeader", typeof(System.String), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("RequireColumn", "RequireColumn", "RequireColumn", typeof(System.String), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("TotalColumn", "TotalColumn", "TotalColumn", typeof(System.String), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("UnitColumn", "UnitColumn", "UnitColumn", typeof(System.String), null),
            new Stimulsoft.Report.Dictionary.StiDataColumn("StatusIcon", "StatusIcon", "StatusIcon", typeof(System.Byte[]), null)});
                        this.BusinessObjects.Add(this.DataRows);
                    }

                    /// <summary>
                    /// Gets or sets the value of field HeaderText.
                    /// </summary>
                    public virtual string HeaderText
                    {
                        get { return (string)StiReport.ChangeType(base["HeaderText"], typeof(string), true); }
                    }

                    /// <summary>
                    /// Gets the child business objects - TableData.ArrangementData.DataRows.
                    /// </summary>
                    public DataRowsBusinessObject DataRows;

                    #region DataRows
                    /// <summary>
                    /// Represents the strongly typed business object.
                    /// </summary>
                    public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        /// <summary>
                        /// Creates a new object instance.
                        /// </summary>
                        public DataRowsBusinessObject()
                            : base("", "DataRows", "DataRows", "d78885cefdf94df9a8fde982e2572798", null)
                        {
                        }

                        /// <summary>
                        /// Gets or sets the value of field RowHeader.
                        /// </summary>
                        public virtual string RowHeader
                        {
                            // The five getters in this class mirror the five columns registered by
                            // ArrangementDataBusinessObject, and rely on the same string keys.
                            get { return (string)StiReport.ChangeType(base["RowHeader"], typeof(string), true); }
                        }

                        /// <summary>
                        /// Gets or sets the value of field RequireColumn.
                        /// </summary>
                        public virtual string RequireColumn
                        {
                            get { return (string)StiReport.ChangeType(base["RequireColumn"], typeof(string), true); }
                        }

                        /// <summary>
                        /// Gets or sets the value of field TotalColumn.
                        /// </summary>
                        public virtual string TotalColumn
                        {
                            get { return (string)StiReport.ChangeType(base["TotalColumn"], typeof(string), true); }
                        }

                        /// <summary>
                        /// Gets or sets the value of field UnitColumn.
                        /// </summary>
                        public virtual string UnitColumn
                        {
                            get { return (string)StiReport.ChangeType(base["UnitColumn"], typeof(string), true); }
                        }

                        /// <summary>
                        /// Gets or sets the value of field StatusIcon.
                        /// </summary>
                        public virtual System.Byte[] StatusIcon
                        {
                            // The cast expects byte data. A value of another kind that ChangeType
                            // cannot convert to a byte array will not yield an image.
                            get { return (System.Byte[])StiReport.ChangeType(base["StatusIcon"], typeof(System.Byte[]), true); }
                        }
                    }
                    #endregion
                }
                #endregion
            }
            #endregion

            #region ChartData
            /// <summary>
            /// Represents the strongly typed business object.
            /// </summary>
            public class ChartDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Creates a new object instance.
                /// </summary>
                public ChartDataBusinessObject()
                    : base("", "ChartData", "ChartData", "e82ea4e7251f4247bbf9c7f520455e9e", null)
                {
                }

                /// <summary>
                /// Gets or sets the value of field Chart.
                /// </summary>
                public virtual System.Byte[] Chart
                {
                    // The chart arrives as rendered image bytes rather than series data, so the
                    // report only places the picture.
                    get { return (System.Byte[])StiReport.ChangeType(base["Chart"], typeof(System.Byte[]), true); }
                }

                /// <summary>
                /// Gets or sets the value of field HeaderText.
                /// </summary>
                public virtual string HeaderText
                {
                    get { return (string)StiReport.ChangeType(base["HeaderText"], typeof(string), true); }
                }
            }
            #endregion

            #region AllDeviceStatusMessages
            /// <summary>
            /// Represents the strongly typed business object.
            /// </summary>
            public class AllDeviceStatusMessagesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Creates a new object instance.
                /// </summary>
                public AllDeviceStatusMessagesBusinessObject()
                    : base("", "AllDeviceStatusMessages", "AllDeviceStatusMessages", "bcd29b8f342b439690a26e02354610b1", null)
                {
                    // This message list declares only Label, Icon and Details, unlike the
                    // six-column DeviceStatusMessages list.
                    this.MessageList = new MessageListBusinessObject();
                    this.MessageList.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Label", "Label", "Label", typeof(System.String), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Icon", "Icon", "Icon", typeof(System.Byte[]), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Details", "Details", "Details", typeof(System.String), null)});
                    this.BusinessObjects.Add(this.MessageList);
                }

                /// <summary>
                /// Gets or sets the value of field DetailsLabel.
                /// </summary>
                public virtual string DetailsLabel
                {
                    // DetailsLabel is read by key in the same way as in
                    // DeviceStatusMessagesBusinessObject.
                    get { return (string)StiReport.ChangeType(base["DetailsLabel"], typeof(string), true); }
                }

                /// <summary>
                /// Gets the child business objects - AllDeviceStatusMessages.MessageList.
                /// </summary>
                public MessageListBusinessObject MessageList;

                #region MessageList
                /// <summary>
                /// Represents the strongly typed business object.
                /// </summary>
                public class MessageListBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Creates a new object instance.
                    /// </summary>
                    public MessageListBusinessObject()
                        : base("", "MessageList", "MessageList", "21c88ba4a6434edfa2ee6600ef280f22", null)
                    {
                    }

                    /// <summary>
                    /// Gets or sets the value of field Label.
                    /// </summary>
                    public virtual string Label
                    {
                        // These getters cover the three columns registered by
                        // AllDeviceStatusMessagesBusinessObject's constructor.
                        get { return (string)StiReport.ChangeType(base["Label"], typeof(string), true); }
                    }

                    /// <summary>
                    /// Gets or sets the value of field Icon.
                    /// </summary>
                    public virtual System.Byte[] Icon
                    {
                        get { return (System.Byte[])StiReport.ChangeType(base["Icon"], typeof(System.Byte[]), true); }
                    }

                    /// <summary>
                    /// Gets or sets the value of field Details.
                    /// </summary>
                    public virtual string Details
                    {
                        get { return (string)StiReport.ChangeType(base["Details"], typeof(string), true); }
                    }
                }
                #endregion
            }
            #endregion

            #region LineModuleReportObject
            /// <summary>
            /// Represents the strongly typed business object.
            /// </summary>
            public partial class LineModuleReportObjectBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Creates a new object instance.
                /// </summary>
                public LineModuleReportObjectBusinessObject()
                    : base("", "LineModuleReportObject", "LineModuleReportObject", "105bda646f7d4297bdf4cc6072976428", null)
                {
                    // Inside this class the name DeviceStatusMessagesBusinessObject resolves to
                    // the nested class declared below, not the top-level one of the same name. The
                    // two have different GUIDs and different column sets, so a rename or move
                    // changes which one is built here.
                    this.DeviceStatusMessages = new DeviceStatusMessagesBusinessObject();
                    // Only DetailsLabel is registered as a column on this child, so it is the only
                    // scalar field of DeviceStatusMessages the report can bind to at this level.
                    this.DeviceStatusMessages.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("DetailsLabel", "DetailsLabel", "DetailsLabel", typeof(System.String), null)});
                    this.BusinessObjects.Add(this.DeviceStatusMessages);
                    // The column names passed here must match the keys the GeneralLabels getters
                    // read through base[...]. A column renamed on one side only leaves the getter
                    // or the bound field without data.
                    this.GeneralLabels = new GeneralLabelsBusinessObject();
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
                    // The columns describe only the scalar HeaderText. The DataDictionary table is
                    // added by SpecialProductPropertiesBusinessObject's own constructor, so it is
                    // not repeated here.
                    this.SpecialProductProperties = new SpecialProductPropertiesBusinessObject();
                    this.SpecialProductProperties.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(System.String), null)});
                    this.BusinessObjects.Add(this.SpecialProductProperties);
                    this.OverallState = new OverallStateBusinessObject();
                    this.OverallState.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("StateIcon", "StateIcon", "StateIcon", typeof(System.Byte[]), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(System.String), null)});
                    this.BusinessObjects.Add(this.OverallState);
                    // Utilization, ArticleNumbers, DetailsAndOptions, OperatingConditions,
                    // CatalogData and TypeDescription are declared through partial class parts not
                    // in this file. Only the HeaderText-style columns added here are visible to
                    // the designer from this constructor.
                    this.Utilization = new UtilizationBusinessObject();
                    this.Utilization.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(System.String), null)});
                    this.BusinessObjects.Add(this.Utilization);
                    this.ArticleNumbers = new ArticleNumbersBusinessObject();
                    this.ArticleNumbers.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(System.String), null)});
                    this.BusinessObjects.Add(this.ArticleNumbers);
                    this.DetailsAndOptions = new DetailsAndOptionsBusinessObject();
                    this.DetailsAndOptions.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(System.String), null)});
                    this.BusinessObjects.Add(this.DetailsAndOptions);
                    this.OperatingConditions = new OperatingConditionsBusinessObject();
                    this.OperatingConditions.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(System.String), null)});
                    this.BusinessObjects.Add(this.OperatingConditions);
                    // HasDeratedValues is registered as Boolean, so report expressions that test
                    // it get a bool, not a string.
                    this.CatalogData = new CatalogDataBusinessObject();
                    this.CatalogData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("HasDeratedValues", "HasDeratedValues", "HasDeratedValues", typeof(System.Boolean), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(System.String), null)});
                    this.BusinessObjects.Add(this.CatalogData);
                    // TypeDescription is both the child's name and one of its columns, so a
                    // binding path ends in TypeDescription.TypeDescription.
                    this.TypeDescription = new TypeDescriptionBusinessObject();
                    this.TypeDescription.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("TypeDescription", "TypeDescription", "TypeDescription", typeof(System.String), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(System.String), null)});
                    this.BusinessObjects.Add(this.TypeDescription);
                }

                /// <summary>
                /// Gets or sets the value of field IsFilled.
                /// </summary>
                public virtual bool IsFilled
                {
                    // The unboxing cast to bool throws if ChangeType hands back null instead of a
                    // bool, so this getter relies on the field always yielding a convertible
                    // value.
                    get { return (bool)StiReport.ChangeType(base["IsFilled"], typeof(bool), true); }
                }

                /// <summary>
                /// Gets or sets the value of field ProductImage.
                /// </summary>
                public virtual System.Byte[] ProductImage
                {
                    // The product picture is passed as bytes, in the same way as the state and
                    // message icons.
                    get { return (System.Byte[])StiReport.ChangeType(base["ProductImage"], typeof(System.Byte[]), true); }
                }

                /// <summary>
                /// Gets the child business objects - LineModuleReportObject.DeviceStatusMessages.
                /// </summary>
                public DeviceStatusMessagesBusinessObject DeviceStatusMessages;

                /// <summary>
                /// Gets the child business objects - LineModuleReportObject.GeneralLabels.
                /// </summary>
                public GeneralLabelsBusinessObject GeneralLabels;

                /// <summary>
                /// Gets the child business objects - LineModuleReportObject.SpecialProductProperties.
                /// </summary>
                public SpecialProductPropertiesBusinessObject SpecialProductProperties;

                /// <summary>
                /// Gets the child business objects - LineModuleReportObject.OverallState.
                /// </summary>
                public OverallStateBusinessObject OverallState;

                /// <summary>
                /// Gets the child business objects - LineModuleReportObject.Utilization.
                /// </summary>
                public UtilizationBusinessObject Utilization;

                /// <summary>
                /// Gets the child business objects - LineModuleReportObject.ArticleNumbers.
                /// </summary>
                public ArticleNumbersBusinessObject ArticleNumbers;

                /// <summary>
                /// Gets the child business objects - LineModuleReportObject.DetailsAndOptions.
                /// </summary>
                public DetailsAndOptionsBusinessObject DetailsAndOptions;

                /// <summary>
                /// Gets the child business objects - LineModuleReportObject.OperatingConditions.
                /// </summary>
                public OperatingConditionsBusinessObject OperatingConditions;

                /// <summary>
                /// Gets the child business objects - LineModuleReportObject.CatalogData.
                /// </summary>
                public CatalogDataBusinessObject CatalogData;

                /// <summary>
                /// Gets the child business objects - LineModuleReportObject.TypeDescription.
                /// </summary>
                public TypeDescriptionBusinessObject TypeDescription;

                #region DeviceStatusMessages
                /// <summary>
                /// Represents the strongly typed business object.
                /// </summary>
                public partial class DeviceStatusMessagesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Creates a new object instance.
                    /// </summary>
                    public DeviceStatusMessagesBusinessObject()
                        : base("", "DeviceStatusMessages", "DeviceStatusMessages", "881eb85487d64e77a9e81bb522aa2248", null)
                    {
                        // Inside this nested class, MessageListBusinessObject resolves to its own
                        // nested type. The columns declared here (Label, Icon, Details) are what
                        // the report dictionary exposes for binding, independent of which getters
                        // the class itself defines.
                        this.MessageList = new MessageListBusinessObject();
                        this.MessageList.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Label", "Label", "Label", typeof(System.String), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Icon", "Icon", "Icon", typeof(System.Byte[]), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Details", "Details", "Details", typeof(System.String), null)});
                        this.BusinessObjects.Add(this.MessageList);
                    }

                    /// <summary>
                    /// Gets or sets the value of field DetailsLabel.
                    /// </summary>
                    public virtual string DetailsLabel
                    {
                        // This is the only column LineModuleReportObjectBusinessObject registers
                        // for this child.
                        get { return (string)StiReport.ChangeType(base["DetailsLabel"], typeof(string), true); }
                    }

                    /// <summary>
                    /// Gets the child business objects - LineModuleReportObject.DeviceStatusMessages.MessageList.
                    /// </summary>
                    public MessageListBusinessObject MessageList;

                    #region MessageList
                    /// <summary>
                    /// Represents the strongly typed business object.
                    /// </summary>
                    public partial class MessageListBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        /// <summary>
                        /// Creates a new object instance.
                        /// </summary>
                        public MessageListBusinessObject()
                            : base("", "MessageList", "MessageList", "9da0a0e116db40d09d91eb433f51c0a8", null)
                        {
                        }

                        /// <summary>
                        /// Gets or sets the value of field Label.
                        /// </summary>
                        public virtual string Label
                        {
                            // This list exposes getters for Label and Icon. The Details column is
                            // registered by the parent's constructor without a getter in this part
                            // of the class.
                            get { return (string)StiReport.ChangeType(base["Label"], typeof(string), true); }
                        }

                        /// <summary>
                        /// Gets or sets the value of field Icon.
                        /// </summary>
                        public virtual System.Byte[] Icon
                        {
                            get { return (System.Byte[])StiReport.ChangeType(base["Icon"], typeof(System.Byte[]), true); }
                        }
                    }
                    #endregion
                }
                #endregion
            }
            #endregion
        }
        #endregion
    }
}
