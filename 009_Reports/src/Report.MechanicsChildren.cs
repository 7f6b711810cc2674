/*
 * Describes, as nested Stimulsoft business objects, the shape of the data a report binds to for
 * mechanics, transmission, state, message, label and product-property sections. Each class passes
 * a name and a key of its own to the StiBusinessObject base constructor and exposes read-only
 * properties. Each property looks up a value by name through the base indexer and converts it with
 * ChangeType. A class that owns children creates them in its constructor, registers their columns
 * and adds them to its BusinessObjects collection. The column names a parent registers match,
 * letter for letter, the keys its child's properties read, so renaming one side means renaming the
 * other.
 */
namespace Reports
{
    using System.Collections;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Drawing.Printing;
    using System.Windows.Forms;
    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Components;
    using Stimulsoft.Report.Components.TextFormats;

    public partial class Report : Stimulsoft.Report.StiReport
    {
        #region MechanicsPropertiesDataBusinessObject
        public partial class MechanicsPropertiesDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
        {
            #region MechanicsDataBusinessObject
            public partial class MechanicsDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                #region ObjectsEditorBusinessObject
                public partial class ObjectsEditorBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    #region HeadersBusinessObject
                    public partial class HeadersBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        #region Properties
                        /// <summary>
                        /// Every property in this class uses the same pattern. The indexer is asked
                        /// for the value held under the property's own name, and ChangeType
                        /// converts it to string with true as the third argument. Because the cast
                        /// is to string, a null result passes through as null instead of throwing.
                        /// There is no setter, so report expressions can only read the value.
                        /// </summary>
                        public virtual string ObjectName
                        {
                            get
                            {
                                // This literal is the only link between the property and its data
                                // column. Renaming the property alone keeps the lookup on the old
                                // text. Changing only the literal points the property at a
                                // different column.
                                return (string)ChangeType(this["ObjectName"], typeof(string), true);
                            }
                        }
                        /// <summary>
                        /// Polar distance, polar angle and the other physical quantities below are
                        /// handed out as strings, not numbers. Any arithmetic, comparison or
                        /// numeric sort in the report therefore has to parse the text first.
                        /// </summary>
                        public virtual string PolarDistance
                        {
                            get
                            {
                                return (string)ChangeType(this["PolarDistance"], typeof(string), true);
                            }
                        }
                        public virtual string PolarAngle
                        {
                            get
                            {
                                return (string)ChangeType(this["PolarAngle"], typeof(string), true);
                            }
                        }
                        public virtual string Mass
                        {
                            get
                            {
                                return (string)ChangeType(this["Mass"], typeof(string), true);
                            }
                        }
                        /// <summary>
                        /// MHole keeps its name as it stands in the key text; it is read and
                        /// converted exactly like the surrounding string members.
                        /// </summary>
                        public virtual string MHole
                        {
                            get
                            {
                                return (string)ChangeType(this["MHole"], typeof(string), true);
                            }
                        }
                        /// <summary>
                        /// The radius keys here are spelled Outerradius and Innerradius with a
                        /// lower-case r. The RowsBusinessObject below reads OuterRadius and
                        /// InnerRadius, so the two classes do not share these keys.
                        /// </summary>
                        public virtual string Outerradius
                        {
                            get
                            {
                                return (string)ChangeType(this["Outerradius"], typeof(string), true);
                            }
                        }
                        public virtual string Innerradius
                        {
                            get
                            {
                                return (string)ChangeType(this["Innerradius"], typeof(string), true);
                            }
                        }
                        public virtual string Length
                        {
                            get
                            {
                                return (string)ChangeType(this["Length"], typeof(string), true);
                            }
                        }
                        public virtual string Width
                        {
                            get
                            {
                                return (string)ChangeType(this["Width"], typeof(string), true);
                            }
                        }
                        public virtual string InertiaOwn
                        {
                            get
                            {
                                return (string)ChangeType(this["InertiaOwn"], typeof(string), true);
                            }
                        }
                        public virtual string InertiaParallel
                        {
                            get
                            {
                                return (string)ChangeType(this["InertiaParallel"], typeof(string), true);
                            }
                        }
                        /// <summary>
                        /// MomentOfInertia is the header-side key. The rows class reads InertiaJ
                        /// instead, and no member here converts between the two.
                        /// </summary>
                        public virtual string MomentOfInertia
                        {
                            get
                            {
                                return (string)ChangeType(this["MomentOfInertia"], typeof(string), true);
                            }
                        }
                        /// <summary>
                        /// From here on, each key is a quantity name followed by _Symbol. Nothing
                        /// ties a value to its symbol except that shared prefix in the key text, so
                        /// each is fetched and converted on its own.
                        /// </summary>
                        public virtual string PolarDistance_Symbol
                        {
                            get
                            {
                                return (string)ChangeType(this["PolarDistance_Symbol"], typeof(string), true);
                            }
                        }
                        public virtual string PolarAngle_Symbol
                        {
                            get
                            {
                                return (string)ChangeType(this["PolarAngle_Symbol"], typeof(string), true);
                            }
                        }
                        public virtual string Mass_Symbol
                        {
                            get
                            {
                                return (string)ChangeType(this["Mass_Symbol"], typeof(string), true);
                            }
                        }
                        public virtual string MHole_Symbol
                        {
                            get
                            {
                                return (string)ChangeType(this["MHole_Symbol"], typeof(string), true);
                            }
                        }
                        public virtual string Outerradius_Symbol
                        {
                            get
                            {
                                return (string)ChangeType(this["Outerradius_Symbol"], typeof(string), true);
                            }
                        }
                        public virtual string Innerradius_Symbol
                        {
                            get
                            {
                                return (string)ChangeType(this["Innerradius_Symbol"], typeof(string), true);
                            }
                        }
                        public virtual string Length_Symbol
                        {
                            get
                            {
                                return (string)ChangeType(this["Length_Symbol"], typeof(string), true);
                            }
                        }
                        public virtual string Width_Symbol
                        {
                            get
                            {
                                return (string)ChangeType(this["Width_Symbol"], typeof(string), true);
                            }
                        }
                        public virtual string InertiaOwn_Symbol
                        {
                            get
                            {
                                return (string)ChangeType(this["InertiaOwn_Symbol"], typeof(string), true);
                            }
                        }
                        public virtual string InertiaParallel_Symbol
                        {
                            get
                            {
                                return (string)ChangeType(this["InertiaParallel_Symbol"], typeof(string), true);
                            }
                        }
                        public virtual string MomentOfInertia_Symbol
                        {
                            get
                            {
                                return (string)ChangeType(this["MomentOfInertia_Symbol"], typeof(string), true);
                            }
                        }
                        /// <summary>
                        /// Item, Count, Key and Value are read from keys of exactly those names,
                        /// next to the quantity and symbol members and through the same indexer.
                        /// </summary>
                        public virtual string Item
                        {
                            get
                            {
                                return (string)ChangeType(this["Item"], typeof(string), true);
                            }
                        }
                        /// <summary>
                        /// Count is the only member of this class converted to int. The object
                        /// ChangeType returns is unboxed, so it has to be a boxed int. A null
                        /// result would make the unbox throw NullReferenceException rather than
                        /// give zero.
                        /// </summary>
                        public virtual int Count
                        {
                            get
                            {
                                return (int)ChangeType(this["Count"], typeof(int), true);
                            }
                        }
                        public virtual string Key
                        {
                            get
                            {
                                return (string)ChangeType(this["Key"], typeof(string), true);
                            }
                        }
                        public virtual string Value
                        {
                            get
                            {
                                return (string)ChangeType(this["Value"], typeof(string), true);
                            }
                        }
                        #endregion

                        #region ComparerBusinessObject
                        /// <summary>
                        /// This Comparer has no properties and no columns; its constructor only
                        /// names it for the base class. Inside this headers class, the simple name
                        /// ComparerBusinessObject binds to this nested type. That type is distinct
                        /// from the Comparer classes nested under Transmission's headers and under
                        /// DataDictionary.
                        /// </summary>
                        public class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            #region Methods
                            /// <summary>
                            /// The base constructor receives an empty first string, the name
                            /// Comparer twice, a key string and null. Each same-named Comparer,
                            /// Keys, Values and Rows class in this document passes a different key
                            /// from its namesakes.
                            /// </summary>
                            public ComparerBusinessObject()
                                :
                                base("", "Comparer", "Comparer", "28b66ad9024448208b563a46a27c2349", null)
                            {
                            }
                            #endregion
                        }
                        #endregion

                        #region KeysBusinessObject
                        /// <summary>
                        /// Keys exposes Count and Data. The class registers no columns itself,
                        /// unlike the Keys under Transmission's headers, whose enclosing
                        /// constructor adds Data and Count columns to it.
                        /// </summary>
                        public class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            #region Properties
                            /// <summary>
                            /// As in the enclosing headers class, Count is unboxed to int. The
                            /// converted value must therefore be a boxed int, or the cast throws.
                            /// </summary>
                            public virtual int Count
                            {
                                get
                                {
                                    return (int)ChangeType(this["Count"], typeof(int), true);
                                }
                            }
                            public virtual string Data
                            {
                                get
                                {
                                    return (string)ChangeType(this["Data"], typeof(string), true);
                                }
                            }
                            #endregion

                            #region Methods
                            /// <summary>
                            /// The key string passed here differs from those of the other two Keys
                            /// classes, although all three pass the same name twice.
                            /// </summary>
                            public KeysBusinessObject()
                                :
                                base("", "Keys", "Keys", "d6517aa64f7d4be6ba8321943d9a9725", null)
                            {
                            }
                            #endregion
                        }
                        #endregion

                        #region ValuesBusinessObject
                        /// <summary>
                        /// Values mirrors Keys member for member, with Count as int and Data as
                        /// string. Only the name and key handed to the base constructor differ.
                        /// </summary>
                        public class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            #region Properties
                            /// <summary>
                            /// Same int unboxing rule as Keys.Count: a non-int or null result from
                            /// ChangeType makes this getter throw.
                            /// </summary>
                            public virtual int Count
                            {
                                get
                                {
                                    return (int)ChangeType(this["Count"], typeof(int), true);
                                }
                            }
                            public virtual string Data
                            {
                                get
                                {
                                    return (string)ChangeType(this["Data"], typeof(string), true);
                                }
                            }
                            #endregion

                            #region Methods
                            public ValuesBusinessObject()
                                :
                                base("", "Values", "Values", "e888f18a72274ea19b67b94b5e76f82b", null)
                            {
                            }
                            #endregion
                        }
                        #endregion
                    }
                    #endregion

                    #region RowsBusinessObject
                    /// <summary>
                    /// Rows reads keys that differ from the header class alongside it. It has Name
                    /// where the headers have ObjectName, InertiaJ where they have MomentOfInertia,
                    /// and an extra MassOfMissing. It also has no _Symbol, Item, Count, Key or
                    /// Value members, so a row and a header cannot be read through each other's
                    /// properties.
                    /// </summary>
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        #region Properties
                        /// <summary>
                        /// Name is read under the key Name, not ObjectName. A report field that
                        /// expects the header key will not find it here.
                        /// </summary>
                        public virtual string Name
                        {
                            get
                            {
                                return (string)ChangeType(this["Name"], typeof(string), true);
                            }
                        }
                        public virtual string PolarDistance
                        {
                            get
                            {
                                return (string)ChangeType(this["PolarDistance"], typeof(string), true);
                            }
                        }
                        public virtual string PolarAngle
                        {
                            get
                            {
                                return (string)ChangeType(this["PolarAngle"], typeof(string), true);
                            }
                        }
                        public virtual string Mass
                        {
                            get
                            {
                                return (string)ChangeType(this["Mass"], typeof(string), true);
                            }
                        }
                        public virtual string InertiaOwn
                        {
                            get
                            {
                                return (string)ChangeType(this["InertiaOwn"], typeof(string), true);
                            }
                        }
                        public virtual string InertiaParallel
                        {
                            get
                            {
                                return (string)ChangeType(this["InertiaParallel"], typeof(string), true);
                            }
                        }
                        public virtual string InertiaJ
                        {
                            get
                            {
                                return (string)ChangeType(this["InertiaJ"], typeof(string), true);
                            }
                        }
                        public virtual string Length
                        {
                            get
                            {
                                return (string)ChangeType(this["Length"], typeof(string), true);
                            }
                        }
                        /// <summary>
                        /// MassOfMissing has no counterpart among the header members. It is read
                        /// and converted like every other string member of this class.
                        /// </summary>
                        public virtual string MassOfMissing
                        {
                            get
                            {
                                return (string)ChangeType(this["MassOfMissing"], typeof(string), true);
                            }
                        }
                        /// <summary>
                        /// InnerRadius and OuterRadius use a capital R, unlike the Innerradius and
                        /// Outerradius keys of the header class.
                        /// </summary>
                        public virtual string InnerRadius
                        {
                            get
                            {
                                return (string)ChangeType(this["InnerRadius"], typeof(string), true);
                            }
                        }
                        public virtual string OuterRadius
                        {
                            get
                            {
                                return (string)ChangeType(this["OuterRadius"], typeof(string), true);
                            }
                        }
                        public virtual string Width
                        {
                            get
                            {
                                return (string)ChangeType(this["Width"], typeof(string), true);
                            }
                        }
                        #endregion

                        #region Methods
                        /// <summary>
                        /// Rows registers no children and adds no columns of its own; its
                        /// constructor only hands its name and key to the base class.
                        /// </summary>
                        public RowsBusinessObject()
                            :
                            base("", "Rows", "Rows", "88d3deac0653465db8a32bd3dfe53834", null)
                        {
                        }
                        #endregion
                    }
                    #endregion
                }
                #endregion

                #region TransmissionBusinessObject
                /// <summary>
                /// Transmission builds a two-level tree of children in its constructor. It creates
                /// Headers and Rows, gives each its column list and adds both to its
                /// BusinessObjects. The Headers constructor then adds Comparer, Keys and Values
                /// beneath Headers.
                /// </summary>
                public class TransmissionBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    #region BusinessObjects
                    /// <summary>
                    /// Both child fields start null and are assigned only in the constructor, so
                    /// any instance built through it has them set. They are public, writable
                    /// fields. Assigning a new object to one does not change what was already added
                    /// to BusinessObjects, so the field and the registered child would then be
                    /// different objects.
                    /// </summary>
                    public HeadersBusinessObject Headers = null;
                    public RowsBusinessObject Rows = null;
                    #endregion

                    #region Properties
                    /// <summary>
                    /// HeaderText is the only value Transmission reads for itself; the rest of its
                    /// data sits in the Headers and Rows children.
                    /// </summary>
                    public virtual string HeaderText
                    {
                        get
                        {
                            return (string)ChangeType(this["HeaderText"], typeof(string), true);
                        }
                    }
                    #endregion

                    #region Methods
                    public TransmissionBusinessObject()
                        :
                        base("", "Transmission", "Transmission", "36fa1e0aa1d848b898d3e41e2b06629b", null)
                    {
                        // HeadersBusinessObject here binds to the class nested in Transmission.
                        // The HeadersBusinessObject under ObjectsEditor is a separate type with
                        // different members and is not in scope by simple name from here.
                        this.Headers = new HeadersBusinessObject();
                        // These eight columns are exactly the keys read by the properties of
                        // Transmission's HeadersBusinessObject. Each StiDataColumn repeats the
                        // same string three times. Count is the only int column, which agrees with
                        // the int unboxing in the Count getter; registering it as string would not
                        // suit that cast.
                        this.Headers.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("GearRatio", "GearRatio", "GearRatio", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Inertia", "Inertia", "Inertia", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Eta_F", "Eta_F", "Eta_F", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("FrictionTorque", "FrictionTorque", "FrictionTorque", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(string))});
                        // Headers joins this object's BusinessObjects only after its column list
                        // is complete, so it is added already fully described.
                        this.BusinessObjects.Add(this.Headers);
                        this.Rows = new RowsBusinessObject();
                        // Rows gets five string columns that match its five properties one to one.
                        // The row keys are Ratio and Efficiency where the header keys are
                        // GearRatio and Eta_F, so a header value and a row value for a related
                        // quantity are read under different names.
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Ratio", "Ratio", "Ratio", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Inertia", "Inertia", "Inertia", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Efficiency", "Efficiency", "Efficiency", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("FrictionTorque", "FrictionTorque", "FrictionTorque", typeof(string))});
                        // Rows is the second child added here, after Headers. Both stay reachable
                        // through the public fields as well as through BusinessObjects.
                        this.BusinessObjects.Add(this.Rows);
                    }
                    #endregion

                    #region HeadersBusinessObject
                    /// <summary>
                    /// This headers class owns children and builds them in its constructor, unlike
                    /// the headers class under ObjectsEditor. Its simple names
                    /// ComparerBusinessObject, KeysBusinessObject and ValuesBusinessObject bind to
                    /// the types nested just below.
                    /// </summary>
                    public class HeadersBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        #region BusinessObjects
                        /// <summary>
                        /// The three child fields start null and are set only by the constructor.
                        /// Like Transmission's fields, they are public and writable, and replacing
                        /// one does not update BusinessObjects.
                        /// </summary>
                        public ComparerBusinessObject Comparer = null;
                        public KeysBusinessObject Keys = null;
                        public ValuesBusinessObject Values = null;
                        #endregion

                        #region Properties
                        /// <summary>
                        /// GearRatio, Inertia, Eta_F and FrictionTorque are the header-side keys
                        /// for this transmission data, each read as string.
                        /// </summary>
                        public virtual string GearRatio
                        {
                            get
                            {
                                return (string)ChangeType(this["GearRatio"], typeof(string), true);
                            }
                        }
                        public virtual string Inertia
                        {
                            get
                            {
                                return (string)ChangeType(this["Inertia"], typeof(string), true);
                            }
                        }
                        public virtual string Eta_F
                        {
                            get
                            {
                                return (string)ChangeType(this["Eta_F"], typeof(string), true);
                            }
                        }
                        public virtual string FrictionTorque
                        {
                            get
                            {
                                return (string)ChangeType(this["FrictionTorque"], typeof(string), true);
                            }
                        }
                        public virtual string Key
                        {
                            get
                            {
                                return (string)ChangeType(this["Key"], typeof(string), true);
                            }
                        }
                        public virtual string Value
                        {
                            get
                            {
                                return (string)ChangeType(this["Value"], typeof(string), true);
                            }
                        }
                        /// <summary>
                        /// Count is unboxed to int, matching the int type of the Count column
                        /// registered by Transmission's constructor.
                        /// </summary>
                        public virtual int Count
                        {
                            get
                            {
                                return (int)ChangeType(this["Count"], typeof(int), true);
                            }
                        }
                        public virtual string Item
                        {
                            get
                            {
                                return (string)ChangeType(this["Item"], typeof(string), true);
                            }
                        }
                        #endregion

                        #region Methods
                        public HeadersBusinessObject()
                            :
                            base("", "Headers", "Headers", "29aabf3c08de4147981cfafb9d6d0f75", null)
                        {
                            // Comparer is created and added with no columns, so it contributes a
                            // named node and no readable values.
                            this.Comparer = new ComparerBusinessObject();
                            this.BusinessObjects.Add(this.Comparer);
                            this.Keys = new KeysBusinessObject();
                            // Keys gets a Data column of type string and a Count column of type
                            // int. Both agree with the casts in this Keys class's getters.
                            this.Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int))});
                            this.BusinessObjects.Add(this.Keys);
                            this.Values = new ValuesBusinessObject();
                            // Values receives the same two columns as Keys, in the same order and
                            // with the same types. The two children describe identical shapes
                            // under different names.
                            this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int))});
                            this.BusinessObjects.Add(this.Values);
                        }
                        #endregion

                        #region ComparerBusinessObject
                        /// <summary>
                        /// This Comparer is distinct from the ObjectsEditor and DataDictionary
                        /// Comparer types and passes its own key.
                        /// </summary>
                        public class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            #region Methods
                            public ComparerBusinessObject()
                                :
                                base("", "Comparer", "Comparer", "3a722765e5174dd9a4a6148660d19ce2", null)
                            {
                            }
                            #endregion
                        }
                        #endregion

                        #region KeysBusinessObject
                        /// <summary>
                        /// Data and Count here are the two keys the enclosing constructor registers
                        /// as columns for this object.
                        /// </summary>
                        public class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            #region Properties
                            public virtual string Data
                            {
                                get
                                {
                                    return (string)ChangeType(this["Data"], typeof(string), true);
                                }
                            }
                            public virtual int Count
                            {
                                get
                                {
                                    return (int)ChangeType(this["Count"], typeof(int), true);
                                }
                            }
                            #endregion

                            #region Methods
                            /// <summary>
                            /// The key passed here is this Keys type's own; the name passed twice
                            /// is the same Keys used by its namesakes.
                            /// </summary>
                            public KeysBusinessObject()
                                :
                                base("", "Keys", "Keys", "aad72373d838402385031371c220dc1c", null)
                            {
                            }
                            #endregion
                        }
                        #endregion

                        #region ValuesBusinessObject
                        /// <summary>
                        /// Values has the same two members as Keys and differs only in the name and
                        /// key handed to the base class.
                        /// </summary>
                        public class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            #region Properties
                            public virtual string Data
                            {
                                get
                                {
                                    return (string)ChangeType(this["Data"], typeof(string), true);
                                }
                            }
                            public virtual int Count
                            {
                                get
                                {
                                    return (int)ChangeType(this["Count"], typeof(int), true);
                                }
                            }
                            #endregion

                            #region Methods
                            public ValuesBusinessObject()
                                :
                                base("", "Values", "Values", "c3262bd6296c48d496c7460fcfde139d", null)
                            {
                            }
                            #endregion
                        }
                        #endregion
                    }
                    #endregion

                    #region RowsBusinessObject
                    /// <summary>
                    /// These five string properties read exactly the columns Transmission's
                    /// constructor registers for Rows: HeaderText, Ratio, Inertia, Efficiency and
                    /// FrictionTorque.
                    /// </summary>
                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        #region Properties
                        public virtual string HeaderText
                        {
                            get
                            {
                                return (string)ChangeType(this["HeaderText"], typeof(string), true);
                            }
                        }
                        public virtual string Ratio
                        {
                            get
                            {
                                return (string)ChangeType(this["Ratio"], typeof(string), true);
                            }
                        }
                        public virtual string Inertia
                        {
                            get
                            {
                                return (string)ChangeType(this["Inertia"], typeof(string), true);
                            }
                        }
                        public virtual string Efficiency
                        {
                            get
                            {
                                return (string)ChangeType(this["Efficiency"], typeof(string), true);
                            }
                        }
                        public virtual string FrictionTorque
                        {
                            get
                            {
                                return (string)ChangeType(this["FrictionTorque"], typeof(string), true);
                            }
                        }
                        #endregion

                        #region Methods
                        /// <summary>
                        /// The constructor only names this Rows type for the base class; its
                        /// columns come from Transmission's constructor.
                        /// </summary>
                        public RowsBusinessObject()
                            :
                            base("", "Rows", "Rows", "507a705b68cd45c8b019318e3e1d3ded", null)
                        {
                        }
                        #endregion
                    }
                    #endregion
                }
                #endregion
            }
            #endregion

            #region MechanicsStateBusinessObject
            /// <summary>
            /// MechanicsState pairs an icon with a header text and has no children. OverallState
            /// has the same two members, but the two are separate types with different names and
            /// keys.
            /// </summary>
            public class MechanicsStateBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                #region Properties
                /// <summary>
                /// The icon comes back as a raw byte array. ChangeType is asked for byte[] and the
                /// result is cast, so a null result stays null rather than becoming an empty array.
                /// </summary>
                public virtual byte[] StateIcon
                {
                    get
                    {
                        return (byte[])ChangeType(this["StateIcon"], typeof(byte[]), true);
                    }
                }
                public virtual string HeaderText
                {
                    get
                    {
                        return (string)ChangeType(this["HeaderText"], typeof(string), true);
                    }
                }
                #endregion

                #region Methods
                public MechanicsStateBusinessObject()
                    :
                    base("", "MechanicsState", "MechanicsState", "44177dec146e4a24bd8edbcb963125c2", null)
                {
                }
                #endregion
            }
            #endregion

            #region DeviceStatusMessagesBusinessObject
            /// <summary>
            /// DeviceStatusMessages owns a MessageList child, built and described in the
            /// constructor, and reads a DetailsLabel value of its own.
            /// </summary>
            public class DeviceStatusMessagesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                #region BusinessObjects
                /// <summary>
                /// MessageList is null until the constructor assigns it. It is a public writable
                /// field, so replacing it does not update BusinessObjects.
                /// </summary>
                public MessageListBusinessObject MessageList = null;
                #endregion

                #region Properties
                public virtual string DetailsLabel
                {
                    get
                    {
                        return (string)ChangeType(this["DetailsLabel"], typeof(string), true);
                    }
                }
                #endregion

                #region Methods
                public DeviceStatusMessagesBusinessObject()
                    :
                    base("", "DeviceStatusMessages", "DeviceStatusMessages", "6cdfb6763ec9470294f2ae890d7b1199", null)
                {
                    this.MessageList = new MessageListBusinessObject();
                    // MessageList gets Label and Details as string and Icon as byte[]. Icon is the
                    // only byte-array column in this document, and its type agrees with the byte[]
                    // cast in MessageListBusinessObject.Icon.
                    this.MessageList.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Label", "Label", "Label", typeof(string)),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Icon", "Icon", "Icon", typeof(byte[])),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Details", "Details", "Details", typeof(string))});
                    this.BusinessObjects.Add(this.MessageList);
                }
                #endregion

                #region MessageListBusinessObject
                /// <summary>
                /// Each message row is read through three properties whose keys are exactly the
                /// three columns registered just above.
                /// </summary>
                public class MessageListBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    #region Properties
                    public virtual string Label
                    {
                        get
                        {
                            return (string)ChangeType(this["Label"], typeof(string), true);
                        }
                    }
                    /// <summary>
                    /// The icon is cast from ChangeType's result to byte[]. A null value is
                    /// returned as null, and callers that draw it need to allow for that.
                    /// </summary>
                    public virtual byte[] Icon
                    {
                        get
                        {
                            return (byte[])ChangeType(this["Icon"], typeof(byte[]), true);
                        }
                    }
                    public virtual string Details
                    {
                        get
                        {
                            return (string)ChangeType(this["Details"], typeof(string), true);
                        }
                    }
                    #endregion

                    #region Methods
                    public MessageListBusinessObject()
                        :
                        base("", "MessageList", "MessageList", "e06c2d41846944c7b23b0537cf1c42da", null)
                    {
                    }
                    #endregion
                }
                #endregion
            }
            #endregion

            #region GeneralLabelsBusinessObject
            /// <summary>
            /// GeneralLabels holds eight string values and no children. Each value is read through
            /// its own key, with the same string conversion as elsewhere.
            /// </summary>
            public class GeneralLabelsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                #region Properties
                public virtual string GroupName
                {
                    get
                    {
                        return (string)ChangeType(this["GroupName"], typeof(string), true);
                    }
                }
                public virtual string DeviceName
                {
                    get
                    {
                        return (string)ChangeType(this["DeviceName"], typeof(string), true);
                    }
                }
                public virtual string DeviceNameText
                {
                    get
                    {
                        return (string)ChangeType(this["DeviceNameText"], typeof(string), true);
                    }
                }
                public virtual string SpecialProductPropertiesText
                {
                    get
                    {
                        return (string)ChangeType(this["SpecialProductPropertiesText"], typeof(string), true);
                    }
                }
                public virtual string DetailedInformationText
                {
                    get
                    {
                        return (string)ChangeType(this["DetailedInformationText"], typeof(string), true);
                    }
                }
                public virtual string MessagesText
                {
                    get
                    {
                        return (string)ChangeType(this["MessagesText"], typeof(string), true);
                    }
                }
                public virtual string MotorCharacteristicsText
                {
                    get
                    {
                        return (string)ChangeType(this["MotorCharacteristicsText"], typeof(string), true);
                    }
                }
                public virtual string MechanicalBrakeText
                {
                    get
                    {
                        return (string)ChangeType(this["MechanicalBrakeText"], typeof(string), true);
                    }
                }
                #endregion

                #region Methods
                public GeneralLabelsBusinessObject()
                    :
                    base("", "GeneralLabels", "GeneralLabels", "59195531b925436493ac4c1f576aa1b1", null)
                {
                }
                #endregion
            }
            #endregion

            #region SpecialProductPropertiesBusinessObject
            /// <summary>
            /// SpecialProductProperties reads a HeaderText of its own and owns a DataDictionary
            /// child, which in turn owns Comparer, Keys and Values.
            /// </summary>
            public class SpecialProductPropertiesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                #region BusinessObjects
                public DataDictionaryBusinessObject DataDictionary = null;
                #endregion

                #region Properties
                public virtual string HeaderText
                {
                    get
                    {
                        return (string)ChangeType(this["HeaderText"], typeof(string), true);
                    }
                }
                #endregion

                #region Methods
                public SpecialProductPropertiesBusinessObject()
                    :
                    base("", "SpecialProductProperties", "SpecialProductProperties", "6ab1a8e3abec477fa8114b2d4f8ff244", null)
                {
                    // DataDictionary is given an Item column of type string and a Count column of
                    // type int. These are the two keys its properties read.
                    this.DataDictionary = new DataDictionaryBusinessObject();
                    this.DataDictionary.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(string)),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int))});
                    this.BusinessObjects.Add(this.DataDictionary);
                }
                #endregion

                #region DataDictionaryBusinessObject
                /// <summary>
                /// Inside this class, ComparerBusinessObject, KeysBusinessObject and
                /// ValuesBusinessObject bind to the types nested here, not to the Transmission or
                /// ObjectsEditor types of the same names.
                /// </summary>
                public class DataDictionaryBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    #region BusinessObjects
                    public ComparerBusinessObject Comparer = null;
                    public KeysBusinessObject Keys = null;
                    public ValuesBusinessObject Values = null;
                    #endregion

                    #region Properties
                    public virtual string Item
                    {
                        get
                        {
                            return (string)ChangeType(this["Item"], typeof(string), true);
                        }
                    }
                    public virtual int Count
                    {
                        get
                        {
                            // Count is unboxed to int, in line with the int column the enclosing
                            // constructor registers.
                            return (int)ChangeType(this["Count"], typeof(int), true);
                        }
                    }
                    #endregion

                    #region Methods
                    public DataDictionaryBusinessObject()
                        :
                        base("", "DataDictionary", "DataDictionary", "03482fed43cd48f08e6291e6fa78f1dc", null)
                    {
                        // The construction order matches Transmission's headers: Comparer without
                        // columns, then Keys, then Values, each added to BusinessObjects once it
                        // is set up.
                        this.Comparer = new ComparerBusinessObject();
                        this.BusinessObjects.Add(this.Comparer);
                        this.Keys = new KeysBusinessObject();
                        // Keys here gets only a Count column, not the Data and Count pair used
                        // under Transmission's headers. This matches the Keys class below, whose
                        // single property is Count.
                        this.Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int))});
                        this.BusinessObjects.Add(this.Keys);
                        this.Values = new ValuesBusinessObject();
                        // Values likewise gets only Count, so it has the same single-column shape
                        // as Keys.
                        this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int))});
                        this.BusinessObjects.Add(this.Values);
                    }
                    #endregion

                    #region ComparerBusinessObject
                    /// <summary>
                    /// This Comparer, like the other two, has no members and only passes its own
                    /// key to the base class.
                    /// </summary>
                    public class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        #region Methods
                        public ComparerBusinessObject()
                            :
                            base("", "Comparer", "Comparer", "613717d1b9ca4d3497ad8edf12954d7c", null)
                        {
                        }
                        #endregion
                    }
                    #endregion

                    #region KeysBusinessObject
                    public class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        #region Properties
                        /// <summary>
                        /// The only property here reads Count and unboxes it to int, so a null or
                        /// non-int value throws.
                        /// </summary>
                        public virtual int Count
                        {
                            get
                            {
                                return (int)ChangeType(this["Count"], typeof(int), true);
                            }
                        }
                        #endregion

                        #region Methods
                        public KeysBusinessObject()
                            :
                            base("", "Keys", "Keys", "12fde224193948678a8c6f80146c557d", null)
                        {
                        }
                        #endregion
                    }
                    #endregion

                    #region ValuesBusinessObject
                    public class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        #region Properties
                        /// <summary>
                        /// Same single int member as Keys, with the same unboxing rule.
                        /// </summary>
                        public virtual int Count
                        {
                            get
                            {
                                return (int)ChangeType(this["Count"], typeof(int), true);
                            }
                        }
                        #endregion

                        #region Methods
                        public ValuesBusinessObject()
                            :
                            base("", "Values", "Values", "142f3c19c3174d2aa6deb55753f28d33", null)
                        {
                        }
                        #endregion
                    }
                    #endregion
                }
                #endregion
            }
            #endregion

            #region OverallStateBusinessObject
            /// <summary>
            /// OverallState repeats MechanicsState's StateIcon and HeaderText members under its own
            /// name and key. A report field bound to one is not read from the other.
            /// </summary>
            public class OverallStateBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                #region Properties
                /// <summary>
                /// StateIcon is converted to byte[] and cast, so a null result is returned as null.
                /// </summary>
                public virtual byte[] StateIcon
                {
                    get
                    {
                        return (byte[])ChangeType(this["StateIcon"], typeof(byte[]), true);
                    }
                }
                public virtual string HeaderText
                {
                    get
                    {
                        return (string)ChangeType(this["HeaderText"], typeof(string), true);
                    }
                }
                #endregion

                #region Methods
                public OverallStateBusinessObject()
                    :
                    base("", "OverallState", "OverallState", "417580aa198c4c8580bf3386121987e1", null)
                {
                }
                #endregion
            }
            #endregion
        }
        #endregion
    }
}
