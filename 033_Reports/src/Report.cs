/*
 * Declares a tree of Stimulsoft business objects, nested inside the report class Report, that
 * describe feeder-property data: a main-switch group and a load-group protector, each with
 * settings children. Each settings child's constructor creates its own Rows object, registers
 * Value1 and Value2 string columns on it, and adds it to its BusinessObjects collection, so
 * constructing a parent builds the whole subtree below it. LoadgroupProtector's constructor
 * repeats this one level up: it gives each of its seven children a SettingsName column before
 * attaching it. Every property only reads a column of the current record by name and converts it
 * to string, and no code here writes data.
 */
namespace Reports
{
    public partial class Report : Stimulsoft.Report.StiReport
    {
        /// <summary>
        /// Business object with multi nested levels
        /// </summary>
        public partial class LoadFeederPropertiesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
        {
            /// <summary>
            /// Business object with multi nested levels
            /// </summary>
            public partial class MainSwitchBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Business object with multi nested levels
                /// </summary>
                public class MainSwitchConfigurationBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Child data source for this object's rows. The constructor assigns it and
                    /// adds the same instance to BusinessObjects, so the field and the collection
                    /// entry start out as one object.
                    /// </summary>
                    public RowsBusinessObject Rows;

                    /// <summary>
                    /// Business object with multi nested levels
                    /// </summary>
                    public MainSwitchConfigurationBusinessObject() : base("", "MainSwitchConfiguration", "MainSwitchConfiguration", "0d01670559734478b005a8bd4be30384", "59f09a23f18d4129aa4ff8ce80479915")
                    {
                        // Resolves to MainSwitchConfigurationBusinessObject.RowsBusinessObject
                        // declared below, not to any of the other classes named RowsBusinessObject
                        // in this file, because C# looks up a nested type name in the enclosing
                        // class first.
                        Rows = new RowsBusinessObject();
                        // The column names given here must match the keys the Rows properties pass
                        // to the indexer. Renaming one side alone leaves a property reading a
                        // column that was never declared.
                        Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Value1", "Value1", "Value1", typeof(string)),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Value2", "Value2", "Value2", typeof(string))});
                        // Adding Rows to BusinessObjects is what nests it beneath this object. Its
                        // columns are registered just before this call, so the child is already
                        // complete when it is attached.
                        this.BusinessObjects.Add(Rows);
                    }

                    /// <summary>
                    /// Reads the SettingsName column of the current record. This constructor does
                    /// not declare that column on this object; it declares columns only on Rows.
                    /// </summary>
                    public virtual string SettingsName
                    {
                        get
                        {
                            // Looks up the raw value by column name through the StiBusinessObject
                            // indexer, converts it with StiReport.ChangeType and casts the result
                            // to string. Every property in this file uses this pattern.
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SettingsName"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Row-level child of MainSwitchConfiguration. It declares no columns itself,
                    /// because the enclosing constructor adds Value1 and Value2 to it after
                    /// creating it.
                    /// </summary>
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        /// <summary>
                        /// Passes an empty first argument, the name Rows twice and an identifier
                        /// string of its own, with null as the last argument. Each
                        /// RowsBusinessObject class in this file has a different identifier string.
                        /// </summary>
                        public RowsBusinessObject() : base("", "Rows", "Rows", "3e79b41a41b6453e810a2adc52839994", null)
                        {
                        }

                        /// <summary>
                        /// Value1 of the current row as a string. It pairs with the Value1 column
                        /// that the enclosing constructor registers under the same name.
                        /// </summary>
                        public virtual string Value1
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value1"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// Value2 of the current row, read through the same indexer-and-convert
                        /// path as Value1.
                        /// </summary>
                        public virtual string Value2
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value2"], typeof(string), true)));
                            }
                        }
                    }
                }

                /// <summary>
                /// Business object with multi nested levels
                /// </summary>
                public class MainSwitchDeviceBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Rows child of the main-switch device object. It is typed to
                    /// MainSwitchDeviceBusinessObject's own nested RowsBusinessObject, a separate
                    /// class from the one in MainSwitchConfiguration even though the structure is
                    /// the same.
                    /// </summary>
                    public RowsBusinessObject Rows;

                    /// <summary>
                    /// Business object with multi nested levels
                    /// </summary>
                    public MainSwitchDeviceBusinessObject() : base("", "MainSwitchDevice", "MainSwitchDevice", "7792c5e1ed6445cc816bc43948bfb252", null)
                    {
                        // The constructor follows the same order as MainSwitchConfiguration's:
                        // create Rows, declare its columns, then attach it.
                        Rows = new RowsBusinessObject();
                        // Declares the same two string columns, Value1 and Value2, that this
                        // class's Rows properties read.
                        Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Value1", "Value1", "Value1", typeof(string)),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Value2", "Value2", "Value2", typeof(string))});
                        // After this call the Rows field and the BusinessObjects entry refer to
                        // the same instance.
                        this.BusinessObjects.Add(Rows);
                    }

                    /// <summary>
                    /// SettingsName of the device record, read from this object's own columns
                    /// rather than from Rows.
                    /// </summary>
                    public virtual string SettingsName
                    {
                        get
                        {
                            // Conversion goes through StiReport.ChangeType before the cast, as in
                            // every other property here.
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SettingsName"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Row type nested under MainSwitchDevice. Code outside this class must name it
                    /// as MainSwitchDeviceBusinessObject.RowsBusinessObject to tell it apart from
                    /// its namesakes.
                    /// </summary>
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        /// <summary>
                        /// Same argument layout as the other Rows constructors, with this class's
                        /// own identifier string and null as the last argument.
                        /// </summary>
                        public RowsBusinessObject() : base("", "Rows", "Rows", "bb3c3d6a7c0e4513af9121adc92cd466", null)
                        {
                        }

                        /// <summary>
                        /// Reads the Value1 column that MainSwitchDevice's constructor registered
                        /// on this row object.
                        /// </summary>
                        public virtual string Value1
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value1"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// Reads the Value2 column, the second of the two declared on this row
                        /// object.
                        /// </summary>
                        public virtual string Value2
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value2"], typeof(string), true)));
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Business object with multi nested levels
            /// </summary>
            public class LoadgroupProtectorBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// First of seven child settings objects. The constructor creates each of them,
                /// declares a SettingsName column on it and attaches it to BusinessObjects, in the
                /// same order as these field declarations.
                /// </summary>
                public InfeedSettingsBusinessObject InfeedSettings;
                /// <summary>
                /// Load-group settings child; like InfeedSettings it carries a nested Rows object.
                /// </summary>
                public LoadgroupSettingsBusinessObject LoadgroupSettings;
                /// <summary>
                /// Control-device options child; its Rows class is the only one in this file whose
                /// constructor passes a non-null last argument.
                /// </summary>
                public ControlDeviceOptionsBusinessObject ControlDeviceOptions;
                /// <summary>
                /// Cable-characteristics child, with the same Rows layout of Value1 and Value2.
                /// </summary>
                public CableCharacteristicsInsideBusinessObject CableCharacteristicsInside;
                /// <summary>
                /// Protector configuration child, with the same Rows layout.
                /// </summary>
                public ProtectorConfigurationBusinessObject ProtectorConfiguration;
                /// <summary>
                /// Protector device child, with the same Rows layout.
                /// </summary>
                public ProtectorDeviceBusinessObject ProtectorDevice;
                /// <summary>
                /// LoadgroupHeader is the only one of the seven children that has no nested Rows
                /// object.
                /// </summary>
                public LoadgroupHeaderBusinessObject LoadgroupHeader;

                /// <summary>
                /// Business object with multi nested levels
                /// </summary>
                public LoadgroupProtectorBusinessObject() : base("", "LoadgroupProtector", "LoadgroupProtector", "bbc3d45e19c9436da8b431f7c69b7670", "408cc07087524162b7acc5e97ed56478")
                {
                    // Each child goes through three steps: it is created, given a SettingsName
                    // string column, then added to this object's BusinessObjects. The column name
                    // must match the key its SettingsName property reads.
                    InfeedSettings = new InfeedSettingsBusinessObject();
                    InfeedSettings.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                    new Stimulsoft.Report.Dictionary.StiDataColumn("SettingsName", "SettingsName", "SettingsName", typeof(string))});
                    // Children enter BusinessObjects in the order of these Add calls, starting
                    // with InfeedSettings and ending with LoadgroupHeader.
                    this.BusinessObjects.Add(InfeedSettings);
                    LoadgroupSettings = new LoadgroupSettingsBusinessObject();
                    LoadgroupSettings.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                    new Stimulsoft.Report.Dictionary.StiDataColumn("SettingsName", "SettingsName", "SettingsName", typeof(string))});
                    this.BusinessObjects.Add(LoadgroupSettings);
                    ControlDeviceOptions = new ControlDeviceOptionsBusinessObject();
                    ControlDeviceOptions.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                    new Stimulsoft.Report.Dictionary.StiDataColumn("SettingsName", "SettingsName", "SettingsName", typeof(string))});
                    this.BusinessObjects.Add(ControlDeviceOptions);
                    // The same three steps run for CableCharacteristicsInside. Its constructor has
                    // already built and attached its own Rows child by the time this column is
                    // added.
                    CableCharacteristicsInside = new CableCharacteristicsInsideBusinessObject();
                    CableCharacteristicsInside.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                    new Stimulsoft.Report.Dictionary.StiDataColumn("SettingsName", "SettingsName", "SettingsName", typeof(string))});
                    this.BusinessObjects.Add(CableCharacteristicsInside);
                    ProtectorConfiguration = new ProtectorConfigurationBusinessObject();
                    ProtectorConfiguration.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                    new Stimulsoft.Report.Dictionary.StiDataColumn("SettingsName", "SettingsName", "SettingsName", typeof(string))});
                    this.BusinessObjects.Add(ProtectorConfiguration);
                    ProtectorDevice = new ProtectorDeviceBusinessObject();
                    ProtectorDevice.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                    new Stimulsoft.Report.Dictionary.StiDataColumn("SettingsName", "SettingsName", "SettingsName", typeof(string))});
                    this.BusinessObjects.Add(ProtectorDevice);
                    // LoadgroupHeader receives the same SettingsName column even though, unlike
                    // its siblings, it has nothing below it.
                    LoadgroupHeader = new LoadgroupHeaderBusinessObject();
                    LoadgroupHeader.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                    new Stimulsoft.Report.Dictionary.StiDataColumn("SettingsName", "SettingsName", "SettingsName", typeof(string))});
                    this.BusinessObjects.Add(LoadgroupHeader);
                }

                /// <summary>
                /// Name is read from this object's own columns. The constructor above declares no
                /// Name column on this object, only SettingsName columns on its children.
                /// </summary>
                public virtual string Name
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(string), true)));
                    }
                }

                /// <summary>
                /// Image is likewise read by column name and returned as a string. The constructor
                /// adds no Image column either.
                /// </summary>
                public virtual string Image
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Image"], typeof(string), true)));
                    }
                }

                /// <summary>
                /// Business object with multi nested levels
                /// </summary>
                public class InfeedSettingsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Rows child of InfeedSettings, built and attached by this class's
                    /// constructor.
                    /// </summary>
                    public RowsBusinessObject Rows;

                    /// <summary>
                    /// Business object with multi nested levels
                    /// </summary>
                    public InfeedSettingsBusinessObject() : base("", "InfeedSettings", "InfeedSettings", "dc29b1bca73a4da18bd8bc9f6e6ca92e", "5707f016221e426085f13cc8dddb676c")
                    {
                        // Creates InfeedSettings' own nested row type, which the name lookup
                        // resolves within this class.
                        Rows = new RowsBusinessObject();
                        // Registers the two string columns that the nested Value1 and Value2
                        // properties read.
                        Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Value1", "Value1", "Value1", typeof(string)),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Value2", "Value2", "Value2", typeof(string))});
                        // Attaches Rows. When LoadgroupProtector then adds a SettingsName column
                        // to this object, the subtree below it is already in place.
                        this.BusinessObjects.Add(Rows);
                    }

                    /// <summary>
                    /// Reads the SettingsName column that LoadgroupProtector's constructor declares
                    /// on this object.
                    /// </summary>
                    public virtual string SettingsName
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SettingsName"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Row type for InfeedSettings.
                    /// </summary>
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        /// <summary>
                        /// Identifier string of its own, with null as the last argument.
                        /// </summary>
                        public RowsBusinessObject() : base("", "Rows", "Rows", "dcea3a25006c4fc6ad6706788c252d02", null)
                        {
                        }

                        /// <summary>
                        /// Value1 for the current infeed-settings row.
                        /// </summary>
                        public virtual string Value1
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value1"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// Value2 for the current infeed-settings row.
                        /// </summary>
                        public virtual string Value2
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value2"], typeof(string), true)));
                            }
                        }
                    }
                }

                /// <summary>
                /// Business object with multi nested levels
                /// </summary>
                public class LoadgroupSettingsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Rows child of LoadgroupSettings.
                    /// </summary>
                    public RowsBusinessObject Rows;

                    /// <summary>
                    /// Business object with multi nested levels
                    /// </summary>
                    public LoadgroupSettingsBusinessObject() : base("", "LoadgroupSettings", "LoadgroupSettings", "9be5702135ad4f648a7b3ecdc6dbcbb8", null)
                    {
                        // Creates, configures and attaches Rows in the same order as the sibling
                        // settings classes.
                        Rows = new RowsBusinessObject();
                        Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Value1", "Value1", "Value1", typeof(string)),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Value2", "Value2", "Value2", typeof(string))});
                        this.BusinessObjects.Add(Rows);
                    }

                    /// <summary>
                    /// Reads the SettingsName column that the parent load-group protector declares
                    /// on this object.
                    /// </summary>
                    public virtual string SettingsName
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SettingsName"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Row type for LoadgroupSettings, separate from the other RowsBusinessObject
                    /// classes.
                    /// </summary>
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public RowsBusinessObject() : base("", "Rows", "Rows", "f8178c5935bd4e1eb25e8b8de794c127", null)
                        {
                        }

                        /// <summary>
                        /// Value1 for the current load-group settings row; Value2 below follows the
                        /// same path.
                        /// </summary>
                        public virtual string Value1
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value1"], typeof(string), true)));
                            }
                        }

                        public virtual string Value2
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value2"], typeof(string), true)));
                            }
                        }
                    }
                }

                /// <summary>
                /// Business object with multi nested levels
                /// </summary>
                public class ControlDeviceOptionsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Rows child of ControlDeviceOptions.
                    /// </summary>
                    public RowsBusinessObject Rows;

                    /// <summary>
                    /// Business object with multi nested levels
                    /// </summary>
                    public ControlDeviceOptionsBusinessObject() : base("", "ControlDeviceOptions", "ControlDeviceOptions", "bbaf8946d9cb4ce2a7c41fcd897af39c", null)
                    {
                        // Builds this class's own row type and gives it the Value1 and Value2
                        // columns before attaching it.
                        Rows = new RowsBusinessObject();
                        Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Value1", "Value1", "Value1", typeof(string)),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Value2", "Value2", "Value2", typeof(string))});
                        this.BusinessObjects.Add(Rows);
                    }

                    /// <summary>
                    /// SettingsName of the options record, declared on this object by
                    /// LoadgroupProtector's constructor.
                    /// </summary>
                    public virtual string SettingsName
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SettingsName"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Row type for ControlDeviceOptions.
                    /// </summary>
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        /// <summary>
                        /// Unlike every other Rows constructor here, this one passes a second
                        /// identifier string instead of null as the last argument.
                        /// </summary>
                        public RowsBusinessObject() : base("", "Rows", "Rows", "2acf3a7a0eaf4574acd0ac28371fac54", "c067122d58a8464987599e1c68aaa363")
                        {
                        }

                        /// <summary>
                        /// Value1 for the current options row; Value2 below works the same way.
                        /// </summary>
                        public virtual string Value1
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value1"], typeof(string), true)));
                            }
                        }

                        public virtual string Value2
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value2"], typeof(string), true)));
                            }
                        }
                    }
                }

                /// <summary>
                /// Business object with multi nested levels
                /// </summary>
                public class CableCharacteristicsInsideBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Rows child of CableCharacteristicsInside.
                    /// </summary>
                    public RowsBusinessObject Rows;

                    /// <summary>
                    /// Business object with multi nested levels
                    /// </summary>
                    public CableCharacteristicsInsideBusinessObject() : base("", "CableCharacteristicsInside", "CableCharacteristicsInside", "d1e630cd7dac4eb58d11a6c49cbb4ed8", null)
                    {
                        // Follows the shared create, declare columns, attach order.
                        Rows = new RowsBusinessObject();
                        Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Value1", "Value1", "Value1", typeof(string)),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Value2", "Value2", "Value2", typeof(string))});
                        this.BusinessObjects.Add(Rows);
                    }

                    /// <summary>
                    /// SettingsName for the cable-characteristics record.
                    /// </summary>
                    public virtual string SettingsName
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SettingsName"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Row type for CableCharacteristicsInside.
                    /// </summary>
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public RowsBusinessObject() : base("", "Rows", "Rows", "6e2e679887704faeb9022483ffec8ba8", null)
                        {
                        }

                        /// <summary>
                        /// Value1 for the current cable row; Value2 below is read the same way.
                        /// </summary>
                        public virtual string Value1
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value1"], typeof(string), true)));
                            }
                        }

                        public virtual string Value2
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value2"], typeof(string), true)));
                            }
                        }
                    }
                }

                /// <summary>
                /// Business object with multi nested levels
                /// </summary>
                public class ProtectorConfigurationBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Rows child of ProtectorConfiguration.
                    /// </summary>
                    public RowsBusinessObject Rows;

                    /// <summary>
                    /// Business object with multi nested levels
                    /// </summary>
                    public ProtectorConfigurationBusinessObject() : base("", "ProtectorConfiguration", "ProtectorConfiguration", "2b09145ecbad4c878cd71a8bc4e18d5a", null)
                    {
                        // Same construction order as the other settings children.
                        Rows = new RowsBusinessObject();
                        Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Value1", "Value1", "Value1", typeof(string)),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Value2", "Value2", "Value2", typeof(string))});
                        this.BusinessObjects.Add(Rows);
                    }

                    /// <summary>
                    /// SettingsName for the protector configuration record.
                    /// </summary>
                    public virtual string SettingsName
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SettingsName"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Row type for ProtectorConfiguration, with its own identifier string.
                    /// </summary>
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public RowsBusinessObject() : base("", "Rows", "Rows", "83dcedede08e43e89b74a5ba02c8d584", null)
                        {
                        }

                        /// <summary>
                        /// Value1 for the current configuration row; the Value2 property below
                        /// mirrors it.
                        /// </summary>
                        public virtual string Value1
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value1"], typeof(string), true)));
                            }
                        }

                        public virtual string Value2
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value2"], typeof(string), true)));
                            }
                        }
                    }
                }

                /// <summary>
                /// Business object with multi nested levels
                /// </summary>
                public class ProtectorDeviceBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Rows child of ProtectorDevice, the last of the six children that have one.
                    /// </summary>
                    public RowsBusinessObject Rows;

                    /// <summary>
                    /// Business object with multi nested levels
                    /// </summary>
                    public ProtectorDeviceBusinessObject() : base("", "ProtectorDevice", "ProtectorDevice", "8266ac1bc4224de29f14eaab3130a028", null)
                    {
                        // Creates and configures Rows before adding it, as in the siblings.
                        Rows = new RowsBusinessObject();
                        Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Value1", "Value1", "Value1", typeof(string)),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Value2", "Value2", "Value2", typeof(string))});
                        this.BusinessObjects.Add(Rows);
                    }

                    /// <summary>
                    /// SettingsName for the protector device record.
                    /// </summary>
                    public virtual string SettingsName
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SettingsName"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Row type for ProtectorDevice.
                    /// </summary>
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public RowsBusinessObject() : base("", "Rows", "Rows", "c8a158fb0ab94cedbf3817df63522d0d", null)
                        {
                        }

                        /// <summary>
                        /// Value1 for the current device row.
                        /// </summary>
                        public virtual string Value1
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value1"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// Value2 for the current device row; it is the last row-level property in
                        /// the tree.
                        /// </summary>
                        public virtual string Value2
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value2"], typeof(string), true)));
                            }
                        }
                    }
                }

                /// <summary>
                /// Leaf settings object. It has no fields and no Rows child, so its only data is
                /// the SettingsName column that LoadgroupProtector's constructor declares on it.
                /// </summary>
                public class LoadgroupHeaderBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// The constructor body is empty, so creating this object adds no columns or
                    /// children of its own.
                    /// </summary>
                    public LoadgroupHeaderBusinessObject() : base("", "LoadgroupHeader", "LoadgroupHeader", "5f612ef967d84132b396102310379ef2", null)
                    {
                    }

                    /// <summary>
                    /// Reads the one column this object carries; the column name and the indexer
                    /// key must stay identical.
                    /// </summary>
                    public virtual string SettingsName
                    {
                        get
                        {
                            // Same indexer-and-convert pattern as every other property in the
                            // tree.
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SettingsName"], typeof(string), true)));
                        }
                    }
                }
            }
        }
    }
}
