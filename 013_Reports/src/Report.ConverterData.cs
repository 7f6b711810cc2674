namespace Reports
{
    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Components;
    using Stimulsoft.Report.Dictionary;
    using Stimulsoft.Report.Export;
    
    
    /// <summary>
    /// Represents the Stimulsoft report class.
    /// </summary>
    public partial class Report : Stimulsoft.Report.StiReport
    {
        
        /// <summary>
        /// This class is not intended for direct use. Use it for inheritance.
        /// </summary>
        public partial class OverviewPropertiesDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
        {
            
            /// <summary>
            /// This class is not intended for direct use. Use it for inheritance.
            /// </summary>
            public partial class InertiaDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                
                /// <summary>
                /// This class is not intended for direct use. Use it for inheritance.
                /// </summary>
                public partial class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Gets value of Data Column ParameterGroup from DataSource Inertia.Rows
                    /// </summary>
                    public virtual string ParameterGroup
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["ParameterGroup"], typeof(string), true);
                        }
                    }
                    /// <summary>
                    /// Gets value of Data Column Symbol from DataSource Inertia.Rows
                    /// </summary>
                    public virtual string Symbol
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["Symbol"], typeof(string), true);
                        }
                    }
                    /// <summary>
                    /// Gets value of Data Column Name from DataSource Inertia.Rows
                    /// </summary>
                    public virtual string Name
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(string), true);
                        }
                    }
                    /// <summary>
                    /// Gets value of Data Column Value from DataSource Inertia.Rows
                    /// </summary>
                    public virtual string Value
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["Value"], typeof(string), true);
                        }
                    }
                }
            }
            
            /// <summary>
            /// This class is not intended for direct use. Use it for inheritance.
            /// </summary>
            public partial class ConverterDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                
                /// <summary>
                /// This class is not intended for direct use. Use it for inheritance.
                /// </summary>
                public Report.OverviewPropertiesDataBusinessObject.ConverterDataBusinessObject.TableDataBusinessObject TableData;
                
                /// <summary>
                /// This class is not intended for direct use. Use it for inheritance.
                /// </summary>
                public Report.OverviewPropertiesDataBusinessObject.ConverterDataBusinessObject.DatasheetLinkBusinessObject DatasheetLink;
                
                /// <summary>
                /// This class is not intended for direct use. Use it for inheritance.
                /// </summary>
                public ConverterDataBusinessObject() : 
                        base("", "ConverterData", "ConverterData", "94325ccb2f1d4e9bb91be6fb302de77b", null)
                {
                    // The column list for TableData is declared here, in the parent, and not in
                    // TableDataBusinessObject itself. Renaming or retyping a getter inside
                    // TableDataBusinessObject therefore also needs a matching change to this
                    // AddRange call.
                    this.TableData = new Report.OverviewPropertiesDataBusinessObject.ConverterDataBusinessObject.TableDataBusinessObject();
                    // The only column declared for TableData is "HeaderText". That name must
                    // match, character for character, the key read by
                    // TableDataBusinessObject.HeaderText. A mismatch compiles without complaint
                    // and only shows up when the report reads the value.
                    this.TableData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string), null)});
                    // The field is assigned before the object is registered, so TableData and the
                    // child held in BusinessObjects are the same instance. Columns added later
                    // through the field also reach the registered child.
                    this.BusinessObjects.Add(this.TableData);
                    // DatasheetLink has the same Image, Text and Url layout as the DatasheetLink
                    // under MotorData. It is still a separate nested type with its own GUID, so
                    // changing one layout does not change the other.
                    this.DatasheetLink = new Report.OverviewPropertiesDataBusinessObject.ConverterDataBusinessObject.DatasheetLinkBusinessObject();
                    // The declared types must agree with the casts in the getters. "Image" is
                    // byte[] and is read back as byte[], while "Text" and "Url" are string.
                    this.DatasheetLink.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Image", "Image", "Image", typeof(byte[]), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Text", "Text", "Text", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Url", "Url", "Url", typeof(string), null)});
                    // Registering the object makes DatasheetLink visible as a child source of
                    // ConverterData in the report dictionary.
                    this.BusinessObjects.Add(this.DatasheetLink);
                }
                /// <summary>
                /// Gets value of Data Column HeaderText from DataSource ConverterData
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        // The key string must equal a column name declared for ConverterData by
                        // its owner. The result is cast straight to string, so ChangeType has to
                        // produce a string or null for this to succeed.
                        return (string)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true);
                    }
                }
                /// <summary>
                /// Gets value of Data Column ProductImage from DataSource ConverterData
                /// </summary>
                public virtual byte[] ProductImage
                {
                    get
                    {
                        // The image arrives as raw bytes, and the direct cast to byte[] requires
                        // ChangeType to yield a byte array for this column.
                        return (byte[])Stimulsoft.Report.StiReport.ChangeType(this["ProductImage"], typeof(byte[]), true);
                    }
                }
                
                /// <summary>
                /// This class is not intended for direct use. Use it for inheritance.
                /// </summary>
                public partial class TableDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    
                    /// <summary>
                    /// This class is not intended for direct use. Use it for inheritance.
                    /// </summary>
                    public Report.OverviewPropertiesDataBusinessObject.ConverterDataBusinessObject.TableDataBusinessObject.HeadersBusinessObject Headers;
                    
                    /// <summary>
                    /// This class is not intended for direct use. Use it for inheritance.
                    /// </summary>
                    public Report.OverviewPropertiesDataBusinessObject.ConverterDataBusinessObject.TableDataBusinessObject.RowsBusinessObject Rows;
                    
                    /// <summary>
                    /// This class is not intended for direct use. Use it for inheritance.
                    /// </summary>
                    public TableDataBusinessObject() : 
                            base("", "TableData", "TableData", "fc053c902d7f4c6b9d85e64d13fa9f9b", null)
                    {
                        // Headers declares seven columns: Required, Available, Utilization, Key,
                        // Value, Count and Item. Each one has a getter of the same name and type
                        // in HeadersBusinessObject.
                        this.Headers = new Report.OverviewPropertiesDataBusinessObject.ConverterDataBusinessObject.TableDataBusinessObject.HeadersBusinessObject();
                        // Count is the only non-string column declared here, and it is typed int.
                        // It must stay int to match the (int) cast in HeadersBusinessObject.Count.
                        this.Headers.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Required", "Required", "Required", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Available", "Available", "Available", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Utilization", "Utilization", "Utilization", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(string), null)});
                        // Headers is registered before Rows, and both become children of
                        // TableData.
                        this.BusinessObjects.Add(this.Headers);
                        // Rows carries one table line: a row header plus the Required, Available
                        // and Utilization values, all as strings.
                        this.Rows = new Report.OverviewPropertiesDataBusinessObject.ConverterDataBusinessObject.TableDataBusinessObject.RowsBusinessObject();
                        // These four names must match the keys read in RowsBusinessObject. A
                        // rename here without a matching change there breaks the lookup only when
                        // the report runs.
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("RowHeader", "RowHeader", "RowHeader", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Required", "Required", "Required", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Available", "Available", "Available", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Utilization", "Utilization", "Utilization", typeof(string), null)});
                        // After this call TableData exposes Headers and Rows as child sources for
                        // the report designer.
                        this.BusinessObjects.Add(this.Rows);
                    }
                    /// <summary>
                    /// Gets value of Data Column HeaderText from DataSource TableData
                    /// </summary>
                    public virtual string HeaderText
                    {
                        get
                        {
                            // This reads "HeaderText", which the owning ConverterData constructor
                            // declares for TableData. That declaration is the only place its type
                            // is set.
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true);
                        }
                    }
                    
                    /// <summary>
                    /// This class is not intended for direct use. Use it for inheritance.
                    /// </summary>
                    public partial class HeadersBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        
                        /// <summary>
                        /// This class is not intended for direct use. Use it for inheritance.
                        /// </summary>
                        public Report.OverviewPropertiesDataBusinessObject.ConverterDataBusinessObject.TableDataBusinessObject.HeadersBusinessObject.ComparerBusinessObject Comparer;
                        
                        /// <summary>
                        /// This class is not intended for direct use. Use it for inheritance.
                        /// </summary>
                        public Report.OverviewPropertiesDataBusinessObject.ConverterDataBusinessObject.TableDataBusinessObject.HeadersBusinessObject.KeysBusinessObject Keys;
                        
                        /// <summary>
                        /// This class is not intended for direct use. Use it for inheritance.
                        /// </summary>
                        public Report.OverviewPropertiesDataBusinessObject.ConverterDataBusinessObject.TableDataBusinessObject.HeadersBusinessObject.ValuesBusinessObject Values;
                        
                        /// <summary>
                        /// This class is not intended for direct use. Use it for inheritance.
                        /// </summary>
                        public HeadersBusinessObject() : 
                                base("", "Headers", "Headers", "be6b3728758c4b3a97d87b3d3026ffa8", null)
                        {
                            // Comparer has no columns, either in its own constructor or here. It
                            // is registered only as a child object.
                            this.Comparer = new Report.OverviewPropertiesDataBusinessObject.ConverterDataBusinessObject.TableDataBusinessObject.HeadersBusinessObject.ComparerBusinessObject();
                            // This adds the column-less Comparer child to Headers.
                            this.BusinessObjects.Add(this.Comparer);
                            // Keys and Values share one layout, Data as string and Count as int.
                            // Their column lists are declared here, in the parent.
                            this.Keys = new Report.OverviewPropertiesDataBusinessObject.ConverterDataBusinessObject.TableDataBusinessObject.HeadersBusinessObject.KeysBusinessObject();
                            // The Count column is typed int, and the (int) cast in
                            // KeysBusinessObject.Count depends on that type.
                            this.Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                        new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string), null),
                                        new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null)});
                            // The Keys child is registered after Comparer.
                            this.BusinessObjects.Add(this.Keys);
                            // Values uses the same two-column layout as Keys.
                            this.Values = new Report.OverviewPropertiesDataBusinessObject.ConverterDataBusinessObject.TableDataBusinessObject.HeadersBusinessObject.ValuesBusinessObject();
                            // Data and Count here must match the keys read in
                            // ValuesBusinessObject.
                            this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                        new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string), null),
                                        new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null)});
                            // This registration completes the three children of Headers: Comparer,
                            // Keys and Values.
                            this.BusinessObjects.Add(this.Values);
                        }
                        /// <summary>
                        /// Gets value of Data Column Required from DataSource Headers
                        /// </summary>
                        public virtual string Required
                        {
                            get
                            {
                                // "Required" must match the column declared for Headers in the
                                // TableData constructor.
                                return (string)Stimulsoft.Report.StiReport.ChangeType(this["Required"], typeof(string), true);
                            }
                        }
                        /// <summary>
                        /// Gets value of Data Column Available from DataSource Headers
                        /// </summary>
                        public virtual string Available
                        {
                            get
                            {
                                // "Available" must match the name declared in the TableData
                                // constructor.
                                return (string)Stimulsoft.Report.StiReport.ChangeType(this["Available"], typeof(string), true);
                            }
                        }
                        /// <summary>
                        /// Gets value of Data Column Utilization from DataSource Headers
                        /// </summary>
                        public virtual string Utilization
                        {
                            get
                            {
                                // "Utilization" is held as string, so any percentage formatting is
                                // already applied before the value reaches the report.
                                return (string)Stimulsoft.Report.StiReport.ChangeType(this["Utilization"], typeof(string), true);
                            }
                        }
                        /// <summary>
                        /// Gets value of Data Column Key from DataSource Headers
                        /// </summary>
                        public virtual string Key
                        {
                            get
                            {
                                // "Key" is declared as string in the TableData constructor.
                                return (string)Stimulsoft.Report.StiReport.ChangeType(this["Key"], typeof(string), true);
                            }
                        }
                        /// <summary>
                        /// Gets value of Data Column Value from DataSource Headers
                        /// </summary>
                        public virtual string Value
                        {
                            get
                            {
                                // "Value" is declared as string in the TableData constructor.
                                return (string)Stimulsoft.Report.StiReport.ChangeType(this["Value"], typeof(string), true);
                            }
                        }
                        /// <summary>
                        /// Gets value of Data Column Count from DataSource Headers
                        /// </summary>
                        public virtual int Count
                        {
                            get
                            {
                                // This is the only int getter on Headers. The cast is unboxing, so
                                // it succeeds only if ChangeType returns a boxed int.
                                return (int)Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true);
                            }
                        }
                        /// <summary>
                        /// Gets value of Data Column Item from DataSource Headers
                        /// </summary>
                        public virtual string Item
                        {
                            get
                            {
                                // "Item" is declared as string in the TableData constructor.
                                return (string)Stimulsoft.Report.StiReport.ChangeType(this["Item"], typeof(string), true);
                            }
                        }
                        
                        /// <summary>
                        /// This class is not intended for direct use. Use it for inheritance.
                        /// </summary>
                        public partial class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            
                            /// <summary>
                            /// This class is not intended for direct use. Use it for inheritance.
                            /// </summary>
                            public ComparerBusinessObject() : 
                                    base("", "Comparer", "Comparer", "8f035bc9cc17453fb825f20bcc2b5886", null)
                            {
                            }
                        }
                        
                        /// <summary>
                        /// This class is not intended for direct use. Use it for inheritance.
                        /// </summary>
                        public partial class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            
                            /// <summary>
                            /// This class is not intended for direct use. Use it for inheritance.
                            /// </summary>
                            public KeysBusinessObject() : 
                                    base("", "Keys", "Keys", "f1facab490b54561bcf9b13b7a5c198f", null)
                            {
                            }
                            /// <summary>
                            /// Gets value of Data Column Data from DataSource Keys
                            /// </summary>
                            public virtual string Data
                            {
                                get
                                {
                                    // "Data" is declared for Keys in the HeadersBusinessObject
                                    // constructor.
                                    return (string)Stimulsoft.Report.StiReport.ChangeType(this["Data"], typeof(string), true);
                                }
                            }
                            /// <summary>
                            /// Gets value of Data Column Count from DataSource Keys
                            /// </summary>
                            public virtual int Count
                            {
                                get
                                {
                                    // The Count column is declared as int in the parent, and this
                                    // unboxing cast needs an int result.
                                    return (int)Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true);
                                }
                            }
                        }
                        
                        /// <summary>
                        /// This class is not intended for direct use. Use it for inheritance.
                        /// </summary>
                        public partial class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            
                            /// <summary>
                            /// This class is not intended for direct use. Use it for inheritance.
                            /// </summary>
                            public ValuesBusinessObject() : 
                                    base("", "Values", "Values", "ef08d266997d46708b00cf5c8fc95c89", null)
                            {
                            }
                            /// <summary>
                            /// Gets value of Data Column Data from DataSource Values
                            /// </summary>
                            public virtual string Data
                            {
                                get
                                {
                                    // "Data" is declared for Values in the HeadersBusinessObject
                                    // constructor.
                                    return (string)Stimulsoft.Report.StiReport.ChangeType(this["Data"], typeof(string), true);
                                }
                            }
                            /// <summary>
                            /// Gets value of Data Column Count from DataSource Values
                            /// </summary>
                            public virtual int Count
                            {
                                get
                                {
                                    // This unboxes to int and must stay aligned with the int type
                                    // declared in the parent.
                                    return (int)Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true);
                                }
                            }
                        }
                    }
                    
                    /// <summary>
                    /// This class is not intended for direct use. Use it for inheritance.
                    /// </summary>
                    public partial class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        
                        /// <summary>
                        /// This class is not intended for direct use. Use it for inheritance.
                        /// </summary>
                        public RowsBusinessObject() : 
                                base("", "Rows", "Rows", "522cc1d41b804f20a788cc9715f03625", null)
                        {
                        }
                        /// <summary>
                        /// Gets value of Data Column RowHeader from DataSource Rows
                        /// </summary>
                        public virtual string RowHeader
                        {
                            get
                            {
                                // "RowHeader" is declared as string for Rows in the TableData
                                // constructor.
                                return (string)Stimulsoft.Report.StiReport.ChangeType(this["RowHeader"], typeof(string), true);
                            }
                        }
                        /// <summary>
                        /// Gets value of Data Column Required from DataSource Rows
                        /// </summary>
                        public virtual string Required
                        {
                            get
                            {
                                // "Required" is the needed rating for this row, held as
                                // preformatted text.
                                return (string)Stimulsoft.Report.StiReport.ChangeType(this["Required"], typeof(string), true);
                            }
                        }
                        /// <summary>
                        /// Gets value of Data Column Available from DataSource Rows
                        /// </summary>
                        public virtual string Available
                        {
                            get
                            {
                                // "Available" is the offered rating for this row, held as
                                // preformatted text.
                                return (string)Stimulsoft.Report.StiReport.ChangeType(this["Available"], typeof(string), true);
                            }
                        }
                        /// <summary>
                        /// Gets value of Data Column Utilization from DataSource Rows
                        /// </summary>
                        public virtual string Utilization
                        {
                            get
                            {
                                // "Utilization" is stored as a string, so the report cannot
                                // compute with it without parsing it first.
                                return (string)Stimulsoft.Report.StiReport.ChangeType(this["Utilization"], typeof(string), true);
                            }
                        }
                    }
                }
                
                /// <summary>
                /// This class is not intended for direct use. Use it for inheritance.
                /// </summary>
                public partial class DatasheetLinkBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    
                    /// <summary>
                    /// This class is not intended for direct use. Use it for inheritance.
                    /// </summary>
                    public DatasheetLinkBusinessObject() : 
                            base("", "DatasheetLink", "DatasheetLink", "06289b44ec22427089c78cccd3462d95", null)
                    {
                    }
                    /// <summary>
                    /// Gets value of Data Column Image from DataSource DatasheetLink
                    /// </summary>
                    public virtual byte[] Image
                    {
                        get
                        {
                            // "Image" is declared as byte[] by the ConverterData constructor, and
                            // this cast must agree with that type.
                            return (byte[])Stimulsoft.Report.StiReport.ChangeType(this["Image"], typeof(byte[]), true);
                        }
                    }
                    /// <summary>
                    /// Gets value of Data Column Text from DataSource DatasheetLink
                    /// </summary>
                    public virtual string Text
                    {
                        get
                        {
                            // "Text" is declared as string by the ConverterData constructor.
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["Text"], typeof(string), true);
                        }
                    }
                    /// <summary>
                    /// Gets value of Data Column Url from DataSource DatasheetLink
                    /// </summary>
                    public virtual string Url
                    {
                        get
                        {
                            // "Url" is kept as a plain string. Nothing in this getter checks its
                            // form.
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["Url"], typeof(string), true);
                        }
                    }
                }
            }
            
            /// <summary>
            /// This class is not intended for direct use. Use it for inheritance.
            /// </summary>
            public partial class MotorDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                
                /// <summary>
                /// This class is not intended for direct use. Use it for inheritance.
                /// </summary>
                public Report.OverviewPropertiesDataBusinessObject.MotorDataBusinessObject.CatalogDataBusinessObject CatalogData;
                
                /// <summary>
                /// This class is not intended for direct use. Use it for inheritance.
                /// </summary>
                public Report.OverviewPropertiesDataBusinessObject.MotorDataBusinessObject.OperationPointsDataBusinessObject OperationPointsData;
                
                /// <summary>
                /// This class is not intended for direct use. Use it for inheritance.
                /// </summary>
                public Report.OverviewPropertiesDataBusinessObject.MotorDataBusinessObject.OperationalDataBusinessObject OperationalData;
                
                /// <summary>
                /// This class is not intended for direct use. Use it for inheritance.
                /// </summary>
                public Report.OverviewPropertiesDataBusinessObject.MotorDataBusinessObject.DatasheetLinkBusinessObject DatasheetLink;
                
                /// <summary>
                /// This class is not intended for direct use. Use it for inheritance.
                /// </summary>
                public MotorDataBusinessObject() : 
                        base("", "MotorData", "MotorData", "ee20303fb5074929bc8f7b7b24b19e63", null)
                {
                    // CatalogData, OperationPointsData and OperationalData each get a single
                    // "HeaderText" column here. Their nested tables are declared in their own
                    // constructors.
                    this.CatalogData = new Report.OverviewPropertiesDataBusinessObject.MotorDataBusinessObject.CatalogDataBusinessObject();
                    // "HeaderText" must match the key read by
                    // CatalogDataBusinessObject.HeaderText.
                    this.CatalogData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string), null)});
                    // The children are registered in this order: CatalogData, OperationPointsData,
                    // OperationalData, DatasheetLink.
                    this.BusinessObjects.Add(this.CatalogData);
                    // OperationPointsData is given only "HeaderText" here. Its Headers and Rows
                    // columns are declared in its own constructor.
                    this.OperationPointsData = new Report.OverviewPropertiesDataBusinessObject.MotorDataBusinessObject.OperationPointsDataBusinessObject();
                    // "HeaderText" must match the key read by
                    // OperationPointsDataBusinessObject.HeaderText.
                    this.OperationPointsData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string), null)});
                    // This registers OperationPointsData under MotorData.
                    this.BusinessObjects.Add(this.OperationPointsData);
                    // OperationalData is declared with one "HeaderText" column.
                    this.OperationalData = new Report.OverviewPropertiesDataBusinessObject.MotorDataBusinessObject.OperationalDataBusinessObject();
                    // The name and the string type here set the schema the report designer sees
                    // for OperationalData.
                    this.OperationalData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string), null)});
                    // This registers OperationalData under MotorData.
                    this.BusinessObjects.Add(this.OperationalData);
                    // This DatasheetLink is separate from the one under ConverterData: it has its
                    // own nested type and GUID, and the same three columns.
                    this.DatasheetLink = new Report.OverviewPropertiesDataBusinessObject.MotorDataBusinessObject.DatasheetLinkBusinessObject();
                    // "Image" is byte[], and "Text" and "Url" are strings. Each must match its
                    // getter's cast.
                    this.DatasheetLink.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Image", "Image", "Image", typeof(byte[]), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Text", "Text", "Text", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Url", "Url", "Url", typeof(string), null)});
                    // This registers DatasheetLink as the last child of MotorData.
                    this.BusinessObjects.Add(this.DatasheetLink);
                }
                /// <summary>
                /// Gets value of Data Column HeaderText from DataSource MotorData
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        // The key must match a column declared for MotorData by its owner, and the
                        // result is cast to string.
                        return (string)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true);
                    }
                }
                /// <summary>
                /// Gets value of Data Column MotorPropertiesHeaderText from DataSource MotorData
                /// </summary>
                public virtual string MotorPropertiesHeaderText
                {
                    get
                    {
                        // "MotorPropertiesHeaderText" is read with the same string cast as
                        // HeaderText.
                        return (string)Stimulsoft.Report.StiReport.ChangeType(this["MotorPropertiesHeaderText"], typeof(string), true);
                    }
                }
                /// <summary>
                /// Gets value of Data Column MotorOutputHeaderText from DataSource MotorData
                /// </summary>
                public virtual string MotorOutputHeaderText
                {
                    get
                    {
                        // "MotorOutputHeaderText" is read with the same string cast as HeaderText.
                        return (string)Stimulsoft.Report.StiReport.ChangeType(this["MotorOutputHeaderText"], typeof(string), true);
                    }
                }
                /// <summary>
                /// Gets value of Data Column ProductImage from DataSource MotorData
                /// </summary>
                public virtual byte[] ProductImage
                {
                    get
                    {
                        // The product image is raw bytes, and the cast requires a byte[] result.
                        return (byte[])Stimulsoft.Report.StiReport.ChangeType(this["ProductImage"], typeof(byte[]), true);
                    }
                }
                /// <summary>
                /// Gets value of Data Column CharacteristicCurve from DataSource MotorData
                /// </summary>
                public virtual byte[] CharacteristicCurve
                {
                    get
                    {
                        // The characteristic curve comes in as image bytes, not as data points, so
                        // the report shows it as a picture and does not plot it.
                        return (byte[])Stimulsoft.Report.StiReport.ChangeType(this["CharacteristicCurve"], typeof(byte[]), true);
                    }
                }
                /// <summary>
                /// Gets value of Data Column MotorOutputCurve from DataSource MotorData
                /// </summary>
                public virtual byte[] MotorOutputCurve
                {
                    get
                    {
                        // The output curve is also delivered as image bytes and is cast to byte[].
                        return (byte[])Stimulsoft.Report.StiReport.ChangeType(this["MotorOutputCurve"], typeof(byte[]), true);
                    }
                }
                
                /// <summary>
                /// This class is not intended for direct use. Use it for inheritance.
                /// </summary>
                public partial class CatalogDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    
                    /// <summary>
                    /// This class is not intended for direct use. Use it for inheritance.
                    /// </summary>
                    public Report.OverviewPropertiesDataBusinessObject.MotorDataBusinessObject.CatalogDataBusinessObject.HeadersBusinessObject Headers;
                    
                    /// <summary>
                    /// This class is not intended for direct use. Use it for inheritance.
                    /// </summary>
                    public Report.OverviewPropertiesDataBusinessObject.MotorDataBusinessObject.CatalogDataBusinessObject.RowsBusinessObject Rows;
                    
                    /// <summary>
                    /// This class is not intended for direct use. Use it for inheritance.
                    /// </summary>
                    public CatalogDataBusinessObject() : 
                            base("", "CatalogData", "CatalogData", "6ddd25de0fee4e3db93a71251dd882c0", null)
                    {
                        // Catalog Headers declares only Count (int) and Item (string), which is
                        // fewer than the Converter and OperationPoints headers.
                        this.Headers = new Report.OverviewPropertiesDataBusinessObject.MotorDataBusinessObject.CatalogDataBusinessObject.HeadersBusinessObject();
                        // Count is typed int, and HeadersBusinessObject.Count relies on that type
                        // for its unboxing cast.
                        this.Headers.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(string), null)});
                        // This registers Headers as the first child of CatalogData.
                        this.BusinessObjects.Add(this.Headers);
                        // Catalog rows are name and value pairs, with RowHeader and Value both as
                        // strings.
                        this.Rows = new Report.OverviewPropertiesDataBusinessObject.MotorDataBusinessObject.CatalogDataBusinessObject.RowsBusinessObject();
                        // These two names must match the keys read in
                        // CatalogDataBusinessObject.RowsBusinessObject.
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("RowHeader", "RowHeader", "RowHeader", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string), null)});
                        // This registers Rows after Headers.
                        this.BusinessObjects.Add(this.Rows);
                    }
                    /// <summary>
                    /// Gets value of Data Column HeaderText from DataSource CatalogData
                    /// </summary>
                    public virtual string HeaderText
                    {
                        get
                        {
                            // "HeaderText" is declared for CatalogData in the MotorData
                            // constructor.
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true);
                        }
                    }
                    
                    /// <summary>
                    /// This class is not intended for direct use. Use it for inheritance.
                    /// </summary>
                    public partial class HeadersBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        
                        /// <summary>
                        /// This class is not intended for direct use. Use it for inheritance.
                        /// </summary>
                        public Report.OverviewPropertiesDataBusinessObject.MotorDataBusinessObject.CatalogDataBusinessObject.HeadersBusinessObject.ComparerBusinessObject Comparer;
                        
                        /// <summary>
                        /// This class is not intended for direct use. Use it for inheritance.
                        /// </summary>
                        public Report.OverviewPropertiesDataBusinessObject.MotorDataBusinessObject.CatalogDataBusinessObject.HeadersBusinessObject.KeysBusinessObject Keys;
                        
                        /// <summary>
                        /// This class is not intended for direct use. Use it for inheritance.
                        /// </summary>
                        public Report.OverviewPropertiesDataBusinessObject.MotorDataBusinessObject.CatalogDataBusinessObject.HeadersBusinessObject.ValuesBusinessObject Values;
                        
                        /// <summary>
                        /// This class is not intended for direct use. Use it for inheritance.
                        /// </summary>
                        public HeadersBusinessObject() : 
                                base("", "Headers", "Headers", "10cfae150c69420792f47d985607f6d3", null)
                        {
                            // Comparer has no columns and is registered only as a child object.
                            this.Comparer = new Report.OverviewPropertiesDataBusinessObject.MotorDataBusinessObject.CatalogDataBusinessObject.HeadersBusinessObject.ComparerBusinessObject();
                            // This adds the column-less Comparer child to the catalog Headers.
                            this.BusinessObjects.Add(this.Comparer);
                            // The catalog Keys declares only Count, with no Data column, unlike
                            // the Converter and OperationPoints Keys.
                            this.Keys = new Report.OverviewPropertiesDataBusinessObject.MotorDataBusinessObject.CatalogDataBusinessObject.HeadersBusinessObject.KeysBusinessObject();
                            // This int column backs the (int) cast in KeysBusinessObject.Count.
                            this.Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                        new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null)});
                            // This registers Keys after Comparer.
                            this.BusinessObjects.Add(this.Keys);
                            // Values mirrors Keys and declares only Count.
                            this.Values = new Report.OverviewPropertiesDataBusinessObject.MotorDataBusinessObject.CatalogDataBusinessObject.HeadersBusinessObject.ValuesBusinessObject();
                            // This int column backs the (int) cast in ValuesBusinessObject.Count.
                            this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                        new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null)});
                            // This registration completes the Comparer, Keys and Values children
                            // of the catalog Headers.
                            this.BusinessObjects.Add(this.Values);
                        }
                        /// <summary>
                        /// Gets value of Data Column Count from DataSource Headers
                        /// </summary>
                        public virtual int Count
                        {
                            get
                            {
                                // This unboxes to int, so it needs the int type declared in the
                                // CatalogData constructor.
                                return (int)Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true);
                            }
                        }
                        /// <summary>
                        /// Gets value of Data Column Item from DataSource Headers
                        /// </summary>
                        public virtual string Item
                        {
                            get
                            {
                                // "Item" is declared as string in the CatalogData constructor.
                                return (string)Stimulsoft.Report.StiReport.ChangeType(this["Item"], typeof(string), true);
                            }
                        }
                        
                        /// <summary>
                        /// This class is not intended for direct use. Use it for inheritance.
                        /// </summary>
                        public partial class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            
                            /// <summary>
                            /// This class is not intended for direct use. Use it for inheritance.
                            /// </summary>
                            public ComparerBusinessObject() : 
                                    base("", "Comparer", "Comparer", "2f5acbaead074503a9f8620e8ef3172f", null)
                            {
                            }
                        }
                        
                        /// <summary>
                        /// This class is not intended for direct use. Use it for inheritance.
                        /// </summary>
                        public partial class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            
                            /// <summary>
                            /// This class is not intended for direct use. Use it for inheritance.
                            /// </summary>
                            public KeysBusinessObject() : 
                                    base("", "Keys", "Keys", "3a77675506fd4e6697ee713f24f2e8f5", null)
                            {
                            }
                            /// <summary>
                            /// Gets value of Data Column Count from DataSource Keys
                            /// </summary>
                            public virtual int Count
                            {
                                get
                                {
                                    // This must stay aligned with the int Count column declared in
                                    // the HeadersBusinessObject constructor.
                                    return (int)Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true);
                                }
                            }
                        }
                        
                        /// <summary>
                        /// This class is not intended for direct use. Use it for inheritance.
                        /// </summary>
                        public partial class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            
                            /// <summary>
                            /// This class is not intended for direct use. Use it for inheritance.
                            /// </summary>
                            public ValuesBusinessObject() : 
                                    base("", "Values", "Values", "612b7874bbb244b38352b106dd38e333", null)
                            {
                            }
                            /// <summary>
                            /// Gets value of Data Column Count from DataSource Values
                            /// </summary>
                            public virtual int Count
                            {
                                get
                                {
                                    // This must stay aligned with the int Count column declared in
                                    // the HeadersBusinessObject constructor.
                                    return (int)Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true);
                                }
                            }
                        }
                    }
                    
                    /// <summary>
                    /// This class is not intended for direct use. Use it for inheritance.
                    /// </summary>
                    public partial class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        
                        /// <summary>
                        /// This class is not intended for direct use. Use it for inheritance.
                        /// </summary>
                        public RowsBusinessObject() : 
                                base("", "Rows", "Rows", "7142aeb727044e7cb61e74f30cfbf155", null)
                        {
                        }
                        /// <summary>
                        /// Gets value of Data Column RowHeader from DataSource Rows
                        /// </summary>
                        public virtual string RowHeader
                        {
                            get
                            {
                                // "RowHeader" is the label of a catalog value, declared as string
                                // in the CatalogData constructor.
                                return (string)Stimulsoft.Report.StiReport.ChangeType(this["RowHeader"], typeof(string), true);
                            }
                        }
                        /// <summary>
                        /// Gets value of Data Column Value from DataSource Rows
                        /// </summary>
                        public virtual string Value
                        {
                            get
                            {
                                // "Value" is preformatted text, so any units or rounding are
                                // applied before the value reaches the report.
                                return (string)Stimulsoft.Report.StiReport.ChangeType(this["Value"], typeof(string), true);
                            }
                        }
                    }
                }
                
                /// <summary>
                /// This class is not intended for direct use. Use it for inheritance.
                /// </summary>
                public partial class OperationPointsDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    
                    /// <summary>
                    /// This class is not intended for direct use. Use it for inheritance.
                    /// </summary>
                    public Report.OverviewPropertiesDataBusinessObject.MotorDataBusinessObject.OperationPointsDataBusinessObject.HeadersBusinessObject Headers;
                    
                    /// <summary>
                    /// This class is not intended for direct use. Use it for inheritance.
                    /// </summary>
                    public Report.OverviewPropertiesDataBusinessObject.MotorDataBusinessObject.OperationPointsDataBusinessObject.RowsBusinessObject Rows;
                    
                    /// <summary>
                    /// This class is not intended for direct use. Use it for inheritance.
                    /// </summary>
                    public OperationPointsDataBusinessObject() : 
                            base("", "OperationPointsData", "OperationPointsData", "e8e52764a1c64eb6b810e2fde16dca48", null)
                    {
                        // The OperationPoints Headers declares Torque, Speed and Utilization, plus
                        // the shared Key, Value, Count and Item columns.
                        this.Headers = new Report.OverviewPropertiesDataBusinessObject.MotorDataBusinessObject.OperationPointsDataBusinessObject.HeadersBusinessObject();
                        // Count is the only int column here, and each name must match a getter in
                        // HeadersBusinessObject.
                        this.Headers.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Torque", "Torque", "Torque", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Speed", "Speed", "Speed", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Utilization", "Utilization", "Utilization", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(string), null)});
                        // This registers Headers as the first child of OperationPointsData.
                        this.BusinessObjects.Add(this.Headers);
                        // Each Rows entry carries a legend symbol image and three string values.
                        this.Rows = new Report.OverviewPropertiesDataBusinessObject.MotorDataBusinessObject.OperationPointsDataBusinessObject.RowsBusinessObject();
                        // "LegendSymbol" is declared as byte[], and
                        // RowsBusinessObject.LegendSymbol casts to byte[] to match.
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("LegendSymbol", "LegendSymbol", "LegendSymbol", typeof(byte[]), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Torque", "Torque", "Torque", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Speed", "Speed", "Speed", typeof(string), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Utilization", "Utilization", "Utilization", typeof(string), null)});
                        // This registers Rows after Headers.
                        this.BusinessObjects.Add(this.Rows);
                    }
                    /// <summary>
                    /// Gets value of Data Column HeaderText from DataSource OperationPointsData
                    /// </summary>
                    public virtual string HeaderText
                    {
                        get
                        {
                            // "HeaderText" is declared for OperationPointsData in the MotorData
                            // constructor.
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true);
                        }
                    }
                    
                    /// <summary>
                    /// This class is not intended for direct use. Use it for inheritance.
                    /// </summary>
                    public partial class HeadersBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        
                        /// <summary>
                        /// This class is not intended for direct use. Use it for inheritance.
                        /// </summary>
                        public Report.OverviewPropertiesDataBusinessObject.MotorDataBusinessObject.OperationPointsDataBusinessObject.HeadersBusinessObject.ComparerBusinessObject Comparer;
                        
                        /// <summary>
                        /// This class is not intended for direct use. Use it for inheritance.
                        /// </summary>
                        public Report.OverviewPropertiesDataBusinessObject.MotorDataBusinessObject.OperationPointsDataBusinessObject.HeadersBusinessObject.KeysBusinessObject Keys;
                        
                        /// <summary>
                        /// This class is not intended for direct use. Use it for inheritance.
                        /// </summary>
                        public Report.OverviewPropertiesDataBusinessObject.MotorDataBusinessObject.OperationPointsDataBusinessObject.HeadersBusinessObject.ValuesBusinessObject Values;
                        
                        /// <summary>
                        /// This class is not intended for direct use. Use it for inheritance.
                        /// </summary>
                        public HeadersBusinessObject() : 
                                base("", "Headers", "Headers", "094211c6f6944e0c9032390946f1e6f6", null)
                        {
                            // Comparer has no columns and is registered only as a child object.
                            this.Comparer = new Report.OverviewPropertiesDataBusinessObject.MotorDataBusinessObject.OperationPointsDataBusinessObject.HeadersBusinessObject.ComparerBusinessObject();
                            // This adds the column-less Comparer child to the OperationPoints
                            // Headers.
                            this.BusinessObjects.Add(this.Comparer);
                            // Keys uses the Data (string) and Count (int) layout, the same as the
                            // Converter Keys.
                            this.Keys = new Report.OverviewPropertiesDataBusinessObject.MotorDataBusinessObject.OperationPointsDataBusinessObject.HeadersBusinessObject.KeysBusinessObject();
                            // These names and types must match the getters in KeysBusinessObject.
                            this.Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                        new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string), null),
                                        new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null)});
                            // This registers Keys after Comparer.
                            this.BusinessObjects.Add(this.Keys);
                            // Values uses the same layout as Keys.
                            this.Values = new Report.OverviewPropertiesDataBusinessObject.MotorDataBusinessObject.OperationPointsDataBusinessObject.HeadersBusinessObject.ValuesBusinessObject();
                            // These names and types must match the getters in
                            // ValuesBusinessObject.
                            this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                        new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string), null),
                                        new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null)});
                            // This registration completes the three children of the
                            // OperationPoints Headers.
                            this.BusinessObjects.Add(this.Values);
                        }
                        /// <summary>
                        /// Gets value of Data Column Torque from DataSource Headers
                        /// </summary>
                        public virtual string Torque
                        {
                            get
                            {
                                // Torque is held as text, so its formatting is fixed before the
                                // value reaches the report.
                                return (string)Stimulsoft.Report.StiReport.ChangeType(this["Torque"], typeof(string), true);
                            }
                        }
                        /// <summary>
                        /// Gets value of Data Column Speed from DataSource Headers
                        /// </summary>
                        public virtual string Speed
                        {
                            get
                            {
                                // Speed is held as text in the same way as Torque.
                                return (string)Stimulsoft.Report.StiReport.ChangeType(this["Speed"], typeof(string), true);
                            }
                        }
                        /// <summary>
                        /// Gets value of Data Column Utilization from DataSource Headers
                        /// </summary>
                        public virtual string Utilization
                        {
                            get
                            {
                                // "Utilization" is declared as string in the OperationPointsData
                                // constructor.
                                return (string)Stimulsoft.Report.StiReport.ChangeType(this["Utilization"], typeof(string), true);
                            }
                        }
                        /// <summary>
                        /// Gets value of Data Column Key from DataSource Headers
                        /// </summary>
                        public virtual string Key
                        {
                            get
                            {
                                // "Key" is declared as string in the OperationPointsData
                                // constructor.
                                return (string)Stimulsoft.Report.StiReport.ChangeType(this["Key"], typeof(string), true);
                            }
                        }
                        /// <summary>
                        /// Gets value of Data Column Value from DataSource Headers
                        /// </summary>
                        public virtual string Value
                        {
                            get
                            {
                                // "Value" is declared as string in the OperationPointsData
                                // constructor.
                                return (string)Stimulsoft.Report.StiReport.ChangeType(this["Value"], typeof(string), true);
                            }
                        }
                        /// <summary>
                        /// Gets value of Data Column Count from DataSource Headers
                        /// </summary>
                        public virtual int Count
                        {
                            get
                            {
                                // This unboxing cast needs the int type declared for Count in the
                                // OperationPointsData constructor.
                                return (int)Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true);
                            }
                        }
                        /// <summary>
                        /// Gets value of Data Column Item from DataSource Headers
                        /// </summary>
                        public virtual string Item
                        {
                            get
                            {
                                // "Item" is declared as string in the OperationPointsData
                                // constructor.
                                return (string)Stimulsoft.Report.StiReport.ChangeType(this["Item"], typeof(string), true);
                            }
                        }
                        
                        /// <summary>
                        /// This class is not intended for direct use. Use it for inheritance.
                        /// </summary>
                        public partial class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            
                            /// <summary>
                            /// This class is not intended for direct use. Use it for inheritance.
                            /// </summary>
                            public ComparerBusinessObject() : 
                                    base("", "Comparer", "Comparer", "371bb65b48284047b8fb14f70a39fb0b", null)
                            {
                            }
                        }
                        
                        /// <summary>
                        /// This class is not intended for direct use. Use it for inheritance.
                        /// </summary>
                        public partial class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            
                            /// <summary>
                            /// This class is not intended for direct use. Use it for inheritance.
                            /// </summary>
                            public KeysBusinessObject() : 
                                    base("", "Keys", "Keys", "02b69d192d1a4c6696b7c4ebcbdaabb8", null)
                            {
                            }
                            /// <summary>
                            /// Gets value of Data Column Data from DataSource Keys
                            /// </summary>
                            public virtual string Data
                            {
                                get
                                {
                                    // "Data" is declared as string in the HeadersBusinessObject
                                    // constructor.
                                    return (string)Stimulsoft.Report.StiReport.ChangeType(this["Data"], typeof(string), true);
                                }
                            }
                            /// <summary>
                            /// Gets value of Data Column Count from DataSource Keys
                            /// </summary>
                            public virtual int Count
                            {
                                get
                                {
                                    // This must stay aligned with the int Count column declared in
                                    // the HeadersBusinessObject constructor.
                                    return (int)Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true);
                                }
                            }
                        }
                        
                        /// <summary>
                        /// This class is not intended for direct use. Use it for inheritance.
                        /// </summary>
                        public partial class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            
                            /// <summary>
                            /// This class is not intended for direct use. Use it for inheritance.
                            /// </summary>
                            public ValuesBusinessObject() : 
                                    base("", "Values", "Values", "5ce720d263b0444d8d2f81d894292268", null)
                            {
                            }
                            /// <summary>
                            /// Gets value of Data Column Data from DataSource Values
                            /// </summary>
                            public virtual string Data
                            {
                                get
                                {
                                    // "Data" is declared as string in the HeadersBusinessObject
                                    // constructor.
                                    return (string)Stimulsoft.Report.StiReport.ChangeType(this["Data"], typeof(string), true);
                                }
                            }
                            /// <summary>
                            /// Gets value of Data Column Count from DataSource Values
                            /// </summary>
                            public virtual int Count
                            {
                                get
                                {
                                    // This must stay aligned with the int Count column declared in
                                    // the HeadersBusinessObject constructor.
                                    return (int)Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true);
                                }
                            }
                        }
                    }
                    
                    /// <summary>
                    /// This class is not intended for direct use. Use it for inheritance.
                    /// </summary>
                    public partial class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        
                        /// <summary>
                        /// This class is not intended for direct use. Use it for inheritance.
                        /// </summary>
                        public RowsBusinessObject() : 
                                base("", "Rows", "Rows", "efdfc1d2ff394b5c8f3234277fe54556", null)
                        {
                        }
                        /// <summary>
                        /// Gets value of Data Column LegendSymbol from DataSource Rows
                        /// </summary>
                        public virtual byte[] LegendSymbol
                        {
                            get
                            {
                                // The legend symbol is image bytes that pair a row with its mark
                                // on the curve. The cast requires a byte[] result.
                                return (byte[])Stimulsoft.Report.StiReport.ChangeType(this["LegendSymbol"], typeof(byte[]), true);
                            }
                        }
                    }
                }
            }
        }
    }
}
