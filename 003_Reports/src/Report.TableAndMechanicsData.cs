namespace Reports
{
    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Components;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Design;
    
    
    /// <summary>
    /// Summary description for StiReport.
    /// </summary>
    public partial class Report : StiReport
    {

        #region LoadCycleDevicePropertiesDataBusinessObject

        /// <summary>
        /// Summary description for LoadCycleDevicePropertiesDataBusinessObject.
        /// </summary>
        public partial class LoadCycleDevicePropertiesDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
        {
            #region TableDataBusinessObject

            /// <summary>
            /// Summary description for TableDataBusinessObject.
            /// </summary>
            public partial class TableDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public virtual string HeaderText
                {
                    get
                    {
                        // The header caption is read by column name. The "HeaderText" column is
                        // registered by whoever builds this object, not by this class, which only
                        // reads it.
                        return ((string)(StiReport.ChangeType(this["HeaderText"], typeof(string), true)));
                    }
                }

                #region HeadersBusinessObject

                /// <summary>
                /// Summary description for HeadersBusinessObject.
                /// </summary>
                public class HeadersBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// The second argument is the name the report dictionary uses for this source.
                    /// Both Headers classes and all Rows classes in this file share the names
                    /// "Headers" and "Rows", so they are told apart only by their parent object and
                    /// the last argument.
                    /// </summary>
                    public HeadersBusinessObject() : 
                            base("", "Headers", "Headers", "ed38c3b5ee0042d198afcda142d0f7fa")
                    {
                    }

                    /// <summary>
                    /// Headers carries one text per column, for example a caption such as
                    /// "Section". That is why every field here, TorqueOff included, is typed as
                    /// string.
                    /// </summary>
                    public virtual string Section
                    {
                        get
                        {
                            return ((string)(StiReport.ChangeType(this["Section"], typeof(string), true)));
                        }
                    }
                    
                    public virtual string Duration
                    {
                        get
                        {
                            return ((string)(StiReport.ChangeType(this["Duration"], typeof(string), true)));
                        }
                    }
                    
                    public virtual string EndSpeed
                    {
                        get
                        {
                            return ((string)(StiReport.ChangeType(this["EndSpeed"], typeof(string), true)));
                        }
                    }
                    
                    public virtual string TotalStartTorque
                    {
                        get
                        {
                            return ((string)(StiReport.ChangeType(this["TotalStartTorque"], typeof(string), true)));
                        }
                    }
                    
                    public virtual string TotalEndTorque
                    {
                        get
                        {
                            return ((string)(StiReport.ChangeType(this["TotalEndTorque"], typeof(string), true)));
                        }
                    }
                    
                    public virtual string StaticStartTorque
                    {
                        get
                        {
                            return ((string)(StiReport.ChangeType(this["StaticStartTorque"], typeof(string), true)));
                        }
                    }
                    
                    public virtual string StaticEndTorque
                    {
                        get
                        {
                            return ((string)(StiReport.ChangeType(this["StaticEndTorque"], typeof(string), true)));
                        }
                    }
                    
                    public virtual string AccelerationType
                    {
                        get
                        {
                            return ((string)(StiReport.ChangeType(this["AccelerationType"], typeof(string), true)));
                        }
                    }
                    
                    public virtual string StartAcceleration
                    {
                        get
                        {
                            return ((string)(StiReport.ChangeType(this["StartAcceleration"], typeof(string), true)));
                        }
                    }
                    
                    public virtual string EndAcceleration
                    {
                        get
                        {
                            return ((string)(StiReport.ChangeType(this["EndAcceleration"], typeof(string), true)));
                        }
                    }
                    
                    public virtual string MassInertia
                    {
                        get
                        {
                            return ((string)(StiReport.ChangeType(this["MassInertia"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// This is a string here but a bool in Rows. A header holds the caption, while
                    /// the row holds the flag itself.
                    /// </summary>
                    public virtual string TorqueOff
                    {
                        get
                        {
                            return ((string)(StiReport.ChangeType(this["TorqueOff"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Key and Value have no counterpart in Rows. They exist only on the header
                    /// source, and the shown code gives them no further meaning.
                    /// </summary>
                    public virtual string Key
                    {
                        get
                        {
                            return ((string)(StiReport.ChangeType(this["Key"], typeof(string), true)));
                        }
                    }
                    
                    public virtual string Value
                    {
                        get
                        {
                            return ((string)(StiReport.ChangeType(this["Value"], typeof(string), true)));
                        }
                    }
                }
                #endregion

                #region RowsBusinessObject

                /// <summary>
                /// Summary description for RowsBusinessObject.
                /// </summary>
                public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Each instance stands for one section of the load cycle in the data source.
                    /// The getters convert the raw indexer value to the declared column type on
                    /// every read.
                    /// </summary>
                    public RowsBusinessObject() : 
                            base("", "Rows", "Rows", "ce5a8b9a22dc4b018e4cb2d121e185eb")
                    {
                    }

                    public virtual string StaticEndTorque
                    {
                        get
                        {
                            return ((string)(StiReport.ChangeType(this["StaticEndTorque"], typeof(string), true)));
                        }
                    }
                    
                    public virtual string StaticStartTorque
                    {
                        get
                        {
                            return ((string)(StiReport.ChangeType(this["StaticStartTorque"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// This is converted to bool, and the column is registered as typeof(bool) in
                    /// the parent constructor. If the two types diverge, ChangeType has to convert
                    /// at read time, so keep them equal.
                    /// </summary>
                    public virtual bool HasSpeedWarning
                    {
                        get
                        {
                            return ((bool)(StiReport.ChangeType(this["HasSpeedWarning"], typeof(bool), true)));
                        }
                    }
                    
                    public virtual bool HasAccelerationWarning
                    {
                        get
                        {
                            return ((bool)(StiReport.ChangeType(this["HasAccelerationWarning"], typeof(bool), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Id is declared only on Rows, not on Headers, so it has no header caption to
                    /// print.
                    /// </summary>
                    public virtual string Id
                    {
                        get
                        {
                            return ((string)(StiReport.ChangeType(this["Id"], typeof(string), true)));
                        }
                    }
                    
                    public virtual string Section
                    {
                        get
                        {
                            return ((string)(StiReport.ChangeType(this["Section"], typeof(string), true)));
                        }
                    }
                    
                    public virtual string Duration
                    {
                        get
                        {
                            return ((string)(StiReport.ChangeType(this["Duration"], typeof(string), true)));
                        }
                    }
                    
                    public virtual string EndSpeed
                    {
                        get
                        {
                            return ((string)(StiReport.ChangeType(this["EndSpeed"], typeof(string), true)));
                        }
                    }
                    
                    public virtual string TotalStartTorque
                    {
                        get
                        {
                            return ((string)(StiReport.ChangeType(this["TotalStartTorque"], typeof(string), true)));
                        }
                    }
                    
                    public virtual string TotalEndTorque
                    {
                        get
                        {
                            return ((string)(StiReport.ChangeType(this["TotalEndTorque"], typeof(string), true)));
                        }
                    }
                    
                    public virtual string AccelerationType
                    {
                        get
                        {
                            return ((string)(StiReport.ChangeType(this["AccelerationType"], typeof(string), true)));
                        }
                    }
                    
                    public virtual string StartAcceleration
                    {
                        get
                        {
                            return ((string)(StiReport.ChangeType(this["StartAcceleration"], typeof(string), true)));
                        }
                    }
                    
                    public virtual string EndAcceleration
                    {
                        get
                        {
                            return ((string)(StiReport.ChangeType(this["EndAcceleration"], typeof(string), true)));
                        }
                    }
                    
                    public virtual string MassInertia
                    {
                        get
                        {
                            return ((string)(StiReport.ChangeType(this["MassInertia"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// This is the bool flag matching the string caption TorqueOff in Headers. Its
                    /// registered column type below must stay typeof(bool).
                    /// </summary>
                    public virtual bool TorqueOff
                    {
                        get
                        {
                            return ((bool)(StiReport.ChangeType(this["TorqueOff"], typeof(bool), true)));
                        }
                    }
                }

                #endregion

                /// <summary>
                /// Builds the table's two child sources, Headers and Rows, and registers each one's
                /// columns under the same names the property getters read through the indexer.
                /// Renaming a column here without renaming the matching getter string breaks that
                /// getter's lookup, and report expressions that use the old name stop binding.
                /// </summary>
                public TableDataBusinessObject() : 
                        base("", "TableData", "TableData", "e3245438a4b2434d8050dd3fae2e49de")
                {
                    this.Headers = new HeadersBusinessObject();
                    // The column order follows the header layout, and the last two columns are Key
                    // and Value. The column types must match the getter casts: every column here
                    // is a string.
                    this.Headers.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Section", "Section", "Section", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Duration", "Duration", "Duration", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("EndSpeed", "EndSpeed", "EndSpeed", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("TotalStartTorque", "TotalStartTorque", "TotalStartTorque", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("TotalEndTorque", "TotalEndTorque", "TotalEndTorque", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("StaticStartTorque", "StaticStartTorque", "StaticStartTorque", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("StaticEndTorque", "StaticEndTorque", "StaticEndTorque", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("AccelerationType", "AccelerationType", "AccelerationType", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("StartAcceleration", "StartAcceleration", "StartAcceleration", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("EndAcceleration", "EndAcceleration", "EndAcceleration", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("MassInertia", "MassInertia", "MassInertia", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("TorqueOff", "TorqueOff", "TorqueOff", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string), null)});
                    this.BusinessObjects.Add(this.Headers);
                    this.Rows = new RowsBusinessObject();
                    // The column order differs from Headers: StaticEndTorque and StaticStartTorque
                    // come first, and the flags follow. Binding is by name, so this order does not
                    // have to match Headers.
                    this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("StaticEndTorque", "StaticEndTorque", "StaticEndTorque", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("StaticStartTorque", "StaticStartTorque", "StaticStartTorque", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HasSpeedWarning", "HasSpeedWarning", "HasSpeedWarning", typeof(bool), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HasAccelerationWarning", "HasAccelerationWarning", "HasAccelerationWarning", typeof(bool), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Id", "Id", "Id", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Section", "Section", "Section", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Duration", "Duration", "Duration", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("EndSpeed", "EndSpeed", "EndSpeed", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("TotalStartTorque", "TotalStartTorque", "TotalStartTorque", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("TotalEndTorque", "TotalEndTorque", "TotalEndTorque", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("AccelerationType", "AccelerationType", "AccelerationType", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("StartAcceleration", "StartAcceleration", "StartAcceleration", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("EndAcceleration", "EndAcceleration", "EndAcceleration", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("MassInertia", "MassInertia", "MassInertia", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("TorqueOff", "TorqueOff", "TorqueOff", typeof(bool), null)});
                    this.BusinessObjects.Add(this.Rows);
                }

                /// <summary>
                /// These fields are assigned only in the constructor. Replacing them later would
                /// not replace the instances already added to BusinessObjects.
                /// </summary>
                // Headers and Rows are declared in Report.BusinessObjects.cs.
            }
            #endregion

            #region MechanicsDataBusinessObject

            /// <summary>
            /// Summary description for MechanicsDataBusinessObject.
            /// </summary>
            public partial class MechanicsDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public virtual byte[] MechanicsImage
                {
                    get
                    {
                        // The picture is held as raw bytes and converted to byte[] on read. The
                        // report component that shows it has to decode the image format itself.
                        return ((byte[])(StiReport.ChangeType(this["MechanicsImage"], typeof(byte[]), true)));
                    }
                }

                #region ParameterListBusinessObject

                /// <summary>
                /// Summary description for ParameterListBusinessObject.
                /// </summary>
                public class ParameterListBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// No columns are registered, so this source exposes no fields to the report.
                    /// It is still added to the parent so that the name "ParameterList" resolves.
                    /// </summary>
                    public ParameterListBusinessObject() : 
                            base("", "ParameterList", "ParameterList", "07df4e5cfe2242ff8c5856b7c2bc35ed")
                    {
                    }
                }
                #endregion

                #region GearsBusinessObject

                /// <summary>
                /// Summary description for GearsBusinessObject.
                /// </summary>
                public class GearsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// This reads the HeaderText column, which is not registered in this class's
                    /// own constructor. MechanicsDataBusinessObject adds it when it creates Gears.
                    /// Building Gears without that parent leaves this lookup without a registered
                    /// column.
                    /// </summary>
                    public virtual string HeaderText
                    {
                        get
                        {
                            return ((string)(StiReport.ChangeType(this["HeaderText"], typeof(string), true)));
                        }
                    }

                    #region HeadersBusinessObject

                    /// <summary>
                    /// Summary description for HeadersBusinessObject.
                    /// </summary>
                    public class HeadersBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public HeadersBusinessObject() : 
                                base("", "Headers", "Headers", "8ed76be6347346b7bca2de332e0d55d6")
                        {
                        }

                        public virtual string Symbol
                        {
                            get
                            {
                                return ((string)(StiReport.ChangeType(this["Symbol"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string Description
                        {
                            get
                            {
                                return ((string)(StiReport.ChangeType(this["Description"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string NearLoad
                        {
                            get
                            {
                                return ((string)(StiReport.ChangeType(this["NearLoad"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string NearMotor
                        {
                            get
                            {
                                return ((string)(StiReport.ChangeType(this["NearMotor"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string Key
                        {
                            get
                            {
                                return ((string)(StiReport.ChangeType(this["Key"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string Value
                        {
                            get
                            {
                                return ((string)(StiReport.ChangeType(this["Value"], typeof(string), true)));
                            }
                        }
                    }
                    #endregion

                    #region RowsBusinessObject

                    /// <summary>
                    /// Summary description for RowsBusinessObject.
                    /// </summary>
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public RowsBusinessObject() : 
                                base("", "Rows", "Rows", "de1dcab097164a4ba8b1a6a14f623480")
                        {
                        }

                        /// <summary>
                        /// ValueSecond sits beside Value, so a row can show two values for one
                        /// parameter. One plausible reading follows the NearLoad and NearMotor
                        /// header captions, but the shown code does not tie them together.
                        /// </summary>
                        public virtual string ValueSecond
                        {
                            get
                            {
                                return ((string)(StiReport.ChangeType(this["ValueSecond"], typeof(string), true)));
                            }
                        }
                        
                        /// <summary>
                        /// ParameterGroup lets the report group gear rows. It is plain text, so
                        /// grouping compares the strings exactly.
                        /// </summary>
                        public virtual string ParameterGroup
                        {
                            get
                            {
                                return ((string)(StiReport.ChangeType(this["ParameterGroup"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string Symbol
                        {
                            get
                            {
                                return ((string)(StiReport.ChangeType(this["Symbol"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string Name
                        {
                            get
                            {
                                return ((string)(StiReport.ChangeType(this["Name"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string Value
                        {
                            get
                            {
                                return ((string)(StiReport.ChangeType(this["Value"], typeof(string), true)));
                            }
                        }
                    }

                    #endregion

                    /// <summary>
                    /// Registers the columns for the Gears Headers and Rows. Gears' own HeaderText
                    /// column is registered by the parent, not here.
                    /// </summary>
                    public GearsBusinessObject() : 
                            base("", "Gears", "Gears", "be949c2ca9774087908d856b2e1fdd58")
                    {
                        this.Headers = new HeadersBusinessObject();
                        this.Headers.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Description", "Description", "Description", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("NearLoad", "NearLoad", "NearLoad", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("NearMotor", "NearMotor", "NearMotor", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string), null)});
                        this.BusinessObjects.Add(this.Headers);
                        this.Rows = new RowsBusinessObject();
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("ValueSecond", "ValueSecond", "ValueSecond", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("ParameterGroup", "ParameterGroup", "ParameterGroup", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string), null)});
                        this.BusinessObjects.Add(this.Rows);
                    }

                    public HeadersBusinessObject Headers;
                    public RowsBusinessObject Rows;
                }
                #endregion

                #region ObjectsEditorBusinessObject

                /// <summary>
                /// Summary description for ObjectsEditorBusinessObject.
                /// </summary>
                public class ObjectsEditorBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public virtual string HeaderText
                    {
                        get
                        {
                            return ((string)(StiReport.ChangeType(this["HeaderText"], typeof(string), true)));
                        }
                    }

                    #region HeadersBusinessObject

                    /// <summary>
                    /// Summary description for HeadersBusinessObject.
                    /// </summary>
                    public class HeadersBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        /// <summary>
                        /// Unlike the other header sources, this one has nested Comparer, Keys and
                        /// Values children, plus Count and Item fields.
                        /// </summary>
                        public HeadersBusinessObject() : 
                                base("", "Headers", "Headers", "5af0e3f6b8da4fe591609811dcbd5104")
                        {
                            // Comparer is added without columns, so it exposes no fields.
                            this.Comparer = new ComparerBusinessObject();
                            this.BusinessObjects.Add(this.Comparer);
                            this.Keys = new KeysBusinessObject();
                            // Keys and Values each get a single int Count column, which matches
                            // their int getters.
                            this.Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                        new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null)});
                            this.BusinessObjects.Add(this.Keys);
                            this.Values = new ValuesBusinessObject();
                            this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                        new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null)});
                            this.BusinessObjects.Add(this.Values);
                        }

                        /// <summary>
                        /// This is converted to int, and the column is registered as typeof(int) in
                        /// the parent constructor. The two types must stay the same.
                        /// </summary>
                        public virtual int Count
                        {
                            get
                            {
                                return ((int)(StiReport.ChangeType(this["Count"], typeof(int), true)));
                            }
                        }
                        
                        /// <summary>
                        /// Item is read as a string. Its column is registered by
                        /// ObjectsEditorBusinessObject, not in this constructor.
                        /// </summary>
                        public virtual string Item
                        {
                            get
                            {
                                return ((string)(StiReport.ChangeType(this["Item"], typeof(string), true)));
                            }
                        }

                        #region ComparerBusinessObject

                        /// <summary>
                        /// Summary description for ComparerBusinessObject.
                        /// </summary>
                        public class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            public ComparerBusinessObject() : 
                                    base("", "Comparer", "Comparer", "b2e29f6341b84fbcbdc14cffbff47d4e")
                            {
                            }
                        }
                        #endregion

                        #region KeysBusinessObject

                        /// <summary>
                        /// Summary description for KeysBusinessObject.
                        /// </summary>
                        public class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            public KeysBusinessObject() : 
                                    base("", "Keys", "Keys", "10abc927902b4aa2a6aeb75493dc0579")
                            {
                            }

                            public virtual int Count
                            {
                                get
                                {
                                    return ((int)(StiReport.ChangeType(this["Count"], typeof(int), true)));
                                }
                            }
                        }
                        #endregion

                        #region ValuesBusinessObject

                        /// <summary>
                        /// Summary description for ValuesBusinessObject.
                        /// </summary>
                        public class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            public ValuesBusinessObject() : 
                                    base("", "Values", "Values", "d014953b5314478ea31aa818acaf4ad2")
                            {
                            }

                            public virtual int Count
                            {
                                get
                                {
                                    return ((int)(StiReport.ChangeType(this["Count"], typeof(int), true)));
                                }
                            }
                        }
                        #endregion

                        public ComparerBusinessObject Comparer;

                        public KeysBusinessObject Keys;

                        public ValuesBusinessObject Values;
                    }
                    #endregion

                    #region RowsBusinessObject

                    /// <summary>
                    /// Summary description for RowsBusinessObject.
                    /// </summary>
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public RowsBusinessObject() : 
                                base("", "Rows", "Rows", "e16d7b7005ad4fb8ad968ab854ff0d60")
                        {
                        }

                        /// <summary>
                        /// One moving object per row. Every dimension and inertia value is text, so
                        /// units and number formatting come from whoever fills the data, and the
                        /// report does not compute with them.
                        /// </summary>
                        public virtual string Name
                        {
                            get
                            {
                                return ((string)(StiReport.ChangeType(this["Name"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string PolarDistance
                        {
                            get
                            {
                                return ((string)(StiReport.ChangeType(this["PolarDistance"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string PolarAngle
                        {
                            get
                            {
                                return ((string)(StiReport.ChangeType(this["PolarAngle"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string Mass
                        {
                            get
                            {
                                return ((string)(StiReport.ChangeType(this["Mass"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string InertiaOwn
                        {
                            get
                            {
                                return ((string)(StiReport.ChangeType(this["InertiaOwn"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string InertiaParallel
                        {
                            get
                            {
                                return ((string)(StiReport.ChangeType(this["InertiaParallel"], typeof(string), true)));
                            }
                        }
                        
                        /// <summary>
                        /// InertiaJ sits next to InertiaOwn and InertiaParallel. The code does not
                        /// derive it from them. It is read as a separate column.
                        /// </summary>
                        public virtual string InertiaJ
                        {
                            get
                            {
                                return ((string)(StiReport.ChangeType(this["InertiaJ"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string Length
                        {
                            get
                            {
                                return ((string)(StiReport.ChangeType(this["Length"], typeof(string), true)));
                            }
                        }
                        
                        /// <summary>
                        /// The name MassOfMissing is kept as it is, because it must equal the
                        /// column name registered in the parent constructor.
                        /// </summary>
                        public virtual string MassOfMissing
                        {
                            get
                            {
                                return ((string)(StiReport.ChangeType(this["MassOfMissing"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string InnerRadius
                        {
                            get
                            {
                                return ((string)(StiReport.ChangeType(this["InnerRadius"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string OuterRadius
                        {
                            get
                            {
                                return ((string)(StiReport.ChangeType(this["OuterRadius"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string Width
                        {
                            get
                            {
                                return ((string)(StiReport.ChangeType(this["Width"], typeof(string), true)));
                            }
                        }
                    }

                    #endregion

                    /// <summary>
                    /// Registers Count and Item on Headers and the twelve dimension columns on
                    /// Rows. ObjectsEditor's own HeaderText column is added by
                    /// MechanicsDataBusinessObject.
                    /// </summary>
                    public ObjectsEditorBusinessObject() : 
                            base("", "ObjectsEditor", "ObjectsEditor", "753496d518ac47848e56ab116a0a7345")
                    {
                        this.Headers = new HeadersBusinessObject();
                        this.Headers.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(string), null)});
                        this.BusinessObjects.Add(this.Headers);
                        this.Rows = new RowsBusinessObject();
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("PolarDistance", "PolarDistance", "PolarDistance", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("PolarAngle", "PolarAngle", "PolarAngle", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Mass", "Mass", "Mass", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("InertiaOwn", "InertiaOwn", "InertiaOwn", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("InertiaParallel", "InertiaParallel", "InertiaParallel", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("InertiaJ", "InertiaJ", "InertiaJ", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Length", "Length", "Length", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("MassOfMissing", "MassOfMissing", "MassOfMissing", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("InnerRadius", "InnerRadius", "InnerRadius", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("OuterRadius", "OuterRadius", "OuterRadius", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Width", "Width", "Width", typeof(string), null)});
                        this.BusinessObjects.Add(this.Rows);
                    }

                    public HeadersBusinessObject Headers;
                    public RowsBusinessObject Rows;
                }
                #endregion

                #region TransmissionBusinessObject

                /// <summary>
                /// Summary description for TransmissionBusinessObject.
                /// </summary>
                public partial class TransmissionBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
#if false // Another version of TransmissionBusinessObject (columns Object/Millisecond/Load1-3, GUIDs no band binds); Report.Designer.cs holds the one that matches the data (Ratio, Inertia, Efficiency, FrictionTorque).
                    public virtual string HeaderText
                    {
                        get
                        {
                            return ((string)(StiReport.ChangeType(this["HeaderText"], typeof(string), true)));
                        }
                    }

                    #region HeadersBusinessObject

                    /// <summary>
                    /// Summary description for HeadersBusinessObject.
                    /// </summary>
                    public class HeadersBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public HeadersBusinessObject() : 
                                base("", "Headers", "Headers", "28f1f0c0d7944f68abac1b58f0f363e2")
                        {
                        }

                        /// <summary>
                        /// One caption per transmission table column. The Headers and Rows columns
                        /// here carry identical names and types, so a caption lines up with the row
                        /// field of the same name.
                        /// </summary>
                        public virtual string Object
                        {
                            get
                            {
                                return ((string)(StiReport.ChangeType(this["Object"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string Millisecond
                        {
                            get
                            {
                                return ((string)(StiReport.ChangeType(this["Millisecond"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string Load1
                        {
                            get
                            {
                                return ((string)(StiReport.ChangeType(this["Load1"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string Load2
                        {
                            get
                            {
                                return ((string)(StiReport.ChangeType(this["Load2"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string Load3
                        {
                            get
                            {
                                return ((string)(StiReport.ChangeType(this["Load3"], typeof(string), true)));
                            }
                        }
                    }
                    #endregion

                    #region RowsBusinessObject

                    /// <summary>
                    /// Summary description for RowsBusinessObject.
                    /// </summary>
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public RowsBusinessObject() : 
                                base("", "Rows", "Rows", "51ac29f45e664648a2a36871e5ed552d")
                        {
                        }

                        public virtual string Object
                        {
                            get
                            {
                                return ((string)(StiReport.ChangeType(this["Object"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string Millisecond
                        {
                            get
                            {
                                return ((string)(StiReport.ChangeType(this["Millisecond"], typeof(string), true)));
                            }
                        }
                        
                        /// <summary>
                        /// Load1 to Load3 are three fixed columns. A fourth load would need a new
                        /// column here, a new getter and a new column in Headers.
                        /// </summary>
                        public virtual string Load1
                        {
                            get
                            {
                                return ((string)(StiReport.ChangeType(this["Load1"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string Load2
                        {
                            get
                            {
                                return ((string)(StiReport.ChangeType(this["Load2"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string Load3
                        {
                            get
                            {
                                return ((string)(StiReport.ChangeType(this["Load3"], typeof(string), true)));
                            }
                        }
                    }

                    #endregion

                    /// <summary>
                    /// The Headers and Rows column lists below must stay identical to keep captions
                    /// and values paired by name.
                    /// </summary>
                    public TransmissionBusinessObject() : 
                            base("", "Transmission", "Transmission", "05eb3dd61ef848fe811fe0c520e04b73")
                    {
                        this.Headers = new HeadersBusinessObject();
                        this.Headers.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Object", "Object", "Object", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Millisecond", "Millisecond", "Millisecond", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Load1", "Load1", "Load1", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Load2", "Load2", "Load2", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Load3", "Load3", "Load3", typeof(string), null)});
                        this.BusinessObjects.Add(this.Headers);
                        this.Rows = new RowsBusinessObject();
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Object", "Object", "Object", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Millisecond", "Millisecond", "Millisecond", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Load1", "Load1", "Load1", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Load2", "Load2", "Load2", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Load3", "Load3", "Load3", typeof(string), null)});
                        this.BusinessObjects.Add(this.Rows);
                    }

#endif
                    public HeadersBusinessObject Headers;
                    public RowsBusinessObject Rows;
                }
                #endregion

                /// <summary>
                /// Creates the four child sources, then registers a HeaderText column on Gears,
                /// ObjectsEditor and Transmission. Those classes read HeaderText but do not
                /// register it themselves, so this step is what makes their getters resolve.
                /// </summary>
                public MechanicsDataBusinessObject() : 
                        base("", "MechanicsData", "MechanicsData", "43b10f368eed4e2b9b8e6bca6e694500")
                {
                    // ParameterList is added without any columns.
                    this.ParameterList = new ParameterListBusinessObject();
                    this.BusinessObjects.Add(this.ParameterList);
                    this.Gears = new GearsBusinessObject();
                    // This is the HeaderText column that GearsBusinessObject.HeaderText reads. It
                    // is a string, which matches that getter's cast.
                    this.Gears.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string), null)});
                    this.BusinessObjects.Add(this.Gears);
                    this.ObjectsEditor = new ObjectsEditorBusinessObject();
                    this.ObjectsEditor.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string), null)});
                    this.BusinessObjects.Add(this.ObjectsEditor);
                    this.Transmission = new TransmissionBusinessObject();
                    this.Transmission.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string), null)});
                    this.BusinessObjects.Add(this.Transmission);
                }

                /// <summary>
                /// These are assigned once in the constructor and are the same instances held in
                /// BusinessObjects. Reassigning them would make the two diverge.
                /// </summary>
                public ParameterListBusinessObject ParameterList;
                public GearsBusinessObject Gears;
                public ObjectsEditorBusinessObject ObjectsEditor;
                public TransmissionBusinessObject Transmission;
            }
            #endregion
        }
        #endregion
    }
}
