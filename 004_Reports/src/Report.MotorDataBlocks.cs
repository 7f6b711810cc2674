/*
 * Defines the typed data-dictionary schema for a report built on Stimulsoft's StiReport. The
 * schema is a tree of StiBusinessObject subclasses nested inside
 * MotorOrDriveSystemDevicePropertiesDataBusinessObject, one class per block of the report. Each
 * block constructor creates its child row object, registers that child's columns with
 * Columns.AddRange, and appends the child to BusinessObjects, so the field and the dictionary
 * entry hold the same instance. Each property reads the current value by column name through the
 * indexer and converts it with StiReport.ChangeType to the declared type. The string passed to the
 * indexer must match a registered column name exactly, or the property has no registered column
 * behind it.
 */
using System;

namespace Reports
{
    public partial class Report : Stimulsoft.Report.StiReport
    {

        public partial class MotorOrDriveSystemDevicePropertiesDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
        {
            public partial class MotorDataBlockUpperRightBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                
                /// <summary>
                /// Header text for the upper-right block, read from this object's own "HeaderText"
                /// value and cast to string. If ChangeType yields null, the string cast passes it
                /// on as null rather than throwing.
                /// </summary>
                public virtual System.String HeaderText => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(System.String), true);
                
                /// <summary>
                /// Flag held on the block itself rather than on each row. Because bool is a value
                /// type, the unboxing cast would throw if ChangeType ever returned null, unlike the
                /// string properties beside it.
                /// </summary>
                public virtual System.Boolean HasDeratedValues => (System.Boolean)Stimulsoft.Report.StiReport.ChangeType(this["HasDeratedValues"], typeof(System.Boolean), true);
                

                /// <summary>
                /// Dictionary-shaped business object with three children: Comparer, Keys and
                /// Values. Keys and Values carry the same two columns, Data as string and Count as
                /// Int32, while Comparer is given no columns.
                /// </summary>
                public class DataDictionaryBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Kept as a field so that the same instance placed in BusinessObjects can also
                    /// be reached directly by name.
                    /// </summary>
                    public ComparerBusinessObject Comparer;
                    
                    public KeysBusinessObject Keys;
                    
                    public ValuesBusinessObject Values;
                    
                    /// <summary>
                    /// Name and alias are both "DataDictionary", and the last string is a fixed key
                    /// distinct from every other key in this file. The children are built and added
                    /// in the order Comparer, Keys, Values, which is also their order in
                    /// BusinessObjects.
                    /// </summary>
                    public DataDictionaryBusinessObject() : base("", "DataDictionary", "DataDictionary", "fb8a104244c846508e1760ca87aa51f3", null)
                    {
                        // Comparer is added without any AddRange call, so it adds a node to the
                        // tree but no columns.
                        Comparer = new ComparerBusinessObject();
                        this.BusinessObjects.Add(Comparer);
                        
                        Keys = new KeysBusinessObject();
                        // Columns are attached before the object goes into BusinessObjects. The
                        // names "Data" and "Count" registered here are the keys that
                        // KeysBusinessObject.Data and KeysBusinessObject.Count pass to the
                        // indexer.
                        Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[]{new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(System.String)), new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(System.Int32))});
                        this.BusinessObjects.Add(Keys);
                        
                        // Values mirrors Keys column for column, so the two children have an
                        // identical shape and differ only in their node name and key.
                        Values = new ValuesBusinessObject();
                        Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[]{new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(System.String)), new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(System.Int32))});
                        this.BusinessObjects.Add(Values);
                        
                    }
                    
                    
                    /// <summary>
                    /// Key, Value, Count and Item read values of this object itself. None of those
                    /// four names is registered by this constructor, which registers columns only
                    /// on Keys and Values.
                    /// </summary>
                    public virtual System.String Key => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Key"], typeof(System.String), true);
                    
                    
                    public virtual System.String Value => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Value"], typeof(System.String), true);
                    
                    
                    /// <summary>
                    /// Count is an Int32, so the unboxing cast throws if ChangeType returns null.
                    /// The children's Count columns are separate and are read through the
                    /// children's own properties.
                    /// </summary>
                    public virtual System.Int32 Count => (System.Int32)Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(System.Int32), true);
                    
                    
                    /// <summary>
                    /// Item is read as a string, in the same way as Key and Value.
                    /// </summary>
                    public virtual System.String Item => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Item"], typeof(System.String), true);
                    

                    /// <summary>
                    /// Node type for the Comparer child. Its constructor sets only the name, the
                    /// alias and the key.
                    /// </summary>
                    public  class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public ComparerBusinessObject() : base("", "Comparer", "Comparer", "92827c1ad77348628fc0af5277304d69", null)
                        {
                        }
                    }

                    /// <summary>
                    /// Row type for the Keys child. Its two properties match the two columns that
                    /// the DataDictionary constructor registers on it.
                    /// </summary>
                    public  class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public KeysBusinessObject() : base("", "Keys", "Keys", "9118317f9ee848f18c473bfd13ee5c8f", null)
                        {
                        }
                        
                        
                        /// <summary>
                        /// Reads the "Data" column of the current Keys row as a string.
                        /// </summary>
                        public virtual System.String Data => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Data"], typeof(System.String), true);
                        
                        
                        /// <summary>
                        /// Reads "Count" as an Int32. A null value would make the unboxing cast
                        /// throw, so every row needs a number in this column.
                        /// </summary>
                        public virtual System.Int32 Count => (System.Int32)Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(System.Int32), true);
                        
                    }

                    /// <summary>
                    /// Row type for the Values child, with the same shape as KeysBusinessObject
                    /// under a different name and key.
                    /// </summary>
                    public  class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public ValuesBusinessObject() : base("", "Values", "Values", "3b413ab4d1f84d5791476d6bee80a34d", null)
                        {
                        }
                        
                        
                        public virtual System.String Data => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Data"], typeof(System.String), true);
                        
                        
                        /// <summary>
                        /// Count of the current Values row, converted to Int32 in the same way as
                        /// in KeysBusinessObject.
                        /// </summary>
                        public virtual System.Int32 Count => (System.Int32)Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(System.Int32), true);
                        
                    }

                    
                }

                /// <summary>
                /// Row type for the upper-right block's data rows: Name, Symbol, Value and
                /// DeratedValue, all strings. Because it is nested inside this block, it is a
                /// separate type from the identically named DataRowsBusinessObject of every other
                /// block, and each has its own key.
                /// </summary>
                public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public DataRowsBusinessObject() : base("", "DataRows", "DataRows", "7533e4af0685476f96f9c27e4e95d959", null)
                    {
                    }
                    
                    
                    /// <summary>
                    /// Reads the "Name" column of the current row.
                    /// </summary>
                    public virtual System.String Name => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(System.String), true);
                    
                    
                    public virtual System.String Symbol => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Symbol"], typeof(System.String), true);
                    
                    
                    /// <summary>
                    /// Value stays a string, so its units and number format are whatever the data
                    /// source supplied.
                    /// </summary>
                    public virtual System.String Value => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Value"], typeof(System.String), true);
                    
                    
                    /// <summary>
                    /// Second value column beside Value. It pairs by name with the block-level
                    /// HasDeratedValues flag.
                    /// </summary>
                    public virtual System.String DeratedValue => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["DeratedValue"], typeof(System.String), true);
                    
                }
            }

            /// <summary>
            /// Article block: a header text on the block itself, plus rows that hold an icon, an
            /// article number and a description.
            /// </summary>
            public class ArticleDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Typed as ArticleDataBusinessObject.DataRowsBusinessObject, because C# resolves
                /// the name to the enclosing class's own nested type first.
                /// </summary>
                public DataRowsBusinessObject DataRows;
                
                /// <summary>
                /// Creates DataRows, registers its three columns and appends it to BusinessObjects.
                /// The field and the child in BusinessObjects are the same instance.
                /// </summary>
                public ArticleDataBusinessObject() : base("", "ArticleData", "ArticleData", "8a2611e8695143cb80cc6d85a647c56a", null)
                {
                    DataRows = new DataRowsBusinessObject();
                    // The Icon column is declared as byte[], so it holds raw bytes rather than
                    // text. The other two columns are strings.
                    DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[]{new Stimulsoft.Report.Dictionary.StiDataColumn("Icon", "Icon", "Icon", typeof(System.Byte[])),new Stimulsoft.Report.Dictionary.StiDataColumn("ArticleNumber", "ArticleNumber", "ArticleNumber", typeof(System.String)),new Stimulsoft.Report.Dictionary.StiDataColumn("Description", "Description", "Description", typeof(System.String))});
                    this.BusinessObjects.Add(DataRows);
                }
                
                
                /// <summary>
                /// Header text for the article block, read from the block itself rather than from a
                /// row.
                /// </summary>
                public virtual System.String HeaderText => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(System.String), true);
                

                public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public DataRowsBusinessObject() : base("", "DataRows", "DataRows", "f00087eefed9451a8e4adfc0fd24562a", null)
                    {
                    }
                    
                    
                    /// <summary>
                    /// Reads the Icon bytes. The byte[] cast passes a null value through as null,
                    /// so a row without an icon yields null here.
                    /// </summary>
                    public virtual System.Byte[] Icon => (System.Byte[])Stimulsoft.Report.StiReport.ChangeType(this["Icon"], typeof(System.Byte[]), true);
                    
                    
                    public virtual System.String ArticleNumber => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["ArticleNumber"], typeof(System.String), true);
                    
                    
                    /// <summary>
                    /// Reads the "Description" column as a string.
                    /// </summary>
                    public virtual System.String Description => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Description"], typeof(System.String), true);
                    
                }
            }

            /// <summary>
            /// Upper-left block: a header text, a block-level HasDeratedValues flag, and rows with
            /// the same four string columns as the upper-right rows.
            /// </summary>
            public class MotorDataBlockUpperLeftBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public DataRowsBusinessObject DataRows;
                
                /// <summary>
                /// Same construction pattern as the other blocks: build DataRows, register Name,
                /// Symbol, Value and DeratedValue, then add it under this node.
                /// </summary>
                public MotorDataBlockUpperLeftBusinessObject() : base("", "MotorDataBlockUpperLeft", "MotorDataBlockUpperLeft", "f46d18d677814ead95a586002f146b33", null)
                {
                    DataRows = new DataRowsBusinessObject();
                    // Columns are registered in the order Name, Symbol, Value, DeratedValue. These
                    // names must stay in step with the indexer keys used by the nested row
                    // properties below.
                    DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[]{new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(System.String)),new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(System.String)),new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(System.String)),new Stimulsoft.Report.Dictionary.StiDataColumn("DeratedValue", "DeratedValue", "DeratedValue", typeof(System.String))});
                    this.BusinessObjects.Add(DataRows);
                }
                
                
                public virtual System.String HeaderText => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(System.String), true);
                
                
                /// <summary>
                /// A bool flag on the block itself. A null value would make the unboxing cast
                /// throw.
                /// </summary>
                public virtual System.Boolean HasDeratedValues => (System.Boolean)Stimulsoft.Report.StiReport.ChangeType(this["HasDeratedValues"], typeof(System.Boolean), true);
                

                /// <summary>
                /// Row type of the upper-left block. It is distinct from the other blocks'
                /// DataRowsBusinessObject types and carries its own key.
                /// </summary>
                public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public DataRowsBusinessObject() : base("", "DataRows", "DataRows", "0764ae7968ea47e59e0c2a1d2bcbca02", null)
                    {
                    }
                    
                    
                    public virtual System.String Name => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(System.String), true);
                    
                    
                    public virtual System.String Symbol => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Symbol"], typeof(System.String), true);
                    
                    
                    public virtual System.String Value => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Value"], typeof(System.String), true);
                    
                    
                    /// <summary>
                    /// DeratedValue is a string like Value, so any number formatting is done before
                    /// the value reaches this object.
                    /// </summary>
                    public virtual System.String DeratedValue => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["DeratedValue"], typeof(System.String), true);
                    
                }
            }

            /// <summary>
            /// Middle-left block, built exactly like the upper-left one: a header, a
            /// HasDeratedValues flag, and rows of Name, Symbol, Value and DeratedValue.
            /// </summary>
            public class MotorDataBlockMiddleLeftBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public DataRowsBusinessObject DataRows;
                
                public MotorDataBlockMiddleLeftBusinessObject() : base("", "MotorDataBlockMiddleLeft", "MotorDataBlockMiddleLeft", "0f4ce17a56a34fef80a4c3c1fb95b1e0", null)
                {
                    DataRows = new DataRowsBusinessObject();
                    // Uses the same four column names as the upper-left block. Each block keeps
                    // its own copy, so renaming a column in one block does not rename it in the
                    // others.
                    DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[]{new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(System.String)),new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(System.String)),new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(System.String)),new Stimulsoft.Report.Dictionary.StiDataColumn("DeratedValue", "DeratedValue", "DeratedValue", typeof(System.String))});
                    this.BusinessObjects.Add(DataRows);
                }
                
                
                public virtual System.String HeaderText => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(System.String), true);
                
                
                /// <summary>
                /// Block-level flag. Like every bool property here, it throws on a null value
                /// through the unboxing cast.
                /// </summary>
                public virtual System.Boolean HasDeratedValues => (System.Boolean)Stimulsoft.Report.StiReport.ChangeType(this["HasDeratedValues"], typeof(System.Boolean), true);
                

                public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public DataRowsBusinessObject() : base("", "DataRows", "DataRows", "2deae547f4a6486793a0a99e5dbcbc52", null)
                    {
                    }
                    
                    
                    public virtual System.String Name => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(System.String), true);
                    
                    
                    public virtual System.String Symbol => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Symbol"], typeof(System.String), true);
                    
                    
                    public virtual System.String Value => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Value"], typeof(System.String), true);
                    
                    
                    public virtual System.String DeratedValue => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["DeratedValue"], typeof(System.String), true);
                    
                }
            }

            /// <summary>
            /// Middle-right block, the third block with the Name, Symbol, Value, DeratedValue row
            /// shape and a block-level HasDeratedValues flag.
            /// </summary>
            public class MotorDataBlockMiddleRightBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public DataRowsBusinessObject DataRows;
                
                public MotorDataBlockMiddleRightBusinessObject() : base("", "MotorDataBlockMiddleRight", "MotorDataBlockMiddleRight", "616c24d63bf74873ad1b82c9c4bda37c", null)
                {
                    DataRows = new DataRowsBusinessObject();
                    // Registers the four row columns before the child is added under this block.
                    DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[]{new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(System.String)),new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(System.String)),new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(System.String)),new Stimulsoft.Report.Dictionary.StiDataColumn("DeratedValue", "DeratedValue", "DeratedValue", typeof(System.String))});
                    this.BusinessObjects.Add(DataRows);
                }
                
                
                public virtual System.String HeaderText => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(System.String), true);
                
                
                public virtual System.Boolean HasDeratedValues => (System.Boolean)Stimulsoft.Report.StiReport.ChangeType(this["HasDeratedValues"], typeof(System.Boolean), true);
                

                public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Row type for the middle-right block, with its own key.
                    /// </summary>
                    public DataRowsBusinessObject() : base("", "DataRows", "DataRows", "174cde0d7e6b4fa4bf4e393c34a66caf", null)
                    {
                    }
                    
                    
                    public virtual System.String Name => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(System.String), true);
                    
                    
                    public virtual System.String Symbol => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Symbol"], typeof(System.String), true);
                    
                    
                    public virtual System.String Value => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Value"], typeof(System.String), true);
                    
                    
                    public virtual System.String DeratedValue => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["DeratedValue"], typeof(System.String), true);
                    
                }
            }

            /// <summary>
            /// Lower-left block: a header text and rows whose fourth column is
            /// UnderOperatingConditionValue instead of DeratedValue. Unlike the other motor data
            /// blocks, it has no HasDeratedValues flag.
            /// </summary>
            public class MotorDataBlockLowerLeftBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public DataRowsBusinessObject DataRows;
                
                public MotorDataBlockLowerLeftBusinessObject() : base("", "MotorDataBlockLowerLeft", "MotorDataBlockLowerLeft", "ec72ff46c255497e9e97d317f210d72b", null)
                {
                    DataRows = new DataRowsBusinessObject();
                    // The fourth column name differs from the other blocks, so a row property must
                    // use "UnderOperatingConditionValue" to reach it.
                    DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[]{new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(System.String)),new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(System.String)),new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(System.String)),new Stimulsoft.Report.Dictionary.StiDataColumn("UnderOperatingConditionValue", "UnderOperatingConditionValue", "UnderOperatingConditionValue", typeof(System.String))});
                    this.BusinessObjects.Add(DataRows);
                }
                
                
                public virtual System.String HeaderText => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(System.String), true);
                

                public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Row type of the lower-left block. Its four properties map one-to-one onto
                    /// the four columns registered above.
                    /// </summary>
                    public DataRowsBusinessObject() : base("", "DataRows", "DataRows", "4f09ebe297fd45888017a9add9d42610", null)
                    {
                    }
                    
                    
                    public virtual System.String Name => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(System.String), true);
                    
                    
                    public virtual System.String Symbol => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Symbol"], typeof(System.String), true);
                    
                    
                    public virtual System.String Value => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Value"], typeof(System.String), true);
                    
                    
                    /// <summary>
                    /// Reads the fourth column under its own name. The key "DeratedValue" matches
                    /// no column registered for this row type.
                    /// </summary>
                    public virtual System.String UnderOperatingConditionValue => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["UnderOperatingConditionValue"], typeof(System.String), true);
                    
                }
            }

            /// <summary>
            /// Configuration block: a header text and one child, OptionWMlfbs, whose rows hold the
            /// strings CollectionName, GroupName, Name, Value and Mlfb.
            /// </summary>
            public class ConfigurationDetailsAndOptionsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Only child of this block. Unlike the other blocks, the child is not named
                /// DataRows.
                /// </summary>
                public OptionWMlfbsBusinessObject OptionWMlfbs;
                
                public ConfigurationDetailsAndOptionsBusinessObject() : base("", "ConfigurationDetailsAndOptions", "ConfigurationDetailsAndOptions", "cdc7413f2b2c495ea787176eb9424073", null)
                {
                    OptionWMlfbs = new OptionWMlfbsBusinessObject();
                    // Registers five string columns in the order CollectionName, GroupName, Name,
                    // Value, Mlfb, matching the five properties of OptionWMlfbsBusinessObject.
                    OptionWMlfbs.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[]{new Stimulsoft.Report.Dictionary.StiDataColumn("CollectionName", "CollectionName", "CollectionName", typeof(System.String)),new Stimulsoft.Report.Dictionary.StiDataColumn("GroupName", "GroupName", "GroupName", typeof(System.String)),new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(System.String)),new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(System.String)),new Stimulsoft.Report.Dictionary.StiDataColumn("Mlfb", "Mlfb", "Mlfb", typeof(System.String))});
                    this.BusinessObjects.Add(OptionWMlfbs);
                }
                
                
                public virtual System.String HeaderText => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(System.String), true);
                

                public class OptionWMlfbsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Row type of OptionWMlfbs. The constructor sets only the name, alias and key,
                    /// and the columns come from the enclosing constructor.
                    /// </summary>
                    public OptionWMlfbsBusinessObject() : base("", "OptionWMlfbs", "OptionWMlfbs", "61555e7ad30f417790d40113ffbcd863", null)
                    {
                    }
                    
                    
                    /// <summary>
                    /// CollectionName and GroupName sit beside Name on each row, so every row
                    /// carries its own grouping labels rather than taking them from a parent node.
                    /// </summary>
                    public virtual System.String CollectionName => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["CollectionName"], typeof(System.String), true);
                    
                    
                    public virtual System.String GroupName => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["GroupName"], typeof(System.String), true);
                    
                    
                    public virtual System.String Name => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(System.String), true);
                    
                    
                    public virtual System.String Value => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Value"], typeof(System.String), true);
                    
                    
                    /// <summary>
                    /// Reads the "Mlfb" column as a string.
                    /// </summary>
                    public virtual System.String Mlfb => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Mlfb"], typeof(System.String), true);
                    
                }
            }

            /// <summary>
            /// Chart block with no child objects: it holds only a chart as bytes and a header text,
            /// both read from the block itself.
            /// </summary>
            public class ChartDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public ChartDataBusinessObject() : base("", "ChartData", "ChartData", "c8eb6ff22b00444dacbb68cf1bf4270b", null)
                {
                }
                
                
                /// <summary>
                /// Chart is byte[], so the chart arrives as raw bytes. A null value passes through
                /// the cast as null.
                /// </summary>
                public virtual System.Byte[] Chart => (System.Byte[])Stimulsoft.Report.StiReport.ChangeType(this["Chart"], typeof(System.Byte[]), true);
                
                
                public virtual System.String HeaderText => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(System.String), true);
                
            }

            /// <summary>
            /// Operation points block: a header text, plus rows that mix byte columns
            /// (LegendSymbol, State) with string columns (Name, Utilization, Speed, RequiredTorque,
            /// AvailableTorque).
            /// </summary>
            public class MotorOperationPointsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public DataRowsBusinessObject DataRows;
                
                public MotorOperationPointsBusinessObject() : base("", "MotorOperationPoints", "MotorOperationPoints", "fa2c8f72169543cc9f5392ebd446f034", null)
                {
                    DataRows = new DataRowsBusinessObject();
                    // Registers seven columns. LegendSymbol and State are byte[] and the other
                    // five are strings, so numeric quantities such as Speed reach the report as
                    // already-formatted text.
                    DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[]{new Stimulsoft.Report.Dictionary.StiDataColumn("LegendSymbol", "LegendSymbol", "LegendSymbol", typeof(System.Byte[])),new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(System.String)),new Stimulsoft.Report.Dictionary.StiDataColumn("State", "State", "State", typeof(System.Byte[])),new Stimulsoft.Report.Dictionary.StiDataColumn("Utilization", "Utilization", "Utilization", typeof(System.String)),new Stimulsoft.Report.Dictionary.StiDataColumn("Speed", "Speed", "Speed", typeof(System.String)),new Stimulsoft.Report.Dictionary.StiDataColumn("RequiredTorque", "RequiredTorque", "RequiredTorque", typeof(System.String)),new Stimulsoft.Report.Dictionary.StiDataColumn("AvailableTorque", "AvailableTorque", "AvailableTorque", typeof(System.String))});
                    this.BusinessObjects.Add(DataRows);
                }
                
                
                public virtual System.String HeaderText => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(System.String), true);
                

                public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Row type for the operation points, with one property for each registered
                    /// column.
                    /// </summary>
                    public DataRowsBusinessObject() : base("", "DataRows", "DataRows", "b04557afa36e40afbd5a278457c63c47", null)
                    {
                    }
                    
                    
                    /// <summary>
                    /// LegendSymbol is raw bytes. The byte[] cast returns null unchanged for a row
                    /// that has none.
                    /// </summary>
                    public virtual System.Byte[] LegendSymbol => (System.Byte[])Stimulsoft.Report.StiReport.ChangeType(this["LegendSymbol"], typeof(System.Byte[]), true);
                    
                    
                    public virtual System.String Name => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(System.String), true);
                    
                    
                    /// <summary>
                    /// State is held as bytes rather than as text or a number.
                    /// </summary>
                    public virtual System.Byte[] State => (System.Byte[])Stimulsoft.Report.StiReport.ChangeType(this["State"], typeof(System.Byte[]), true);
                    
                    
                    public virtual System.String Utilization => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Utilization"], typeof(System.String), true);
                    
                    
                    public virtual System.String Speed => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Speed"], typeof(System.String), true);
                    
                    
                    public virtual System.String RequiredTorque => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["RequiredTorque"], typeof(System.String), true);
                    
                    
                    public virtual System.String AvailableTorque => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["AvailableTorque"], typeof(System.String), true);
                    
                }
            }

            /// <summary>
            /// Gearbox utilization block: rows of Name, ActualValue, LimitValue, Unit and
            /// StatusIcon, with the header held on the block.
            /// </summary>
            public class GearBoxUtilizationBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public DataRowsBusinessObject DataRows;
                
                public GearBoxUtilizationBusinessObject() : base("", "GearBoxUtilization", "GearBoxUtilization", "b33e0805db1a4ff0834b9affc99881e3", null)
                {
                    DataRows = new DataRowsBusinessObject();
                    // Registers four string columns and a trailing byte[] StatusIcon. ActualValue
                    // and LimitValue are strings, so this object makes no numeric comparison
                    // between them.
                    DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[]{new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(System.String)),new Stimulsoft.Report.Dictionary.StiDataColumn("ActualValue", "ActualValue", "ActualValue", typeof(System.String)),new Stimulsoft.Report.Dictionary.StiDataColumn("LimitValue", "LimitValue", "LimitValue", typeof(System.String)),new Stimulsoft.Report.Dictionary.StiDataColumn("Unit", "Unit", "Unit", typeof(System.String)),new Stimulsoft.Report.Dictionary.StiDataColumn("StatusIcon", "StatusIcon", "StatusIcon", typeof(System.Byte[]))});
                    this.BusinessObjects.Add(DataRows);
                }
                
                
                public virtual System.String HeaderText => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(System.String), true);
                

                public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Row type for the gearbox block. Each property reads the column of the same
                    /// name.
                    /// </summary>
                    public DataRowsBusinessObject() : base("", "DataRows", "DataRows", "17fa8a0b2b97473a9f5e2763056b118c", null)
                    {
                    }
                    
                    
                    public virtual System.String Name => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(System.String), true);
                    
                    
                    public virtual System.String ActualValue => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["ActualValue"], typeof(System.String), true);
                    
                    
                    public virtual System.String LimitValue => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["LimitValue"], typeof(System.String), true);
                    
                    
                    public virtual System.String Unit => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Unit"], typeof(System.String), true);
                    
                    
                    /// <summary>
                    /// StatusIcon is read as bytes, and a null value passes through as null.
                    /// </summary>
                    public virtual System.Byte[] StatusIcon => (System.Byte[])Stimulsoft.Report.StiReport.ChangeType(this["StatusIcon"], typeof(System.Byte[]), true);
                    
                }
            }

            public partial class MotorUtilizationBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Holds the row child of the motor utilization block, the same instance that the
                /// constructor adds to BusinessObjects.
                /// </summary>
                public DataRowsBusinessObject DataRows;
                
                /// <summary>
                /// Same pattern as GearBoxUtilizationBusinessObject: build DataRows, register its
                /// columns, and add it under this node.
                /// </summary>
                public MotorUtilizationBusinessObject() : base("", "MotorUtilization", "MotorUtilization", "ac66c0182eab43278068f891fba95510", null)
                {
                    DataRows = new DataRowsBusinessObject();
                    // Registers the same five columns as the gearbox block, in the same order, on
                    // this block's own DataRows type.
                    DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[]{new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(System.String)),new Stimulsoft.Report.Dictionary.StiDataColumn("ActualValue", "ActualValue", "ActualValue", typeof(System.String)),new Stimulsoft.Report.Dictionary.StiDataColumn("LimitValue", "LimitValue", "LimitValue", typeof(System.String)),new Stimulsoft.Report.Dictionary.StiDataColumn("Unit", "Unit", "Unit", typeof(System.String)),new Stimulsoft.Report.Dictionary.StiDataColumn("StatusIcon", "StatusIcon", "StatusIcon", typeof(System.Byte[]))});
                    this.BusinessObjects.Add(DataRows);
                }
                
                
                public virtual System.String HeaderText => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(System.String), true);
                

                public partial class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// The row constructor sets only the name, alias and its own key. The columns
                    /// come from the AddRange call in the enclosing constructor.
                    /// </summary>
                    public DataRowsBusinessObject() : base("", "DataRows", "DataRows", "5b4b3306e3744ac49a624a02f4aaa297", null)
                    {
                    }
                    
                    
                    /// <summary>
                    /// Reads the "Name" column of the current row as a string.
                    /// </summary>
                    public virtual System.String Name => (System.String)Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(System.String), true);
                    
                }
            }

        }

    }
}
