/*
 * Declares, as nested types of the Report class, a tree of Stimulsoft business objects that
 * describes the shape of the data the report binds to: devices, a disclaimer, an infeed section
 * and a main switch section. Each container's constructor creates its children. It gives each
 * child a column list with Columns.AddRange and then appends it to its own BusinessObjects
 * collection, so one constructor call builds the whole subtree beneath it. The getters hold no
 * state. Each reads the current value through the StiBusinessObject indexer by key and converts it
 * with StiReport.ChangeType, except MainSwitchImg, which returns the raw object. The Value1,
 * Value2 and SettingsName getters read keys that are the same literals as the column names their
 * parent registers.
 */
using System.Collections.Generic;
using System.Drawing.Printing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Export;

namespace Reports
{
    public partial class Report : Stimulsoft.Report.StiReport
    {
        public partial class LoadFeederPropertiesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
        {
            public partial class DevicesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public partial class DevicesTableBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public partial class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        /// <summary>
                        /// Reads the Value1 entry through the indexer and passes it to
                        /// StiReport.ChangeType with target type string and the flag true. The
                        /// result is cast to string, so the getter returns whatever that conversion
                        /// yields for the value held at the moment of the call.
                        /// </summary>
                        public virtual string Value1
                        {
                            get
                            {
                                return (string)StiReport.ChangeType(this["Value1"],typeof(string),true);
                            }
                        }

                        /// <summary>
                        /// Same conversion as Value1, keyed on Value2. The four Value getters of
                        /// this Rows type differ only in the key literal they read.
                        /// </summary>
                        public virtual string Value2
                        {
                            get
                            {
                                return (string)StiReport.ChangeType(this["Value2"],typeof(string),true);
                            }
                        }

                        /// <summary>
                        /// Value3 and Value4 exist only on this Rows type. The Rows types nested
                        /// under Infeed and MainSwitch expose just Value1 and Value2.
                        /// </summary>
                        public virtual string Value3
                        {
                            get
                            {
                                return (string)StiReport.ChangeType(this["Value3"],typeof(string),true);
                            }
                        }

                        /// <summary>
                        /// The lookup is by string, so a misspelt key here is not caught at compile
                        /// time and only shows up when the report reads data.
                        /// </summary>
                        public virtual string Value4
                        {
                            get
                            {
                                return (string)StiReport.ChangeType(this["Value4"],typeof(string),true);
                            }
                        }

                    }
                }
            }
            /// <summary>
            /// Leaf business object with no children. Its constructor registers nothing, and its
            /// two getters read Text and Name from the current data by key.
            /// </summary>
            public class DisclaimerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Passes an empty string, then Disclaimer twice, an identifier string and null to
                /// the StiBusinessObject constructor, and does no further setup.
                /// </summary>
                public DisclaimerBusinessObject() : base(@"", @"Disclaimer", @"Disclaimer", @"2c03a4b8368340b6a6a5f0961cfbb0ed", null)
                {
                }

                /// <summary>
                /// Returns the Text entry converted to string. Nothing is cached, so every read
                /// goes back through the indexer.
                /// </summary>
                public virtual string Text
                {
                    get
                    {
                        return (string)StiReport.ChangeType(this["Text"],typeof(string),true);
                    }
                }

                /// <summary>
                /// Same body as the Name getters on Infeed and MainSwitch, each of which reads its
                /// own Name entry.
                /// </summary>
                public virtual string Name
                {
                    get
                    {
                        return (string)StiReport.ChangeType(this["Name"],typeof(string),true);
                    }
                }

            }
            /// <summary>
            /// Container for the infeed section. It holds one settings table, which holds a Rows
            /// child, giving the three levels Infeed, InfeedSettingsTable and Rows.
            /// </summary>
            public class InfeedBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Set once in the constructor to the same instance that is added to
                /// BusinessObjects, so reaching the table through this field or through the
                /// collection gives one and the same object.
                /// </summary>
                public InfeedSettingsTableBusinessObject InfeedSettingsTable;

                public InfeedBusinessObject() : base(@"", @"Infeed", @"Infeed", @"515d4bb059a74a85805f815070a1a6ec", null)
                {
                    // Constructing the child runs its own constructor first, and that constructor
                    // already attaches its Rows object with the Value1 and Value2 columns.
                    this.InfeedSettingsTable = new InfeedSettingsTableBusinessObject();

                    // The parent, not the child, declares the child's SettingsName column of type
                    // string. The child's SettingsName getter reads that same key, so the two
                    // literals must stay in step.
                    this.InfeedSettingsTable.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {				    
                    new Stimulsoft.Report.Dictionary.StiDataColumn(@"SettingsName",@"SettingsName",@"SettingsName",typeof(string),@"5309ff7511f94d3eb00df3a5039cf156")});

                    // The child is appended only after its column has been added, so it enters
                    // this collection already carrying its full column list.
                    this.BusinessObjects.Add(this.InfeedSettingsTable);
                }

                /// <summary>
                /// Reads the Name entry of the infeed object as a string. No Name column is
                /// registered in this constructor.
                /// </summary>
                public virtual string Name
                {
                    get
                    {
                        return (string)StiReport.ChangeType(this["Name"],typeof(string),true);
                    }
                }

                /// <summary>
                /// Middle level of the infeed tree. It owns a Rows child and exposes the
                /// SettingsName column that InfeedBusinessObject registers on it.
                /// </summary>
                public class InfeedSettingsTableBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Refers to the RowsBusinessObject nested in this class, not the Devices Rows
                    /// type with the same simple name. Each settings table declares its own Rows
                    /// class.
                    /// </summary>
                    public RowsBusinessObject Rows;

                    public InfeedSettingsTableBusinessObject() : base(@"", @"InfeedSettingsTable", @"InfeedSettingsTable", @"4d94f6428259444bad3f68f1738bf9ca", null)
                    {
                        // Create the Rows child, give it two string columns, then attach it. This
                        // is the same three-step order the parent uses for this table.
                        this.Rows = new RowsBusinessObject();

                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {				    
                    new Stimulsoft.Report.Dictionary.StiDataColumn(@"Value1",@"Value1",@"Value1",typeof(string),null),
                    new Stimulsoft.Report.Dictionary.StiDataColumn(@"Value2",@"Value2",@"Value2",typeof(string),null)});

                        this.BusinessObjects.Add(this.Rows);
                    }

                    /// <summary>
                    /// Returns the SettingsName entry converted to string, the column added by the
                    /// parent constructor.
                    /// </summary>
                    public virtual string SettingsName
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["SettingsName"],typeof(string),true);
                        }
                    }

                    /// <summary>
                    /// Innermost level of the infeed tree, with two string columns and no children
                    /// of its own.
                    /// </summary>
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        /// <summary>
                        /// Passes null as the last argument, like every Rows type here. Most
                        /// settings tables under MainSwitch pass a second identifier string in that
                        /// position instead.
                        /// </summary>
                        public RowsBusinessObject() : base(@"", @"Rows", @"Rows", @"b939269e855b43d6985ece26e5d9504d", null)
                        {
                        }

                        /// <summary>
                        /// Reads Value1, one of the two columns registered on this object by
                        /// InfeedSettingsTableBusinessObject.
                        /// </summary>
                        public virtual string Value1
                        {
                            get
                            {
                                return (string)StiReport.ChangeType(this["Value1"],typeof(string),true);
                            }
                        }

                        /// <summary>
                        /// Reads Value2. The key matches the second column given in the parent's
                        /// AddRange call.
                        /// </summary>
                        public virtual string Value2
                        {
                            get
                            {
                                return (string)StiReport.ChangeType(this["Value2"],typeof(string),true);
                            }
                        }

                    }
                }
            }
            /// <summary>
            /// Root of the main switch subtree. Its constructor builds six children in a fixed
            /// order, each with one SettingsName column. Five of them also build their own Rows
            /// child with Value1 and Value2, while MainSwitchSettingsTable has no Rows.
            /// </summary>
            public class MainSwitchBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Each of these six public fields is assigned in the constructor to the same child
                /// instance that is appended to BusinessObjects.
                /// </summary>
                public MainSwitchSettingsTableBusinessObject MainSwitchSettingsTable;

                public MainSwitchInfeedSettingsBusinessObject MainSwitchInfeedSettings;

                public MainSwitchCurrentsBusinessObject MainSwitchCurrents;

                public MainSwitchTypeBusinessObject MainSwitchType;

                public MainSwitchConfigurationBusinessObject MainSwitchConfiguration;

                public MainSwitchDeviceBusinessObject MainSwitchDevice;

                /// <summary>
                /// The six blocks run in declaration order, so the children are appended to
                /// BusinessObjects as SettingsTable, InfeedSettings, Currents, Type, Configuration
                /// and Device.
                /// </summary>
                public MainSwitchBusinessObject() : base(@"", @"MainSwitch", @"MainSwitch", @"1c26514cf17447d28e6ebcabad8751b0", null)
                {
                    // Each block follows the same steps: create the child, which builds any Rows
                    // of its own; add a SettingsName string column; then append the child. Adding
                    // the column before appending means the child is complete once it sits in the
                    // collection.
                    this.MainSwitchSettingsTable = new MainSwitchSettingsTableBusinessObject();

                    this.MainSwitchSettingsTable.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {				    
                    new Stimulsoft.Report.Dictionary.StiDataColumn(@"SettingsName",@"SettingsName",@"SettingsName",typeof(string),@"3eb380df6405485194e7441f00c7c25c")});

                    this.BusinessObjects.Add(this.MainSwitchSettingsTable);

                    // This InfeedSettings type is separate from Infeed's InfeedSettingsTable,
                    // although both end up with SettingsName plus Rows holding Value1 and Value2.
                    this.MainSwitchInfeedSettings = new MainSwitchInfeedSettingsBusinessObject();

                    this.MainSwitchInfeedSettings.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {				    
                    new Stimulsoft.Report.Dictionary.StiDataColumn(@"SettingsName",@"SettingsName",@"SettingsName",typeof(string),@"8342876f3ab74b00aac506d484406253")});

                    this.BusinessObjects.Add(this.MainSwitchInfeedSettings);

                    // Currents child, built with the same create, add column, append sequence.
                    this.MainSwitchCurrents = new MainSwitchCurrentsBusinessObject();

                    this.MainSwitchCurrents.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {				    
                    new Stimulsoft.Report.Dictionary.StiDataColumn(@"SettingsName",@"SettingsName",@"SettingsName",typeof(string),@"828e0850711b44dea7b7e4bf2e22fe81")});

                    this.BusinessObjects.Add(this.MainSwitchCurrents);

                    // Type child, built the same way. Its column identifier string differs from
                    // its siblings'.
                    this.MainSwitchType = new MainSwitchTypeBusinessObject();

                    this.MainSwitchType.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {				    
                    new Stimulsoft.Report.Dictionary.StiDataColumn(@"SettingsName",@"SettingsName",@"SettingsName",typeof(string),@"e2c99a56f2c1445891c5432a2c199a64")});

                    this.BusinessObjects.Add(this.MainSwitchType);

                    // Configuration child, fifth in the order of appending.
                    this.MainSwitchConfiguration = new MainSwitchConfigurationBusinessObject();

                    this.MainSwitchConfiguration.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {				    
                    new Stimulsoft.Report.Dictionary.StiDataColumn(@"SettingsName",@"SettingsName",@"SettingsName",typeof(string),@"bdaac26ae9ba4ac6843af10996a337f0")});

                    this.BusinessObjects.Add(this.MainSwitchConfiguration);

                    // Last child appended. Unlike the other five, its type passes null as the
                    // final base-constructor argument.
                    this.MainSwitchDevice = new MainSwitchDeviceBusinessObject();

                    this.MainSwitchDevice.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {				    
                    new Stimulsoft.Report.Dictionary.StiDataColumn(@"SettingsName",@"SettingsName",@"SettingsName",typeof(string),@"0b57b06fb8fa43819987d894d393b38d")});

                    this.BusinessObjects.Add(this.MainSwitchDevice);
                }

                /// <summary>
                /// Reads the Name entry of the main switch object, converted to string.
                /// </summary>
                public virtual string Name
                {
                    get
                    {
                        return (string)StiReport.ChangeType(this["Name"],typeof(string),true);
                    }
                }

                /// <summary>
                /// Unlike every other getter in this tree, this returns the indexer value as object
                /// without calling StiReport.ChangeType, so whatever is stored under MainSwitchImg
                /// reaches the report unconverted.
                /// </summary>
                public virtual object MainSwitchImg
                {
                    get
                    {
                        return this["MainSwitchImg"];
                    }
                }

                /// <summary>
                /// The only MainSwitch child with no Rows object. It carries just the SettingsName
                /// column that its parent adds.
                /// </summary>
                public class MainSwitchSettingsTableBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Empty constructor body: nothing is registered here, so this object has no
                    /// nested business objects.
                    /// </summary>
                    public MainSwitchSettingsTableBusinessObject() : base(@"", @"MainSwitchSettingsTable", @"MainSwitchSettingsTable", @"4be5a2fcd8cc4bc28206144027091bc0", @"e4bab3d1287546a090b84868f291c955")
                    {
                    }

                    /// <summary>
                    /// Returns the SettingsName entry converted to string, read from the column
                    /// that MainSwitchBusinessObject registers.
                    /// </summary>
                    public virtual string SettingsName
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["SettingsName"],typeof(string),true);
                        }
                    }
                }

                /// <summary>
                /// Settings table under MainSwitch that owns a Rows child with Value1 and Value2
                /// string columns. Its SettingsName column comes from MainSwitchBusinessObject.
                /// </summary>
                public class MainSwitchInfeedSettingsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Holds the nested Rows instance that the constructor also appends to
                    /// BusinessObjects.
                    /// </summary>
                    public RowsBusinessObject Rows;

                    public MainSwitchInfeedSettingsBusinessObject() : base(@"", @"MainSwitchInfeedSettings", @"MainSwitchInfeedSettings", @"5466b61583cf4e6f902f42cdf242668e", @"f8e3c75f3a7a42939eacc169729e34ff")
                    {
                        // The Rows child is created, given its two columns and only then appended,
                        // the same order the parent uses one level up.
                        this.Rows = new RowsBusinessObject();

                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {				    
                    new Stimulsoft.Report.Dictionary.StiDataColumn(@"Value1",@"Value1",@"Value1",typeof(string),null),
                    new Stimulsoft.Report.Dictionary.StiDataColumn(@"Value2",@"Value2",@"Value2",typeof(string),null)});

                        this.BusinessObjects.Add(this.Rows);
                    }

                    /// <summary>
                    /// Reads SettingsName as a string. The parent registers the column, so the key
                    /// literal here must match the one in MainSwitchBusinessObject.
                    /// </summary>
                    public virtual string SettingsName
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["SettingsName"],typeof(string),true);
                        }
                    }

                    /// <summary>
                    /// Leaf Rows type for the infeed settings under MainSwitch. It is structurally
                    /// identical to the other Rows types declared beside it.
                    /// </summary>
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public RowsBusinessObject() : base(@"", @"Rows", @"Rows", @"c81ed68a98724d519a865ca1c02b1fb7", null)
                        {
                        }

                        /// <summary>
                        /// Reads Value1 with the same string conversion as every Value getter in
                        /// this tree.
                        /// </summary>
                        public virtual string Value1
                        {
                            get
                            {
                                return (string)StiReport.ChangeType(this["Value1"],typeof(string),true);
                            }
                        }

                        /// <summary>
                        /// Reads Value2, the second column registered by
                        /// MainSwitchInfeedSettingsBusinessObject.
                        /// </summary>
                        public virtual string Value2
                        {
                            get
                            {
                                return (string)StiReport.ChangeType(this["Value2"],typeof(string),true);
                            }
                        }

                    }
                }

                /// <summary>
                /// Same layout as MainSwitchInfeedSettings: one SettingsName column from the
                /// parent, plus a Rows child with Value1 and Value2 built here.
                /// </summary>
                public class MainSwitchCurrentsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public RowsBusinessObject Rows;

                    public MainSwitchCurrentsBusinessObject() : base(@"", @"MainSwitchCurrents", @"MainSwitchCurrents", @"d21d90d60d4b464ca05fa2ca18ac9854", @"f6856e6b4d8e4d3db7450cc5f5ac9be2")
                    {
                        this.Rows = new RowsBusinessObject();

                        // Registers the two string columns before the Rows child is appended to
                        // this object's BusinessObjects.
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {				    
                    new Stimulsoft.Report.Dictionary.StiDataColumn(@"Value1",@"Value1",@"Value1",typeof(string),null),
                    new Stimulsoft.Report.Dictionary.StiDataColumn(@"Value2",@"Value2",@"Value2",typeof(string),null)});

                        this.BusinessObjects.Add(this.Rows);
                    }

                    /// <summary>
                    /// Returns SettingsName converted to string.
                    /// </summary>
                    public virtual string SettingsName
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["SettingsName"],typeof(string),true);
                        }
                    }

                    /// <summary>
                    /// Leaf Rows type for the currents table. It has no children and an empty
                    /// constructor body.
                    /// </summary>
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public RowsBusinessObject() : base(@"", @"Rows", @"Rows", @"95fd9770ab6e457785c81ebda8065f4e", null)
                        {
                        }

                        /// <summary>
                        /// Reads Value1 of the current currents row as a string.
                        /// </summary>
                        public virtual string Value1
                        {
                            get
                            {
                                return (string)StiReport.ChangeType(this["Value1"],typeof(string),true);
                            }
                        }

                        public virtual string Value2
                        {
                            get
                            {
                                return (string)StiReport.ChangeType(this["Value2"],typeof(string),true);
                            }
                        }

                    }
                }

                /// <summary>
                /// Type table under MainSwitch, with the same structure as its sibling settings
                /// tables.
                /// </summary>
                public class MainSwitchTypeBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public RowsBusinessObject Rows;

                    /// <summary>
                    /// Builds and attaches its Rows child in the same order as the other settings
                    /// tables.
                    /// </summary>
                    public MainSwitchTypeBusinessObject() : base(@"", @"MainSwitchType", @"MainSwitchType", @"5c7afe0296cd4bf6a7b1231379e6c761", @"d300149749824894b8672fcc8ded9a8d")
                    {
                        this.Rows = new RowsBusinessObject();

                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {				    
                    new Stimulsoft.Report.Dictionary.StiDataColumn(@"Value1",@"Value1",@"Value1",typeof(string),null),
                    new Stimulsoft.Report.Dictionary.StiDataColumn(@"Value2",@"Value2",@"Value2",typeof(string),null)});

                        this.BusinessObjects.Add(this.Rows);
                    }

                    /// <summary>
                    /// Returns the SettingsName entry registered on this table by the parent.
                    /// </summary>
                    public virtual string SettingsName
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["SettingsName"],typeof(string),true);
                        }
                    }

                    /// <summary>
                    /// Leaf Rows type for the type table, holding Value1 and Value2.
                    /// </summary>
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public RowsBusinessObject() : base(@"", @"Rows", @"Rows", @"48a2927d663146dca20d94014acf6ee1", null)
                        {
                        }

                        /// <summary>
                        /// Reads Value1 converted to string.
                        /// </summary>
                        public virtual string Value1
                        {
                            get
                            {
                                return (string)StiReport.ChangeType(this["Value1"],typeof(string),true);
                            }
                        }

                        public virtual string Value2
                        {
                            get
                            {
                                return (string)StiReport.ChangeType(this["Value2"],typeof(string),true);
                            }
                        }

                    }
                }

                /// <summary>
                /// Configuration table under MainSwitch, again with SettingsName from the parent
                /// and Value1 and Value2 on its Rows child.
                /// </summary>
                public class MainSwitchConfigurationBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public RowsBusinessObject Rows;

                    /// <summary>
                    /// Creates the Rows child, adds its two columns, then appends it to
                    /// BusinessObjects.
                    /// </summary>
                    public MainSwitchConfigurationBusinessObject() : base(@"", @"MainSwitchConfiguration", @"MainSwitchConfiguration", @"0d01670559734478b005a8bd4be30384", @"59f09a23f18d4129aa4ff8ce80479915")
                    {
                        this.Rows = new RowsBusinessObject();

                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {				    
                    new Stimulsoft.Report.Dictionary.StiDataColumn(@"Value1",@"Value1",@"Value1",typeof(string),null),
                    new Stimulsoft.Report.Dictionary.StiDataColumn(@"Value2",@"Value2",@"Value2",typeof(string),null)});

                        this.BusinessObjects.Add(this.Rows);
                    }

                    /// <summary>
                    /// Returns SettingsName converted to string.
                    /// </summary>
                    public virtual string SettingsName
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["SettingsName"],typeof(string),true);
                        }
                    }

                    /// <summary>
                    /// Leaf Rows type for the configuration table.
                    /// </summary>
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public RowsBusinessObject() : base(@"", @"Rows", @"Rows", @"3e79b41a41b6453e810a2adc52839994", null)
                        {
                        }

                        /// <summary>
                        /// Reads Value1 converted to string.
                        /// </summary>
                        public virtual string Value1
                        {
                            get
                            {
                                return (string)StiReport.ChangeType(this["Value1"],typeof(string),true);
                            }
                        }

                        public virtual string Value2
                        {
                            get
                            {
                                return (string)StiReport.ChangeType(this["Value2"],typeof(string),true);
                            }
                        }

                    }
                }

                /// <summary>
                /// Device table under MainSwitch. It has the same structure as the other settings
                /// tables but passes null as the last base-constructor argument.
                /// </summary>
                public class MainSwitchDeviceBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public RowsBusinessObject Rows;

                    /// <summary>
                    /// The null last argument here matches the Rows types rather than the other
                    /// five MainSwitch children.
                    /// </summary>
                    public MainSwitchDeviceBusinessObject() : base(@"", @"MainSwitchDevice", @"MainSwitchDevice", @"7792c5e1ed6445cc816bc43948bfb252", null)
                    {
                        this.Rows = new RowsBusinessObject();

                        // Registers Value1 and Value2 on the Rows child before appending it,
                        // completing the last branch of the main switch tree.
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {				    
                    new Stimulsoft.Report.Dictionary.StiDataColumn(@"Value1",@"Value1",@"Value1",typeof(string),null),
                    new Stimulsoft.Report.Dictionary.StiDataColumn(@"Value2",@"Value2",@"Value2",typeof(string),null)});

                        this.BusinessObjects.Add(this.Rows);
                    }

                    /// <summary>
                    /// Returns the SettingsName entry registered on this table by
                    /// MainSwitchBusinessObject.
                    /// </summary>
                    public virtual string SettingsName
                    {
                        get
                        {
                            return (string)StiReport.ChangeType(this["SettingsName"],typeof(string),true);
                        }
                    }

                    /// <summary>
                    /// Leaf Rows type for the device table, and the deepest node of the main switch
                    /// subtree.
                    /// </summary>
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public RowsBusinessObject() : base(@"", @"Rows", @"Rows", @"bb3c3d6a7c0e4513af9121adc92cd466", null)
                        {
                        }

                        /// <summary>
                        /// Reads Value1 converted to string.
                        /// </summary>
                        public virtual string Value1
                        {
                            get
                            {
                                return (string)StiReport.ChangeType(this["Value1"],typeof(string),true);
                            }
                        }

                        /// <summary>
                        /// Reads Value2 converted to string, matching the second column the parent
                        /// registers.
                        /// </summary>
                        public virtual string Value2
                        {
                            get
                            {
                                return (string)StiReport.ChangeType(this["Value2"],typeof(string),true);
                            }
                        }

                    }
                }
            }
        }
    }
}
