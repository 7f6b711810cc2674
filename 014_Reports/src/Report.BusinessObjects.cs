/*
 * Defines the typed data schema that a Stimulsoft report binds to, as business object classes
 * nested inside the partial Report class. Each property reads one named field of the object's
 * current data through the base indexer and converts it with StiReport.ChangeType to the declared
 * type. The rotary-motor object builds its own tree in its constructor. For each section it
 * creates the child, registers that child's columns, and adds it to its BusinessObjects
 * collection. Several sections repeat this one level down for a DataDictionary or DataRows child,
 * so the report can address nested values by path.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace Reports
{
    public partial class Report : Stimulsoft.Report.StiReport
    {   public class DevicePropertiesDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
        {   public DevicePropertiesDataBusinessObject() : 
                    base("DevicePropertiesData", "DevicePropertiesData", "DevicePropertiesData", "85f9d627cb4f44d3ae76cb65f97de60b", null)
            {
            }
    
            /// <summary>
            /// Reads the HeaderLogoBytes field of the current data item and casts the converted
            /// value to a byte array. The string key must match the field name exactly, because the
            /// indexer looks fields up by that name.
            /// </summary>
            public virtual byte[] HeaderLogoBytes
            {
                get
                {
                    // ChangeType gets the target type as an argument, so the cast right after it
                    // only changes the static type of what was converted.
                    return (byte[])(StiReport.ChangeType(this["HeaderLogoBytes"], typeof(byte[]), true));
                }
            }
    
            /// <summary>
            /// Same lookup pattern as HeaderLogoBytes, but converting the IdentifiableText field to
            /// a string.
            /// </summary>
            public virtual string IdentifiableText
            {
                get
                {
                    return (string)(StiReport.ChangeType(this["IdentifiableText"], typeof(string), true));
                }
            }
    
        }
    
        /// <summary>
        /// A top-level object like DevicePropertiesData that holds a single logo image as raw bytes
        /// and declares no children.
        /// </summary>
        public class LogoDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
        {
            
            /// <summary>
            /// Top-level objects pass their name as the first three base arguments. The nested
            /// objects further down pass an empty string first, followed by their name twice.
            /// </summary>
            public LogoDataBusinessObject() : 
                    base("LogoData", "LogoData", "LogoData", "aef10413cd78435282c6647b590934ce", null)
            {
            }
    
            /// <summary>
            /// Returns the Logo field converted to a byte array.
            /// </summary>
            public virtual byte[] Logo
            {
                get
                {
                    // Whatever ChangeType yields is cast to byte[], so the field must convert to a
                    // byte array for this getter to succeed.
                    return (byte[])(StiReport.ChangeType(this["Logo"], typeof(byte[]), true));
                }
            }
    
        }
    
        public partial class RotaryMotorDevicePropertiesDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
        {
            
            /// <summary>
            /// Each section field is assigned once in the constructor below, and that same instance
            /// is then added to BusinessObjects. The field and the collection entry are therefore
            /// one object, and a change to either one's columns shows in both.
            /// </summary>
            public GeneralLabelsBusinessObject GeneralLabels;

            /// <summary>
            /// Gets a DataDictionary child of its own in its nested constructor, so the report can
            /// reach it as a two-level path below this object.
            /// </summary>
            public SpecialProductPropertiesBusinessObject SpecialProductProperties;

            /// <summary>
            /// Unlike most sections, this one registers a second string column, TypeDescription, in
            /// front of HeaderText.
            /// </summary>
            public TypeDescriptionBusinessObject TypeDescription;

            /// <summary>
            /// Shares the header-plus-Key/Value-dictionary layout of SpecialProductProperties, but
            /// through its own nested class.
            /// </summary>
            public ArticleNumbersBusinessObject ArticleNumbers;

            /// <summary>
            /// The only section whose columns include a byte-array StateIcon next to its header.
            /// </summary>
            public OverallStateBusinessObject OverallState;

            /// <summary>
            /// Holds two children, DataRows and DataDictionary, plus the HasDeratedValues flag
            /// registered as a bool column.
            /// </summary>
            public CatalogDataBusinessObject CatalogData;

            /// <summary>
            /// Its nested DataDictionary registers four columns instead of the Key/Value pair used
            /// by the other dictionaries.
            /// </summary>
            public OperatingConditionsBusinessObject OperatingConditions;

            public DetailsAndOptionsBusinessObject DetailsAndOptions;

            public DeviceStatusMessagesBusinessObject DeviceStatusMessages;

            /// <summary>
            /// Like most of the following sections, it gets only a HeaderText column from the
            /// constructor.
            /// </summary>
            public DeratedDataValuesBusinessObject DeratedDataValues;

            /// <summary>
            /// Registers a byte-array Chart column, two strings and a HasChart bool, which makes it
            /// the widest section after GeneralLabels.
            /// </summary>
            public ChartDataBusinessObject ChartData;

            public InertiaRatioDataBusinessObject InertiaRatioData;

            public MotorUtilizationBusinessObject MotorUtilization;

            public GearboxUtilizationBusinessObject GearboxUtilization;

            public MotorPeakValuesBusinessObject MotorPeakValues;

            public MotorEffectiveValuesBusinessObject MotorEffectiveValues;

            public UtilizationBusinessObject Utilization;

            public ArticleDataBusinessObject ArticleData;

            public MotorSpeedDataBusinessObject MotorSpeedData;

            public MechanicalBrakeCatalogDataValuesBusinessObject MechanicalBrakeCatalogDataValues;

            public MechanicalBrakeSuitabilityValuesBusinessObject MechanicalBrakeSuitabilityValues;
            
            /// <summary>
            /// Builds the full section tree in one fixed order. For each section it creates the
            /// object, adds its column definitions, and then appends it to BusinessObjects, so the
            /// collection ends up in the same order as the statements. There are twenty-one
            /// sections in total. Every column passes its name three times plus a CLR type, which
            /// is how the report learns each field's type before any data arrives.
            /// </summary>
            public RotaryMotorDevicePropertiesDataBusinessObject() : 
                    base("RotaryMotorDevicePropertiesData", "RotaryMotorDevicePropertiesData", "RotaryMotorDevicePropertiesData", "0e4b0f46bce54a0aa2292274f1f4d53c", null)
            {   
                // Columns are attached before the object goes into the collection, so the child is
                // already fully described when it is registered.
                GeneralLabels = new GeneralLabelsBusinessObject();
                // Nine string columns. Their names match one for one the nine properties of
                // GeneralLabelsBusinessObject, and that match is what lets the typed getters and
                // the report's column lookups see the same fields.
                GeneralLabels.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {new Stimulsoft.Report.Dictionary.StiDataColumn("GroupName", "GroupName", "GroupName", typeof(string)), new Stimulsoft.Report.Dictionary.StiDataColumn("DeviceName", "DeviceName", "DeviceName", typeof(string)), new Stimulsoft.Report.Dictionary.StiDataColumn("DeviceNameText", "DeviceNameText", "DeviceNameText", typeof(string)), new Stimulsoft.Report.Dictionary.StiDataColumn("SpecialProductPropertiesText", "SpecialProductPropertiesText", "SpecialProductPropertiesText", typeof(string)), new Stimulsoft.Report.Dictionary.StiDataColumn("DetailedInformationText", "DetailedInformationText", "DetailedInformationText", typeof(string)), new Stimulsoft.Report.Dictionary.StiDataColumn("MessagesText", "MessagesText", "MessagesText", typeof(string)), new Stimulsoft.Report.Dictionary.StiDataColumn("MotorCharacteristicsText", "MotorCharacteristicsText", "MotorCharacteristicsText", typeof(string)), new Stimulsoft.Report.Dictionary.StiDataColumn("MechanicalBrakeText", "MechanicalBrakeText", "MechanicalBrakeText", typeof(string)), new Stimulsoft.Report.Dictionary.StiDataColumn("MotorCharacteristicText", "MotorCharacteristicText", "MotorCharacteristicText", typeof(string))});
                // Adding to this.BusinessObjects is what nests the section under
                // RotaryMotorDevicePropertiesData. Without this call the field would still exist,
                // but the section would not take part in the object tree.
                this.BusinessObjects.Add(GeneralLabels);
                // This constructor registers only HeaderText here. The nested DataDictionary child
                // and its Key/Value columns are created inside
                // SpecialProductPropertiesBusinessObject's own constructor.
                SpecialProductProperties = new SpecialProductPropertiesBusinessObject();
                SpecialProductProperties.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                this.BusinessObjects.Add(SpecialProductProperties);
                TypeDescription = new TypeDescriptionBusinessObject();
                // Two string columns, in the order TypeDescription then HeaderText, mirroring the
                // two getters of the nested class.
                TypeDescription.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {new Stimulsoft.Report.Dictionary.StiDataColumn("TypeDescription", "TypeDescription", "TypeDescription", typeof(string)), new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                this.BusinessObjects.Add(TypeDescription);
                ArticleNumbers = new ArticleNumbersBusinessObject();
                ArticleNumbers.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                this.BusinessObjects.Add(ArticleNumbers);
                OverallState = new OverallStateBusinessObject();
                // StateIcon is declared as typeof(byte[]), so the report treats it as binary data
                // rather than text. This matches the byte-array getter in
                // OverallStateBusinessObject.
                OverallState.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {new Stimulsoft.Report.Dictionary.StiDataColumn("StateIcon", "StateIcon", "StateIcon", typeof(byte[])), new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                this.BusinessObjects.Add(OverallState);
                CatalogData = new CatalogDataBusinessObject();
                // HasDeratedValues is typed bool. The DataRows child created later by
                // CatalogDataBusinessObject carries both a Value and a DeratedValue string per
                // row, and this flag sits one level above them.
                CatalogData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {new Stimulsoft.Report.Dictionary.StiDataColumn("HasDeratedValues", "HasDeratedValues", "HasDeratedValues", typeof(bool)), new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                this.BusinessObjects.Add(CatalogData);
                OperatingConditions = new OperatingConditionsBusinessObject();
                OperatingConditions.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                this.BusinessObjects.Add(OperatingConditions);
                DetailsAndOptions = new DetailsAndOptionsBusinessObject();
                DetailsAndOptions.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                this.BusinessObjects.Add(DetailsAndOptions);
                DeviceStatusMessages = new DeviceStatusMessagesBusinessObject();
                DeviceStatusMessages.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {new Stimulsoft.Report.Dictionary.StiDataColumn("DetailsLabel", "DetailsLabel", "DetailsLabel", typeof(string))});
                this.BusinessObjects.Add(DeviceStatusMessages);
                DeratedDataValues = new DeratedDataValuesBusinessObject();
                DeratedDataValues.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                this.BusinessObjects.Add(DeratedDataValues);
                ChartData = new ChartDataBusinessObject();
                // Four columns of three types: Chart as byte[], HeaderText and MechanicName as
                // string, and HasChart as bool. The nested class shown here declares no matching
                // getters for them.
                ChartData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {new Stimulsoft.Report.Dictionary.StiDataColumn("Chart", "Chart", "Chart", typeof(byte[])), new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string)), new Stimulsoft.Report.Dictionary.StiDataColumn("MechanicName", "MechanicName", "MechanicName", typeof(string)), new Stimulsoft.Report.Dictionary.StiDataColumn("HasChart", "HasChart", "HasChart", typeof(bool))});
                this.BusinessObjects.Add(ChartData);
                InertiaRatioData = new InertiaRatioDataBusinessObject();
                // From here to the end, every section registers exactly one HeaderText string
                // column and nothing else at this level.
                InertiaRatioData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                this.BusinessObjects.Add(InertiaRatioData);
                MotorUtilization = new MotorUtilizationBusinessObject();
                MotorUtilization.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                this.BusinessObjects.Add(MotorUtilization);
                GearboxUtilization = new GearboxUtilizationBusinessObject();
                GearboxUtilization.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                this.BusinessObjects.Add(GearboxUtilization);
                MotorPeakValues = new MotorPeakValuesBusinessObject();
                MotorPeakValues.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                this.BusinessObjects.Add(MotorPeakValues);
                MotorEffectiveValues = new MotorEffectiveValuesBusinessObject();
                MotorEffectiveValues.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                this.BusinessObjects.Add(MotorEffectiveValues);
                Utilization = new UtilizationBusinessObject();
                Utilization.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                this.BusinessObjects.Add(Utilization);
                ArticleData = new ArticleDataBusinessObject();
                ArticleData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                this.BusinessObjects.Add(ArticleData);
                MotorSpeedData = new MotorSpeedDataBusinessObject();
                MotorSpeedData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                this.BusinessObjects.Add(MotorSpeedData);
                MechanicalBrakeCatalogDataValues = new MechanicalBrakeCatalogDataValuesBusinessObject();
                MechanicalBrakeCatalogDataValues.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                this.BusinessObjects.Add(MechanicalBrakeCatalogDataValues);
                MechanicalBrakeSuitabilityValues = new MechanicalBrakeSuitabilityValuesBusinessObject();
                MechanicalBrakeSuitabilityValues.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                // The final add. MechanicalBrakeSuitabilityValues therefore becomes the last entry
                // in BusinessObjects, after MechanicalBrakeCatalogDataValues.
                this.BusinessObjects.Add(MechanicalBrakeSuitabilityValues);
            }
    
            /// <summary>
            /// Reads IsFilled from this object's own data and casts the converted value to bool.
            /// The cast unboxes, so it needs ChangeType to return an actual bool and not null.
            /// </summary>
            public virtual bool IsFilled
            {
                get
                {
                    return (bool)(StiReport.ChangeType(this["IsFilled"], typeof(bool), true));
                }
            }
    
            /// <summary>
            /// Typed view over the nine label strings registered by the parent constructor. It has
            /// no children of its own and declares its constructor on the same line as the class.
            /// </summary>
            public class GeneralLabelsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {   public GeneralLabelsBusinessObject() : 
                        base("", "GeneralLabels", "GeneralLabels", "1e32bc0782c34c23920f5f6b5c444610", null)
                {
                }
        
                /// <summary>
                /// Each getter here follows one pattern: index by the property's own name, convert
                /// to string, cast. Renaming a property without renaming its string key would leave
                /// the two out of step.
                /// </summary>
                public virtual string GroupName
                {
                    get
                    {
                        return (string)(StiReport.ChangeType(this["GroupName"], typeof(string), true));
                    }
                }
                public virtual string DeviceName
                {
                    get
                    {
                        return (string)(StiReport.ChangeType(this["DeviceName"], typeof(string), true));
                    }
                }
                /// <summary>
                /// DeviceNameText and DeviceName are separate columns, each with its own getter, so
                /// each reads its own field.
                /// </summary>
                public virtual string DeviceNameText
                {
                    get
                    {
                        return (string)(StiReport.ChangeType(this["DeviceNameText"], typeof(string), true));
                    }
                }
                public virtual string SpecialProductPropertiesText
                {
                    get
                    {
                        return (string)(StiReport.ChangeType(this["SpecialProductPropertiesText"], typeof(string), true));
                    }
                }
                public virtual string DetailedInformationText
                {
                    get
                    {
                        return (string)(StiReport.ChangeType(this["DetailedInformationText"], typeof(string), true));
                    }
                }
                public virtual string MessagesText
                {
                    get
                    {
                        return (string)(StiReport.ChangeType(this["MessagesText"], typeof(string), true));
                    }
                }
                /// <summary>
                /// MotorCharacteristicsText and MotorCharacteristicText below are two distinct keys
                /// that differ by one letter. Each getter reads only the field spelled exactly like
                /// its key.
                /// </summary>
                public virtual string MotorCharacteristicsText
                {
                    get
                    {
                        return (string)(StiReport.ChangeType(this["MotorCharacteristicsText"], typeof(string), true));
                    }
                }
                public virtual string MechanicalBrakeText
                {
                    get
                    {
                        return (string)(StiReport.ChangeType(this["MechanicalBrakeText"], typeof(string), true));
                    }
                }
                /// <summary>
                /// The last of the nine getters, matching the ninth column in the parent's AddRange
                /// call.
                /// </summary>
                public virtual string MotorCharacteristicText
                {
                    get
                    {
                        return (string)(StiReport.ChangeType(this["MotorCharacteristicText"], typeof(string), true));
                    }
                }
        
            }
    
            /// <summary>
            /// A section with a HeaderText and one nested Key/Value dictionary that it builds
            /// itself, instead of relying on the parent constructor.
            /// </summary>
            public class SpecialProductPropertiesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Assigned in the constructor below and then added to this object's
                /// BusinessObjects, giving the path SpecialProductProperties.DataDictionary.
                /// </summary>
                public DataDictionaryBusinessObject DataDictionary;
                /// <summary>
                /// The base call runs before the body, so the base object is fully initialized
                /// before the child collection is touched.
                /// </summary>
                public SpecialProductPropertiesBusinessObject() : 
                        base("", "SpecialProductProperties", "SpecialProductProperties", "9a8986342fee419aa417e9e4a59dc8d3", null)
                {
                    DataDictionary = new DataDictionaryBusinessObject();
                    // Two string columns, Key and Value. They match the getters of the nested
                    // DataDictionaryBusinessObject below.
                    DataDictionary.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(string)), new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string))});
                    this.BusinessObjects.Add(DataDictionary);
                }
        
                public virtual string HeaderText
                {
                    get
                    {
                        return (string)(StiReport.ChangeType(this["HeaderText"], typeof(string), true));
                    }
                }
        
                /// <summary>
                /// A nested class that shares its simple name with the dictionaries in
                /// ArticleNumbers and CatalogData. Each is a separate type scoped to its own parent
                /// class, with a different identifier string in its base call.
                /// </summary>
                public class DataDictionaryBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {   public DataDictionaryBusinessObject() : 
                            base("", "DataDictionary", "DataDictionary", "c53ffdb7309d4d15a121148f4986d177", null)
                    {
                    }
            
                    /// <summary>
                    /// Reads the Key field of the current dictionary entry as a string.
                    /// </summary>
                    public virtual string Key
                    {
                        get
                        {
                            return (string)(StiReport.ChangeType(this["Key"], typeof(string), true));
                        }
                    }
                    /// <summary>
                    /// Reads the Value field paired with Key. Both are strings, so any numeric
                    /// value reaches the report as text.
                    /// </summary>
                    public virtual string Value
                    {
                        get
                        {
                            return (string)(StiReport.ChangeType(this["Value"], typeof(string), true));
                        }
                    }
            
                }
            }
    
            /// <summary>
            /// Carries two strings and no children. Because the property shares its name with the
            /// section, the report path TypeDescription.TypeDescription refers to the property
            /// inside it.
            /// </summary>
            public class TypeDescriptionBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public TypeDescriptionBusinessObject() : 
                        base("", "TypeDescription", "TypeDescription", "c8b14e0cebdf46748db9d1b2f3a41a7b", null)
                {
                }
        
                /// <summary>
                /// Indexes the field TypeDescription on this object, not on the parent, because the
                /// indexer belongs to the instance it is called on.
                /// </summary>
                public virtual string TypeDescription
                {
                    get
                    {
                        return (string)(StiReport.ChangeType(this["TypeDescription"], typeof(string), true));
                    }
                }
                public virtual string HeaderText
                {
                    get
                    {
                        return (string)(StiReport.ChangeType(this["HeaderText"], typeof(string), true));
                    }
                }
        
            }
    
            /// <summary>
            /// Built exactly like SpecialProductProperties: a HeaderText column on the parent plus
            /// a Key/Value dictionary child created in its own constructor.
            /// </summary>
            public class ArticleNumbersBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public DataDictionaryBusinessObject DataDictionary;
                public ArticleNumbersBusinessObject() : 
                        base("", "ArticleNumbers", "ArticleNumbers", "5511595404e040089d544067535468ca", null)
                {
                    // A fresh dictionary instance per ArticleNumbers object. Each section instance
                    // therefore owns its child and never shares it with another section.
                    DataDictionary = new DataDictionaryBusinessObject();
                    DataDictionary.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(string)), new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string))});
                    this.BusinessObjects.Add(DataDictionary);
                }
        
                public virtual string HeaderText
                {
                    get
                    {
                        return (string)(StiReport.ChangeType(this["HeaderText"], typeof(string), true));
                    }
                }
        
                /// <summary>
                /// Same columns and getters as the SpecialProductProperties dictionary, but a
                /// distinct type and identifier, so the two are not interchangeable.
                /// </summary>
                public class DataDictionaryBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {   public DataDictionaryBusinessObject() : 
                            base("", "DataDictionary", "DataDictionary", "c452547184bd4f90a0ad14e68b87c3cc", null)
                    {
                    }
            
                    public virtual string Key
                    {
                        get
                        {
                            return (string)(StiReport.ChangeType(this["Key"], typeof(string), true));
                        }
                    }
                    public virtual string Value
                    {
                        get
                        {
                            return (string)(StiReport.ChangeType(this["Value"], typeof(string), true));
                        }
                    }
            
                }
            }
    
            /// <summary>
            /// Pairs a binary StateIcon with a HeaderText string and declares no children.
            /// </summary>
            public class OverallStateBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public OverallStateBusinessObject() : 
                        base("", "OverallState", "OverallState", "df6cf1f415b643a4b9dbc83c2d541e68", null)
                {
                }
        
                /// <summary>
                /// Converts the StateIcon field to a byte array. This lines up with the
                /// typeof(byte[]) column the parent constructor registered for it.
                /// </summary>
                public virtual byte[] StateIcon
                {
                    get
                    {
                        return (byte[])(StiReport.ChangeType(this["StateIcon"], typeof(byte[]), true));
                    }
                }
                public virtual string HeaderText
                {
                    get
                    {
                        return (string)(StiReport.ChangeType(this["HeaderText"], typeof(string), true));
                    }
                }
        
            }
    
            /// <summary>
            /// The only section here with two children. DataRows carries tabular rows, and
            /// DataDictionary carries key/value pairs.
            /// </summary>
            public class CatalogDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Created first in the constructor, so it precedes DataDictionary in this object's
                /// BusinessObjects.
                /// </summary>
                public DataRowsBusinessObject DataRows;
                public DataDictionaryBusinessObject DataDictionary;
                public CatalogDataBusinessObject() : 
                        base("", "CatalogData", "CatalogData", "cacef9bf19d7442781f2b25f103e5c53", null)
                {
                    DataRows = new DataRowsBusinessObject();
                    // Four string columns per row: Name, Symbol, Value and DeratedValue. For
                    // example, a row could hold a name, its unit symbol, a catalog value and an
                    // adjusted value, all as preformatted text.
                    DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string)), new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(string)), new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string)), new Stimulsoft.Report.Dictionary.StiDataColumn("DeratedValue", "DeratedValue", "DeratedValue", typeof(string))});
                    this.BusinessObjects.Add(DataRows);
                    DataDictionary = new DataDictionaryBusinessObject();
                    DataDictionary.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(string)), new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string))});
                    this.BusinessObjects.Add(DataDictionary);
                }
        
                /// <summary>
                /// Reads the HasDeratedValues field as a bool. As with IsFilled, the unboxing cast
                /// needs a non-null converted value.
                /// </summary>
                public virtual bool HasDeratedValues
                {
                    get
                    {
                        return (bool)(StiReport.ChangeType(this["HasDeratedValues"], typeof(bool), true));
                    }
                }
                public virtual string HeaderText
                {
                    get
                    {
                        return (string)(StiReport.ChangeType(this["HeaderText"], typeof(string), true));
                    }
                }
        
                /// <summary>
                /// A typed row view whose four getters match the four columns registered by
                /// CatalogDataBusinessObject's constructor, in the same order.
                /// </summary>
                public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {   public DataRowsBusinessObject() : 
                            base("", "DataRows", "DataRows", "501ba117dd2f4f4b89467cce1432cafd", null)
                    {
                    }
            
                    public virtual string Name
                    {
                        get
                        {
                            return (string)(StiReport.ChangeType(this["Name"], typeof(string), true));
                        }
                    }
                    public virtual string Symbol
                    {
                        get
                        {
                            return (string)(StiReport.ChangeType(this["Symbol"], typeof(string), true));
                        }
                    }
                    public virtual string Value
                    {
                        get
                        {
                            return (string)(StiReport.ChangeType(this["Value"], typeof(string), true));
                        }
                    }
                    /// <summary>
                    /// DeratedValue is its own column, read independently of Value. The parent's
                    /// HasDeratedValues flag is a separate field, and nothing here ties the two
                    /// together.
                    /// </summary>
                    public virtual string DeratedValue
                    {
                        get
                        {
                            return (string)(StiReport.ChangeType(this["DeratedValue"], typeof(string), true));
                        }
                    }
            
                }
                /// <summary>
                /// The third class named DataDictionaryBusinessObject in this file, nested under
                /// CatalogData and distinct from the other two.
                /// </summary>
                public class DataDictionaryBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {   public DataDictionaryBusinessObject() : 
                            base("", "DataDictionary", "DataDictionary", "cdd3742cd7f24f4f8d06e883291db0d9", null)
                    {
                    }
            
                    public virtual string Key
                    {
                        get
                        {
                            return (string)(StiReport.ChangeType(this["Key"], typeof(string), true));
                        }
                    }
                    public virtual string Value
                    {
                        get
                        {
                            return (string)(StiReport.ChangeType(this["Value"], typeof(string), true));
                        }
                    }
            
                }
            }
    
            public partial class OperatingConditionsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Assigned and registered in the constructor below. Its type is declared as a
                /// partial class further down.
                /// </summary>
                public DataDictionaryBusinessObject DataDictionary;
                public OperatingConditionsBusinessObject() : 
                        base("", "OperatingConditions", "OperatingConditions", "9ad7e0cc956749feb72eb2afbe862645", null)
                {
                    DataDictionary = new DataDictionaryBusinessObject();
                    // Unlike the other dictionaries, it registers four columns: Key and Value as
                    // strings, Count as int and Item as string. Count is the only int column in
                    // the whole schema.
                    DataDictionary.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(string)), new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string)), new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int)), new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(string))});
                    this.BusinessObjects.Add(DataDictionary);
                }
        
                /// <summary>
                /// The HeaderText getter, identical in pattern to those of the other sections.
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        return (string)(StiReport.ChangeType(this["HeaderText"], typeof(string), true));
                    }
                }
        
                public partial class DataDictionaryBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {   public ComparerBusinessObject Comparer;
            
                    /// <summary>
                    /// Keys and Values, like Comparer, are plain fields holding child business
                    /// objects. They are not indexer-backed properties, so they do not read row
                    /// data through ChangeType.
                    /// </summary>
                    public KeysBusinessObject Keys;
            
                    /// <summary>
                    /// Values is typed with its own nested class, separate from the string Value
                    /// column registered for this dictionary by its parent.
                    /// </summary>
                    public ValuesBusinessObject Values;
            
                }
            }
    
        }
    
    }
}
