/*
 * Declares the typed schema that the Report template reads for a device: utilization tables for
 * the motor, braking resistor and mechanical brake, motor and braking resistor data tables, a
 * motor data block, a type description, status messages and a key/value property list, all nested
 * under one device-properties business object. Most groups follow one pattern. A parent object
 * owns a child row object in a public field, and its constructor declares the child's columns with
 * their names and types and then adds the child to its BusinessObjects. The child exposes one
 * read-only property per column. Every getter reads its value by a string name through the base
 * indexer and converts it with StiReport.ChangeType to the declared type.
 */
using Stimulsoft.Report;
using System;
using System.Collections.Generic;

namespace Reports
{
    /// <summary>
    /// Summary for Report
    /// </summary>
    public partial class Report : Stimulsoft.Report.StiReport
    {
        public partial class MotorOrDriveSystemDevicePropertiesDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
        {
            public partial class MotorUtilizationBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public partial class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// The getters in this part of the row type use the same names as four of the
                    /// columns declared for the BrakingResistorUtilization and
                    /// MechanicalBrakeUtilization rows, so templates can bind all three utilization
                    /// tables the same way.
                    /// </summary>
                    public virtual string ActualValue
                    {
                        get
                        {
                            // The indexer yields an untyped object, and ChangeType converts it to
                            // string. The cast only fixes the static type for callers, so the
                            // property returns whatever text that conversion produces.
                            return (string)StiReport.ChangeType(this["ActualValue"], typeof(string), true);
                        }
                    }

                    public virtual string LimitValue
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["LimitValue"], typeof(string), true);
                        }
                    }

                    public virtual string Unit
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["Unit"], typeof(string), true);
                        }
                    }

                    /// <summary>
                    /// Unlike the text columns, this value is converted to a byte array, so a
                    /// binding in the template receives the raw bytes, not a string.
                    /// </summary>
                    public virtual byte[] StatusIcon
                    {
                        get
                        {
                            return (byte[])StiReport.ChangeType(this["StatusIcon"], typeof(byte[]), true);
                        }
                    }
                }
            }

            /// <summary>
            /// Parent for a three-column text table of Symbol, Name and Value. MotorInertia,
            /// BrakingResistorData and MotorCurrents repeat the same layout, each with its own
            /// nested row type and its own identifier string.
            /// </summary>
            public class MotorSpeedBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Field initializers run before the constructor body, so DataRows already exists
                /// when the constructor declares its columns and adds it as a child.
                /// </summary>
                public DataRowsBusinessObject DataRows = new DataRowsBusinessObject();

                /// <summary>
                /// Registers this object under the name MotorSpeed, passed as both name and alias,
                /// with a fixed identifier string. The other parents differ from this one only in
                /// these strings and in their column lists.
                /// </summary>
                public MotorSpeedBusinessObject() : base("", "MotorSpeed", "MotorSpeed", "f3291b23b86040548cf7e228ceba2371", null)
                {
                    // The columns are declared in code. Each name and type here must stay in step
                    // with the string literal and cast in the matching getter of
                    // DataRowsBusinessObject, because those getters look values up by that
                    // literal.
                    this.DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string), null)});

                    // Adds the child only after its columns are declared, so DataRows is attached
                    // as a nested business object of MotorSpeed with its full column set.
                    this.BusinessObjects.Add(this.DataRows);
                }

                /// <summary>
                /// Header text is a single value on the parent, not a row column, and it is read
                /// through the same indexer and string conversion as the row values.
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        return (string)StiReport.ChangeType(this["HeaderText"], typeof(string), true);
                    }
                }

                /// <summary>
                /// Row type for the MotorSpeed table. Inside this parent the unqualified name
                /// DataRowsBusinessObject binds to this nested class, so the DataRows field above
                /// has this type and not the row type of any other parent.
                /// </summary>
                public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Takes the name DataRows, like every other row object here. Only the parent
                    /// it is attached to and its identifier string tell these row objects apart.
                    /// </summary>
                    public DataRowsBusinessObject() : base("", "DataRows", "DataRows", "852c9f1c122b4bbebc4053ebbca344ea", null) { }

                    /// <summary>
                    /// Reads the Symbol column of the current row as text. The literal must match
                    /// the column name declared in the parent constructor.
                    /// </summary>
                    public virtual string Symbol
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["Symbol"], typeof(string), true);
                        }
                    }

                    public virtual string Name
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["Name"], typeof(string), true);
                        }
                    }

                    /// <summary>
                    /// Value is read as text, not as a number, so any unit or number formatting is
                    /// whatever string the indexer supplies.
                    /// </summary>
                    public virtual string Value
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["Value"], typeof(string), true);
                        }
                    }
                }
            }

            /// <summary>
            /// Second Symbol, Name and Value table. Its construction mirrors MotorSpeed exactly,
            /// but it has its own nested row class and identifiers.
            /// </summary>
            public class MotorInertiaBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Created by the field initializer before the constructor runs, as in the other
                /// parents.
                /// </summary>
                public DataRowsBusinessObject DataRows = new DataRowsBusinessObject();

                /// <summary>
                /// Same sequence as MotorSpeed: the row object already exists, its three text
                /// columns are declared, and then it is added as a child. Only the name
                /// MotorInertia and the identifier string differ.
                /// </summary>
                public MotorInertiaBusinessObject() : base("", "MotorInertia", "MotorInertia", "48bd58dfb26b4240b239cbbf148ff94d", null)
                {
                    this.DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string), null)});

                    this.BusinessObjects.Add(this.DataRows);
                }

                /// <summary>
                /// Scalar header read from the parent object itself, separate from the rows in
                /// DataRows.
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        return (string)StiReport.ChangeType(this["HeaderText"], typeof(string), true);
                    }
                }

                /// <summary>
                /// Row type for MotorInertia. Its three getters match the three columns declared
                /// above by exact name.
                /// </summary>
                public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public DataRowsBusinessObject() : base("", "DataRows", "DataRows", "ef42cf1222f045a5b71a54473264158f", null) { }

                    public virtual string Symbol
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["Symbol"], typeof(string), true);
                        }
                    }

                    public virtual string Name
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["Name"], typeof(string), true);
                        }
                    }

                    public virtual string Value
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["Value"], typeof(string), true);
                        }
                    }
                }
            }

            /// <summary>
            /// Five-column utilization table. Each row adds a limit, a unit and a status image to
            /// its name and actual value. MechanicalBrakeUtilization declares exactly the same
            /// column set.
            /// </summary>
            public class BrakingResistorUtilizationBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public DataRowsBusinessObject DataRows = new DataRowsBusinessObject();

                /// <summary>
                /// Registers the object under BrakingResistorUtilization as both name and alias,
                /// with its own identifier string.
                /// </summary>
                public BrakingResistorUtilizationBusinessObject() : base("", "BrakingResistorUtilization", "BrakingResistorUtilization", "34a7f06655eb4b7a9132a29d4fe7ec4c", null)
                {
                    // Four columns are text, and StatusIcon is declared as byte[]. The StatusIcon
                    // getter below casts to byte[] to match, so changing the type on one side
                    // requires the same change on the other.
                    this.DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("ActualValue", "ActualValue", "ActualValue", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("LimitValue", "LimitValue", "LimitValue", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Unit", "Unit", "Unit", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("StatusIcon", "StatusIcon", "StatusIcon", typeof(byte[]), null)});

                    // Attached last, after the five columns are in place, as with every parent
                    // that owns a row object.
                    this.BusinessObjects.Add(this.DataRows);
                }

                public virtual string HeaderText
                {
                    get
                    {
                        return (string)StiReport.ChangeType(this["HeaderText"], typeof(string), true);
                    }
                }

                /// <summary>
                /// Row type for BrakingResistorUtilization. Each getter corresponds by name to one
                /// of the five columns declared in the parent constructor.
                /// </summary>
                public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public DataRowsBusinessObject() : base("", "DataRows", "DataRows", "dc6bb2a428fb40bc824a7fc3f7842953", null) { }

                    public virtual string Name
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["Name"], typeof(string), true);
                        }
                    }

                    /// <summary>
                    /// Actual and limit values are both read as strings, so nothing here compares
                    /// them; any comparison must happen on text or after parsing elsewhere.
                    /// </summary>
                    public virtual string ActualValue
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["ActualValue"], typeof(string), true);
                        }
                    }

                    public virtual string LimitValue
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["LimitValue"], typeof(string), true);
                        }
                    }

                    public virtual string Unit
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["Unit"], typeof(string), true);
                        }
                    }

                    /// <summary>
                    /// Converted to byte[] to match the column type. The row's status image reaches
                    /// the template as raw bytes.
                    /// </summary>
                    public virtual byte[] StatusIcon
                    {
                        get
                        {
                            return (byte[])StiReport.ChangeType(this["StatusIcon"], typeof(byte[]), true);
                        }
                    }
                }
            }

            /// <summary>
            /// Symbol, Name and Value table with the same construction as MotorSpeed, registered
            /// under BrakingResistorData.
            /// </summary>
            public class BrakingResistorDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public DataRowsBusinessObject DataRows = new DataRowsBusinessObject();

                /// <summary>
                /// The name and alias are both BrakingResistorData. The identifier string is
                /// distinct from that of every other object in this file.
                /// </summary>
                public BrakingResistorDataBusinessObject() : base("", "BrakingResistorData", "BrakingResistorData", "c6d2f412278740089174fbb13bd96362", null)
                {
                    this.DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string), null)});

                    this.BusinessObjects.Add(this.DataRows);
                }

                public virtual string HeaderText
                {
                    get
                    {
                        return (string)StiReport.ChangeType(this["HeaderText"], typeof(string), true);
                    }
                }

                /// <summary>
                /// Row type for BrakingResistorData. Its getters mirror the three text columns
                /// declared in the parent constructor.
                /// </summary>
                public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public DataRowsBusinessObject() : base("", "DataRows", "DataRows", "2172a79bd550451cb1d6d9ed332dd03b", null) { }

                    public virtual string Symbol
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["Symbol"], typeof(string), true);
                        }
                    }

                    public virtual string Name
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["Name"], typeof(string), true);
                        }
                    }

                    public virtual string Value
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["Value"], typeof(string), true);
                        }
                    }
                }
            }

            /// <summary>
            /// Utilization table with the same five columns as BrakingResistorUtilization,
            /// registered under MechanicalBrakeUtilization.
            /// </summary>
            public class MechanicalBrakeUtilizationBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public DataRowsBusinessObject DataRows = new DataRowsBusinessObject();

                public MechanicalBrakeUtilizationBusinessObject() : base("", "MechanicalBrakeUtilization", "MechanicalBrakeUtilization", "4fb0d67eb6c249c2aa36313f80755044", null)
                {
                    // Same column list and types as BrakingResistorUtilization, including the
                    // byte[] StatusIcon, so a template can lay out both tables alike.
                    this.DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("ActualValue", "ActualValue", "ActualValue", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("LimitValue", "LimitValue", "LimitValue", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Unit", "Unit", "Unit", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("StatusIcon", "StatusIcon", "StatusIcon", typeof(byte[]), null)});

                    this.BusinessObjects.Add(this.DataRows);
                }

                public virtual string HeaderText
                {
                    get
                    {
                        return (string)StiReport.ChangeType(this["HeaderText"], typeof(string), true);
                    }
                }

                /// <summary>
                /// Row type for MechanicalBrakeUtilization. It repeats the five getters of the
                /// braking resistor rows as a separate nested class.
                /// </summary>
                public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public DataRowsBusinessObject() : base("", "DataRows", "DataRows", "4ba1006a72f54156bec4dbf0a6dc88a2", null) { }

                    public virtual string Name
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["Name"], typeof(string), true);
                        }
                    }

                    public virtual string ActualValue
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["ActualValue"], typeof(string), true);
                        }
                    }

                    public virtual string LimitValue
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["LimitValue"], typeof(string), true);
                        }
                    }

                    public virtual string Unit
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["Unit"], typeof(string), true);
                        }
                    }

                    /// <summary>
                    /// Returns the status image bytes for the current row, converted to byte[] to
                    /// match the column declaration.
                    /// </summary>
                    public virtual byte[] StatusIcon
                    {
                        get
                        {
                            return (byte[])StiReport.ChangeType(this["StatusIcon"], typeof(byte[]), true);
                        }
                    }
                }
            }

            /// <summary>
            /// Motor data table whose rows hold three separate text values, Value50Hz, Value87Hz
            /// and DeratedValue, next to Name and Symbol.
            /// </summary>
            public class MotorDataBlockUpperLeft87HzBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public DataRowsBusinessObject DataRows = new DataRowsBusinessObject();

                public MotorDataBlockUpperLeft87HzBusinessObject() : base("", "MotorDataBlockUpperLeft87Hz", "MotorDataBlockUpperLeft87Hz", "469daf99cb6e4c1eaf8384ae7af1d70a", null)
                {
                    // Declares Name before Symbol, the reverse of the order in the Symbol, Name
                    // and Value tables, and then the three value columns, all as text.
                    this.DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Value50Hz", "Value50Hz", "Value50Hz", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Value87Hz", "Value87Hz", "Value87Hz", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("DeratedValue", "DeratedValue", "DeratedValue", typeof(string), null)});

                    // Attaches the five-column row object as the child of
                    // MotorDataBlockUpperLeft87Hz.
                    this.BusinessObjects.Add(this.DataRows);
                }

                public virtual string HeaderText
                {
                    get
                    {
                        return (string)StiReport.ChangeType(this["HeaderText"], typeof(string), true);
                    }
                }

                /// <summary>
                /// Row type for this motor data block. Each of its five getters reads the column of
                /// the same name.
                /// </summary>
                public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public DataRowsBusinessObject() : base("", "DataRows", "DataRows", "e7e5a8f668fa4a99b410d7ed795b969b", null) { }

                    public virtual string Name
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["Name"], typeof(string), true);
                        }
                    }

                    public virtual string Symbol
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["Symbol"], typeof(string), true);
                        }
                    }

                    /// <summary>
                    /// Each of the three value getters reads its own column, so a row can carry
                    /// different text in each without any link between them here.
                    /// </summary>
                    public virtual string Value50Hz
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["Value50Hz"], typeof(string), true);
                        }
                    }

                    public virtual string Value87Hz
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["Value87Hz"], typeof(string), true);
                        }
                    }

                    public virtual string DeratedValue
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["DeratedValue"], typeof(string), true);
                        }
                    }
                }
            }

            /// <summary>
            /// Unlike the other groups, this object has no child row object. It only exposes two
            /// scalar text values, and its constructor does nothing beyond the base registration.
            /// </summary>
            public class TypeDescriptionBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public TypeDescriptionBusinessObject() : base("", "TypeDescription", "TypeDescription", "ae99ca2865dd4ac9a83245805b0402a6", null) { }

                /// <summary>
                /// Reads the single description string stored on this object by the name
                /// TypeDescription.
                /// </summary>
                public virtual string TypeDescription
                {
                    get
                    {
                        return (string)StiReport.ChangeType(this["TypeDescription"], typeof(string), true);
                    }
                }

                public virtual string HeaderText
                {
                    get
                    {
                        return (string)StiReport.ChangeType(this["HeaderText"], typeof(string), true);
                    }
                }
            }

            /// <summary>
            /// Symbol, Name and Value table registered under MotorCurrents, built the same way as
            /// MotorSpeed.
            /// </summary>
            public class MotorCurrentsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public DataRowsBusinessObject DataRows = new DataRowsBusinessObject();

                /// <summary>
                /// Declares the three text columns and then attaches DataRows. The order and types
                /// match the other three-column tables.
                /// </summary>
                public MotorCurrentsBusinessObject() : base("", "MotorCurrents", "MotorCurrents", "fcb05ea4515a48b2902a7241bbd89ef5", null)
                {
                    this.DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string), null)});

                    this.BusinessObjects.Add(this.DataRows);
                }

                public virtual string HeaderText
                {
                    get
                    {
                        return (string)StiReport.ChangeType(this["HeaderText"], typeof(string), true);
                    }
                }

                /// <summary>
                /// Row type for MotorCurrents, with its own identifier string and the same three
                /// getters.
                /// </summary>
                public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public DataRowsBusinessObject() : base("", "DataRows", "DataRows", "fd37beba2cfd4dee9ef9c2bbf8a53984", null) { }

                    public virtual string Symbol
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["Symbol"], typeof(string), true);
                        }
                    }

                    public virtual string Name
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["Name"], typeof(string), true);
                        }
                    }

                    public virtual string Value
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["Value"], typeof(string), true);
                        }
                    }
                }
            }

            /// <summary>
            /// Holds a list of messages in a child named MessageList, not DataRows, and exposes
            /// DetailsLabel on the parent where the tables expose HeaderText.
            /// </summary>
            public class DeviceStatusMessagesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Initialized before the constructor body, so MessageList can receive its columns
                /// and be attached there.
                /// </summary>
                public MessageListBusinessObject MessageList = new MessageListBusinessObject();

                public DeviceStatusMessagesBusinessObject() : base("", "DeviceStatusMessages", "DeviceStatusMessages", "4481ec1b971549b490ad7118a6bae7f6", null)
                {
                    // Six columns. Icon is byte[] and the rest are text, including Created, so a
                    // creation value is carried as a string and not as a date.
                    this.MessageList.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Label", "Label", "Label", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Icon", "Icon", "Icon", typeof(byte[]), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Details", "Details", "Details", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Type", "Type", "Type", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Source", "Source", "Source", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Created", "Created", "Created", typeof(string), null)});

                    // Adds MessageList as the only child of this object once its six columns are
                    // declared.
                    this.BusinessObjects.Add(this.MessageList);
                }

                /// <summary>
                /// Single label stored on the parent and read as text, separate from the
                /// per-message Details column.
                /// </summary>
                public virtual string DetailsLabel
                {
                    get
                    {
                        return (string)StiReport.ChangeType(this["DetailsLabel"], typeof(string), true);
                    }
                }

                /// <summary>
                /// Row type for the message list. Each getter reads one of the six declared columns
                /// by exact name.
                /// </summary>
                public class MessageListBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public MessageListBusinessObject() : base("", "MessageList", "MessageList", "8c6b92fac00d413d83387533ec328e2e", null) { }

                    public virtual string Label
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["Label"], typeof(string), true);
                        }
                    }

                    /// <summary>
                    /// Converted to byte[], matching the Icon column declared above, so each
                    /// message's image reaches the template as raw bytes.
                    /// </summary>
                    public virtual byte[] Icon
                    {
                        get
                        {
                            return (byte[])StiReport.ChangeType(this["Icon"], typeof(byte[]), true);
                        }
                    }

                    public virtual string Details
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["Details"], typeof(string), true);
                        }
                    }

                    /// <summary>
                    /// Type is read as text, so no set of allowed values is enforced by this class.
                    /// </summary>
                    public virtual string Type
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["Type"], typeof(string), true);
                        }
                    }

                    public virtual string Source
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["Source"], typeof(string), true);
                        }
                    }

                    /// <summary>
                    /// Returned as a string exactly as converted. Sorting or formatting this column
                    /// as a date would first require parsing it.
                    /// </summary>
                    public virtual string Created
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["Created"], typeof(string), true);
                        }
                    }
                }
            }

            /// <summary>
            /// Key/value table. Its child, named DataDictionary, declares only Key and Value as
            /// text columns, so each row holds one pair.
            /// </summary>
            public class SpecialProductPropertiesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public DataDictionaryBusinessObject DataDictionary = new DataDictionaryBusinessObject();

                public SpecialProductPropertiesBusinessObject() : base("", "SpecialProductProperties", "SpecialProductProperties", "4255ab915d154793abc8be6e358a58fb", null)
                {
                    // Declares the two text columns, Key and Value, before the child is attached.
                    this.DataDictionary.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string), null)});

                    this.BusinessObjects.Add(this.DataDictionary);
                }

                public virtual string HeaderText
                {
                    get
                    {
                        return (string)StiReport.ChangeType(this["HeaderText"], typeof(string), true);
                    }
                }

                /// <summary>
                /// Row type for the key/value list. Its two getters read Key and Value by the same
                /// names declared in the parent constructor.
                /// </summary>
                public class DataDictionaryBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public DataDictionaryBusinessObject() : base("", "DataDictionary", "DataDictionary", "6079e0fde0784451b386b12fc2915535", null) { }

                    public virtual string Key
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["Key"], typeof(string), true);
                        }
                    }

                    /// <summary>
                    /// Paired with Key on the same row and read as text, like every other value in
                    /// these tables.
                    /// </summary>
                    public virtual string Value
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["Value"], typeof(string), true);
                        }
                    }
                }
            }
        }
    }
}
