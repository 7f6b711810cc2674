/*
 * Describes, as a tree of Stimulsoft business objects, the data that a report reads. Two flat
 * top-level sources carry logo bytes and an identifying text. A third top-level source builds
 * twenty-four named child blocks in its constructor and gives each one a typed column list. Every
 * property getter follows one path: it looks up a value by a literal key through the object's
 * indexer, passes it to StiReport.ChangeType with the property's type, and casts the result.
 * Columns and getters are often declared in different places, so the two must be kept in step by
 * their key strings.
 */
using System.Collections;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using StiComponents = Stimulsoft.Report.Components;

using System.Collections.Generic;
namespace Reports
{
    public partial class Report : Stimulsoft.Report.StiReport
    {
        /// <summary>
        /// Top-level data source that holds the page header logo and an identifying text. Its
        /// properties are read-only; values come from the data the report is registered with.
        /// </summary>
        public class DevicePropertiesDataBusinessObject: Stimulsoft.Report.Dictionary.StiBusinessObject
        {
            /// <summary>
            /// Top-level objects pass their name as the first base argument, while nested ones
            /// further down pass an empty string there. Every constructor shown uses a different
            /// identifier string.
            /// </summary>
            public DevicePropertiesDataBusinessObject(): 
                    base("DevicePropertiesData","DevicePropertiesData","DevicePropertiesData","85f9d627cb4f44d3ae76cb65f97de60b",null)
            {
                #region StiBusinessObject.Properties
                #endregion StiBusinessObject.Properties
                #region StiBusinessObject.Constructor
                #endregion StiBusinessObject.Constructor
            }
    
            #region StiBusinessObject.Methods
            #endregion StiBusinessObject.Methods
            #region StiBusinessObject.Events
            #endregion StiBusinessObject.Events
            #region Properties
            /// <summary>
            /// The constructor of this class declares no columns, so HeaderLogoBytes is resolved
            /// only by its key in the supplied data. If the conversion yields null, the reference
            /// cast to byte[] lets it through unchanged, and the bound component receives null.
            /// </summary>
            public virtual byte[] HeaderLogoBytes
            {
                get
                {
                    // The data is returned as the raw image bytes. Converting or resizing the
                    // image is left to whatever component binds this property.
                    return (byte[])StiReport.ChangeType(this["HeaderLogoBytes"],typeof(byte[]),true);
                }
            }
    
            /// <summary>
            /// Follows the same indexer, ChangeType and cast path as HeaderLogoBytes, with string
            /// as the target type. A null result also passes the string cast unchanged, so code
            /// that reads IdentifiableText has to accept null.
            /// </summary>
            public virtual string IdentifiableText
            {
                get
                {
                    return (string)StiReport.ChangeType(this["IdentifiableText"],typeof(string),true);
                }
            }
            #endregion Properties
        }
    
        /// <summary>
        /// Top-level data source holding a single logo image as bytes.
        /// </summary>
        public class LogoDataBusinessObject: Stimulsoft.Report.Dictionary.StiBusinessObject
        {
            /// <summary>
            /// Like DevicePropertiesData, this top-level source passes its own name as the first
            /// base argument and adds no columns or children. Its only content is what the Logo
            /// getter reads by key.
            /// </summary>
            public LogoDataBusinessObject(): 
                    base("LogoData","LogoData","LogoData","aef10413cd78435282c6647b590934ce",null)
            {
                #region StiBusinessObject.Properties
                #endregion StiBusinessObject.Properties
                #region StiBusinessObject.Constructor
                #endregion StiBusinessObject.Constructor
            }
    
            #region StiBusinessObject.Methods
            #endregion StiBusinessObject.Methods
            #region StiBusinessObject.Events
            #endregion StiBusinessObject.Events
            #region Properties
            /// <summary>
            /// The indexer key is the literal string Logo and is not taken from the property name.
            /// Renaming the property leaves the getter reading the key Logo, and changing only the
            /// string changes which entry is read.
            /// </summary>
            public virtual byte[] Logo
            {
                get
                {
                    return (byte[])StiReport.ChangeType(this["Logo"],typeof(byte[]),true);
                }
            }
            #endregion Properties
        }
    
        public partial class MotorOrDriveSystemDevicePropertiesDataBusinessObject: Stimulsoft.Report.Dictionary.StiBusinessObject
        {
            /// <summary>
            /// Each of these public fields refers to the same instance that the constructor adds to
            /// BusinessObjects. If a different object is assigned to a field after construction,
            /// the earlier instance stays in the collection, so the field and the report's tree
            /// then point at different objects.
            /// </summary>
            public GeneralLabelsBusinessObject GeneralLabels;
    
            public ArticleNumbersBusinessObject ArticleNumbers;
    
            public OverallStateBusinessObject OverallState;
    
            public MotorDataBlockUpperRightBusinessObject MotorDataBlockUpperRight;
    
            public ArticleDataBusinessObject ArticleData;
    
            public MotorDataBlockUpperLeftBusinessObject MotorDataBlockUpperLeft;
    
            public MotorDataBlockMiddleLeftBusinessObject MotorDataBlockMiddleLeft;
    
            public MotorDataBlockMiddleRightBusinessObject MotorDataBlockMiddleRight;
    
            public MotorDataBlockLowerLeftBusinessObject MotorDataBlockLowerLeft;
    
            public ConfigurationDetailsAndOptionsBusinessObject ConfigurationDetailsAndOptions;
    
            public ChartDataBusinessObject ChartData;
    
            public MotorOperationPointsBusinessObject MotorOperationPoints;
    
            public GearBoxUtilizationBusinessObject GearBoxUtilization;
    
            public MotorUtilizationBusinessObject MotorUtilization;
    
            public MotorSpeedBusinessObject MotorSpeed;
    
            public MotorInertiaBusinessObject MotorInertia;
    
            public BrakingResistorUtilizationBusinessObject BrakingResistorUtilization;
    
            public BrakingResistorDataBusinessObject BrakingResistorData;
    
            public MechanicalBrakeUtilizationBusinessObject MechanicalBrakeUtilization;
    
            public MotorDataBlockUpperLeft87HzBusinessObject MotorDataBlockUpperLeft87Hz;
    
            public TypeDescriptionBusinessObject TypeDescription;
    
            public MotorCurrentsBusinessObject MotorCurrents;
    
            public DeviceStatusMessagesBusinessObject DeviceStatusMessages;
    
            public SpecialProductPropertiesBusinessObject SpecialProductProperties;
    
            /// <summary>
            /// Builds the whole child tree eagerly, so every nested block exists as soon as this
            /// object is constructed. Each child is created, given its column list, and only then
            /// added to BusinessObjects. A column added to a child after that point would not be
            /// part of the schema set up here.
            /// </summary>
            public MotorOrDriveSystemDevicePropertiesDataBusinessObject() : 
                    base("MotorOrDriveSystemDevicePropertiesData","MotorOrDriveSystemDevicePropertiesData","MotorOrDriveSystemDevicePropertiesData","0e4b0f46bce54a0aa2292274f1f4d53c",null)
            {
                #region StiBusinessObject.Properties
                #endregion StiBusinessObject.Properties
                // The column lists for each child are declared here in the parent rather than in
                // the child's own constructor. Constructing a child class on its own therefore
                // gives it no columns.
                this.GeneralLabels = new GeneralLabelsBusinessObject();
                // The column names must match the keys the child's properties pass to its indexer
                // letter for letter. A column renamed here but not in the property getter leaves
                // that property reading a key that is not declared.
                GeneralLabels.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("GroupName","GroupName","GroupName",typeof(string),null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("DeviceName","DeviceName","DeviceName",typeof(string),null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("DeviceNameText","DeviceNameText","DeviceNameText",typeof(string),null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("SpecialProductPropertiesText","SpecialProductPropertiesText","SpecialProductPropertiesText",typeof(string),null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("DetailedInformationText","DetailedInformationText","DetailedInformationText",typeof(string),null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("MessagesText","MessagesText","MessagesText",typeof(string),null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("MotorCharacteristicsText","MotorCharacteristicsText","MotorCharacteristicsText",typeof(string),null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("MechanicalBrakeText","MechanicalBrakeText","MechanicalBrakeText",typeof(string),null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("MotorCharacteristicText","MotorCharacteristicText","MotorCharacteristicText",typeof(string),null)});
                // Children are added in the same order as their fields are declared, and the
                // designer tree lists them in that order. Reordering the Add calls changes that
                // listing but not the field bindings.
                this.BusinessObjects.Add(GeneralLabels);
                // ArticleNumbers receives only HeaderText from this parent. Its own constructor
                // has already built DataDictionary with Comparer, Keys and Values beneath it, so
                // the columns of that subtree are declared in ArticleNumbersBusinessObject and not
                // here.
                this.ArticleNumbers = new ArticleNumbersBusinessObject();
                ArticleNumbers.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText","HeaderText","HeaderText",typeof(string),null)});
                this.BusinessObjects.Add(ArticleNumbers);
                this.OverallState = new OverallStateBusinessObject();
                // StateIcon is the only byte[] column in this block. It sits next to a plain
                // HeaderText, so a band bound here can show an image and a caption from one row.
                OverallState.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("StateIcon","StateIcon","StateIcon",typeof(byte[]),null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText","HeaderText","HeaderText",typeof(string),null)});
                this.BusinessObjects.Add(OverallState);
                this.MotorDataBlockUpperRight = new MotorDataBlockUpperRightBusinessObject();
                // The four motor data blocks UpperRight, UpperLeft, MiddleLeft and MiddleRight
                // share the HeaderText and HasDeratedValues columns. LowerLeft and UpperLeft87Hz
                // only carry HeaderText, so a template copied from one of the four will not find
                // HasDeratedValues on those two.
                MotorDataBlockUpperRight.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText","HeaderText","HeaderText",typeof(string),null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HasDeratedValues","HasDeratedValues","HasDeratedValues",typeof(bool),null)});
                this.BusinessObjects.Add(MotorDataBlockUpperRight);
                // ArticleData gets one string column, HeaderText, and nothing else is attached to
                // it here. In the child order it sits between MotorDataBlockUpperRight and
                // MotorDataBlockUpperLeft, as fifth of twenty-four.
                this.ArticleData = new ArticleDataBusinessObject();
                ArticleData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText","HeaderText","HeaderText",typeof(string),null)});
                this.BusinessObjects.Add(ArticleData);
                // UpperLeft receives HeaderText and HasDeratedValues in the same order as
                // UpperRight. Each AddRange builds new StiDataColumn instances, so every block
                // owns its own column objects, and editing one block's column does not touch
                // another's.
                this.MotorDataBlockUpperLeft = new MotorDataBlockUpperLeftBusinessObject();
                MotorDataBlockUpperLeft.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText","HeaderText","HeaderText",typeof(string),null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HasDeratedValues","HasDeratedValues","HasDeratedValues",typeof(bool),null)});
                this.BusinessObjects.Add(MotorDataBlockUpperLeft);
                // MiddleLeft is the third block in a row with the HeaderText and HasDeratedValues
                // pair. HasDeratedValues is typed bool, unlike every other column declared in this
                // constructor, which are string or byte[].
                this.MotorDataBlockMiddleLeft = new MotorDataBlockMiddleLeftBusinessObject();
                MotorDataBlockMiddleLeft.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText","HeaderText","HeaderText",typeof(string),null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HasDeratedValues","HasDeratedValues","HasDeratedValues",typeof(bool),null)});
                this.BusinessObjects.Add(MotorDataBlockMiddleLeft);
                // MiddleRight completes the four blocks that carry HasDeratedValues. Across all
                // twenty-four children, these four are the only ones with a bool column.
                this.MotorDataBlockMiddleRight = new MotorDataBlockMiddleRightBusinessObject();
                MotorDataBlockMiddleRight.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText","HeaderText","HeaderText",typeof(string),null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HasDeratedValues","HasDeratedValues","HasDeratedValues",typeof(bool),null)});
                this.BusinessObjects.Add(MotorDataBlockMiddleRight);
                this.MotorDataBlockLowerLeft = new MotorDataBlockLowerLeftBusinessObject();
                MotorDataBlockLowerLeft.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText","HeaderText","HeaderText",typeof(string),null)});
                this.BusinessObjects.Add(MotorDataBlockLowerLeft);
                // ConfigurationDetailsAndOptions gets a single HeaderText column, the same
                // one-column shape that most of the remaining blocks receive.
                this.ConfigurationDetailsAndOptions = new ConfigurationDetailsAndOptionsBusinessObject();
                ConfigurationDetailsAndOptions.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText","HeaderText","HeaderText",typeof(string),null)});
                this.BusinessObjects.Add(ConfigurationDetailsAndOptions);
                // ChartData is the eleventh child. Its Chart column comes before HeaderText, the
                // same image-then-caption order that OverallState uses for StateIcon and
                // HeaderText.
                this.ChartData = new ChartDataBusinessObject();
                // Chart is declared as byte[] like the logos and StateIcon, so chart content
                // reaches the report as raw bytes rather than as a chart component's own data.
                ChartData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Chart","Chart","Chart",typeof(byte[]),null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText","HeaderText","HeaderText",typeof(string),null)});
                this.BusinessObjects.Add(ChartData);
                // From MotorOperationPoints through MechanicalBrakeUtilization, eight blocks
                // follow the same three steps with one HeaderText string column each. When another
                // block of this kind is added, keep the field assignment, the AddRange and the Add
                // together so that the field, the columns and the tree entry stay consistent.
                this.MotorOperationPoints = new MotorOperationPointsBusinessObject();
                MotorOperationPoints.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText","HeaderText","HeaderText",typeof(string),null)});
                this.BusinessObjects.Add(MotorOperationPoints);
                this.GearBoxUtilization = new GearBoxUtilizationBusinessObject();
                GearBoxUtilization.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText","HeaderText","HeaderText",typeof(string),null)});
                this.BusinessObjects.Add(GearBoxUtilization);
                this.MotorUtilization = new MotorUtilizationBusinessObject();
                MotorUtilization.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText","HeaderText","HeaderText",typeof(string),null)});
                this.BusinessObjects.Add(MotorUtilization);
                this.MotorSpeed = new MotorSpeedBusinessObject();
                MotorSpeed.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText","HeaderText","HeaderText",typeof(string),null)});
                this.BusinessObjects.Add(MotorSpeed);
                this.MotorInertia = new MotorInertiaBusinessObject();
                MotorInertia.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText","HeaderText","HeaderText",typeof(string),null)});
                this.BusinessObjects.Add(MotorInertia);
                this.BrakingResistorUtilization = new BrakingResistorUtilizationBusinessObject();
                BrakingResistorUtilization.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText","HeaderText","HeaderText",typeof(string),null)});
                this.BusinessObjects.Add(BrakingResistorUtilization);
                this.BrakingResistorData = new BrakingResistorDataBusinessObject();
                BrakingResistorData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText","HeaderText","HeaderText",typeof(string),null)});
                this.BusinessObjects.Add(BrakingResistorData);
                this.MechanicalBrakeUtilization = new MechanicalBrakeUtilizationBusinessObject();
                MechanicalBrakeUtilization.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText","HeaderText","HeaderText",typeof(string),null)});
                this.BusinessObjects.Add(MechanicalBrakeUtilization);
                // UpperLeft87Hz is created here, after MechanicalBrakeUtilization, which matches
                // where its field is declared; it is not placed next to the other motor data
                // blocks. It gets HeaderText only.
                this.MotorDataBlockUpperLeft87Hz = new MotorDataBlockUpperLeft87HzBusinessObject();
                MotorDataBlockUpperLeft87Hz.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText","HeaderText","HeaderText",typeof(string),null)});
                this.BusinessObjects.Add(MotorDataBlockUpperLeft87Hz);
                this.TypeDescription = new TypeDescriptionBusinessObject();
                // This block has a column with the same name as the block itself, so the data path
                // repeats the word: TypeDescription.TypeDescription. Renaming one of them does not
                // rename the other.
                TypeDescription.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("TypeDescription","TypeDescription","TypeDescription",typeof(string),null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText","HeaderText","HeaderText",typeof(string),null)});
                this.BusinessObjects.Add(TypeDescription);
                // MotorCurrents follows the single-HeaderText pattern and is the twenty-second
                // child added.
                this.MotorCurrents = new MotorCurrentsBusinessObject();
                MotorCurrents.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText","HeaderText","HeaderText",typeof(string),null)});
                this.BusinessObjects.Add(MotorCurrents);
                this.DeviceStatusMessages = new DeviceStatusMessagesBusinessObject();
                // DeviceStatusMessages is the only child without a HeaderText column; DetailsLabel
                // is its only declared column.
                DeviceStatusMessages.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("DetailsLabel","DetailsLabel","DetailsLabel",typeof(string),null)});
                this.BusinessObjects.Add(DeviceStatusMessages);
                // SpecialProductProperties is the twenty-fourth and last child. The GeneralLabels
                // column SpecialProductPropertiesText is a separate string, and nothing in this
                // constructor connects it to this block.
                this.SpecialProductProperties = new SpecialProductPropertiesBusinessObject();
                SpecialProductProperties.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText","HeaderText","HeaderText",typeof(string),null)});
                this.BusinessObjects.Add(SpecialProductProperties);
                #region StiBusinessObject.Constructor
                #endregion StiBusinessObject.Constructor
            }
    
            #region StiBusinessObject.Methods
            #endregion StiBusinessObject.Methods
            #region StiBusinessObject.Events
            #endregion StiBusinessObject.Events
            #region Properties
            /// <summary>
            /// IsFilled is read from the indexer, but no column with that name is declared in this
            /// constructor. The value comes only from what the supplied data provides under that
            /// key.
            /// </summary>
            public virtual bool IsFilled
            {
                get
                {
                    // As with Count, the result is unboxed directly to bool, so the conversion has
                    // to produce a bool for this cast to succeed.
                    return (bool)StiReport.ChangeType(this["IsFilled"],typeof(bool),true);
                }
            }
            #endregion Properties
            /// <summary>
            /// Holds the localized caption strings for the sheet sections. Each property here needs
            /// a matching column in the parent constructor to be bindable.
            /// </summary>
            public class GeneralLabelsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// The nine getters below pair one to one with the nine GeneralLabels columns in
                /// the parent, in the same order from GroupName to MotorCharacteristicText.
                /// Comparing the two lists side by side shows at once any entry that is missing or
                /// extra.
                /// </summary>
                public GeneralLabelsBusinessObject(): 
                        base("","GeneralLabels","GeneralLabels","1e32bc0782c34c23920f5f6b5c444610",null)
                {
                    #region StiBusinessObject.Properties
                    #endregion StiBusinessObject.Properties
                    #region StiBusinessObject.Constructor
                    #endregion StiBusinessObject.Constructor
                }
        
                #region StiBusinessObject.Methods
                #endregion StiBusinessObject.Methods
                #region StiBusinessObject.Events
                #endregion StiBusinessObject.Events
                #region Properties
                /// <summary>
                /// Every getter in this class has the same shape: an indexer lookup by a literal
                /// key, StiReport.ChangeType toward string, then a reference cast. A null result is
                /// therefore returned as null and not as an empty string.
                /// </summary>
                public virtual string GroupName
                {
                    get
                    {
                        return (string)StiReport.ChangeType(this["GroupName"],typeof(string),true);
                    }
                }
        
                public virtual string DeviceName
                {
                    get
                    {
                        return (string)StiReport.ChangeType(this["DeviceName"],typeof(string),true);
                    }
                }
        
                /// <summary>
                /// DeviceNameText is its own key and is read independently of DeviceName above.
                /// Neither getter derives its value from the other.
                /// </summary>
                public virtual string DeviceNameText
                {
                    get
                    {
                        return (string)StiReport.ChangeType(this["DeviceNameText"],typeof(string),true);
                    }
                }
        
                public virtual string SpecialProductPropertiesText
                {
                    get
                    {
                        return (string)StiReport.ChangeType(this["SpecialProductPropertiesText"],typeof(string),true);
                    }
                }
        
                public virtual string DetailedInformationText
                {
                    get
                    {
                        return (string)StiReport.ChangeType(this["DetailedInformationText"],typeof(string),true);
                    }
                }
        
                public virtual string MessagesText
                {
                    get
                    {
                        return (string)StiReport.ChangeType(this["MessagesText"],typeof(string),true);
                    }
                }
        
                /// <summary>
                /// MotorCharacteristicsText and MotorCharacteristicText further down differ by a
                /// single letter, but they are two distinct keys, each with its own column. Binding
                /// to one never yields the other's value.
                /// </summary>
                public virtual string MotorCharacteristicsText
                {
                    get
                    {
                        return (string)StiReport.ChangeType(this["MotorCharacteristicsText"],typeof(string),true);
                    }
                }
        
                public virtual string MechanicalBrakeText
                {
                    get
                    {
                        return (string)StiReport.ChangeType(this["MechanicalBrakeText"],typeof(string),true);
                    }
                }
        
                /// <summary>
                /// This singular key is read independently of MotorCharacteristicsText. Removing
                /// the column or getter of one leaves the other untouched, and a binding that
                /// mistypes the plural or singular form reads the wrong entry.
                /// </summary>
                public virtual string MotorCharacteristicText
                {
                    get
                    {
                        return (string)StiReport.ChangeType(this["MotorCharacteristicText"],typeof(string),true);
                    }
                }
                #endregion Properties
            }
    
            /// <summary>
            /// Article number section: a header caption plus a nested key/value dictionary.
            /// </summary>
            public class ArticleNumbersBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Typed handle to the nested dictionary. It is assigned once in the constructor to
                /// the same instance that is placed in BusinessObjects.
                /// </summary>
                public DataDictionaryBusinessObject DataDictionary;
    
                /// <summary>
                /// Unlike the parent's children, this constructor declares the columns of its
                /// nested object itself. Constructing ArticleNumbersBusinessObject alone still
                /// yields a DataDictionary with four columns, and Keys and Values with two columns
                /// each. The HeaderText column of ArticleNumbers itself still comes only from the
                /// parent.
                /// </summary>
                public ArticleNumbersBusinessObject() : 
                        base("","ArticleNumbers","ArticleNumbers","5511595404e040089d544067535468ca",null)
                {
                    #region StiBusinessObject.Properties
                    #endregion StiBusinessObject.Properties
                    this.DataDictionary = new DataDictionaryBusinessObject();
                    // Key, Value, Count and Item are declared as flat columns on DataDictionary,
                    // while Keys and Values below are separate nested objects with their own Data
                    // and Count columns. Both shapes are declared, and a template may bind to
                    // either one.
                    DataDictionary.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Key","Key","Key",typeof(string),null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Value","Value","Value",typeof(string),null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Count","Count","Count",typeof(int),null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Item","Item","Item",typeof(string),null)});
                    this.BusinessObjects.Add(DataDictionary);
                    #region StiBusinessObject.Constructor
                    #endregion StiBusinessObject.Constructor
                }
        
                #region StiBusinessObject.Methods
                #endregion StiBusinessObject.Methods
                #region StiBusinessObject.Events
                #endregion StiBusinessObject.Events
                #region Properties
                /// <summary>
                /// The only property at this level. Its HeaderText column is added by the parent
                /// constructor, while the DataDictionary below gets its columns in the constructor
                /// above.
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        return (string)StiReport.ChangeType(this["HeaderText"],typeof(string),true);
                    }
                }
                #endregion Properties
                /// <summary>
                /// Builds Comparer, Keys and Values in that order in its constructor, so any owner
                /// that creates it gets the whole subtree at once. Its own four flat columns, Key,
                /// Value, Count and Item, are left for the owner to add.
                /// </summary>
                public class DataDictionaryBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public ComparerBusinessObject Comparer;
        
                    public KeysBusinessObject Keys;
        
                    public ValuesBusinessObject Values;
        
                    public DataDictionaryBusinessObject() : 
                            base("","DataDictionary","DataDictionary","c452547184bd4f90a0ad14e68b87c3cc",null)
                    {
                        #region StiBusinessObject.Properties
                        #endregion StiBusinessObject.Properties
                        // Comparer is added with no columns at all, so it shows up in the tree but
                        // offers nothing to bind to.
                        this.Comparer = new ComparerBusinessObject();
                        this.BusinessObjects.Add(Comparer);
                        this.Keys = new KeysBusinessObject();
                        // Keys and Values have identical column lists. Whatever is added to one is
                        // not mirrored to the other.
                        Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Data","Data","Data",typeof(string),null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count","Count","Count",typeof(int),null)});
                        this.BusinessObjects.Add(Keys);
                        this.Values = new ValuesBusinessObject();
                        Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Data","Data","Data",typeof(string),null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count","Count","Count",typeof(int),null)});
                        this.BusinessObjects.Add(Values);
                        #region StiBusinessObject.Constructor
                        #endregion StiBusinessObject.Constructor
                    }
            
                    #region StiBusinessObject.Methods
                    #endregion StiBusinessObject.Methods
                    #region StiBusinessObject.Events
                    #endregion StiBusinessObject.Events
                    #region Properties
                    /// <summary>
                    /// Key, Value and Item are independent string getters. Each call goes back to
                    /// the indexer, and the getter keeps no value of its own between calls.
                    /// </summary>
                    public virtual string Key
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["Key"],typeof(string),true);
                        }
                    }
            
                    public virtual string Value
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["Value"],typeof(string),true);
                        }
                    }
            
                    public virtual int Count
                    {
                        get
                        {
                            // The value is cast straight to int after ChangeType. A source type
                            // that the conversion cannot turn into an int fails at this cast
                            // instead of yielding a default.
                            return (int)StiReport.ChangeType(this["Count"],typeof(int),true);
                        }
                    }
            
                    /// <summary>
                    /// Item is a string getter alongside Key and Value. It reads only its own key
                    /// and has no link to the nested Keys or Values objects.
                    /// </summary>
                    public virtual string Item
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["Item"],typeof(string),true);
                        }
                    }
                    #endregion Properties
                    public class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public ComparerBusinessObject() : 
                                base("","Comparer","Comparer","5915b52a01ff42e89658160de5920778",null)
                        {
                            #region StiBusinessObject.Properties
                            #endregion StiBusinessObject.Properties
                            #region StiBusinessObject.Constructor
                            #endregion StiBusinessObject.Constructor
                        }
                
                        #region StiBusinessObject.Methods
                        #endregion StiBusinessObject.Methods
                        #region StiBusinessObject.Events
                        #endregion StiBusinessObject.Events
                        #region Properties
                        #endregion Properties
                    }
            
                    /// <summary>
                    /// Keys exposes Data and Count. Its Count is a separate key on a separate
                    /// object from DataDictionary's own Count, even though the names match.
                    /// </summary>
                    public class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public KeysBusinessObject() : 
                                base("","Keys","Keys","488291313f534019b417b10a1f8e46ff",null)
                        {
                            #region StiBusinessObject.Properties
                            #endregion StiBusinessObject.Properties
                            #region StiBusinessObject.Constructor
                            #endregion StiBusinessObject.Constructor
                        }
                
                        #region StiBusinessObject.Methods
                        #endregion StiBusinessObject.Methods
                        #region StiBusinessObject.Events
                        #endregion StiBusinessObject.Events
                        #region Properties
                        public virtual string Data
                        {
                            get
                            {
                                return (string)StiReport.ChangeType(this["Data"],typeof(string),true);
                            }
                        }
                
                        /// <summary>
                        /// Same unboxing rule as DataDictionary.Count: if ChangeType returns null
                        /// here, the cast to int throws instead of giving zero.
                        /// </summary>
                        public virtual int Count
                        {
                            get
                            {
                                return (int)StiReport.ChangeType(this["Count"],typeof(int),true);
                            }
                        }
                        #endregion Properties
                    }
            
                    /// <summary>
                    /// Mirrors KeysBusinessObject member for member; only the name string and the
                    /// identifier passed to the base differ. A template path with Keys replaced by
                    /// Values reads the parallel entries.
                    /// </summary>
                    public class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public ValuesBusinessObject() : 
                                base("","Values","Values","7092038d104e46cbb5fbec87b0f27399",null)
                        {
                            #region StiBusinessObject.Properties
                            #endregion StiBusinessObject.Properties
                            #region StiBusinessObject.Constructor
                            #endregion StiBusinessObject.Constructor
                        }
                
                        #region StiBusinessObject.Methods
                        #endregion StiBusinessObject.Methods
                        #region StiBusinessObject.Events
                        #endregion StiBusinessObject.Events
                        #region Properties
                        /// <summary>
                        /// Reads the Data entry of the Values node. The key string is the same as
                        /// in KeysBusinessObject, and the two getters resolve separately because
                        /// each belongs to a different object.
                        /// </summary>
                        public virtual string Data
                        {
                            get
                            {
                                return (string)StiReport.ChangeType(this["Data"],typeof(string),true);
                            }
                        }
                
                        /// <summary>
                        /// Int conversion with the same null rule as Keys.Count.
                        /// </summary>
                        public virtual int Count
                        {
                            get
                            {
                                return (int)StiReport.ChangeType(this["Count"],typeof(int),true);
                            }
                        }
                        #endregion Properties
                    }
                }
            }
    
            /// <summary>
            /// Overall state section, which pairs an icon with its caption.
            /// </summary>
            public class OverallStateBusinessObject: Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Nested level with no children of its own. Its two getters match the StateIcon
                /// and HeaderText columns that the parent declares, in that order.
                /// </summary>
                public OverallStateBusinessObject() : 
                        base("","OverallState","OverallState","df6cf1f415b643a4b9dbc83c2d541e68",null)
                {
                    #region StiBusinessObject.Properties
                    #endregion StiBusinessObject.Properties
                    #region StiBusinessObject.Constructor
                    #endregion StiBusinessObject.Constructor
                }
        
                #region StiBusinessObject.Methods
                #endregion StiBusinessObject.Methods
                #region StiBusinessObject.Events
                #endregion StiBusinessObject.Events
                #region Properties
                /// <summary>
                /// Returns the icon as raw bytes through a reference cast. A missing entry that
                /// converts to null reaches the binding component as null and not as an empty
                /// array.
                /// </summary>
                public virtual byte[] StateIcon
                {
                    get
                    {
                        return (byte[])StiReport.ChangeType(this["StateIcon"],typeof(byte[]),true);
                    }
                }
        
                /// <summary>
                /// HeaderText comes after StateIcon both in the getter order here and in the column
                /// order in the parent.
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        return (string)StiReport.ChangeType(this["HeaderText"],typeof(string),true);
                    }
                }
                #endregion Properties
            }
    
            public partial class MotorDataBlockUpperRightBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public DataDictionaryBusinessObject DataDictionary;
    
                /// <summary>
                /// Typed handle to the row list, whose four string columns, Name, Symbol, Value and
                /// DeratedValue, are declared in the constructor below.
                /// </summary>
                public DataRowsBusinessObject DataRows;
    
                /// <summary>
                /// Unlike most children, this block builds its nested objects in its own
                /// constructor. By the time the parent adds HeaderText and HasDeratedValues, it
                /// already holds DataDictionary and DataRows.
                /// </summary>
                public MotorDataBlockUpperRightBusinessObject() : 
                        base("","MotorDataBlockUpperRight","MotorDataBlockUpperRight","9ad7e0cc956749feb72eb2afbe862645",null)
                {
                    #region StiBusinessObject.Properties
                    #endregion StiBusinessObject.Properties
                    this.DataDictionary = new DataDictionaryBusinessObject();
                    // This DataDictionary is a separate nested class from the one inside
                    // ArticleNumbersBusinessObject. The two only share the same name and columns,
                    // so a change to one's columns does not reach the other.
                    DataDictionary.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Key","Key","Key",typeof(string),null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Value","Value","Value",typeof(string),null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Count","Count","Count",typeof(int),null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Item","Item","Item",typeof(string),null)});
                    this.BusinessObjects.Add(DataDictionary);
                    this.DataRows = new DataRowsBusinessObject();
                    // Each data row carries both Value and DeratedValue as strings. Any numeric
                    // formatting is therefore already applied in the supplied data, not in the
                    // report.
                    DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Name","Name","Name",typeof(string),null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol","Symbol","Symbol",typeof(string),null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Value","Value","Value",typeof(string),null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("DeratedValue","DeratedValue","DeratedValue",typeof(string),null)});
                    // After this Add the block has two children and no columns of its own. Its two
                    // columns arrive from the parent once this constructor returns.
                    this.BusinessObjects.Add(DataRows);
                    #region StiBusinessObject.Constructor
                    #endregion StiBusinessObject.Constructor
                }
        
                #region StiBusinessObject.Methods
                #endregion StiBusinessObject.Methods
                #region StiBusinessObject.Events
                #endregion StiBusinessObject.Events
            }
        }
    }
}
