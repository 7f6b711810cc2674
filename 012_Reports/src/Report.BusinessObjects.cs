#pragma warning disable 1591

namespace Reports
{
    public partial class Report : Stimulsoft.Report.StiReport
    {
        /// <summary>
        /// Represents the strongly named DataSource DevicePropertiesData.
        /// </summary>
        public class DevicePropertiesDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
        {
            /// <summary>
            /// Top-level objects pass their own name in all three name slots, followed by a fixed
            /// identifier string. The nested objects further down pass an empty first argument
            /// instead.
            /// </summary>
            public DevicePropertiesDataBusinessObject() : 
                    base("DevicePropertiesData", "DevicePropertiesData", "DevicePropertiesData", "85f9d627cb4f44d3ae76cb65f97de60b")
            {
            }
            
            /// <summary>
            /// Reads the field named HeaderLogoBytes of the current item through the indexer and
            /// converts it to a byte array. The key string and the property name are separate, so
            /// renaming one without the other leaves the getter reading the old name.
            /// </summary>
            public virtual byte[] HeaderLogoBytes
            {
                get
                {
                    // Casting to byte[] is a reference cast, so a null from ChangeType comes back
                    // as null rather than throwing.
                    return ((byte[])(Stimulsoft.Report.StiReport.ChangeType(this["HeaderLogoBytes"], typeof(byte[]), true)));
                }
            }
            
            /// <summary>
            /// Same lookup pattern as HeaderLogoBytes, keyed on IdentifiableText and converted to
            /// string.
            /// </summary>
            public virtual string IdentifiableText
            {
                get
                {
                    // The string cast is a reference cast as well, so a null result passes through
                    // to the report expression unchanged.
                    return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["IdentifiableText"], typeof(string), true)));
                }
            }
        }
        
        /// <summary>
        /// Represents the strongly named DataSource LogoData.
        /// </summary>
        public class LogoDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
        {
            /// <summary>
            /// LogoData is a second top-level object with a single byte-array field and no
            /// children.
            /// </summary>
            public LogoDataBusinessObject() : 
                    base("LogoData", "LogoData", "LogoData", "aef10413cd78435282c6647b590934ce")
            {
            }
            
            /// <summary>
            /// Reads the field named Logo of the current item and converts it to a byte array; null
            /// passes through the reference cast.
            /// </summary>
            public virtual byte[] Logo
            {
                get
                {
                    return ((byte[])(Stimulsoft.Report.StiReport.ChangeType(this["Logo"], typeof(byte[]), true)));
                }
            }
        }
        
        /// <summary>
        /// Represents the strongly named DataSource MotionProfileDevicePropertiesData.
        /// </summary>
        public partial class MotionProfileDevicePropertiesDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
        {
            
            /// <summary>
            /// There are twelve public child fields. The constructor assigns every one of them, so
            /// after construction each is non-null unless reassigned, and a child can be reached
            /// both through its field and through BusinessObjects.
            /// </summary>
            public MotionProfileDevicePropertiesDataBusinessObject.GeneralLabelsBusinessObject GeneralLabels;
            
            /// <summary>
            /// SpecialProductProperties carries one column itself and owns a further child,
            /// DataDictionary, which its own constructor builds.
            /// </summary>
            public MotionProfileDevicePropertiesDataBusinessObject.SpecialProductPropertiesBusinessObject SpecialProductProperties;
            
            /// <summary>
            /// TableData gets no columns from this constructor; its content is the five child
            /// objects that its own constructor creates.
            /// </summary>
            public MotionProfileDevicePropertiesDataBusinessObject.TableDataBusinessObject TableData;
            
            /// <summary>
            /// DeviceStatusMessages is registered with a single string column, DetailsLabel.
            /// </summary>
            public MotionProfileDevicePropertiesDataBusinessObject.DeviceStatusMessagesBusinessObject DeviceStatusMessages;
            
            /// <summary>
            /// TableLabels carries the widest column set of the children: ten string columns.
            /// </summary>
            public MotionProfileDevicePropertiesDataBusinessObject.TableLabelsBusinessObject TableLabels;
            
            /// <summary>
            /// OverallState pairs a byte-array StateIcon column with a HeaderText string.
            /// </summary>
            public MotionProfileDevicePropertiesDataBusinessObject.OverallStateBusinessObject OverallState;
            
            /// <summary>
            /// MotionProfileChart is the only chart child with a third column, MechanicName.
            /// </summary>
            public MotionProfileDevicePropertiesDataBusinessObject.MotionProfileChartBusinessObject MotionProfileChart;
            
            /// <summary>
            /// Transmission1Chart and the three chart fields after it share one shape: a byte-array
            /// Chart column and a HeaderText string.
            /// </summary>
            public MotionProfileDevicePropertiesDataBusinessObject.Transmission1ChartBusinessObject Transmission1Chart;
            
            public MotionProfileDevicePropertiesDataBusinessObject.Transmission2ChartBusinessObject Transmission2Chart;
            
            public MotionProfileDevicePropertiesDataBusinessObject.MotorOutputChartBusinessObject MotorOutputChart;
            
            public MotionProfileDevicePropertiesDataBusinessObject.MotorGearOutputChartBusinessObject MotorGearOutputChart;
            
            /// <summary>
            /// EmergencyStopByFreqConv is registered with only a HeaderText column.
            /// </summary>
            public MotionProfileDevicePropertiesDataBusinessObject.EmergencyStopByFreqConvBusinessObject EmergencyStopByFreqConv;
            
            /// <summary>
            /// Children are created and added in the same order as the fields are declared, so
            /// BusinessObjects ends up listing them in that order. Any nested children are already
            /// in place before each Add, because nested constructors run first.
            /// </summary>
            public MotionProfileDevicePropertiesDataBusinessObject() : 
                    base("MotionProfileDevicePropertiesData", "MotionProfileDevicePropertiesData", "MotionProfileDevicePropertiesData", "58000ef78caf48bbb3c5819fedb616e5")
            {
                // Each child follows three steps: create it, register its columns, then add it. A
                // child that is created but never added stays reachable through its field but does
                // not appear in BusinessObjects.
                this.GeneralLabels = new MotionProfileDevicePropertiesDataBusinessObject.GeneralLabelsBusinessObject();
                // These nine string columns name the same nine fields that
                // GeneralLabelsBusinessObject exposes as getters. Keep the two lists in step when
                // renaming, because each getter looks its value up by that exact string.
                this.GeneralLabels.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("GroupName", "GroupName", "GroupName", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("DeviceName", "DeviceName", "DeviceName", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("DeviceNameText", "DeviceNameText", "DeviceNameText", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("SpecialProductPropertiesText", "SpecialProductPropertiesText", "SpecialProductPropertiesText", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("DetailedInformationText", "DetailedInformationText", "DetailedInformationText", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("MessagesText", "MessagesText", "MessagesText", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("MotorCharacteristicsText", "MotorCharacteristicsText", "MotorCharacteristicsText", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("MechanicalBrakeText", "MechanicalBrakeText", "MechanicalBrakeText", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("MotorCharacteristicText", "MotorCharacteristicText", "MotorCharacteristicText", typeof(string))});
                // Registers GeneralLabels as the first entry in this object's BusinessObjects
                // collection.
                this.BusinessObjects.Add(this.GeneralLabels);
                // By the time this constructor returns, SpecialProductProperties already contains
                // its DataDictionary child with its own Comparer, Keys and Values beneath it.
                this.SpecialProductProperties = new MotionProfileDevicePropertiesDataBusinessObject.SpecialProductPropertiesBusinessObject();
                this.SpecialProductProperties.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                this.BusinessObjects.Add(this.SpecialProductProperties);
                // TableData is added without an AddRange call. Its constructor has already
                // attached MotionProfileData, AdditionalData, MechanicsLoadData, MotorLoadData and
                // GearedLoadData, so it arrives as a five-child subtree.
                this.TableData = new MotionProfileDevicePropertiesDataBusinessObject.TableDataBusinessObject();
                this.BusinessObjects.Add(this.TableData);
                // Unlike most siblings, DeviceStatusMessages has one column whose name is
                // DetailsLabel rather than HeaderText.
                this.DeviceStatusMessages = new MotionProfileDevicePropertiesDataBusinessObject.DeviceStatusMessagesBusinessObject();
                this.DeviceStatusMessages.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("DetailsLabel", "DetailsLabel", "DetailsLabel", typeof(string))});
                this.BusinessObjects.Add(this.DeviceStatusMessages);
                // TableLabels gets ten string columns. Among them are Key and Value, which the
                // chart and header children do not carry.
                this.TableLabels = new MotionProfileDevicePropertiesDataBusinessObject.TableLabelsBusinessObject();
                this.TableLabels.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("LoadData", "LoadData", "LoadData", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Description", "Description", "Description", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Unit", "Unit", "Unit", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Movement_Section", "Movement_Section", "Movement_Section", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("BreakingRequirements", "BreakingRequirements", "BreakingRequirements", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("EmergencyStopByFreqConvHeader", "EmergencyStopByFreqConvHeader", "EmergencyStopByFreqConvHeader", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("EmergencyStop", "EmergencyStop", "EmergencyStop", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string))});
                this.BusinessObjects.Add(this.TableLabels);
                // StateIcon is typed byte[], so the report receives the raw bytes unchanged and
                // converts nothing to text.
                this.OverallState = new MotionProfileDevicePropertiesDataBusinessObject.OverallStateBusinessObject();
                this.OverallState.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("StateIcon", "StateIcon", "StateIcon", typeof(byte[])),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                this.BusinessObjects.Add(this.OverallState);
                // MotionProfileChart takes three columns, Chart, HeaderText and MechanicName; the
                // four chart children after it take only the first two.
                this.MotionProfileChart = new MotionProfileDevicePropertiesDataBusinessObject.MotionProfileChartBusinessObject();
                this.MotionProfileChart.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Chart", "Chart", "Chart", typeof(byte[])),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("MechanicName", "MechanicName", "MechanicName", typeof(string))});
                this.BusinessObjects.Add(this.MotionProfileChart);
                // Transmission1Chart, Transmission2Chart, MotorOutputChart and
                // MotorGearOutputChart each repeat the same two-column list. A change to that set
                // has to be made in all four places.
                this.Transmission1Chart = new MotionProfileDevicePropertiesDataBusinessObject.Transmission1ChartBusinessObject();
                this.Transmission1Chart.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Chart", "Chart", "Chart", typeof(byte[])),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                this.BusinessObjects.Add(this.Transmission1Chart);
                this.Transmission2Chart = new MotionProfileDevicePropertiesDataBusinessObject.Transmission2ChartBusinessObject();
                this.Transmission2Chart.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Chart", "Chart", "Chart", typeof(byte[])),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                this.BusinessObjects.Add(this.Transmission2Chart);
                this.MotorOutputChart = new MotionProfileDevicePropertiesDataBusinessObject.MotorOutputChartBusinessObject();
                this.MotorOutputChart.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Chart", "Chart", "Chart", typeof(byte[])),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                this.BusinessObjects.Add(this.MotorOutputChart);
                this.MotorGearOutputChart = new MotionProfileDevicePropertiesDataBusinessObject.MotorGearOutputChartBusinessObject();
                this.MotorGearOutputChart.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Chart", "Chart", "Chart", typeof(byte[])),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                this.BusinessObjects.Add(this.MotorGearOutputChart);
                // The last child gets only HeaderText. Once it is added, BusinessObjects holds all
                // twelve children.
                this.EmergencyStopByFreqConv = new MotionProfileDevicePropertiesDataBusinessObject.EmergencyStopByFreqConvBusinessObject();
                this.EmergencyStopByFreqConv.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                this.BusinessObjects.Add(this.EmergencyStopByFreqConv);
            }
            
            /// <summary>
            /// BrakingRampImage reads directly from the top-level item rather than from a child,
            /// and converts to a byte array.
            /// </summary>
            public virtual byte[] BrakingRampImage
            {
                get
                {
                    return ((byte[])(Stimulsoft.Report.StiReport.ChangeType(this["BrakingRampImage"], typeof(byte[]), true)));
                }
            }
            
            /// <summary>
            /// Converting to bool ends in an unboxing cast. It succeeds only when ChangeType hands
            /// back a boxed bool; a null result would throw at the cast instead of yielding false.
            /// </summary>
            public virtual bool IsFilled
            {
                get
                {
                    return ((bool)(Stimulsoft.Report.StiReport.ChangeType(this["IsFilled"], typeof(bool), true)));
                }
            }
            
            /// <summary>
            /// The nested object passes an empty first base argument. Its nine getters read the
            /// nine names that the parent constructor registered as its columns.
            /// </summary>
            public class GeneralLabelsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public GeneralLabelsBusinessObject() : 
                        base("", "GeneralLabels", "GeneralLabels", "8cc2eab956a5449894982150d6285b59")
                {
                }
                
                /// <summary>
                /// Each getter here reads one key of the current item and casts it to string; a
                /// null value reaches the report as null.
                /// </summary>
                public virtual string GroupName
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["GroupName"], typeof(string), true)));
                    }
                }
                
                public virtual string DeviceName
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["DeviceName"], typeof(string), true)));
                    }
                }
                
                /// <summary>
                /// DeviceNameText and DeviceName are separate keys with separate getters; neither
                /// is derived from the other.
                /// </summary>
                public virtual string DeviceNameText
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["DeviceNameText"], typeof(string), true)));
                    }
                }
                
                public virtual string SpecialProductPropertiesText
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SpecialProductPropertiesText"], typeof(string), true)));
                    }
                }
                
                public virtual string DetailedInformationText
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["DetailedInformationText"], typeof(string), true)));
                    }
                }
                
                public virtual string MessagesText
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["MessagesText"], typeof(string), true)));
                    }
                }
                
                /// <summary>
                /// MotorCharacteristicsText and the MotorCharacteristicText getter further down
                /// differ only by the s. They read two distinct keys, and both are registered as
                /// columns.
                /// </summary>
                public virtual string MotorCharacteristicsText
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["MotorCharacteristicsText"], typeof(string), true)));
                    }
                }
                
                public virtual string MechanicalBrakeText
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["MechanicalBrakeText"], typeof(string), true)));
                    }
                }
                
                /// <summary>
                /// Reads the singular key MotorCharacteristicText, distinct from the plural
                /// MotorCharacteristicsText read above.
                /// </summary>
                public virtual string MotorCharacteristicText
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["MotorCharacteristicText"], typeof(string), true)));
                    }
                }
            }
            
            /// <summary>
            /// The parent registers only HeaderText on this object. Its own constructor adds the
            /// DataDictionary child beneath it.
            /// </summary>
            public class SpecialProductPropertiesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                
                /// <summary>
                /// The full nested type path keeps this field apart from the other classes in the
                /// file that reuse names such as Keys, Values and Comparer.
                /// </summary>
                public MotionProfileDevicePropertiesDataBusinessObject.SpecialProductPropertiesBusinessObject.DataDictionaryBusinessObject DataDictionary;
                
                public SpecialProductPropertiesBusinessObject() : 
                        base("", "SpecialProductProperties", "SpecialProductProperties", "5fff8b5090744da5b773b58672ade0db")
                {
                    // DataDictionary gets four columns. Count is the only int-typed one; Key,
                    // Value and Item are strings.
                    this.DataDictionary = new MotionProfileDevicePropertiesDataBusinessObject.SpecialProductPropertiesBusinessObject.DataDictionaryBusinessObject();
                    this.DataDictionary.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(string))});
                    // DataDictionary is added only after its own constructor has built Comparer,
                    // Keys and Values beneath it.
                    this.BusinessObjects.Add(this.DataDictionary);
                }
                
                /// <summary>
                /// Reads the HeaderText key registered on this object by the parent constructor and
                /// converts it to string.
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true)));
                    }
                }
                
                /// <summary>
                /// The four getters here match the four columns registered by
                /// SpecialProductPropertiesBusinessObject. The constructor adds three children in
                /// the order Comparer, Keys, Values.
                /// </summary>
                public class DataDictionaryBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    
                    /// <summary>
                    /// Comparer is created and added but receives no columns and exposes no
                    /// getters.
                    /// </summary>
                    public MotionProfileDevicePropertiesDataBusinessObject.SpecialProductPropertiesBusinessObject.DataDictionaryBusinessObject.ComparerBusinessObject Comparer;
                    
                    public MotionProfileDevicePropertiesDataBusinessObject.SpecialProductPropertiesBusinessObject.DataDictionaryBusinessObject.KeysBusinessObject Keys;
                    
                    public MotionProfileDevicePropertiesDataBusinessObject.SpecialProductPropertiesBusinessObject.DataDictionaryBusinessObject.ValuesBusinessObject Values;
                    
                    public DataDictionaryBusinessObject() : 
                            base("", "DataDictionary", "DataDictionary", "dafe231cd33c4762af6c93aea0edfb46")
                    {
                        // No AddRange follows, so Comparer enters the collection with an empty
                        // column list.
                        this.Comparer = new MotionProfileDevicePropertiesDataBusinessObject.SpecialProductPropertiesBusinessObject.DataDictionaryBusinessObject.ComparerBusinessObject();
                        this.BusinessObjects.Add(this.Comparer);
                        // Keys gets two columns, a string Data and an int Count.
                        this.Keys = new MotionProfileDevicePropertiesDataBusinessObject.SpecialProductPropertiesBusinessObject.DataDictionaryBusinessObject.KeysBusinessObject();
                        this.Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int))});
                        this.BusinessObjects.Add(this.Keys);
                        // Values gets the same two columns as Keys, but it is a different class
                        // with its own identifier string.
                        this.Values = new MotionProfileDevicePropertiesDataBusinessObject.SpecialProductPropertiesBusinessObject.DataDictionaryBusinessObject.ValuesBusinessObject();
                        this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int))});
                        this.BusinessObjects.Add(this.Values);
                    }
                    
                    /// <summary>
                    /// Reads Key from the current item of DataDictionary and converts it to string.
                    /// </summary>
                    public virtual string Key
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Key"], typeof(string), true)));
                        }
                    }
                    
                    public virtual string Value
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// As with IsFilled, the int result comes from unboxing. A null from ChangeType
                    /// would throw here rather than give zero.
                    /// </summary>
                    public virtual int Count
                    {
                        get
                        {
                            return ((int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Item is a plain string key, read the same way as Key and Value.
                    /// </summary>
                    public virtual string Item
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Item"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// The constructor only passes its names and identifier to the base; the class
                    /// adds no members of its own.
                    /// </summary>
                    public class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public ComparerBusinessObject() : 
                                base("", "Comparer", "Comparer", "9f25b618abab4d998c43bbc263db12f2")
                        {
                        }
                    }
                    
                    /// <summary>
                    /// Exposes two getters whose names match the two columns registered for Keys.
                    /// </summary>
                    public class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public KeysBusinessObject() : 
                                base("", "Keys", "Keys", "0ac431036fc547f9815ecf092c4be7c3")
                        {
                        }
                        
                        public virtual string Data
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Data"], typeof(string), true)));
                            }
                        }
                        
                        /// <summary>
                        /// Count is unboxed to int, so it depends on ChangeType returning a boxed
                        /// int.
                        /// </summary>
                        public virtual int Count
                        {
                            get
                            {
                                return ((int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true)));
                            }
                        }
                    }
                    
                    /// <summary>
                    /// Same shape as KeysBusinessObject but a separate class nested under
                    /// DataDictionary. It is distinct from the ValuesBusinessObject nested under
                    /// Rows.
                    /// </summary>
                    public class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public ValuesBusinessObject() : 
                                base("", "Values", "Values", "536ca12cf28b406bb98df38e5508a437")
                        {
                        }
                        
                        /// <summary>
                        /// Reads Data from the current Values item and converts it to string.
                        /// </summary>
                        public virtual string Data
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Data"], typeof(string), true)));
                            }
                        }
                        
                        /// <summary>
                        /// Count is unboxed to int here as well.
                        /// </summary>
                        public virtual int Count
                        {
                            get
                            {
                                return ((int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true)));
                            }
                        }
                    }
                }
            }
            
            public partial class TableDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                
                /// <summary>
                /// Each of the five children below receives a single HeaderText column from this
                /// constructor. Only MotionProfileData builds a further subtree of its own.
                /// </summary>
                public MotionProfileDevicePropertiesDataBusinessObject.TableDataBusinessObject.MotionProfileDataBusinessObject MotionProfileData;
                
                /// <summary>
                /// AdditionalData receives only a HeaderText column.
                /// </summary>
                public MotionProfileDevicePropertiesDataBusinessObject.TableDataBusinessObject.AdditionalDataBusinessObject AdditionalData;
                
                public MotionProfileDevicePropertiesDataBusinessObject.TableDataBusinessObject.MechanicsLoadDataBusinessObject MechanicsLoadData;
                
                /// <summary>
                /// MotorLoadData receives only a HeaderText column.
                /// </summary>
                public MotionProfileDevicePropertiesDataBusinessObject.TableDataBusinessObject.MotorLoadDataBusinessObject MotorLoadData;
                
                public MotionProfileDevicePropertiesDataBusinessObject.TableDataBusinessObject.GearedLoadDataBusinessObject GearedLoadData;
                
                /// <summary>
                /// TableData is nested, so the base call passes an empty first argument. The five
                /// children are added in field order.
                /// </summary>
                public TableDataBusinessObject() : 
                        base("", "TableData", "TableData", "808386a8bcce4c3a9c74346b6b56a32e")
                {
                    // MotionProfileData's own constructor has already created Rows, Headers and
                    // SubHeaders before this line registers HeaderText on it.
                    this.MotionProfileData = new MotionProfileDevicePropertiesDataBusinessObject.TableDataBusinessObject.MotionProfileDataBusinessObject();
                    this.MotionProfileData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                    this.BusinessObjects.Add(this.MotionProfileData);
                    // AdditionalData and the three children after it follow the same create,
                    // HeaderText column, add sequence, differing only in type and name.
                    this.AdditionalData = new MotionProfileDevicePropertiesDataBusinessObject.TableDataBusinessObject.AdditionalDataBusinessObject();
                    this.AdditionalData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                    this.BusinessObjects.Add(this.AdditionalData);
                    this.MechanicsLoadData = new MotionProfileDevicePropertiesDataBusinessObject.TableDataBusinessObject.MechanicsLoadDataBusinessObject();
                    this.MechanicsLoadData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                    this.BusinessObjects.Add(this.MechanicsLoadData);
                    this.MotorLoadData = new MotionProfileDevicePropertiesDataBusinessObject.TableDataBusinessObject.MotorLoadDataBusinessObject();
                    this.MotorLoadData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                    this.BusinessObjects.Add(this.MotorLoadData);
                    // GearedLoadData is the fifth and last child added to TableData.
                    this.GearedLoadData = new MotionProfileDevicePropertiesDataBusinessObject.TableDataBusinessObject.GearedLoadDataBusinessObject();
                    this.GearedLoadData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
                    this.BusinessObjects.Add(this.GearedLoadData);
                }
                
                public partial class MotionProfileDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    
                    /// <summary>
                    /// Rows holds the per-row fields and owns a Values child carrying one Data
                    /// column.
                    /// </summary>
                    public MotionProfileDevicePropertiesDataBusinessObject.TableDataBusinessObject.MotionProfileDataBusinessObject.RowsBusinessObject Rows;
                    
                    /// <summary>
                    /// Headers is given the same four columns as DataDictionary: Key, Value, Count
                    /// and Item.
                    /// </summary>
                    public MotionProfileDevicePropertiesDataBusinessObject.TableDataBusinessObject.MotionProfileDataBusinessObject.HeadersBusinessObject Headers;
                    
                    /// <summary>
                    /// SubHeaders mixes two int columns with two string columns.
                    /// </summary>
                    public MotionProfileDevicePropertiesDataBusinessObject.TableDataBusinessObject.MotionProfileDataBusinessObject.SubHeadersBusinessObject SubHeaders;
                    
                    /// <summary>
                    /// Builds the three children in the order Rows, Headers, SubHeaders. Each gets
                    /// its columns before being added.
                    /// </summary>
                    public MotionProfileDataBusinessObject() : 
                            base("", "MotionProfileData", "MotionProfileData", "e973f1aa8a1a49d1897dc43846f75486")
                    {
                        // Rows gets four string columns, which match the four getters in
                        // RowsBusinessObject. Its constructor adds Values before this AddRange
                        // runs.
                        this.Rows = new MotionProfileDevicePropertiesDataBusinessObject.TableDataBusinessObject.MotionProfileDataBusinessObject.RowsBusinessObject();
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Id", "Id", "Id", typeof(string)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Description", "Description", "Description", typeof(string)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(string)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Unit", "Unit", "Unit", typeof(string))});
                        this.BusinessObjects.Add(this.Rows);
                        // Count is the one int column of Headers. The other three are strings.
                        this.Headers = new MotionProfileDevicePropertiesDataBusinessObject.TableDataBusinessObject.MotionProfileDataBusinessObject.HeadersBusinessObject();
                        this.Headers.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(string)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(string))});
                        this.BusinessObjects.Add(this.Headers);
                        // SectionId and SequenceCount are typed int, while HeaderText and Key are
                        // strings.
                        this.SubHeaders = new MotionProfileDevicePropertiesDataBusinessObject.TableDataBusinessObject.MotionProfileDataBusinessObject.SubHeadersBusinessObject();
                        this.SubHeaders.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("SectionId", "SectionId", "SectionId", typeof(int)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("SequenceCount", "SequenceCount", "SequenceCount", typeof(int)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(string))});
                        this.BusinessObjects.Add(this.SubHeaders);
                    }
                    
                    /// <summary>
                    /// Reads the HeaderText key registered on this object by TableData's
                    /// constructor.
                    /// </summary>
                    public virtual string HeaderText
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Its constructor adds one child, Values. Its four getters read the columns
                    /// that MotionProfileData registered for it.
                    /// </summary>
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        
                        /// <summary>
                        /// Inside RowsBusinessObject this path resolves to the ValuesBusinessObject
                        /// nested here, not the one under DataDictionary.
                        /// </summary>
                        public MotionProfileDevicePropertiesDataBusinessObject.TableDataBusinessObject.MotionProfileDataBusinessObject.RowsBusinessObject.ValuesBusinessObject Values;
                        
                        public RowsBusinessObject() : 
                                base("", "Rows", "Rows", "0743f851c6434b07856633626945f700")
                        {
                            // This Values child gets only a Data column, without the Count column
                            // that DataDictionary's Values carries.
                            this.Values = new MotionProfileDevicePropertiesDataBusinessObject.TableDataBusinessObject.MotionProfileDataBusinessObject.RowsBusinessObject.ValuesBusinessObject();
                            this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                        new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string))});
                            this.BusinessObjects.Add(this.Values);
                        }
                        
                        /// <summary>
                        /// Id is read and returned as a string, not as a number.
                        /// </summary>
                        public virtual string Id
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Id"], typeof(string), true)));
                            }
                        }
                        
                        /// <summary>
                        /// Reads the Description key and converts it to string.
                        /// </summary>
                        public virtual string Description
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Description"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string Symbol
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Symbol"], typeof(string), true)));
                            }
                        }
                        
                        /// <summary>
                        /// Unit is read as a string, like the other three row fields.
                        /// </summary>
                        public virtual string Unit
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Unit"], typeof(string), true)));
                            }
                        }
                        
                        /// <summary>
                        /// This class carries a single Data getter and has its own identifier,
                        /// distinct from the other ValuesBusinessObject class.
                        /// </summary>
                        public class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            public ValuesBusinessObject() : 
                                    base("", "Values", "Values", "527201a0388a41f3b0018c27112b3fbe")
                            {
                            }
                            
                            /// <summary>
                            /// Reads Data from the current value item and converts it to string.
                            /// </summary>
                            public virtual string Data
                            {
                                get
                                {
                                    return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Data"], typeof(string), true)));
                                }
                            }
                        }
                    }
                    
                    public partial class HeadersBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        
                        /// <summary>
                        /// These three fields reuse the names Comparer, Keys and Values from
                        /// DataDictionaryBusinessObject. They are typed to classes nested inside
                        /// HeadersBusinessObject.
                        /// </summary>
                        public MotionProfileDevicePropertiesDataBusinessObject.TableDataBusinessObject.MotionProfileDataBusinessObject.HeadersBusinessObject.ComparerBusinessObject Comparer;
                        
                        public MotionProfileDevicePropertiesDataBusinessObject.TableDataBusinessObject.MotionProfileDataBusinessObject.HeadersBusinessObject.KeysBusinessObject Keys;
                        
                        /// <summary>
                        /// The Values field here is typed to the class nested under
                        /// HeadersBusinessObject. It does not refer to the Values classes under
                        /// DataDictionary or Rows.
                        /// </summary>
                        public MotionProfileDevicePropertiesDataBusinessObject.TableDataBusinessObject.MotionProfileDataBusinessObject.HeadersBusinessObject.ValuesBusinessObject Values;
                    }
                }
            }
        }
    }
}

#pragma warning restore 1591
