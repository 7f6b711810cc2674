/*
 * Describes, as nested Stimulsoft business objects, the shape of the data a Report reads: spindle
 * mechanics tables, transmission data, state icons, device messages, labels and a property
 * dictionary. A parent object's constructor creates each child object, fills the child's Columns
 * with StiDataColumn entries, and then adds the child to its own BusinessObjects collection. The
 * child classes' own constructors are empty, so a child only has columns when its parent builds
 * it. Each property getter reads one value through the object's string indexer, using its own name
 * as the key. It converts that value with StiReport.ChangeType and casts the result to the
 * declared type.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Reports
{
    /// <summary>
    /// Summary description for Report.
    /// </summary>
    public partial class Report : Stimulsoft.Report.StiReport
    {
        #region BusinessObjects

        public partial class SpindlePropertiesDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
        {
            public partial class MechanicsDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public partial class ObjectsEditorBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public partial class HeadersBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        /// <summary>
                        /// Passes an empty string, "Headers" twice, and a fixed identifier string
                        /// to the base constructor; the Transmission Headers object further down
                        /// uses the same name with a different identifier. The body then builds
                        /// three children in a fixed order, Comparer, Keys and Values, so
                        /// BusinessObjects ends up holding them in that order.
                        /// </summary>
                        public HeadersBusinessObject() : base("", "Headers", "Headers", "7b9b693a85f84dddb9b80efde2c64ead")
                        {
                            // Comparer is added with no columns, and ComparerBusinessObject
                            // declares no properties, so it adds a node to the tree but carries no
                            // fields.
                            this.Comparer = new Reports.Report.SpindlePropertiesDataBusinessObject.MechanicsDataBusinessObject.ObjectsEditorBusinessObject.HeadersBusinessObject.ComparerBusinessObject();
                            this.BusinessObjects.Add(this.Comparer);
                            // The Keys columns are declared here and not in KeysBusinessObject's
                            // empty constructor. A getter added to KeysBusinessObject therefore
                            // needs a matching StiDataColumn in this list, with the same name and
                            // type: int for Count, string for Data.
                            this.Keys = new Reports.Report.SpindlePropertiesDataBusinessObject.MechanicsDataBusinessObject.ObjectsEditorBusinessObject.HeadersBusinessObject.KeysBusinessObject();
                            this.Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string))});
                            // Keys is attached only after AddRange, so it already has both columns
                            // when it joins BusinessObjects.
                            this.BusinessObjects.Add(this.Keys);
                            // Values gets exactly the same two columns as Keys, in the same order
                            // (Count, then Data), but it is a separate type with its own
                            // identifier string.
                            this.Values = new Reports.Report.SpindlePropertiesDataBusinessObject.MechanicsDataBusinessObject.ObjectsEditorBusinessObject.HeadersBusinessObject.ValuesBusinessObject();
                            this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string))});
                            // After this line BusinessObjects holds three entries. Only Keys and
                            // Values have columns.
                            this.BusinessObjects.Add(this.Values);
                        }
                        /// <summary>
                        /// Read-only and computed on each access: this["ObjectName"] supplies the
                        /// raw value, ChangeType converts it with string as the target, and the
                        /// cast restores the static type. There is no setter, so the report can
                        /// read the value but never write it.
                        /// </summary>
                        public virtual string ObjectName
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["ObjectName"], typeof(string), true); }
                        }
                        /// <summary>
                        /// From here to MomentOfInertia, each getter follows the ObjectName pattern
                        /// with its own key string. The values are exposed as strings, not numbers,
                        /// so any formatting is already in the source data.
                        /// </summary>
                        public virtual string PolarDistance
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["PolarDistance"], typeof(string), true); }
                        }
                        public virtual string PolarAngle
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["PolarAngle"], typeof(string), true); }
                        }
                        public virtual string Mass
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["Mass"], typeof(string), true); }
                        }
                        /// <summary>
                        /// The key is the literal "MHole". Because lookups go by exact string,
                        /// renaming the property without changing this literal would keep the old
                        /// key.
                        /// </summary>
                        public virtual string MHole
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["MHole"], typeof(string), true); }
                        }
                        /// <summary>
                        /// The key is spelled "Outerradius", with a lowercase r, while
                        /// RowsBusinessObject below reads "OuterRadius". Each literal has to match
                        /// the name used by its own source, so the two cannot be merged by casing
                        /// alone.
                        /// </summary>
                        public virtual string Outerradius
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["Outerradius"], typeof(string), true); }
                        }
                        /// <summary>
                        /// Same casing rule as Outerradius: "Innerradius" here and "InnerRadius" in
                        /// RowsBusinessObject are different keys to the indexer.
                        /// </summary>
                        public virtual string Innerradius
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["Innerradius"], typeof(string), true); }
                        }
                        public virtual string Length
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["Length"], typeof(string), true); }
                        }
                        public virtual string Width
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["Width"], typeof(string), true); }
                        }
                        /// <summary>
                        /// InertiaOwn and InertiaParallel also appear on RowsBusinessObject,
                        /// spelled the same way. The two classes read them independently, each
                        /// through its own indexer.
                        /// </summary>
                        public virtual string InertiaOwn
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["InertiaOwn"], typeof(string), true); }
                        }
                        public virtual string InertiaParallel
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["InertiaParallel"], typeof(string), true); }
                        }
                        /// <summary>
                        /// MomentOfInertia is the last of the eleven value getters. Each of the
                        /// eleven, from PolarDistance to MomentOfInertia, has a "_Symbol" partner
                        /// below that reads a separate key.
                        /// </summary>
                        public virtual string MomentOfInertia
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["MomentOfInertia"], typeof(string), true); }
                        }
                        /// <summary>
                        /// Each "_Symbol" getter reads the key formed by the value property's name
                        /// plus the "_Symbol" suffix. For example, PolarDistance reads
                        /// "PolarDistance" and this getter reads "PolarDistance_Symbol". Both are
                        /// converted to string the same way.
                        /// </summary>
                        public virtual string PolarDistance_Symbol
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["PolarDistance_Symbol"], typeof(string), true); }
                        }
                        public virtual string PolarAngle_Symbol
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["PolarAngle_Symbol"], typeof(string), true); }
                        }
                        public virtual string Mass_Symbol
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["Mass_Symbol"], typeof(string), true); }
                        }
                        public virtual string MHole_Symbol
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["MHole_Symbol"], typeof(string), true); }
                        }
                        /// <summary>
                        /// The suffix is added to the lowercase-r spelling, giving the key
                        /// "Outerradius_Symbol". Changing either spelling would need the other one
                        /// changed too, or the pair would stop lining up.
                        /// </summary>
                        public virtual string Outerradius_Symbol
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["Outerradius_Symbol"], typeof(string), true); }
                        }
                        public virtual string Innerradius_Symbol
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["Innerradius_Symbol"], typeof(string), true); }
                        }
                        public virtual string Length_Symbol
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["Length_Symbol"], typeof(string), true); }
                        }
                        public virtual string Width_Symbol
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["Width_Symbol"], typeof(string), true); }
                        }
                        public virtual string InertiaOwn_Symbol
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["InertiaOwn_Symbol"], typeof(string), true); }
                        }
                        public virtual string InertiaParallel_Symbol
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["InertiaParallel_Symbol"], typeof(string), true); }
                        }
                        /// <summary>
                        /// This is the last "_Symbol" partner. The getters after it (Item, Count,
                        /// Key, Value) have no symbol pairs.
                        /// </summary>
                        public virtual string MomentOfInertia_Symbol
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["MomentOfInertia_Symbol"], typeof(string), true); }
                        }
                        /// <summary>
                        /// Reads "Item" as a string, the same way as the named getters.
                        /// </summary>
                        public virtual string Item
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["Item"], typeof(string), true); }
                        }
                        /// <summary>
                        /// The only int getter on this class. The (int) cast unboxes the object
                        /// ChangeType returns, so it succeeds only if that object is a boxed Int32.
                        /// Any other runtime type makes it throw InvalidCastException.
                        /// </summary>
                        public virtual int Count
                        {
                            get { return (int)Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true); }
                        }
                        /// <summary>
                        /// Key and Value are read as plain strings through the same indexer path as
                        /// every other getter here.
                        /// </summary>
                        public virtual string Key
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["Key"], typeof(string), true); }
                        }
                        public virtual string Value
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["Value"], typeof(string), true); }
                        }
                        /// <summary>
                        /// Declares no properties and gets no columns from its parent, so its only
                        /// content is the name and identifier passed to the base constructor.
                        /// </summary>
                        public class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            /// <summary>
                            /// The body is empty. The identifier string is the only thing that sets
                            /// this Comparer apart from the Comparers under Transmission Headers
                            /// and DataDictionary.
                            /// </summary>
                            public ComparerBusinessObject() : base("", "Comparer", "Comparer", "28b66ad9024448208b563a46a27c2349")
                            {
                            }
                        }
                        /// <summary>
                        /// Holds the two fields whose columns the enclosing Headers constructor
                        /// registers. Its own constructor adds nothing, so a Keys instance created
                        /// outside that constructor has no columns.
                        /// </summary>
                        public class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            public KeysBusinessObject() : base("", "Keys", "Keys", "d6517aa64f7d4be6ba8321943d9a9725")
                            {
                            }
                            /// <summary>
                            /// Int getter: the unboxing cast throws unless ChangeType returns a
                            /// boxed Int32 for "Count".
                            /// </summary>
                            public virtual int Count
                            {
                                get { return (int)Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true); }
                            }
                            /// <summary>
                            /// Reads "Data" as a string. Its matching column is the second entry
                            /// the parent registers, after Count.
                            /// </summary>
                            public virtual string Data
                            {
                                get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["Data"], typeof(string), true); }
                            }
                        }
                        /// <summary>
                        /// Has the same members as KeysBusinessObject but is a distinct type with
                        /// its own identifier, so code that handles one of them does not accept the
                        /// other.
                        /// </summary>
                        public class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            public ValuesBusinessObject() : base("", "Values", "Values", "e888f18a72274ea19b67b94b5e76f82b")
                            {
                            }
                            /// <summary>
                            /// Same unboxing rule as Keys.Count: the cast succeeds only when
                            /// ChangeType returns a boxed Int32.
                            /// </summary>
                            public virtual int Count
                            {
                                get { return (int)Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true); }
                            }
                            /// <summary>
                            /// Matches the "Data" string column the parent registers for Values.
                            /// </summary>
                            public virtual string Data
                            {
                                get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["Data"], typeof(string), true); }
                            }
                        }
                    }
                    /// <summary>
                    /// Has an empty constructor and twelve string getters. The enclosing
                    /// ObjectsEditor constructor registers this object's columns, so this class has
                    /// no column list of its own.
                    /// </summary>
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public RowsBusinessObject() : base("", "Rows", "Rows", "88d3deac0653465db8a32bd3dfe53834")
                        {
                        }
                        /// <summary>
                        /// Reads the key "Name", not "ObjectName" as HeadersBusinessObject does.
                        /// The two classes use different keys for this field.
                        /// </summary>
                        public virtual string Name
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(string), true); }
                        }
                        /// <summary>
                        /// PolarDistance, PolarAngle and Mass use the same key spellings as in
                        /// HeadersBusinessObject, but this class has no "_Symbol" partners.
                        /// </summary>
                        public virtual string PolarDistance
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["PolarDistance"], typeof(string), true); }
                        }
                        public virtual string PolarAngle
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["PolarAngle"], typeof(string), true); }
                        }
                        public virtual string Mass
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["Mass"], typeof(string), true); }
                        }
                        public virtual string InertiaOwn
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["InertiaOwn"], typeof(string), true); }
                        }
                        public virtual string InertiaParallel
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["InertiaParallel"], typeof(string), true); }
                        }
                        /// <summary>
                        /// "InertiaJ" and "MassOfMissing" appear only on this class. They are read
                        /// as strings like the rest.
                        /// </summary>
                        public virtual string InertiaJ
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["InertiaJ"], typeof(string), true); }
                        }
                        public virtual string Length
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["Length"], typeof(string), true); }
                        }
                        /// <summary>
                        /// Reads "MassOfMissing" through the same indexer and ChangeType path.
                        /// </summary>
                        public virtual string MassOfMissing
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["MassOfMissing"], typeof(string), true); }
                        }
                        /// <summary>
                        /// "InnerRadius" and "OuterRadius" use an uppercase R here. The indexer
                        /// takes the literal as written, so each key must match its own source
                        /// exactly.
                        /// </summary>
                        public virtual string InnerRadius
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["InnerRadius"], typeof(string), true); }
                        }
                        public virtual string OuterRadius
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["OuterRadius"], typeof(string), true); }
                        }
                        /// <summary>
                        /// Width is the last of the twelve getters. Its key spelling matches the
                        /// Width getter on HeadersBusinessObject.
                        /// </summary>
                        public virtual string Width
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["Width"], typeof(string), true); }
                        }
                    }
                }
                /// <summary>
                /// Groups a Headers table and a Rows table and adds its own HeaderText getter.
                /// Unlike the ObjectsEditor objects, both children are created and given their
                /// columns in this class's own constructor.
                /// </summary>
                public class TransmissionBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Builds Headers with eight columns and Rows with five, adding each to
                    /// BusinessObjects only after its columns are set. BusinessObjects ends up
                    /// ordered Headers, then Rows.
                    /// </summary>
                    public TransmissionBusinessObject() : base("", "Transmission", "Transmission", "36fa1e0aa1d848b898d3e41e2b06629b")
                    {
                        this.Headers = new Reports.Report.SpindlePropertiesDataBusinessObject.MechanicsDataBusinessObject.TransmissionBusinessObject.HeadersBusinessObject();
                        // The eight columns listed here have the same names and order as the
                        // getters on TransmissionBusinessObject.HeadersBusinessObject, from
                        // GearRatio to Item. Count is int and the rest are strings, matching each
                        // getter's ChangeType target.
                        this.Headers.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("GearRatio", "GearRatio", "GearRatio", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Inertia", "Inertia", "Inertia", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Eta_F", "Eta_F", "Eta_F", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("FrictionTorque", "FrictionTorque", "FrictionTorque", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(string))});
                        // Headers arrives here with eight columns of its own, and its constructor
                        // has already attached its Comparer, Keys and Values children.
                        this.BusinessObjects.Add(this.Headers);
                        // Rows is built after Headers, so it is the second entry in
                        // BusinessObjects.
                        this.Rows = new Reports.Report.SpindlePropertiesDataBusinessObject.MechanicsDataBusinessObject.TransmissionBusinessObject.RowsBusinessObject();
                        // Five string columns that match RowsBusinessObject's five getters.
                        // HeaderText appears both as a Rows column and as a getter on this
                        // Transmission object, and each one reads its own indexer.
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Ratio", "Ratio", "Ratio", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Inertia", "Inertia", "Inertia", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Efficiency", "Efficiency", "Efficiency", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("FrictionTorque", "FrictionTorque", "FrictionTorque", typeof(string))});
                        this.BusinessObjects.Add(this.Rows);
                    }
                    /// <summary>
                    /// The public fields are set once in the constructor. Assigning a new object to
                    /// either field later changes only the field: BusinessObjects still holds the
                    /// instance that was added in the constructor.
                    /// </summary>
                    public HeadersBusinessObject Headers;
                    public RowsBusinessObject Rows;
                    /// <summary>
                    /// Reads "HeaderText" from this Transmission object itself, apart from the
                    /// HeaderText column on Rows.
                    /// </summary>
                    public virtual string HeaderText
                    {
                        get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true); }
                    }
                    /// <summary>
                    /// Has the same structure as the ObjectsEditor Headers class (Comparer, Keys,
                    /// Values), but different getters. The Keys and Values columns here are
                    /// registered in the order Data, then Count.
                    /// </summary>
                    public class HeadersBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        /// <summary>
                        /// Passes "Headers" with an identifier string that differs from the
                        /// ObjectsEditor Headers. It then builds Comparer, Keys and Values in that
                        /// order.
                        /// </summary>
                        public HeadersBusinessObject() : base("", "Headers", "Headers", "29aabf3c08de4147981cfafb9d6d0f75")
                        {
                            this.Comparer = new Reports.Report.SpindlePropertiesDataBusinessObject.MechanicsDataBusinessObject.TransmissionBusinessObject.HeadersBusinessObject.ComparerBusinessObject();
                            this.BusinessObjects.Add(this.Comparer);
                            this.Keys = new Reports.Report.SpindlePropertiesDataBusinessObject.MechanicsDataBusinessObject.TransmissionBusinessObject.HeadersBusinessObject.KeysBusinessObject();
                            // Data comes first and Count second here, the opposite of the
                            // ObjectsEditor Headers. The getters on KeysBusinessObject below are
                            // declared in this same order.
                            this.Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int))});
                            this.BusinessObjects.Add(this.Keys);
                            this.Values = new Reports.Report.SpindlePropertiesDataBusinessObject.MechanicsDataBusinessObject.TransmissionBusinessObject.HeadersBusinessObject.ValuesBusinessObject();
                            // Values gets the same two columns in the same Data-then-Count order
                            // as Keys.
                            this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int))});
                            this.BusinessObjects.Add(this.Values);
                        }
                        /// <summary>
                        /// The constructor assigns all three fields once. Reassigning a field later
                        /// does not replace the entry already added to BusinessObjects.
                        /// </summary>
                        public ComparerBusinessObject Comparer;
                        public KeysBusinessObject Keys;
                        public ValuesBusinessObject Values;
                        /// <summary>
                        /// GearRatio, Inertia, Eta_F and FrictionTorque match the first four
                        /// columns the Transmission constructor registers for Headers, and all four
                        /// are read as strings.
                        /// </summary>
                        public virtual string GearRatio
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["GearRatio"], typeof(string), true); }
                        }
                        public virtual string Inertia
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["Inertia"], typeof(string), true); }
                        }
                        /// <summary>
                        /// The key is "Eta_F", exactly as registered in the Transmission
                        /// constructor's column list. The getter name and the column name must stay
                        /// identical.
                        /// </summary>
                        public virtual string Eta_F
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["Eta_F"], typeof(string), true); }
                        }
                        public virtual string FrictionTorque
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["FrictionTorque"], typeof(string), true); }
                        }
                        public virtual string Key
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["Key"], typeof(string), true); }
                        }
                        public virtual string Value
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["Value"], typeof(string), true); }
                        }
                        /// <summary>
                        /// Count is the only int getter here. The unboxing cast requires ChangeType
                        /// to return a boxed Int32.
                        /// </summary>
                        public virtual int Count
                        {
                            get { return (int)Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true); }
                        }
                        /// <summary>
                        /// Item is the last of the eight columns registered for Headers, and the
                        /// getters follow that same order.
                        /// </summary>
                        public virtual string Item
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["Item"], typeof(string), true); }
                        }
                        /// <summary>
                        /// Has no properties and no columns. Only its identifier separates it from
                        /// the other Comparer classes in this file.
                        /// </summary>
                        public class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            public ComparerBusinessObject() : base("", "Comparer", "Comparer", "3a722765e5174dd9a4a6148660d19ce2")
                            {
                            }
                        }
                        /// <summary>
                        /// The Data and Count getters line up with the two columns the enclosing
                        /// Headers constructor adds, in the same order.
                        /// </summary>
                        public class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            public KeysBusinessObject() : base("", "Keys", "Keys", "aad72373d838402385031371c220dc1c")
                            {
                            }
                            public virtual string Data
                            {
                                get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["Data"], typeof(string), true); }
                            }
                            /// <summary>
                            /// Same unboxing rule as the other int getters: the cast works only on
                            /// a boxed Int32.
                            /// </summary>
                            public virtual int Count
                            {
                                get { return (int)Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true); }
                            }
                        }
                        /// <summary>
                        /// Same members as the sibling KeysBusinessObject but a separate type with
                        /// its own identifier.
                        /// </summary>
                        public class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            public ValuesBusinessObject() : base("", "Values", "Values", "c3262bd6296c48d496c7460fcfde139d")
                            {
                            }
                            public virtual string Data
                            {
                                get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["Data"], typeof(string), true); }
                            }
                            public virtual int Count
                            {
                                get { return (int)Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true); }
                            }
                        }
                    }
                    /// <summary>
                    /// Its five getters match the five columns the Transmission constructor
                    /// registers for Rows, in the same order.
                    /// </summary>
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public RowsBusinessObject() : base("", "Rows", "Rows", "507a705b68cd45c8b019318e3e1d3ded")
                        {
                        }
                        /// <summary>
                        /// Reads HeaderText from the current Rows entry.
                        /// TransmissionBusinessObject.HeaderText reads from the Transmission object
                        /// instead.
                        /// </summary>
                        public virtual string HeaderText
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true); }
                        }
                        public virtual string Ratio
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["Ratio"], typeof(string), true); }
                        }
                        public virtual string Inertia
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["Inertia"], typeof(string), true); }
                        }
                        /// <summary>
                        /// The key is "Efficiency", while the Headers class uses the separate key
                        /// "Eta_F". Each getter reads only its own key.
                        /// </summary>
                        public virtual string Efficiency
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["Efficiency"], typeof(string), true); }
                        }
                        public virtual string FrictionTorque
                        {
                            get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["FrictionTorque"], typeof(string), true); }
                        }
                    }
                }
            }
            /// <summary>
            /// A leaf object with no children and no column setup: one byte[] getter and one string
            /// getter.
            /// </summary>
            public class MechanicsStateBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public MechanicsStateBusinessObject() : base("", "MechanicsState", "MechanicsState", "44177dec146e4a24bd8edbcb963125c2")
                {
                }
                /// <summary>
                /// The (byte[]) cast is a reference cast, so it throws InvalidCastException if
                /// ChangeType returns any type other than byte[]. The bytes are returned exactly as
                /// ChangeType produces them.
                /// </summary>
                public virtual byte[] StateIcon
                {
                    get { return (byte[])Stimulsoft.Report.StiReport.ChangeType(this["StateIcon"], typeof(byte[]), true); }
                }
                /// <summary>
                /// Reads "HeaderText" as a string, the same way the Transmission and
                /// SpecialProductProperties objects read their own HeaderText keys.
                /// </summary>
                public virtual string HeaderText
                {
                    get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true); }
                }
            }
            /// <summary>
            /// Holds one child list, MessageList, plus a DetailsLabel getter.
            /// </summary>
            public class DeviceStatusMessagesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Creates MessageList, gives it three columns and then attaches it. Icon is typed
                /// byte[], while Label and Details are strings.
                /// </summary>
                public DeviceStatusMessagesBusinessObject() : base("", "DeviceStatusMessages", "DeviceStatusMessages", "6cdfb6763ec9470294f2ae890d7b1199")
                {
                    this.MessageList = new Reports.Report.SpindlePropertiesDataBusinessObject.DeviceStatusMessagesBusinessObject.MessageListBusinessObject();
                    this.MessageList.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Label", "Label", "Label", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Icon", "Icon", "Icon", typeof(byte[])),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Details", "Details", "Details", typeof(string))});
                    this.BusinessObjects.Add(this.MessageList);
                }
                /// <summary>
                /// Set once in the constructor. Reassigning it does not change the instance held in
                /// BusinessObjects.
                /// </summary>
                public MessageListBusinessObject MessageList;
                /// <summary>
                /// DetailsLabel is read from this parent object, not from the MessageList entries.
                /// </summary>
                public virtual string DetailsLabel
                {
                    get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["DetailsLabel"], typeof(string), true); }
                }
                /// <summary>
                /// Its three getters match the three columns the parent constructor registers, and
                /// its own constructor adds nothing.
                /// </summary>
                public class MessageListBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public MessageListBusinessObject() : base("", "MessageList", "MessageList", "e06c2d41846944c7b23b0537cf1c42da")
                    {
                    }
                    public virtual string Label
                    {
                        get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["Label"], typeof(string), true); }
                    }
                    /// <summary>
                    /// Like StateIcon, this uses a reference cast to byte[], which throws
                    /// InvalidCastException if ChangeType returns a different type.
                    /// </summary>
                    public virtual byte[] Icon
                    {
                        get { return (byte[])Stimulsoft.Report.StiReport.ChangeType(this["Icon"], typeof(byte[]), true); }
                    }
                    public virtual string Details
                    {
                        get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["Details"], typeof(string), true); }
                    }
                }
            }
            /// <summary>
            /// A leaf object with eight string getters and no children. Each getter reads the key
            /// that has the same name as the property.
            /// </summary>
            public class GeneralLabelsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public GeneralLabelsBusinessObject() : base("", "GeneralLabels", "GeneralLabels", "59195531b925436493ac4c1f576aa1b1")
                {
                }
                public virtual string GroupName
                {
                    get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["GroupName"], typeof(string), true); }
                }
                /// <summary>
                /// DeviceName and DeviceNameText are separate keys, so each reads its own value.
                /// </summary>
                public virtual string DeviceName
                {
                    get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["DeviceName"], typeof(string), true); }
                }
                public virtual string DeviceNameText
                {
                    get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["DeviceNameText"], typeof(string), true); }
                }
                public virtual string SpecialProductPropertiesText
                {
                    get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["SpecialProductPropertiesText"], typeof(string), true); }
                }
                public virtual string DetailedInformationText
                {
                    get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["DetailedInformationText"], typeof(string), true); }
                }
                public virtual string MessagesText
                {
                    get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["MessagesText"], typeof(string), true); }
                }
                public virtual string MotorCharacteristicsText
                {
                    get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["MotorCharacteristicsText"], typeof(string), true); }
                }
                /// <summary>
                /// MechanicalBrakeText is the last of the eight label getters. All eight are
                /// read-only and converted to string.
                /// </summary>
                public virtual string MechanicalBrakeText
                {
                    get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["MechanicalBrakeText"], typeof(string), true); }
                }
            }
            /// <summary>
            /// Holds a DataDictionary child plus a HeaderText getter.
            /// </summary>
            public class SpecialProductPropertiesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// Registers three columns on DataDictionary: Count and Capacity as int, and Item
                /// as string. DataDictionary is added to BusinessObjects only after that.
                /// </summary>
                public SpecialProductPropertiesBusinessObject() : base("", "SpecialProductProperties", "SpecialProductProperties", "6ab1a8e3abec477fa8114b2d4f8ff244")
                {
                    this.DataDictionary = new Reports.Report.SpindlePropertiesDataBusinessObject.SpecialProductPropertiesBusinessObject.DataDictionaryBusinessObject();
                    this.DataDictionary.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Capacity", "Capacity", "Capacity", typeof(int)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(string))});
                    this.BusinessObjects.Add(this.DataDictionary);
                }
                /// <summary>
                /// Set once in the constructor. Reassigning it leaves the original instance in
                /// BusinessObjects.
                /// </summary>
                public DataDictionaryBusinessObject DataDictionary;
                public virtual string HeaderText
                {
                    get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true); }
                }
                /// <summary>
                /// Follows the same Comparer, Keys, Values pattern as the Headers classes. Here
                /// Keys and Values each have only a Count column.
                /// </summary>
                public class DataDictionaryBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Builds Comparer with no columns, then Keys and Values with one int Count
                    /// column each, attaching each child right after its columns are set.
                    /// </summary>
                    public DataDictionaryBusinessObject() : base("", "DataDictionary", "DataDictionary", "03482fed43cd48f08e6291e6fa78f1dc")
                    {
                        this.Comparer = new Reports.Report.SpindlePropertiesDataBusinessObject.SpecialProductPropertiesBusinessObject.DataDictionaryBusinessObject.ComparerBusinessObject();
                        this.BusinessObjects.Add(this.Comparer);
                        this.Keys = new Reports.Report.SpindlePropertiesDataBusinessObject.SpecialProductPropertiesBusinessObject.DataDictionaryBusinessObject.KeysBusinessObject();
                        // Keys has only the Count column. KeysBusinessObject below has only the
                        // matching getter.
                        this.Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int))});
                        this.BusinessObjects.Add(this.Keys);
                        this.Values = new Reports.Report.SpindlePropertiesDataBusinessObject.SpecialProductPropertiesBusinessObject.DataDictionaryBusinessObject.ValuesBusinessObject();
                        this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int))});
                        this.BusinessObjects.Add(this.Values);
                    }
                    public ComparerBusinessObject Comparer;
                    public KeysBusinessObject Keys;
                    public ValuesBusinessObject Values;
                    /// <summary>
                    /// Count and Capacity are both int getters. Each cast succeeds only when
                    /// ChangeType returns a boxed Int32.
                    /// </summary>
                    public virtual int Count
                    {
                        get { return (int)Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true); }
                    }
                    public virtual int Capacity
                    {
                        get { return (int)Stimulsoft.Report.StiReport.ChangeType(this["Capacity"], typeof(int), true); }
                    }
                    /// <summary>
                    /// Item is this object's only string getter and matches the string column the
                    /// parent registers.
                    /// </summary>
                    public virtual string Item
                    {
                        get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["Item"], typeof(string), true); }
                    }
                    /// <summary>
                    /// Like the other Comparer classes, it has no members. Only its identifier
                    /// string sets it apart.
                    /// </summary>
                    public class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public ComparerBusinessObject() : base("", "Comparer", "Comparer", "613717d1b9ca4d3497ad8edf12954d7c")
                        {
                        }
                    }
                    /// <summary>
                    /// Has only the Count getter, matching the single column the enclosing
                    /// constructor registers.
                    /// </summary>
                    public class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public KeysBusinessObject() : base("", "Keys", "Keys", "12fde224193948678a8c6f80146c557d")
                        {
                        }
                        public virtual int Count
                        {
                            get { return (int)Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true); }
                        }
                    }
                    /// <summary>
                    /// Has the same single Count member as KeysBusinessObject above, with its own
                    /// identifier.
                    /// </summary>
                    public class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public ValuesBusinessObject() : base("", "Values", "Values", "142f3c19c3174d2aa6deb55753f28d33")
                        {
                        }
                        public virtual int Count
                        {
                            get { return (int)Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true); }
                        }
                    }
                }
            }
            /// <summary>
            /// Has the same shape as MechanicsStateBusinessObject, one byte[] and one string
            /// getter, but is a separate object with its own name and identifier.
            /// </summary>
            public class OverallStateBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public OverallStateBusinessObject() : base("", "OverallState", "OverallState", "417580aa198c4c8580bf3386121987e1")
                {
                }
                /// <summary>
                /// The reference cast to byte[] throws InvalidCastException if ChangeType returns
                /// any other type.
                /// </summary>
                public virtual byte[] StateIcon
                {
                    get { return (byte[])Stimulsoft.Report.StiReport.ChangeType(this["StateIcon"], typeof(byte[]), true); }
                }
                /// <summary>
                /// Reads "HeaderText" from this OverallState object, apart from the HeaderText
                /// getters on the other objects.
                /// </summary>
                public virtual string HeaderText
                {
                    get { return (string)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true); }
                }
            }
        }

        #endregion

    }
}
