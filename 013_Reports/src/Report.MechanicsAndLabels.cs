/*
 * Defines the typed StiBusinessObject tree that a Stimulsoft report binds to for mechanics tables,
 * catalog data, general labels, special product properties and certificates, all nested inside the
 * partial Report class. Each constructor passes the base class an empty first argument, the same
 * word as name and alias, a fixed identifier string and null. A parent constructor creates each
 * child, registers the child's columns as StiDataColumn arrays where it has any, and then adds the
 * child to its own BusinessObjects collection, so the hierarchy is built once, at construction.
 * Every getter reads the value the base indexer returns for one string key and converts it with
 * ChangeType, so keys, registered column names and declared types must stay in step. Several
 * nested classes reuse the names Headers, Rows, Comparer, Keys, Values and DataDictionary under
 * different parents, and C# resolves each use to the nearest enclosing declaration.
 */
namespace Reports
{
    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Dictionary;

    public partial class Report : StiReport
    {
        public partial class OverviewPropertiesDataBusinessObject : StiBusinessObject
        {
            public partial class MechanicsDataBusinessObject : StiBusinessObject
            {
                public partial class ObjectsEditorBusinessObject : StiBusinessObject
                {
                    public partial class HeadersBusinessObject : StiBusinessObject
                    {
                        /// <summary>
                        /// Reads the value the base indexer returns for the key "Length", converts
                        /// it with ChangeType to string and casts the object result back to string.
                        /// Every getter in this file passes true as the third argument, so a new
                        /// getter should do the same. The key is a plain string, so the compiler
                        /// does not catch a mistyped key, while renaming the property alone leaves
                        /// the key untouched.
                        /// </summary>
                        public virtual string Length
                        {
                            get
                            {
                                return ((string)(ChangeType(this["Length"], typeof(string), true)));
                            }
                        }

                        public virtual string Width
                        {
                            get
                            {
                                return ((string)(ChangeType(this["Width"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// InertiaOwn and InertiaParallel read two independent keys. Nothing in
                        /// this class combines them into MomentOfInertia, which reads its own key
                        /// further down.
                        /// </summary>
                        public virtual string InertiaOwn
                        {
                            get
                            {
                                return ((string)(ChangeType(this["InertiaOwn"], typeof(string), true)));
                            }
                        }

                        public virtual string InertiaParallel
                        {
                            get
                            {
                                return ((string)(ChangeType(this["InertiaParallel"], typeof(string), true)));
                            }
                        }

                        public virtual string MomentOfInertia
                        {
                            get
                            {
                                return ((string)(ChangeType(this["MomentOfInertia"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// Each _Symbol getter reads a key separate from its unsuffixed
                        /// counterpart. For example, Length and Length_Symbol are two different
                        /// columns, so each holds its own value and neither is derived from the
                        /// other.
                        /// </summary>
                        public virtual string PolarDistance_Symbol
                        {
                            get
                            {
                                return ((string)(ChangeType(this["PolarDistance_Symbol"], typeof(string), true)));
                            }
                        }

                        public virtual string PolarAngle_Symbol
                        {
                            get
                            {
                                return ((string)(ChangeType(this["PolarAngle_Symbol"], typeof(string), true)));
                            }
                        }

                        public virtual string Mass_Symbol
                        {
                            get
                            {
                                return ((string)(ChangeType(this["Mass_Symbol"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// The key is MHole_Symbol exactly as written. This class has no unsuffixed
                        /// getter with the same stem, so this value stands alone.
                        /// </summary>
                        public virtual string MHole_Symbol
                        {
                            get
                            {
                                return ((string)(ChangeType(this["MHole_Symbol"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// Outerradius_Symbol and Innerradius_Symbol spell "radius" in lower case,
                        /// while the Rows class below uses OuterRadius and InnerRadius. Keep each
                        /// key exactly as written, because each must agree with the name of the
                        /// column it reads.
                        /// </summary>
                        public virtual string Outerradius_Symbol
                        {
                            get
                            {
                                return ((string)(ChangeType(this["Outerradius_Symbol"], typeof(string), true)));
                            }
                        }

                        public virtual string Innerradius_Symbol
                        {
                            get
                            {
                                return ((string)(ChangeType(this["Innerradius_Symbol"], typeof(string), true)));
                            }
                        }

                        public virtual string Length_Symbol
                        {
                            get
                            {
                                return ((string)(ChangeType(this["Length_Symbol"], typeof(string), true)));
                            }
                        }

                        public virtual string Width_Symbol
                        {
                            get
                            {
                                return ((string)(ChangeType(this["Width_Symbol"], typeof(string), true)));
                            }
                        }

                        public virtual string InertiaOwn_Symbol
                        {
                            get
                            {
                                return ((string)(ChangeType(this["InertiaOwn_Symbol"], typeof(string), true)));
                            }
                        }

                        public virtual string InertiaParallel_Symbol
                        {
                            get
                            {
                                return ((string)(ChangeType(this["InertiaParallel_Symbol"], typeof(string), true)));
                            }
                        }

                        public virtual string MomentOfInertia_Symbol
                        {
                            get
                            {
                                return ((string)(ChangeType(this["MomentOfInertia_Symbol"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// Item and Count sit alongside the label keys as ordinary columns. Item is
                        /// read as a string like the others, not through an indexer.
                        /// </summary>
                        public virtual string Item
                        {
                            get
                            {
                                return ((string)(ChangeType(this["Item"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// Count is the only non-string getter in this class. ChangeType is asked
                        /// for typeof(int), and the result is unboxed with an (int) cast, which
                        /// needs the converted object to be a boxed int.
                        /// </summary>
                        public virtual int Count
                        {
                            get
                            {
                                return ((int)(ChangeType(this["Count"], typeof(int), true)));
                            }
                        }

                        /// <summary>
                        /// Declares only a constructor and no getters, so it acts purely as a named
                        /// node in the object tree.
                        /// </summary>
                        public class ComparerBusinessObject : StiBusinessObject
                        {
                            /// <summary>
                            /// The identifier string here differs from the one used by the Comparer
                            /// nested under Transmission. Two business objects with the same name
                            /// therefore do not share an identifier.
                            /// </summary>
                            public ComparerBusinessObject() :
                                base("", "Comparer", "Comparer", "58792fb4b1674e8aae66c4e69e3d1e6c", null)
                            {
                            }
                        }

                        public class KeysBusinessObject : StiBusinessObject
                        {
                            public KeysBusinessObject() :
                                base("", "Keys", "Keys", "1f5facb9e3844667a0f3f6137bb5f7ca", null)
                            {
                            }

                            /// <summary>
                            /// Reads the Keys object's own Count column. This is a separate source
                            /// from the enclosing Headers object's Count, even though the key
                            /// string is the same.
                            /// </summary>
                            public virtual int Count
                            {
                                get
                                {
                                    return ((int)(ChangeType(this["Count"], typeof(int), true)));
                                }
                            }
                        }

                        /// <summary>
                        /// Mirrors KeysBusinessObject, with its own identifier and a single int
                        /// getter. The two are distinct types, so one cannot be assigned where the
                        /// other is expected.
                        /// </summary>
                        public class ValuesBusinessObject : StiBusinessObject
                        {
                            public ValuesBusinessObject() :
                                base("", "Values", "Values", "08bbd79f314845c3857d8f883670cd38", null)
                            {
                            }

                            public virtual int Count
                            {
                                get
                                {
                                    return ((int)(ChangeType(this["Count"], typeof(int), true)));
                                }
                            }
                        }
                    }

                    /// <summary>
                    /// Holds one set of values per row of the objects editor. Each getter returns a
                    /// quantity such as PolarDistance, Mass or InertiaJ as a string, so the report
                    /// receives every quantity as text rather than as a number.
                    /// </summary>
                    public class RowsBusinessObject : StiBusinessObject
                    {
                        public RowsBusinessObject() :
                            base("", "Rows", "Rows", "94a20111e34444539257f95eef69ec86", null)
                        {
                        }

                        /// <summary>
                        /// Returns the value stored under the "Name" column key, not the "Rows"
                        /// name passed to the base constructor.
                        /// </summary>
                        public virtual string Name
                        {
                            get
                            {
                                return ((string)(ChangeType(this["Name"], typeof(string), true)));
                            }
                        }

                        public virtual string PolarDistance
                        {
                            get
                            {
                                return ((string)(ChangeType(this["PolarDistance"], typeof(string), true)));
                            }
                        }

                        public virtual string PolarAngle
                        {
                            get
                            {
                                return ((string)(ChangeType(this["PolarAngle"], typeof(string), true)));
                            }
                        }

                        public virtual string Mass
                        {
                            get
                            {
                                return ((string)(ChangeType(this["Mass"], typeof(string), true)));
                            }
                        }

                        public virtual string InertiaOwn
                        {
                            get
                            {
                                return ((string)(ChangeType(this["InertiaOwn"], typeof(string), true)));
                            }
                        }

                        public virtual string InertiaParallel
                        {
                            get
                            {
                                return ((string)(ChangeType(this["InertiaParallel"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// InertiaJ has no matching _Symbol getter in the Headers class above,
                        /// whose nearest key is MomentOfInertia_Symbol. Nothing in this file links
                        /// the two.
                        /// </summary>
                        public virtual string InertiaJ
                        {
                            get
                            {
                                return ((string)(ChangeType(this["InertiaJ"], typeof(string), true)));
                            }
                        }

                        public virtual string Length
                        {
                            get
                            {
                                return ((string)(ChangeType(this["Length"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// MassOfMissing is read under its own key. The Headers class carries
                        /// MHole_Symbol, and no code here ties those two names together.
                        /// </summary>
                        public virtual string MassOfMissing
                        {
                            get
                            {
                                return ((string)(ChangeType(this["MassOfMissing"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// InnerRadius and OuterRadius use a capital R, unlike the _Symbol keys in
                        /// the Headers class. The casing of each key must match its own column.
                        /// </summary>
                        public virtual string InnerRadius
                        {
                            get
                            {
                                return ((string)(ChangeType(this["InnerRadius"], typeof(string), true)));
                            }
                        }

                        public virtual string OuterRadius
                        {
                            get
                            {
                                return ((string)(ChangeType(this["OuterRadius"], typeof(string), true)));
                            }
                        }

                        public virtual string Width
                        {
                            get
                            {
                                return ((string)(ChangeType(this["Width"], typeof(string), true)));
                            }
                        }
                    }
                }

                /// <summary>
                /// Groups a Headers child and a Rows child for the transmission table and also
                /// exposes its own HeaderText value. Both children are created and attached only in
                /// the constructor below.
                /// </summary>
                public class TransmissionBusinessObject : StiBusinessObject
                {
                    /// <summary>
                    /// The type resolves to TransmissionBusinessObject.HeadersBusinessObject,
                    /// declared further down, not to the ObjectsEditor class of the same name,
                    /// because C# looks in the enclosing class first.
                    /// </summary>
                    public HeadersBusinessObject Headers;

                    /// <summary>
                    /// The type likewise resolves to Transmission's own RowsBusinessObject. Its
                    /// getters are HeaderText, Ratio, Inertia, Efficiency and FrictionTorque, not
                    /// the ObjectsEditor row quantities.
                    /// </summary>
                    public RowsBusinessObject Rows;

                    /// <summary>
                    /// Builds the two children in a fixed sequence. Headers is created, given its
                    /// columns and added, then Rows is handled the same way, so BusinessObjects
                    /// ends up holding Headers before Rows.
                    /// </summary>
                    public TransmissionBusinessObject() :
                        base("", "Transmission", "Transmission", "ced945f2e74e4b8eaa6c06ed69b43793", null)
                    {
                        // Headers' own constructor creates and attaches Comparer, Keys and Values.
                        // The whole Headers subtree therefore exists before its columns are
                        // registered on the next line.
                        this.Headers = new HeadersBusinessObject();
                        // Registers eight columns whose names match the eight getters of
                        // Transmission's Headers class. Count is declared as int, agreeing with
                        // its int getter, and every other column is string. A getter added without
                        // a column here, or a column with a different type, leaves the two out of
                        // step.
                        this.Headers.Columns.AddRange(new StiDataColumn[] {
                                    new StiDataColumn("GearRatio", "GearRatio", "GearRatio", typeof(string)),
                                    new StiDataColumn("Inertia", "Inertia", "Inertia", typeof(string)),
                                    new StiDataColumn("Eta_F", "Eta_F", "Eta_F", typeof(string)),
                                    new StiDataColumn("FrictionTorque", "FrictionTorque", "FrictionTorque", typeof(string)),
                                    new StiDataColumn("Key", "Key", "Key", typeof(string)),
                                    new StiDataColumn("Value", "Value", "Value", typeof(string)),
                                    new StiDataColumn("Count", "Count", "Count", typeof(int)),
                                    new StiDataColumn("Item", "Item", "Item", typeof(string))});
                        // Adding Headers to BusinessObjects makes it a child of Transmission in
                        // the report's data tree. The field on its own only holds a C# reference.
                        this.BusinessObjects.Add(this.Headers);
                        this.Rows = new RowsBusinessObject();
                        // Registers five string columns, one per getter of the Rows class. The row
                        // keys Ratio and Efficiency differ from the header keys GearRatio and
                        // Eta_F registered above.
                        this.Rows.Columns.AddRange(new StiDataColumn[] {
                                    new StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string)),
                                    new StiDataColumn("Ratio", "Ratio", "Ratio", typeof(string)),
                                    new StiDataColumn("Inertia", "Inertia", "Inertia", typeof(string)),
                                    new StiDataColumn("Efficiency", "Efficiency", "Efficiency", typeof(string)),
                                    new StiDataColumn("FrictionTorque", "FrictionTorque", "FrictionTorque", typeof(string))});
                        this.BusinessObjects.Add(this.Rows);
                    }

                    /// <summary>
                    /// Transmission's own HeaderText, read from this object. The Rows class has a
                    /// getter with the same key that reads its own value.
                    /// </summary>
                    public virtual string HeaderText
                    {
                        get
                        {
                            return ((string)(ChangeType(this["HeaderText"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Holds the header-side values of the transmission table plus the members Key,
                    /// Value, Count and Item, with Comparer, Keys and Values as child objects.
                    /// These names match the public members of a .NET generic Dictionary, where
                    /// Item is the indexer's name.
                    /// </summary>
                    public class HeadersBusinessObject : StiBusinessObject
                    {

                        /// <summary>
                        /// The type resolves to the Comparer class nested in this Headers class,
                        /// not to the one under ObjectsEditor.
                        /// </summary>
                        public ComparerBusinessObject Comparer;

                        public KeysBusinessObject Keys;

                        public ValuesBusinessObject Values;

                        /// <summary>
                        /// Creates the three children in the sequence Comparer, Keys, Values and
                        /// attaches each right after it is set up, so BusinessObjects holds them in
                        /// that sequence.
                        /// </summary>
                        public HeadersBusinessObject() :
                            base("", "Headers", "Headers", "d6961418e849418c9fd607924698432f", null)
                        {
                            // Comparer is attached without any columns, so it adds only a node to
                            // the tree.
                            this.Comparer = new ComparerBusinessObject();
                            this.BusinessObjects.Add(Comparer);
                            this.Keys = new KeysBusinessObject();
                            // Keys and Values get the same two columns, Data as string and Count
                            // as int. These match the Data and Count getters of their classes
                            // below.
                            this.Keys.Columns.AddRange(new StiDataColumn[] {
                                        new StiDataColumn("Data", "Data", "Data", typeof(string)),
                                        new StiDataColumn("Count", "Count", "Count", typeof(int))});
                            this.BusinessObjects.Add(this.Keys);
                            this.Values = new ValuesBusinessObject();
                            this.Values.Columns.AddRange(new StiDataColumn[] {
                                        new StiDataColumn("Data", "Data", "Data", typeof(string)),
                                        new StiDataColumn("Count", "Count", "Count", typeof(int))});
                            this.BusinessObjects.Add(this.Values);
                        }

                        /// <summary>
                        /// GearRatio, Inertia, Eta_F and FrictionTorque are the header-side keys.
                        /// They are the first four columns the Transmission constructor registers
                        /// for this object.
                        /// </summary>
                        public virtual string GearRatio
                        {
                            get
                            {
                                return ((string)(ChangeType(this["GearRatio"], typeof(string), true)));
                            }
                        }

                        public virtual string Inertia
                        {
                            get
                            {
                                return ((string)(ChangeType(this["Inertia"], typeof(string), true)));
                            }
                        }

                        public virtual string Eta_F
                        {
                            get
                            {
                                return ((string)(ChangeType(this["Eta_F"], typeof(string), true)));
                            }
                        }

                        public virtual string FrictionTorque
                        {
                            get
                            {
                                return ((string)(ChangeType(this["FrictionTorque"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// Key and Value each read a single string column of this object. The Keys
                        /// and Values children are separate objects with their own Data and Count
                        /// columns.
                        /// </summary>
                        public virtual string Key
                        {
                            get
                            {
                                return ((string)(ChangeType(this["Key"], typeof(string), true)));
                            }
                        }

                        public virtual string Value
                        {
                            get
                            {
                                return ((string)(ChangeType(this["Value"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// Declared int, matching the typeof(int) Count column that the
                        /// Transmission constructor registers for Headers.
                        /// </summary>
                        public virtual int Count
                        {
                            get
                            {
                                return ((int)(ChangeType(this["Count"], typeof(int), true)));
                            }
                        }

                        public virtual string Item
                        {
                            get
                            {
                                return ((string)(ChangeType(this["Item"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// Declares no getters. Its identifier string differs from those of the
                        /// other Comparer classes in this file.
                        /// </summary>
                        public class ComparerBusinessObject : StiBusinessObject
                        {
                            public ComparerBusinessObject() :
                                base("", "Comparer", "Comparer", "49ec3f87f3834bbcbbf0671f9d603e30", null)
                            {
                            }
                        }

                        public class KeysBusinessObject : StiBusinessObject
                        {
                            public KeysBusinessObject() :
                                base("", "Keys", "Keys", "cac58ced0f20410db46356777c75c7df", null)
                            {
                            }

                            /// <summary>
                            /// Unlike the Keys class under ObjectsEditor, this one exposes Data as
                            /// well as Count, matching the two columns the Headers constructor
                            /// registers.
                            /// </summary>
                            public virtual string Data
                            {
                                get
                                {
                                    return ((string)(ChangeType(this["Data"], typeof(string), true)));
                                }
                            }

                            public virtual int Count
                            {
                                get
                                {
                                    return ((int)(ChangeType(this["Count"], typeof(int), true)));
                                }
                            }
                        }

                        public class ValuesBusinessObject : StiBusinessObject
                        {
                            public ValuesBusinessObject() :
                                base("", "Values", "Values", "b5cb7d5e88fe462fa7878d86180f2f1b", null)
                            {
                            }

                            public virtual string Data
                            {
                                get
                                {
                                    return ((string)(ChangeType(this["Data"], typeof(string), true)));
                                }
                            }

                            public virtual int Count
                            {
                                get
                                {
                                    return ((int)(ChangeType(this["Count"], typeof(int), true)));
                                }
                            }
                        }
                    }

                    /// <summary>
                    /// Holds the row-side values of the transmission table: five string getters
                    /// matching the five columns the Transmission constructor registers.
                    /// </summary>
                    public class RowsBusinessObject : StiBusinessObject
                    {
                        public RowsBusinessObject() :
                            base("", "Rows", "Rows", "95b29a610a144fac86cc97d4a0ba9e4a", null)
                        {
                        }

                        /// <summary>
                        /// The per-row HeaderText, read from each Rows entry independently of
                        /// Transmission's own HeaderText.
                        /// </summary>
                        public virtual string HeaderText
                        {
                            get
                            {
                                return ((string)(ChangeType(this["HeaderText"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// The row key is Ratio while the header key is GearRatio, and Efficiency
                        /// likewise pairs with Eta_F. A template must bind each object by its own
                        /// key names.
                        /// </summary>
                        public virtual string Ratio
                        {
                            get
                            {
                                return ((string)(ChangeType(this["Ratio"], typeof(string), true)));
                            }
                        }

                        public virtual string Inertia
                        {
                            get
                            {
                                return ((string)(ChangeType(this["Inertia"], typeof(string), true)));
                            }
                        }

                        public virtual string Efficiency
                        {
                            get
                            {
                                return ((string)(ChangeType(this["Efficiency"], typeof(string), true)));
                            }
                        }

                        public virtual string FrictionTorque
                        {
                            get
                            {
                                return ((string)(ChangeType(this["FrictionTorque"], typeof(string), true)));
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Holds a HeaderText value plus one DataDictionary child with only Key and Value
            /// columns. Unlike SpecialProductProperties and CertificatesData, it registers no Count
            /// or Item column and gives its dictionary no Comparer, Keys or Values children.
            /// </summary>
            public class CatalogDataBusinessObject : StiBusinessObject
            {
                /// <summary>
                /// The type resolves to CatalogData's own nested DataDictionaryBusinessObject.
                /// Three classes in this file share that name, each with different columns.
                /// </summary>
                public DataDictionaryBusinessObject DataDictionary;

                public CatalogDataBusinessObject() :
                    base("", "CatalogData", "CatalogData", "28b7293a6a364232bca5742720b3feb0", null)
                {
                    // The child is created, given its two string columns and then attached. Its
                    // getters Key and Value match these columns one for one.
                    this.DataDictionary = new DataDictionaryBusinessObject();
                    this.DataDictionary.Columns.AddRange(new StiDataColumn[] {
                                new StiDataColumn("Key", "Key", "Key", typeof(string)),
                                new StiDataColumn("Value", "Value", "Value", typeof(string))});
                    this.BusinessObjects.Add(this.DataDictionary);
                }

                /// <summary>
                /// Reads this object's HeaderText key. The DataDictionary child does not carry it.
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        return ((string)(ChangeType(this["HeaderText"], typeof(string), true)));
                    }
                }

                /// <summary>
                /// Holds flat key/value pairs with no child objects. Its constructor only calls the
                /// base class.
                /// </summary>
                public class DataDictionaryBusinessObject : StiBusinessObject
                {

                    public DataDictionaryBusinessObject() :
                        base("", "DataDictionary", "DataDictionary", "2f24c42d7dd04f7fa333ae1c21c5c57e", null)
                    {
                    }

                    /// <summary>
                    /// Reads the "Key" column registered by the CatalogData constructor as string.
                    /// </summary>
                    public virtual string Key
                    {
                        get
                        {
                            return ((string)(ChangeType(this["Key"], typeof(string), true)));
                        }
                    }

                    public virtual string Value
                    {
                        get
                        {
                            return ((string)(ChangeType(this["Value"], typeof(string), true)));
                        }
                    }
                }
            }

            /// <summary>
            /// Holds a flat set of label strings. It has no children, and its constructor registers
            /// no columns; each getter reads one text key.
            /// </summary>
            public class GeneralLabelsBusinessObject : StiBusinessObject
            {
                public GeneralLabelsBusinessObject() :
                    base("", "GeneralLabels", "GeneralLabels", "ed5ec0af49684bedba821f50c3a8fdb1", null)
                {
                }

                /// <summary>
                /// SystemRequirementsText, MessageCenterText and the other Text getters are
                /// independent keys. None is derived from another.
                /// </summary>
                public virtual string SystemRequirementsText
                {
                    get
                    {
                        return ((string)(ChangeType(this["SystemRequirementsText"], typeof(string), true)));
                    }
                }

                public virtual string MessageCenterText
                {
                    get
                    {
                        return ((string)(ChangeType(this["MessageCenterText"], typeof(string), true)));
                    }
                }

                public virtual string DrivesDataText
                {
                    get
                    {
                        return ((string)(ChangeType(this["DrivesDataText"], typeof(string), true)));
                    }
                }

                public virtual string SourceText
                {
                    get
                    {
                        return ((string)(ChangeType(this["SourceText"], typeof(string), true)));
                    }
                }

                /// <summary>
                /// GroupName and DeviceName carry no Text suffix. DeviceName and DeviceNameText are
                /// two separate keys, so each returns its own value.
                /// </summary>
                public virtual string GroupName
                {
                    get
                    {
                        return ((string)(ChangeType(this["GroupName"], typeof(string), true)));
                    }
                }

                public virtual string DeviceName
                {
                    get
                    {
                        return ((string)(ChangeType(this["DeviceName"], typeof(string), true)));
                    }
                }

                public virtual string DeviceNameText
                {
                    get
                    {
                        return ((string)(ChangeType(this["DeviceNameText"], typeof(string), true)));
                    }
                }

                public virtual string SpecialProductPropertiesText
                {
                    get
                    {
                        return ((string)(ChangeType(this["SpecialProductPropertiesText"], typeof(string), true)));
                    }
                }

                public virtual string DetailedInformationText
                {
                    get
                    {
                        return ((string)(ChangeType(this["DetailedInformationText"], typeof(string), true)));
                    }
                }

                public virtual string MessagesText
                {
                    get
                    {
                        return ((string)(ChangeType(this["MessagesText"], typeof(string), true)));
                    }
                }

                /// <summary>
                /// MotorCharacteristicsText and MotorCharacteristicText differ by one letter yet
                /// are distinct keys. Binding to the wrong one returns the other column's value.
                /// </summary>
                public virtual string MotorCharacteristicsText
                {
                    get
                    {
                        return ((string)(ChangeType(this["MotorCharacteristicsText"], typeof(string), true)));
                    }
                }

                public virtual string MechanicalBrakeText
                {
                    get
                    {
                        return ((string)(ChangeType(this["MechanicalBrakeText"], typeof(string), true)));
                    }
                }

                public virtual string MotorCharacteristicText
                {
                    get
                    {
                        return ((string)(ChangeType(this["MotorCharacteristicText"], typeof(string), true)));
                    }
                }
            }

            /// <summary>
            /// Has the same shape as CertificatesData: a HeaderText value and a DataDictionary
            /// child. That child's columns are Key, Value, Count and Item, and its children are
            /// Comparer, Keys and Values.
            /// </summary>
            public class SpecialProductPropertiesBusinessObject : StiBusinessObject
            {
                public DataDictionaryBusinessObject DataDictionary;

                public SpecialProductPropertiesBusinessObject() :
                    base("", "SpecialProductProperties", "SpecialProductProperties", "54064980d00947b482468f4a0e41231a", null)
                {

                    // The four columns match the four getters of the nested DataDictionary class.
                    // Count is the only int among them.
                    this.DataDictionary = new DataDictionaryBusinessObject();
                    this.DataDictionary.Columns.AddRange(new StiDataColumn[] {
                                new StiDataColumn("Key", "Key", "Key", typeof(string)),
                                new StiDataColumn("Value", "Value", "Value", typeof(string)),
                                new StiDataColumn("Count", "Count", "Count", typeof(int)),
                                new StiDataColumn("Item", "Item", "Item", typeof(string))});
                    // Attaching the child here makes it reachable through this object's
                    // BusinessObjects, after its columns are in place.
                    this.BusinessObjects.Add(this.DataDictionary);
                }

                public virtual string HeaderText
                {
                    get
                    {
                        return ((string)(ChangeType(this["HeaderText"], typeof(string), true)));
                    }
                }

                /// <summary>
                /// Declared inside SpecialProductPropertiesBusinessObject, so the field above
                /// refers to this class and not to the CatalogData or CertificatesData classes of
                /// the same name.
                /// </summary>
                public class DataDictionaryBusinessObject : StiBusinessObject
                {

                    public ComparerBusinessObject Comparer;

                    public KeysBusinessObject Keys;

                    public ValuesBusinessObject Values;

                    /// <summary>
                    /// Builds Comparer, Keys and Values in that sequence and attaches each one
                    /// after setup, the same pattern Transmission's Headers uses.
                    /// </summary>
                    public DataDictionaryBusinessObject() :
                        base("", "DataDictionary", "DataDictionary", "b1c0ed71ce824aff88472f2e89932216", null)
                    {
                        // Comparer gets no columns and serves only as a named child.
                        this.Comparer = new ComparerBusinessObject();
                        this.BusinessObjects.Add(Comparer);
                        // Keys and Values each get Data as string and Count as int, matching the
                        // getters of their classes below.
                        this.Keys = new KeysBusinessObject();
                        this.Keys.Columns.AddRange(new StiDataColumn[] {
                                        new StiDataColumn("Data", "Data", "Data", typeof(string)),
                                        new StiDataColumn("Count", "Count", "Count", typeof(int))});
                        this.BusinessObjects.Add(this.Keys);
                        this.Values = new ValuesBusinessObject();
                        this.Values.Columns.AddRange(new StiDataColumn[] {
                                        new StiDataColumn("Data", "Data", "Data", typeof(string)),
                                        new StiDataColumn("Count", "Count", "Count", typeof(int))});
                        this.BusinessObjects.Add(this.Values);
                    }

                    public virtual string Key
                    {
                        get
                        {
                            return ((string)(ChangeType(this["Key"], typeof(string), true)));
                        }
                    }

                    public virtual string Value
                    {
                        get
                        {
                            return ((string)(ChangeType(this["Value"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Unboxes to int, in line with the typeof(int) Count column registered by the
                    /// SpecialProductProperties constructor.
                    /// </summary>
                    public virtual int Count
                    {
                        get
                        {
                            return ((int)(ChangeType(this["Count"], typeof(int), true)));
                        }
                    }

                    /// <summary>
                    /// Item is read as a plain string column, not as an indexer.
                    /// </summary>
                    public virtual string Item
                    {
                        get
                        {
                            return ((string)(ChangeType(this["Item"], typeof(string), true)));
                        }
                    }

                    public class ComparerBusinessObject : StiBusinessObject
                    {
                        /// <summary>
                        /// Its identifier string is unique to this Comparer, although three classes
                        /// in this file are named ComparerBusinessObject.
                        /// </summary>
                        public ComparerBusinessObject() :
                            base("", "Comparer", "Comparer", "9e2fb9105d6740c098ce246544068eb8", null)
                        {
                        }
                    }

                    public class KeysBusinessObject : StiBusinessObject
                    {
                        public KeysBusinessObject() :
                            base("", "Keys", "Keys", "88e603001678490ea6ddd5b907315426", null)
                        {
                        }

                        /// <summary>
                        /// Reads the Keys child's Data column as string, one of the two columns
                        /// registered for Keys above.
                        /// </summary>
                        public virtual string Data
                        {
                            get
                            {
                                return ((string)(ChangeType(this["Data"], typeof(string), true)));
                            }
                        }

                        public virtual int Count
                        {
                            get
                            {
                                return ((int)(ChangeType(this["Count"], typeof(int), true)));
                            }
                        }
                    }

                    public class ValuesBusinessObject : StiBusinessObject
                    {
                        public ValuesBusinessObject() :
                            base("", "Values", "Values", "f972dfd2f7984fe4ad19b05a861f94b4", null)
                        {
                        }

                        /// <summary>
                        /// Values exposes the same two keys as Keys, Data and Count, but reads them
                        /// from its own object.
                        /// </summary>
                        public virtual string Data
                        {
                            get
                            {
                                return ((string)(ChangeType(this["Data"], typeof(string), true)));
                            }
                        }

                        public virtual int Count
                        {
                            get
                            {
                                return ((int)(ChangeType(this["Count"], typeof(int), true)));
                            }
                        }
                    }
                }
            }

            public partial class CertificatesDataBusinessObject : StiBusinessObject
            {
                /// <summary>
                /// The type resolves to the DataDictionary class nested in CertificatesData.
                /// </summary>
                public DataDictionaryBusinessObject DataDictionary;

                /// <summary>
                /// Builds the DataDictionary child with the same four columns as
                /// SpecialProductProperties and attaches it once.
                /// </summary>
                public CertificatesDataBusinessObject() :
                    base("", "CertificatesData", "CertificatesData", "09ab047c0bd34a15a73163dcb62c26a4", null)
                {

                    this.DataDictionary = new DataDictionaryBusinessObject();
                    // Key, Value and Item are registered as string and Count as int, the same
                    // column set and types that SpecialProductProperties uses.
                    this.DataDictionary.Columns.AddRange(new StiDataColumn[] {
                                new StiDataColumn("Key", "Key", "Key", typeof(string)),
                                new StiDataColumn("Value", "Value", "Value", typeof(string)),
                                new StiDataColumn("Count", "Count", "Count", typeof(int)),
                                new StiDataColumn("Item", "Item", "Item", typeof(string))});
                    this.BusinessObjects.Add(this.DataDictionary);
                }

                /// <summary>
                /// Reads this object's HeaderText key, separate from the dictionary child's keys.
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        return ((string)(ChangeType(this["HeaderText"], typeof(string), true)));
                    }
                }

                public partial class DataDictionaryBusinessObject : StiBusinessObject
                {

                    /// <summary>
                    /// Comparer, Keys and Values are typed by the nested classes of this
                    /// DataDictionary class, not by the same-named classes under
                    /// SpecialProductProperties or Transmission.
                    /// </summary>
                    public ComparerBusinessObject Comparer;

                    public KeysBusinessObject Keys;

                    public ValuesBusinessObject Values;

                    /// <summary>
                    /// Follows the same construction sequence as the SpecialProductProperties
                    /// dictionary: Comparer, then Keys, then Values, each attached once.
                    /// </summary>
                    public DataDictionaryBusinessObject() :
                        base("", "DataDictionary", "DataDictionary", "2c0b9c8c3bdd459a93d5ca1b1504594e", null)
                    {
                        this.Comparer = new ComparerBusinessObject();
                        this.BusinessObjects.Add(Comparer);
                        this.Keys = new KeysBusinessObject();
                        // Keys is given Data as string and Count as int before it is attached.
                        this.Keys.Columns.AddRange(new StiDataColumn[] {
                                        new StiDataColumn("Data", "Data", "Data", typeof(string)),
                                        new StiDataColumn("Count", "Count", "Count", typeof(int))});
                        this.BusinessObjects.Add(this.Keys);
                        this.Values = new ValuesBusinessObject();
                        // Values receives the same two columns as Keys, so both children can be
                        // read with the same key names.
                        this.Values.Columns.AddRange(new StiDataColumn[] {
                                        new StiDataColumn("Data", "Data", "Data", typeof(string)),
                                        new StiDataColumn("Count", "Count", "Count", typeof(int))});
                        this.BusinessObjects.Add(this.Values);
                    }
                }
            }
        }
    }
}
