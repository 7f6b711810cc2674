/*
 * Describes, for the Stimulsoft report engine, the shape of the data a report binds to: three
 * top-level business objects, one of which holds a tree of sections and sub-lists. Each class
 * derives from StiBusinessObject, passes its name and a fixed key string to the base constructor,
 * and exposes read-only properties. Each property fetches a named value through the base indexer
 * and converts it with StiReport.ChangeType. Parent constructors build the tree from the top down:
 * they create each child, give it its StiDataColumn columns, then add it to their BusinessObjects
 * collection. As a result, a child's columns are declared by its parent, while its own sub-objects
 * are created by its own constructor. No code here assigns data values; the properties only read.
 */
namespace Reports
{
    #region StiBusinessObjects
    public partial class Report : Stimulsoft.Report.StiReport
    {

        /// <summary>
        /// Top-level business object with two read-only values, a byte array and a string. Its
        /// constructor adds no columns and no child objects, unlike the motor module object further
        /// down.
        /// </summary>
        public class DevicePropertiesDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
        {
            /// <summary>
            /// Top-level objects pass the same name as the first three strings, followed by a fixed
            /// key string and null. The nested classes below pass an empty first string instead.
            /// </summary>
            public DevicePropertiesDataBusinessObject() : base("DevicePropertiesData", "DevicePropertiesData", "DevicePropertiesData", "85f9d627cb4f44d3ae76cb65f97de60b", null)
            {
            }

            /// <summary>
            /// Returned as a plain byte array; nothing in this class interprets or validates the
            /// bytes.
            /// </summary>
            public virtual byte[] HeaderLogoBytes
            {
                get
                {
                    // Reads the value stored under "HeaderLogoBytes", converts it to byte[] with
                    // ChangeType and casts the result. The string key is the only link to the
                    // data, so renaming the property alone does not change what is read.
                    return (byte[])Stimulsoft.Report.StiReport.ChangeType(this["HeaderLogoBytes"], typeof(byte[]), true);
                }
            }

            /// <summary>
            /// Text value read by key, in the same way as HeaderLogoBytes.
            /// </summary>
            public virtual string IdentifiableText
            {
                get
                {
                    // The string cast is a reference cast, so a null from ChangeType passes
                    // through as null rather than throwing.
                    return (string)Stimulsoft.Report.StiReport.ChangeType(this["IdentifiableText"], typeof(string), true);
                }
            }
        }

        /// <summary>
        /// Second top-level business object, built like DevicePropertiesData. It has one byte array
        /// value and no columns or children of its own.
        /// </summary>
        public class LogoDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
        {
            /// <summary>
            /// Uses its own name three times and its own key string, so it is registered
            /// independently of the other two top-level objects.
            /// </summary>
            public LogoDataBusinessObject() : base("LogoData", "LogoData", "LogoData", "aef10413cd78435282c6647b590934ce", null)
            {
            }

            /// <summary>
            /// Single byte array read under the key "Logo"; the bytes are handed back unchanged.
            /// </summary>
            public virtual byte[] Logo
            {
                get
                {
                    // Same lookup-and-convert pattern as the other getters, with byte[] as the
                    // target type.
                    return (byte[])Stimulsoft.Report.StiReport.ChangeType(this["Logo"], typeof(byte[]), true);
                }
            }
        }

        public partial class MotorModuleDevicePropertiesDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
        {
            /// <summary>
            /// Each section field below is assigned exactly once, in the constructor, to a new
            /// child that is also added to BusinessObjects. The field and the collection entry
            /// therefore refer to the same instance.
            /// </summary>
            public GeneralLabelsBusinessObject GeneralLabels;

            /// <summary>
            /// Section whose HeaderText column is set here. Its own constructor adds the
            /// DataDictionary child.
            /// </summary>
            public SpecialProductPropertiesBusinessObject SpecialProductProperties;

            /// <summary>
            /// Section with two string columns, TypeDescription and HeaderText, and no children.
            /// </summary>
            public TypeDescriptionBusinessObject TypeDescription;

            /// <summary>
            /// Section holding a Key/Value dictionary child plus a HeaderText column.
            /// </summary>
            public ArticleNumbersBusinessObject ArticleNumbers;

            /// <summary>
            /// Section pairing a byte[] icon with a header string.
            /// </summary>
            public OverallStateBusinessObject OverallState;

            /// <summary>
            /// Section carrying a bool flag and a four-column DataRows list.
            /// </summary>
            public CatalogDataBusinessObject CatalogData;

            /// <summary>
            /// Section with the deepest nesting: a dictionary child that itself holds Comparer,
            /// Keys and Values.
            /// </summary>
            public OperatingConditionsBusinessObject OperatingConditions;

            /// <summary>
            /// Section holding a five-column OptionWMlfbs list.
            /// </summary>
            public DetailsAndOptionsBusinessObject DetailsAndOptions;

            /// <summary>
            /// Section whose only column is DetailsLabel. Its six-column MessageList child is built
            /// by its own constructor.
            /// </summary>
            public DeviceStatusMessagesBusinessObject DeviceStatusMessages;

            /// <summary>
            /// Only a HeaderText column is added to this section here.
            /// </summary>
            public UtilizationBusinessObject Utilization;

            /// <summary>
            /// Builds the whole nested tree. For each of the ten sections it creates the child,
            /// adds that section's columns, then registers it. Because the section's own
            /// constructor runs first, any deeper children already exist when the section is
            /// registered. A column name changed here must be changed together with the getter in
            /// the section class, which reads by the same string.
            /// </summary>
            public MotorModuleDevicePropertiesDataBusinessObject() : base("MotorModuleDevicePropertiesData", "MotorModuleDevicePropertiesData", "MotorModuleDevicePropertiesData", "0e4b0f46bce54a0aa2292274f1f4d53c", null)
            {
                // Creating the section runs its empty constructor, so at this point it has no
                // columns and no children.
                this.GeneralLabels = new GeneralLabelsBusinessObject();
                // Eight string columns, one for each getter of GeneralLabelsBusinessObject and in
                // the same order. Each column passes its name three times along with its type.
                this.GeneralLabels.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
            new Stimulsoft.Report.Dictionary.StiDataColumn("GroupName", "GroupName", "GroupName", typeof(string)),
            new Stimulsoft.Report.Dictionary.StiDataColumn("DeviceName", "DeviceName", "DeviceName", typeof(string)),
            new Stimulsoft.Report.Dictionary.StiDataColumn("DeviceNameText", "DeviceNameText", "DeviceNameText", typeof(string)),
            new Stimulsoft.Report.Dictionary.StiDataColumn("SpecialProductPropertiesText", "SpecialProductPropertiesText", "SpecialProductPropertiesText", typeof(string)),
            new Stimulsoft.Report.Dictionary.StiDataColumn("DetailedInformationText", "DetailedInformationText", "DetailedInformationText", typeof(string)),
            new Stimulsoft.Report.Dictionary.StiDataColumn("MessagesText", "MessagesText", "MessagesText", typeof(string)),
            new Stimulsoft.Report.Dictionary.StiDataColumn("MotorCharacteristicsText", "MotorCharacteristicsText", "MotorCharacteristicsText", typeof(string)),
            new Stimulsoft.Report.Dictionary.StiDataColumn("MechanicalBrakeText", "MechanicalBrakeText", "MechanicalBrakeText", typeof(string))});
                // The child is added to BusinessObjects only after its columns are in place.
                // Setting the field alone would not make it a child of this object.
                this.BusinessObjects.Add(GeneralLabels);
                // This constructor also creates the DataDictionary child inside
                // SpecialProductProperties, before the HeaderText column below is added.
                this.SpecialProductProperties = new SpecialProductPropertiesBusinessObject();
                // Only HeaderText is declared here. The Key and Value columns belong to the
                // dictionary child and are added by SpecialProductPropertiesBusinessObject itself.
                this.SpecialProductProperties.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                // Registered after its column, following the same order as every other section.
                this.BusinessObjects.Add(SpecialProductProperties);

                this.TypeDescription = new TypeDescriptionBusinessObject();
                // The column list matches the two getters of TypeDescriptionBusinessObject, both
                // of type string.
                this.TypeDescription.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
            new Stimulsoft.Report.Dictionary.StiDataColumn("TypeDescription", "TypeDescription", "TypeDescription", typeof(string)),
            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                // This section has no children, so once it is registered its shape is complete.
                this.BusinessObjects.Add(TypeDescription);

                // The constructor of ArticleNumbersBusinessObject creates its own Key/Value
                // dictionary as part of this call.
                this.ArticleNumbers = new ArticleNumbersBusinessObject();
                // As with SpecialProductProperties, only the header column is declared at this
                // level.
                this.ArticleNumbers.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                // Registered with its dictionary child already attached.
                this.BusinessObjects.Add(ArticleNumbers);

                // Leaf section with no children of its own.
                this.OverallState = new OverallStateBusinessObject();
                // StateIcon is declared as byte[], which matches the type the StateIcon getter
                // converts to. HeaderText is declared as string.
                this.OverallState.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
            new Stimulsoft.Report.Dictionary.StiDataColumn("StateIcon", "StateIcon", "StateIcon", typeof(byte[])),
            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                // Added once both of its columns exist.
                this.BusinessObjects.Add(OverallState);

                // The constructor of CatalogDataBusinessObject creates the DataRows child before
                // control returns here.
                this.CatalogData = new CatalogDataBusinessObject();
                // HasDeratedValues is declared as bool. Its getter unboxes the converted value
                // with a (bool) cast, which throws if ChangeType returns null or a non-bool.
                this.CatalogData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
            new Stimulsoft.Report.Dictionary.StiDataColumn("HasDeratedValues", "HasDeratedValues", "HasDeratedValues", typeof(bool)),
            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                // Registered after both of its columns are added.
                this.BusinessObjects.Add(CatalogData);

                // Creating this section also builds its dictionary and that dictionary's Comparer,
                // Keys and Values children.
                this.OperatingConditions = new OperatingConditionsBusinessObject();
                // The header column is the only column declared on the section itself. The
                // dictionary's four columns are added further down the tree.
                this.OperatingConditions.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                // Added to BusinessObjects with its full subtree already in place.
                this.BusinessObjects.Add(OperatingConditions);

                // Creating this section also builds its OptionWMlfbs list child.
                this.DetailsAndOptions = new DetailsAndOptionsBusinessObject();
                // Single HeaderText column; the option columns are declared inside
                // DetailsAndOptionsBusinessObject.
                this.DetailsAndOptions.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                // Registered after its column, in the same order as the other sections.
                this.BusinessObjects.Add(DetailsAndOptions);

                // Creating this section also builds its MessageList child with six columns.
                this.DeviceStatusMessages = new DeviceStatusMessagesBusinessObject();
                // This is the only section whose column is DetailsLabel rather than HeaderText,
                // matching the single getter of DeviceStatusMessagesBusinessObject.
                this.DeviceStatusMessages.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
            new Stimulsoft.Report.Dictionary.StiDataColumn("DetailsLabel", "DetailsLabel", "DetailsLabel", typeof(string))});
                // Added after its DetailsLabel column.
                this.BusinessObjects.Add(DeviceStatusMessages);

                // This constructor call creates the section; the DataList and DataRows fields of
                // UtilizationBusinessObject are not assigned here.
                this.Utilization = new UtilizationBusinessObject();
                // Only the HeaderText column is added. No getter for it appears in the
                // UtilizationBusinessObject code shown.
                this.Utilization.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                // Last of the ten sections to be registered, so it comes last in this object's
                // BusinessObjects collection.
                this.BusinessObjects.Add(Utilization);

            }
            /// <summary>
            /// Top-level byte array read under the key "ProductImage". No column is declared for it
            /// in the constructor above.
            /// </summary>
            public virtual byte[] ProductImage
            {
                get
                {
                    // Converted to byte[] and cast; a null result is returned as null.
                    return (byte[])Stimulsoft.Report.StiReport.ChangeType(this["ProductImage"], typeof(byte[]), true);
                }
            }

            /// <summary>
            /// Flag read under the key "IsFilled".
            /// </summary>
            public virtual bool IsFilled
            {
                get
                {
                    // Unboxing with (bool) requires ChangeType to return a bool. A null or any
                    // other type makes the cast throw instead of yielding false.
                    return (bool)Stimulsoft.Report.StiReport.ChangeType(this["IsFilled"], typeof(bool), true);
                }
            }

            /// <summary>
            /// Label strings for the motor module. The parent constructor adds its eight columns,
            /// so constructing this class on its own gives an object with no columns.
            /// </summary>
            public class GeneralLabelsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Nested objects pass an empty first string, then the name twice and their own key
                /// string.
                /// </summary>
                public GeneralLabelsBusinessObject() : base("", "GeneralLabels", "GeneralLabels", "1e32bc0782c34c23920f5f6b5c444610", null)
                {
                }

                /// <summary>
                /// Each getter in this class reads by a key that matches, character for character,
                /// a column added by the parent constructor.
                /// </summary>
                public virtual string GroupName
                {
                    get
                    {
                        // String getters return whatever ChangeType produces; the reference cast
                        // lets null through.
                        return (string)Stimulsoft.Report.StiReport.ChangeType(this["GroupName"], typeof(string), true);
                    }
                }

                public virtual string DeviceName
                {
                    get
                    {
                        return (string)Stimulsoft.Report.StiReport.ChangeType(this["DeviceName"], typeof(string), true);
                    }
                }

                /// <summary>
                /// DeviceNameText and DeviceName are separate keys and separate columns; one is not
                /// derived from the other here.
                /// </summary>
                public virtual string DeviceNameText
                {
                    get
                    {
                        return (string)Stimulsoft.Report.StiReport.ChangeType(this["DeviceNameText"], typeof(string), true);
                    }
                }

                /// <summary>
                /// Read from its own column; it is independent of the HeaderText of the
                /// SpecialProductProperties section.
                /// </summary>
                public virtual string SpecialProductPropertiesText
                {
                    get
                    {
                        return (string)Stimulsoft.Report.StiReport.ChangeType(this["SpecialProductPropertiesText"], typeof(string), true);
                    }
                }

                public virtual string DetailedInformationText
                {
                    get
                    {
                        return (string)Stimulsoft.Report.StiReport.ChangeType(this["DetailedInformationText"], typeof(string), true);
                    }
                }

                public virtual string MessagesText
                {
                    get
                    {
                        return (string)Stimulsoft.Report.StiReport.ChangeType(this["MessagesText"], typeof(string), true);
                    }
                }

                public virtual string MotorCharacteristicsText
                {
                    get
                    {
                        return (string)Stimulsoft.Report.StiReport.ChangeType(this["MotorCharacteristicsText"], typeof(string), true);
                    }
                }

                public virtual string MechanicalBrakeText
                {
                    get
                    {
                        // Last of the eight getters. Adding a ninth requires both a new getter and
                        // a new column in the parent constructor.
                        return (string)Stimulsoft.Report.StiReport.ChangeType(this["MechanicalBrakeText"], typeof(string), true);
                    }
                }
            }

            /// <summary>
            /// Section whose own constructor creates a Key/Value dictionary child. Its HeaderText
            /// column is added by the parent.
            /// </summary>
            public class SpecialProductPropertiesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Assigned in the constructor below and added to this object's BusinessObjects.
                /// </summary>
                public DataDictionaryBusinessObject DataDictionary;

                /// <summary>
                /// The first string is empty, as for every nested object in this file.
                /// </summary>
                public SpecialProductPropertiesBusinessObject() : base("", "SpecialProductProperties", "SpecialProductProperties", "9a8986342fee419aa417e9e4a59dc8d3", null)
                {
                    // The child is created before its columns are added, then registered, in the
                    // same order the outer constructor uses.
                    this.DataDictionary = new DataDictionaryBusinessObject();
                    // Two string columns matching the Key and Value getters of the nested
                    // dictionary class.
                    this.DataDictionary.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(string)),
                new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string))});
                    // After this line the section has its child. Its own HeaderText column is
                    // still added afterwards by the parent constructor.
                    this.BusinessObjects.Add(DataDictionary);
                }

                /// <summary>
                /// Reads a column declared by the parent constructor, not by this class.
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        return (string)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true);
                    }
                }

                /// <summary>
                /// Key/value entry type. Classes with the same name are nested in
                /// ArticleNumbersBusinessObject and OperatingConditionsBusinessObject. They are
                /// distinct types with different key strings, so code must name them through their
                /// enclosing class.
                /// </summary>
                public class DataDictionaryBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Empty constructor: the Key and Value columns come from the enclosing
                    /// section's constructor.
                    /// </summary>
                    public DataDictionaryBusinessObject() : base("", "DataDictionary", "DataDictionary", "bf76707e562e4b23bcc3544c3254652f", null)
                    {
                    }

                    /// <summary>
                    /// Key string of one entry, read under "Key".
                    /// </summary>
                    public virtual string Key
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["Key"], typeof(string), true);
                        }
                    }

                    /// <summary>
                    /// Value string of one entry, read under "Value".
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
            /// Leaf section with two string getters and no children. Both of its columns are added
            /// by the parent constructor.
            /// </summary>
            public class TypeDescriptionBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public TypeDescriptionBusinessObject() : base("", "TypeDescription", "TypeDescription", "c8b14e0cebdf46748db9d1b2f3a41a7b", null)
                {
                }

                /// <summary>
                /// The property name differs from the class name, and neither clashes with the
                /// TypeDescription field on the parent.
                /// </summary>
                public virtual string TypeDescription
                {
                    get
                    {
                        return (string)Stimulsoft.Report.StiReport.ChangeType(this["TypeDescription"], typeof(string), true);
                    }
                }

                public virtual string HeaderText
                {
                    get
                    {
                        return (string)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true);
                    }
                }
            }

            /// <summary>
            /// Has the same shape as SpecialProductPropertiesBusinessObject, with its own
            /// dictionary type and key strings.
            /// </summary>
            public class ArticleNumbersBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Created and registered in the constructor below.
                /// </summary>
                public DataDictionaryBusinessObject DataDictionary;

                public ArticleNumbersBusinessObject() : base("", "ArticleNumbers", "ArticleNumbers", "5511595404e040089d544067535468ca", null)
                {
                    // Created, given Key and Value columns, then added, in the same sequence as
                    // the other dictionaries.
                    this.DataDictionary = new DataDictionaryBusinessObject();
                    this.DataDictionary.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(string)),
                new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string))});
                    this.BusinessObjects.Add(DataDictionary);
                }

                /// <summary>
                /// Header string whose column is declared by the parent constructor.
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        return (string)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true);
                    }
                }

                /// <summary>
                /// A separate Key/Value entry type. Its structure is identical to the one under
                /// SpecialProductProperties, but it is not interchangeable with it.
                /// </summary>
                public class DataDictionaryBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public DataDictionaryBusinessObject() : base("", "DataDictionary", "DataDictionary", "3492cc94f8994ad18abde40a65b7eb97", null)
                    {
                    }

                    /// <summary>
                    /// Read under "Key", matching the column added by ArticleNumbersBusinessObject.
                    /// </summary>
                    public virtual string Key
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["Key"], typeof(string), true);
                        }
                    }

                    /// <summary>
                    /// Read under "Value"; null passes through the string cast unchanged.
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
            /// Leaf section pairing an icon and a header. The parent declares both columns.
            /// </summary>
            public class OverallStateBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public OverallStateBusinessObject() : base("", "OverallState", "OverallState", "df6cf1f415b643a4b9dbc83c2d541e68", null)
                {
                }

                /// <summary>
                /// Icon bytes returned as stored; nothing here decodes them.
                /// </summary>
                public virtual byte[] StateIcon
                {
                    get
                    {
                        return (byte[])Stimulsoft.Report.StiReport.ChangeType(this["StateIcon"], typeof(byte[]), true);
                    }
                }

                /// <summary>
                /// Header string read under "HeaderText".
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        return (string)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true);
                    }
                }
            }

            /// <summary>
            /// Section with a bool flag and a DataRows child. The parent adds the flag and header
            /// columns, and this constructor adds the row columns.
            /// </summary>
            public class CatalogDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Assigned in the constructor below and registered there.
                /// </summary>
                public DataRowsBusinessObject DataRows;

                public CatalogDataBusinessObject() : base("", "CatalogData", "CatalogData", "cacef9bf19d7442781f2b25f103e5c53", null)
                {
                    // Created before its four columns are added.
                    this.DataRows = new DataRowsBusinessObject();
                    // All four row columns are strings, including Value and DeratedValue, so any
                    // numbers arrive here as text.
                    this.DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string)),
                new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(string)),
                new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string)),
                new Stimulsoft.Report.Dictionary.StiDataColumn("DeratedValue", "DeratedValue", "DeratedValue", typeof(string))});
                    // Registered only after its columns are in place.
                    this.BusinessObjects.Add(DataRows);
                }

                /// <summary>
                /// Unboxed with (bool), so a missing or non-bool value makes this getter throw
                /// rather than return false.
                /// </summary>
                public virtual bool HasDeratedValues
                {
                    get
                    {
                        return (bool)Stimulsoft.Report.StiReport.ChangeType(this["HasDeratedValues"], typeof(bool), true);
                    }
                }

                /// <summary>
                /// Header string read under "HeaderText".
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        return (string)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true);
                    }
                }

                /// <summary>
                /// Row type with four string getters. Its columns are declared by
                /// CatalogDataBusinessObject.
                /// </summary>
                public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public DataRowsBusinessObject() : base("", "DataRows", "DataRows", "501ba117dd2f4f4b89467cce1432cafd", null)
                    {
                    }

                    /// <summary>
                    /// Name of a row, read under "Name".
                    /// </summary>
                    public virtual string Name
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(string), true);
                        }
                    }

                    /// <summary>
                    /// Symbol string, read and returned as text.
                    /// </summary>
                    public virtual string Symbol
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["Symbol"], typeof(string), true);
                        }
                    }

                    /// <summary>
                    /// Value is text here; no numeric parsing takes place.
                    /// </summary>
                    public virtual string Value
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["Value"], typeof(string), true);
                        }
                    }

                    /// <summary>
                    /// Read independently of HasDeratedValues; the flag does not gate this getter.
                    /// </summary>
                    public virtual string DeratedValue
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["DeratedValue"], typeof(string), true);
                        }
                    }
                }
            }

            /// <summary>
            /// Section whose dictionary child is the deepest object in this file, with three
            /// further children of its own.
            /// </summary>
            public class OperatingConditionsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// This type is the dictionary nested in this class, not the one under
                /// SpecialProductProperties or ArticleNumbers.
                /// </summary>
                public DataDictionaryBusinessObject DataDictionary;

                /// <summary>
                /// Creates the dictionary, which in turn creates Comparer, Keys and Values.
                /// </summary>
                public OperatingConditionsBusinessObject() : base("", "OperatingConditions", "OperatingConditions", "9ad7e0cc956749feb72eb2afbe862645", null)
                {
                    // The dictionary's own constructor has already built its three children by the
                    // time its columns are added.
                    this.DataDictionary = new DataDictionaryBusinessObject();
                    // Four columns: an int Count and three strings. They match the four getters of
                    // the nested dictionary class.
                    this.DataDictionary.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int)),
                new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(string)),
                new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(string)),
                new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string))});
                    // Added once its columns and subtree are complete.
                    this.BusinessObjects.Add(DataDictionary);
                }

                /// <summary>
                /// Header string whose column is declared by the parent constructor.
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        return (string)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true);
                    }
                }

                /// <summary>
                /// Dictionary-shaped object that holds three child objects, declares four getters,
                /// and has its columns set by OperatingConditionsBusinessObject.
                /// </summary>
                public class DataDictionaryBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Child with no columns, registered in the constructor below.
                    /// </summary>
                    public ComparerBusinessObject Comparer;

                    /// <summary>
                    /// Child with Count and Data columns.
                    /// </summary>
                    public KeysBusinessObject Keys;

                    /// <summary>
                    /// Child with the same two columns as Keys.
                    /// </summary>
                    public ValuesBusinessObject Values;

                    /// <summary>
                    /// Builds the children in the order Comparer, Keys, Values, and each one is
                    /// added right after its columns.
                    /// </summary>
                    public DataDictionaryBusinessObject() : base("", "DataDictionary", "DataDictionary", "fb8a104244c846508e1760ca87aa51f3", null)
                    {
                        // Comparer is registered without any AddRange call, so it has no columns.
                        this.Comparer = new ComparerBusinessObject();
                        this.BusinessObjects.Add(Comparer);
                        this.Keys = new KeysBusinessObject();
                        // An int Count and a string Data, matching the two getters of
                        // KeysBusinessObject.
                        this.Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int)),
                new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string))});
                        // Added second, after Comparer.
                        this.BusinessObjects.Add(Keys);
                        this.Values = new ValuesBusinessObject();
                        // The same column set as Keys, declared separately on a separate type.
                        this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int)),
                new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string))});
                        // Added last, after Comparer and Keys.
                        this.BusinessObjects.Add(Values);
                    }

                    /// <summary>
                    /// Unboxed with (int), so a null or a non-int result from ChangeType makes this
                    /// getter throw.
                    /// </summary>
                    public virtual int Count
                    {
                        get
                        {
                            return (int)Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true);
                        }
                    }

                    /// <summary>
                    /// Read under "Item", a column declared by the enclosing section's constructor.
                    /// </summary>
                    public virtual string Item
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["Item"], typeof(string), true);
                        }
                    }

                    /// <summary>
                    /// Key string, read under "Key".
                    /// </summary>
                    public virtual string Key
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["Key"], typeof(string), true);
                        }
                    }

                    /// <summary>
                    /// Value string, read under "Value".
                    /// </summary>
                    public virtual string Value
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["Value"], typeof(string), true);
                        }
                    }

                    /// <summary>
                    /// Declares no getters. Only its name and key string set it apart, and no
                    /// columns are ever added to it.
                    /// </summary>
                    public class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        /// <summary>
                        /// Same empty-first-string constructor pattern as the other nested objects.
                        /// </summary>
                        public ComparerBusinessObject() : base("", "Comparer", "Comparer", "eca0385caf584678bc3bc1e0168ef0c7", null)
                        {
                        }
                    }

                    /// <summary>
                    /// Two getters whose columns are added by the enclosing dictionary's
                    /// constructor.
                    /// </summary>
                    public class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public KeysBusinessObject() : base("", "Keys", "Keys", "7851de11a7b342179b4d1ca7c0469c15", null)
                        {
                        }

                        /// <summary>
                        /// Unboxed with (int), so it has the same null and type rules as the
                        /// dictionary's own Count.
                        /// </summary>
                        public virtual int Count
                        {
                            get
                            {
                                return (int)Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true);
                            }
                        }

                        /// <summary>
                        /// Data is read and returned as text.
                        /// </summary>
                        public virtual string Data
                        {
                            get
                            {
                                return (string)Stimulsoft.Report.StiReport.ChangeType(this["Data"], typeof(string), true);
                            }
                        }
                    }

                    /// <summary>
                    /// Identical in shape to KeysBusinessObject, but a separate type with its own
                    /// key string.
                    /// </summary>
                    public class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public ValuesBusinessObject() : base("", "Values", "Values", "4a8501a74fd64041a4bdacaf1d001c67", null)
                        {
                        }

                        /// <summary>
                        /// Read under "Count" and unboxed to int.
                        /// </summary>
                        public virtual int Count
                        {
                            get
                            {
                                return (int)Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true);
                            }
                        }

                        /// <summary>
                        /// Data is read and returned as text.
                        /// </summary>
                        public virtual string Data
                        {
                            get
                            {
                                return (string)Stimulsoft.Report.StiReport.ChangeType(this["Data"], typeof(string), true);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Section with a header and an option list. The list's five columns are declared here,
            /// and the header column by the parent.
            /// </summary>
            public class DetailsAndOptionsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Created and registered in the constructor below.
                /// </summary>
                public OptionWMlfbsBusinessObject OptionWMlfbs;

                /// <summary>
                /// Builds the OptionWMlfbs child before returning to the parent constructor.
                /// </summary>
                public DetailsAndOptionsBusinessObject() : base("", "DetailsAndOptions", "DetailsAndOptions", "b735744b51c847308e19304f82767f23", null)
                {
                    // Created with an empty constructor, so the columns below are its only ones.
                    this.OptionWMlfbs = new OptionWMlfbsBusinessObject();
                    // Five string columns, matching the five getters of
                    // OptionWMlfbsBusinessObject.
                    this.OptionWMlfbs.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                new Stimulsoft.Report.Dictionary.StiDataColumn("CollectionName", "CollectionName", "CollectionName", typeof(string)),
                new Stimulsoft.Report.Dictionary.StiDataColumn("GroupName", "GroupName", "GroupName", typeof(string)),
                new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string)),
                new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string)),
                new Stimulsoft.Report.Dictionary.StiDataColumn("Mlfb", "Mlfb", "Mlfb", typeof(string))});
                    // Added after its columns, in the order used throughout the file.
                    this.BusinessObjects.Add(OptionWMlfbs);
                }

                /// <summary>
                /// Header string read under "HeaderText".
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        return (string)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true);
                    }
                }

                /// <summary>
                /// Row type with five string getters. Its columns come from
                /// DetailsAndOptionsBusinessObject.
                /// </summary>
                public class OptionWMlfbsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public OptionWMlfbsBusinessObject() : base("", "OptionWMlfbs", "OptionWMlfbs", "228fabd1ef304ad19d0a4a5b5215392d", null)
                    {
                    }

                    /// <summary>
                    /// Read under "CollectionName".
                    /// </summary>
                    public virtual string CollectionName
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["CollectionName"], typeof(string), true);
                        }
                    }

                    /// <summary>
                    /// A separate key from GroupName in GeneralLabels, because each object reads
                    /// only its own values.
                    /// </summary>
                    public virtual string GroupName
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["GroupName"], typeof(string), true);
                        }
                    }

                    /// <summary>
                    /// Read under "Name".
                    /// </summary>
                    public virtual string Name
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(string), true);
                        }
                    }

                    /// <summary>
                    /// Read under "Value" and returned as text.
                    /// </summary>
                    public virtual string Value
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["Value"], typeof(string), true);
                        }
                    }

                    /// <summary>
                    /// Read under "Mlfb"; the getter name and the key string are identical.
                    /// </summary>
                    public virtual string Mlfb
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["Mlfb"], typeof(string), true);
                        }
                    }
                }
            }

            /// <summary>
            /// Section whose constructor builds a six-column MessageList child. Its DetailsLabel
            /// column is declared by the parent.
            /// </summary>
            public class DeviceStatusMessagesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Created and registered in the constructor below.
                /// </summary>
                public MessageListBusinessObject MessageList;

                /// <summary>
                /// Builds MessageList before returning to the parent constructor.
                /// </summary>
                public DeviceStatusMessagesBusinessObject() : base("", "DeviceStatusMessages", "DeviceStatusMessages", "b417c935483c4e4394c10c2e80365797", null)
                {
                    // Created with an empty constructor, so it has no columns until the AddRange
                    // below.
                    this.MessageList = new MessageListBusinessObject();
                    // Icon is the only byte[] column; the other five, including Created, are
                    // strings.
                    this.MessageList.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                new Stimulsoft.Report.Dictionary.StiDataColumn("Label", "Label", "Label", typeof(string)),
                new Stimulsoft.Report.Dictionary.StiDataColumn("Icon", "Icon", "Icon", typeof(byte[])),
                new Stimulsoft.Report.Dictionary.StiDataColumn("Details", "Details", "Details", typeof(string)),
                new Stimulsoft.Report.Dictionary.StiDataColumn("Type", "Type", "Type", typeof(string)),
                new Stimulsoft.Report.Dictionary.StiDataColumn("Source", "Source", "Source", typeof(string)),
                new Stimulsoft.Report.Dictionary.StiDataColumn("Created", "Created", "Created", typeof(string))});
                    // Added after its columns are in place.
                    this.BusinessObjects.Add(MessageList);
                }

                /// <summary>
                /// The only getter on this section. It is read under "DetailsLabel", not
                /// "HeaderText".
                /// </summary>
                public virtual string DetailsLabel
                {
                    get
                    {
                        return (string)Stimulsoft.Report.StiReport.ChangeType(this["DetailsLabel"], typeof(string), true);
                    }
                }

                /// <summary>
                /// One message row with six getters. Its columns are declared by
                /// DeviceStatusMessagesBusinessObject.
                /// </summary>
                public class MessageListBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public MessageListBusinessObject() : base("", "MessageList", "MessageList", "1ddaf89615764b8f8edb4a8806355d49", null)
                    {
                    }

                    /// <summary>
                    /// Message label, read as text.
                    /// </summary>
                    public virtual string Label
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["Label"], typeof(string), true);
                        }
                    }

                    /// <summary>
                    /// Icon bytes returned as stored; nothing here decodes them.
                    /// </summary>
                    public virtual byte[] Icon
                    {
                        get
                        {
                            return (byte[])Stimulsoft.Report.StiReport.ChangeType(this["Icon"], typeof(byte[]), true);
                        }
                    }

                    /// <summary>
                    /// Details text for one message.
                    /// </summary>
                    public virtual string Details
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["Details"], typeof(string), true);
                        }
                    }

                    /// <summary>
                    /// Type is read as a string; there is no enum conversion here.
                    /// </summary>
                    public virtual string Type
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["Type"], typeof(string), true);
                        }
                    }

                    /// <summary>
                    /// Source string, read under "Source".
                    /// </summary>
                    public virtual string Source
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["Source"], typeof(string), true);
                        }
                    }

                    /// <summary>
                    /// Created is declared and read as a string, so no date parsing happens here.
                    /// </summary>
                    public virtual string Created
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["Created"], typeof(string), true);
                        }
                    }
                }
            }

            public partial class UtilizationBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Like the other sections, this class keeps its child objects in public fields for
                /// typed access.
                /// </summary>
                public DataListBusinessObject DataList;

                /// <summary>
                /// This DataRows field is declared on UtilizationBusinessObject, separately from
                /// the one on CatalogDataBusinessObject.
                /// </summary>
                public DataRowsBusinessObject DataRows;
            }
        }
    }
    #endregion StiBusinessObjects
}
