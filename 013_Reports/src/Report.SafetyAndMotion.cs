/*
 * Describes, as nested Stimulsoft business objects, the data a report can bind under
 * OverviewPropertiesData. That data covers SafetyFeaturesData, MotionControl,
 * AllDeviceStatusMessages, MotorCatalogData, FreqConvCatalogData, MotionProfileData, InertiaData
 * and a DataDictionary under CertificatesData. Each section constructor creates its child objects,
 * registers their StiDataColumn names and types, and adds each child to its own BusinessObjects
 * collection, so creating a section builds its whole subtree at once. Every property getter reads
 * one value by name through the base indexer and converts it with StiReport.ChangeType, so each
 * registered column name and the matching getter's lookup string must agree exactly. The classes
 * hold no data themselves; values come from whatever source the report binds when it runs.
 */
namespace Reports
{
    using System.Collections;
    using System.Drawing;
    using System.Drawing.Printing;
    using Stimulsoft.Report;
    
    
    public partial class Report : Stimulsoft.Report.StiReport
    {

        public partial class OverviewPropertiesDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
        {

            public partial class CertificatesDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {

                public partial class DataDictionaryBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {

                    /// <summary>
                    /// Reads the Key column as a string. This class sits under CertificatesData,
                    /// but nothing in its own constructor registers columns or children, so any
                    /// columns must be registered by the code that creates it.
                    /// </summary>
                    public virtual string Key
                    {
                        // The getter does two steps, a lookup by name and a conversion, and keeps
                        // no cached copy, so every read goes back to the base indexer.
                        get
                        {
                            // The name is a plain string checked only when the indexer runs, so a
                            // misspelling still compiles and is not caught until a report reads
                            // this property.
                            object value = base["Key"];
                            // The explicit string cast succeeds for a null result as well as for a
                            // string, so this getter does not throw on a null conversion result.
                            return ((string)StiReport.ChangeType(value, typeof(string), true));
                        }
                    }

                    /// <summary>
                    /// Value pairs with Key: both are read from this same business object with the
                    /// same read-then-convert steps.
                    /// </summary>
                    public virtual string Value
                    {
                        get
                        {
                            // The lookup string Value must match the column name exactly,
                            // including case as written here.
                            object value = base["Value"];
                            return ((string)StiReport.ChangeType(value, typeof(string), true));
                        }
                    }

                    /// <summary>
                    /// Count is the only int property on this node, so it differs from its string
                    /// siblings in the target type given to ChangeType and in the unboxing cast.
                    /// </summary>
                    public virtual int Count
                    {
                        get
                        {
                            object value = base["Count"];
                            // The int cast is an unboxing conversion: it needs a boxed int and
                            // throws on null or on any other boxed type, such as a boxed long.
                            return ((int)StiReport.ChangeType(value, typeof(int), true));
                        }
                    }

                    /// <summary>
                    /// Item is read like Key and Value, as a string converted from whatever the
                    /// indexer returns.
                    /// </summary>
                    public virtual string Item
                    {
                        get
                        {
                            object value = base["Item"];
                            return ((string)StiReport.ChangeType(value, typeof(string), true));
                        }
                    }

                    /// <summary>
                    /// The Comparer, Keys and Values classes are declared here, but this
                    /// DataDictionary has no fields or constructor that create them.
                    /// </summary>
                    public class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {

                        /// <summary>
                        /// Besides the name Comparer, passed twice, the constructor passes an empty
                        /// first argument, an identifier string and a trailing null. It adds no
                        /// columns and no children.
                        /// </summary>
                        public ComparerBusinessObject() : 
                                base("", "Comparer", "Comparer", "8f73095d65dc4a4db424cb8a06541e2c", null)
                        {
                        }
                    }

                    /// <summary>
                    /// This Keys class declares Data before Count, the reverse of the Keys classes
                    /// in the other sections; declaration order does not matter, since every getter
                    /// looks its value up by name.
                    /// </summary>
                    public class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {

                        /// <summary>
                        /// The constructor only names the object and gives it an identifier string;
                        /// it registers no columns of its own.
                        /// </summary>
                        public KeysBusinessObject() : 
                                base("", "Keys", "Keys", "45534593d05d4c72a53335fe3f4c18ab", null)
                        {
                        }

                        /// <summary>
                        /// Data is converted to string, so the string cast also accepts a null
                        /// result from ChangeType.
                        /// </summary>
                        public virtual string Data
                        {
                            get
                            {
                                object value = base["Data"];
                                // Same read-then-convert steps as the other string getters, with
                                // Data as the lookup name.
                                return ((string)StiReport.ChangeType(value, typeof(string), true));
                            }
                        }

                        /// <summary>
                        /// Count here follows the int pattern: the unboxing cast needs a boxed int
                        /// result.
                        /// </summary>
                        public virtual int Count
                        {
                            get
                            {
                                object value = base["Count"];
                                // A null or non-int boxed result from ChangeType makes this cast
                                // throw.
                                return ((int)StiReport.ChangeType(value, typeof(int), true));
                            }
                        }
                    }

                    /// <summary>
                    /// Values matches Keys property for property, with Data and Count read the same
                    /// way, and differs from it only in its name and identifier string.
                    /// </summary>
                    public class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {

                        /// <summary>
                        /// Every Values class in this tree passes the same display name but a
                        /// different identifier string, so same-named nodes under different
                        /// sections stay distinct classes.
                        /// </summary>
                        public ValuesBusinessObject() : 
                                base("", "Values", "Values", "365eee3d28a341cdb0bb1cbfbc4b4e2e", null)
                        {
                        }

                        /// <summary>
                        /// Data is read by name and converted to string, as in Keys.
                        /// </summary>
                        public virtual string Data
                        {
                            get
                            {
                                object value = base["Data"];
                                return ((string)StiReport.ChangeType(value, typeof(string), true));
                            }
                        }

                        /// <summary>
                        /// Count uses the int pattern, so it depends on ChangeType producing a
                        /// boxed int.
                        /// </summary>
                        public virtual int Count
                        {
                            get
                            {
                                object value = base["Count"];
                                return ((int)StiReport.ChangeType(value, typeof(int), true));
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// SafetyFeaturesData is a section with one HeaderText caption and a DataDictionary
            /// child whose rows carry Count, Item, Key and Value.
            /// </summary>
            public class SafetyFeaturesDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {

                /// <summary>
                /// Holds the same instance that the constructor adds to BusinessObjects.
                /// Reassigning the field later would not replace the registered child.
                /// </summary>
                public OverviewPropertiesDataBusinessObject.SafetyFeaturesDataBusinessObject.DataDictionaryBusinessObject DataDictionary;

                /// <summary>
                /// Each business object passes its own identifier string to the base constructor. A
                /// new class should get a fresh one, not a copy of a sibling's.
                /// </summary>
                public SafetyFeaturesDataBusinessObject() : 
                        base("", "SafetyFeaturesData", "SafetyFeaturesData", "b6228ddeef0844b9a9a6480678238c7a", null)
                {
                    // By the time this assignment finishes, the nested DataDictionary constructor
                    // has already added its Comparer, Keys and Values children. Keeping the
                    // reference in a field lets the same instance receive the columns below and
                    // then be added to BusinessObjects.
                    this.DataDictionary = new OverviewPropertiesDataBusinessObject.SafetyFeaturesDataBusinessObject.DataDictionaryBusinessObject();
                    // The column names registered here must match the names the nested class's
                    // getters read through base["..."], because each getter looks up its value by
                    // that exact string.
                    this.DataDictionary.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string), null)});
                    // The columns are added before the child is attached, so the child already
                    // carries its full column set when it joins this object's BusinessObjects.
                    this.BusinessObjects.Add(this.DataDictionary);
                }

                /// <summary>
                /// HeaderText has no matching StiDataColumn in the constructor. Its value comes
                /// from whatever data source the report binds to this object.
                /// </summary>
                public virtual string HeaderText
                {
                    // HeaderText is read from the section object itself, not from its
                    // DataDictionary child, so there is one caption per section.
                    get
                    {
                        // The name HeaderText is looked up on this object; the DataDictionary
                        // child's columns do not include it.
                        object value = base["HeaderText"];
                        // The string cast accepts null, so a missing caption does not make the
                        // getter throw here.
                        return ((string)StiReport.ChangeType(value, typeof(string), true));
                    }
                }

                /// <summary>
                /// A dictionary node with four columns: its getters read Count, Item, Key and
                /// Value, which SafetyFeaturesDataBusinessObject registers, while its own
                /// constructor builds the Comparer, Keys and Values children.
                /// </summary>
                public class DataDictionaryBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {

                    /// <summary>
                    /// Set once in the constructor; the field and BusinessObjects refer to the same
                    /// Comparer instance.
                    /// </summary>
                    public OverviewPropertiesDataBusinessObject.SafetyFeaturesDataBusinessObject.DataDictionaryBusinessObject.ComparerBusinessObject Comparer;

                    /// <summary>
                    /// Keys holds the instance that the constructor fills with Count and Data
                    /// columns before adding it as a child.
                    /// </summary>
                    public OverviewPropertiesDataBusinessObject.SafetyFeaturesDataBusinessObject.DataDictionaryBusinessObject.KeysBusinessObject Keys;

                    /// <summary>
                    /// Values is built the same way as Keys, with the same two column names.
                    /// </summary>
                    public OverviewPropertiesDataBusinessObject.SafetyFeaturesDataBusinessObject.DataDictionaryBusinessObject.ValuesBusinessObject Values;

                    /// <summary>
                    /// Builds the three children, Comparer, Keys and Values. Comparer gets no
                    /// columns, so it only appears in the tree without bindable fields.
                    /// </summary>
                    public DataDictionaryBusinessObject() : 
                            base("", "DataDictionary", "DataDictionary", "5837cd0e6b4b4f2a99a647d813f514b3", null)
                    {
                        // Comparer is created first and added with no columns, which puts it first
                        // in BusinessObjects.
                        this.Comparer = new OverviewPropertiesDataBusinessObject.SafetyFeaturesDataBusinessObject.DataDictionaryBusinessObject.ComparerBusinessObject();
                        // Adding it straight away, before Keys exists, fixes the child order as
                        // Comparer, Keys, Values.
                        this.BusinessObjects.Add(this.Comparer);
                        // Keys must exist before its columns can be added, which is why creation,
                        // column registration and attachment run in that order.
                        this.Keys = new OverviewPropertiesDataBusinessObject.SafetyFeaturesDataBusinessObject.DataDictionaryBusinessObject.KeysBusinessObject();
                        // Keys and Values each expose Count and Data. These names must stay in
                        // step with the getters of KeysBusinessObject and ValuesBusinessObject
                        // below.
                        this.Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string), null)});
                        // Keys is attached only after AddRange, so it joins the tree with both of
                        // its columns.
                        this.BusinessObjects.Add(this.Keys);
                        // Values repeats the Keys sequence: create it, register Count and Data,
                        // then attach it.
                        this.Values = new OverviewPropertiesDataBusinessObject.SafetyFeaturesDataBusinessObject.DataDictionaryBusinessObject.ValuesBusinessObject();
                        // Count is registered as int and Data as string; these types match the
                        // casts in ValuesBusinessObject's getters.
                        this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string), null)});
                        // Values is the last child added, so it comes after Keys in
                        // BusinessObjects.
                        this.BusinessObjects.Add(this.Values);
                    }

                    /// <summary>
                    /// Every getter follows the same pattern: read the raw column value by name,
                    /// then convert it with StiReport.ChangeType to the declared type. The cast to
                    /// int assumes the conversion yields an int.
                    /// </summary>
                    public virtual int Count
                    {
                        // The getter reads from this DataDictionary node, whose columns are
                        // registered by the enclosing section's constructor.
                        get
                        {
                            // The string Count must equal the name of the int column registered
                            // for this node.
                            object value = base["Count"];
                            // Unboxing to int throws if ChangeType returns null, so this getter
                            // only works when every value converts to a boxed int.
                            return ((int)StiReport.ChangeType(value, typeof(int), true));
                        }
                    }

                    /// <summary>
                    /// Item is one of the two string columns, with Key, that the four-column layout
                    /// adds beyond the Key and Value layout.
                    /// </summary>
                    public virtual string Item
                    {
                        // Same read-then-convert steps as Count, with a string target.
                        get
                        {
                            // The lookup name Item matches the second column registered by
                            // SafetyFeaturesDataBusinessObject.
                            object value = base["Item"];
                            // The string cast lets a null conversion result through as null.
                            return ((string)StiReport.ChangeType(value, typeof(string), true));
                        }
                    }

                    /// <summary>
                    /// Key is one of the columns shared by the four-column and the two-column
                    /// dictionary layouts.
                    /// </summary>
                    public virtual string Key
                    {
                        get
                        {
                            // Looked up by the exact name Key on this node.
                            object value = base["Key"];
                            return ((string)StiReport.ChangeType(value, typeof(string), true));
                        }
                    }

                    /// <summary>
                    /// Value completes the Key and Value pair read from each row.
                    /// </summary>
                    public virtual string Value
                    {
                        get
                        {
                            // The lookup string Value matches the last column in the section's
                            // AddRange.
                            object value = base["Value"];
                            return ((string)StiReport.ChangeType(value, typeof(string), true));
                        }
                    }

                    /// <summary>
                    /// This Comparer declares no properties. It is kept so the DataDictionary tree
                    /// mirrors its source type.
                    /// </summary>
                    public class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {

                        /// <summary>
                        /// The constructor adds nothing, so the Comparer node has no bindable
                        /// fields of its own.
                        /// </summary>
                        public ComparerBusinessObject() : 
                                base("", "Comparer", "Comparer", "55167a3a5e3c48f7b550d9ec86843914", null)
                        {
                        }
                    }

                    /// <summary>
                    /// This class exposes Count and Data in the same order as the columns
                    /// registered on Keys at line 169.
                    /// </summary>
                    public class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {

                        /// <summary>
                        /// Columns for this Keys instance are added by the enclosing DataDictionary
                        /// constructor right after this constructor returns.
                        /// </summary>
                        public KeysBusinessObject() : 
                                base("", "Keys", "Keys", "5515746952494a8c8589bae50afd6e76", null)
                        {
                        }

                        /// <summary>
                        /// Count is typed int to match the int column registered on Keys.
                        /// </summary>
                        public virtual int Count
                        {
                            get
                            {
                                // The name Count must stay equal to the column name given in the
                                // DataDictionary constructor.
                                object value = base["Count"];
                                // Throws if the converted value is null or not a boxed int.
                                return ((int)StiReport.ChangeType(value, typeof(int), true));
                            }
                        }

                        /// <summary>
                        /// Data is the string half of the Keys pair.
                        /// </summary>
                        public virtual string Data
                        {
                            get
                            {
                                // Data is looked up by name, so this getter works whatever order
                                // the two columns were registered in.
                                object value = base["Data"];
                                // A null result casts to a null string rather than throwing.
                                return ((string)StiReport.ChangeType(value, typeof(string), true));
                            }
                        }
                    }

                    /// <summary>
                    /// Values has the same two properties as Keys; both get Count and Data columns
                    /// from the enclosing constructor.
                    /// </summary>
                    public class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {

                        /// <summary>
                        /// Its identifier string differs from the Keys one even though the two
                        /// classes have the same shape.
                        /// </summary>
                        public ValuesBusinessObject() : 
                                base("", "Values", "Values", "54941db116f54becb9381b8226bd8c9d", null)
                        {
                        }

                        /// <summary>
                        /// Count is an int, so this getter relies on ChangeType returning a boxed
                        /// int.
                        /// </summary>
                        public virtual int Count
                        {
                            get
                            {
                                object value = base["Count"];
                                // The unboxing cast fails on null, unlike the string getters.
                                return ((int)StiReport.ChangeType(value, typeof(int), true));
                            }
                        }

                        /// <summary>
                        /// Data is read as a string, matching the string column registered on
                        /// Values.
                        /// </summary>
                        public virtual string Data
                        {
                            get
                            {
                                object value = base["Data"];
                                // The cast accepts null, so an empty Data value comes back as
                                // null.
                                return ((string)StiReport.ChangeType(value, typeof(string), true));
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// MotionControl is a section with a HeaderText caption and a four-column
            /// DataDictionary child, built the same way as SafetyFeaturesData.
            /// </summary>
            public class MotionControlBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {

                /// <summary>
                /// The field's type is the DataDictionary class nested in MotionControl, not the
                /// SafetyFeaturesData one, even though the two are shaped alike.
                /// </summary>
                public OverviewPropertiesDataBusinessObject.MotionControlBusinessObject.DataDictionaryBusinessObject DataDictionary;

                /// <summary>
                /// The constructor builds the DataDictionary child, gives it four columns and only
                /// then attaches it.
                /// </summary>
                public MotionControlBusinessObject() : 
                        base("", "MotionControl", "MotionControl", "61db0da22beb421b8b06ff0f472dd261", null)
                {
                    // Same layout as SafetyFeaturesData, with Count, Item, Key and Value. A report
                    // template written for one section can be pointed at the other with only a
                    // data-source rename.
                    this.DataDictionary = new OverviewPropertiesDataBusinessObject.MotionControlBusinessObject.DataDictionaryBusinessObject();
                    // The names and types here must equal those in the SafetyFeaturesData
                    // constructor for the two layouts to stay alike: Count as int, and Item, Key
                    // and Value as strings.
                    this.DataDictionary.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string), null)});
                    // Attaching after AddRange means the child is complete when it joins this
                    // section's BusinessObjects.
                    this.BusinessObjects.Add(this.DataDictionary);
                }

                /// <summary>
                /// HeaderText is read from the MotionControl object itself; no column named
                /// HeaderText is registered in this constructor.
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        // The lookup goes through this section's own base indexer.
                        object value = base["HeaderText"];
                        // A null caption converts to null rather than throwing, because the cast
                        // target is string.
                        return ((string)StiReport.ChangeType(value, typeof(string), true));
                    }
                }

                /// <summary>
                /// Its getters read the four columns the MotionControl constructor registers, and
                /// its constructor adds Comparer, Keys and Values children.
                /// </summary>
                public class DataDictionaryBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {

                    /// <summary>
                    /// Holds the same Comparer instance that the constructor adds to
                    /// BusinessObjects.
                    /// </summary>
                    public OverviewPropertiesDataBusinessObject.MotionControlBusinessObject.DataDictionaryBusinessObject.ComparerBusinessObject Comparer;

                    /// <summary>
                    /// Keys gets Count and Data columns in the constructor before it is attached.
                    /// </summary>
                    public OverviewPropertiesDataBusinessObject.MotionControlBusinessObject.DataDictionaryBusinessObject.KeysBusinessObject Keys;

                    /// <summary>
                    /// Values is filled and attached after Keys, so it is the third child.
                    /// </summary>
                    public OverviewPropertiesDataBusinessObject.MotionControlBusinessObject.DataDictionaryBusinessObject.ValuesBusinessObject Values;

                    /// <summary>
                    /// Mirrors the SafetyFeaturesData DataDictionary constructor. Any column change
                    /// there should be made here too, or templates shared between the two sections
                    /// stop binding.
                    /// </summary>
                    public DataDictionaryBusinessObject() : 
                            base("", "DataDictionary", "DataDictionary", "5b0c54ddd7624542a87630b43ba4b7df", null)
                    {
                        // Comparer comes first and carries no columns.
                        this.Comparer = new OverviewPropertiesDataBusinessObject.MotionControlBusinessObject.DataDictionaryBusinessObject.ComparerBusinessObject();
                        // Added before Keys is created, so BusinessObjects lists Comparer first.
                        this.BusinessObjects.Add(this.Comparer);
                        // Keys is created here and filled on the next step; attaching it before
                        // AddRange would add it to the tree without its columns at that moment.
                        this.Keys = new OverviewPropertiesDataBusinessObject.MotionControlBusinessObject.DataDictionaryBusinessObject.KeysBusinessObject();
                        // Count as int and Data as string, the same pair used by every other Keys
                        // node with a Data column.
                        this.Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string), null)});
                        // Keys becomes the second child.
                        this.BusinessObjects.Add(this.Keys);
                        // Values follows the same create, fill and attach order as Keys.
                        this.Values = new OverviewPropertiesDataBusinessObject.MotionControlBusinessObject.DataDictionaryBusinessObject.ValuesBusinessObject();
                        // The same two columns as Keys, so a band bound to either one sees the
                        // same field names.
                        this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string), null)});
                        // The last child added to this DataDictionary.
                        this.BusinessObjects.Add(this.Values);
                    }

                    /// <summary>
                    /// Reads Count from this node; the unboxing cast needs a boxed int.
                    /// </summary>
                    public virtual int Count
                    {
                        get
                        {
                            // The name must match the int column registered by
                            // MotionControlBusinessObject.
                            object value = base["Count"];
                            // A null or non-int boxed result from ChangeType makes this cast
                            // throw.
                            return ((int)StiReport.ChangeType(value, typeof(int), true));
                        }
                    }

                    /// <summary>
                    /// Item is a string column present in the four-column layout only.
                    /// </summary>
                    public virtual string Item
                    {
                        get
                        {
                            // Looked up by the exact name Item.
                            object value = base["Item"];
                            return ((string)StiReport.ChangeType(value, typeof(string), true));
                        }
                    }

                    /// <summary>
                    /// Key is converted to string, so null passes through unchanged.
                    /// </summary>
                    public virtual string Key
                    {
                        get
                        {
                            // The name Key matches the third column registered by the section
                            // constructor.
                            object value = base["Key"];
                            return ((string)StiReport.ChangeType(value, typeof(string), true));
                        }
                    }

                    /// <summary>
                    /// Value is the last of the four columns read on this node.
                    /// </summary>
                    public virtual string Value
                    {
                        get
                        {
                            // The lookup string must match the registered Value column exactly.
                            object value = base["Value"];
                            return ((string)StiReport.ChangeType(value, typeof(string), true));
                        }
                    }

                    /// <summary>
                    /// Comparer in this section has no properties and receives no columns.
                    /// </summary>
                    public class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {

                        /// <summary>
                        /// Only names the node and passes its own identifier string; nothing else
                        /// happens on construction.
                        /// </summary>
                        public ComparerBusinessObject() : 
                                base("", "Comparer", "Comparer", "7217ee153449463fba9380a9d0050997", null)
                        {
                        }
                    }

                    /// <summary>
                    /// This Keys class declares Count before Data, in the same order as the columns
                    /// registered on it.
                    /// </summary>
                    public class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {

                        /// <summary>
                        /// The enclosing DataDictionary constructor supplies its columns after
                        /// construction.
                        /// </summary>
                        public KeysBusinessObject() : 
                                base("", "Keys", "Keys", "8e25ce1a07114658a8bec1298152927a", null)
                        {
                        }

                        /// <summary>
                        /// Count follows the int unboxing pattern.
                        /// </summary>
                        public virtual int Count
                        {
                            get
                            {
                                // Read by name from this Keys node.
                                object value = base["Count"];
                                return ((int)StiReport.ChangeType(value, typeof(int), true));
                            }
                        }

                        /// <summary>
                        /// Data is read as a string; a null conversion result stays null.
                        /// </summary>
                        public virtual string Data
                        {
                            get
                            {
                                // The name Data must match the string column added by the
                                // DataDictionary constructor.
                                object value = base["Data"];
                                return ((string)StiReport.ChangeType(value, typeof(string), true));
                            }
                        }
                    }

                    /// <summary>
                    /// Values is shaped like Keys, with Count and Data.
                    /// </summary>
                    public class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {

                        /// <summary>
                        /// A distinct identifier string separates it from the Values nodes in the
                        /// other sections.
                        /// </summary>
                        public ValuesBusinessObject() : 
                                base("", "Values", "Values", "c6bd24ee68b54754ac993cde634e236a", null)
                        {
                        }

                        /// <summary>
                        /// Count needs a boxed int from ChangeType, or the cast throws.
                        /// </summary>
                        public virtual int Count
                        {
                            get
                            {
                                // Looked up by the exact name Count.
                                object value = base["Count"];
                                return ((int)StiReport.ChangeType(value, typeof(int), true));
                            }
                        }

                        /// <summary>
                        /// Data is the string column paired with Count on Values.
                        /// </summary>
                        public virtual string Data
                        {
                            get
                            {
                                // The read goes through this Values node's base indexer.
                                object value = base["Data"];
                                return ((string)StiReport.ChangeType(value, typeof(string), true));
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// AllDeviceStatusMessages is a section with a DetailsLabel caption and a MessageList
            /// child whose rows hold Label, Icon and Details. It has no HeaderText and no
            /// DataDictionary.
            /// </summary>
            public class AllDeviceStatusMessagesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {

                /// <summary>
                /// The field and BusinessObjects hold the same MessageList instance once the
                /// constructor has run.
                /// </summary>
                public OverviewPropertiesDataBusinessObject.AllDeviceStatusMessagesBusinessObject.MessageListBusinessObject MessageList;

                /// <summary>
                /// The constructor creates MessageList, registers its three columns and attaches
                /// it.
                /// </summary>
                public AllDeviceStatusMessagesBusinessObject() : 
                        base("", "AllDeviceStatusMessages", "AllDeviceStatusMessages", "52d62ec3476b4dc8bcb5326a89fb608a", null)
                {
                    // MessageList's own constructor adds nothing, so all of its columns come from
                    // the AddRange that follows.
                    this.MessageList = new OverviewPropertiesDataBusinessObject.AllDeviceStatusMessagesBusinessObject.MessageListBusinessObject();
                    // MessageList rows carry Label, Icon and Details. Icon is typed byte[], so a
                    // template shows it through an image component, not a text field.
                    this.MessageList.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Label", "Label", "Label", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Icon", "Icon", "Icon", typeof(byte[]), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Details", "Details", "Details", typeof(string), null)});
                    // Attached after its columns are in place, so the child is complete when
                    // added.
                    this.BusinessObjects.Add(this.MessageList);
                }

                /// <summary>
                /// DetailsLabel is a single caption for the whole message list, not a per-row
                /// value.
                /// </summary>
                public virtual string DetailsLabel
                {
                    // DetailsLabel is read from the section object, not from MessageList.
                    get
                    {
                        // No column named DetailsLabel is registered here; the value is looked up
                        // on this object by name.
                        object value = base["DetailsLabel"];
                        // The string cast lets a null caption through without throwing.
                        return ((string)StiReport.ChangeType(value, typeof(string), true));
                    }
                }

                /// <summary>
                /// Each row of this node carries one message: two string fields and one byte array.
                /// </summary>
                public class MessageListBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {

                    /// <summary>
                    /// The constructor registers no columns; AllDeviceStatusMessagesBusinessObject
                    /// adds Label, Icon and Details.
                    /// </summary>
                    public MessageListBusinessObject() : 
                            base("", "MessageList", "MessageList", "faa68ac62eec456c881961285e104e10", null)
                    {
                    }

                    /// <summary>
                    /// Label is read as a string by its exact column name.
                    /// </summary>
                    public virtual string Label
                    {
                        get
                        {
                            // The name must match the first column registered by the section
                            // constructor.
                            object value = base["Label"];
                            return ((string)StiReport.ChangeType(value, typeof(string), true));
                        }
                    }

                    /// <summary>
                    /// ChangeType converts to byte[] here, and the explicit cast needs the result
                    /// to be a byte array.
                    /// </summary>
                    public virtual byte[] Icon
                    {
                        get
                        {
                            // The raw value is looked up under Icon, the only byte[] column in
                            // this file.
                            object value = base["Icon"];
                            // A null result casts to a null byte[]; any other non-array result
                            // makes this cast throw InvalidCastException.
                            return ((byte[])StiReport.ChangeType(value, typeof(byte[]), true));
                        }
                    }

                    /// <summary>
                    /// Details is the second string column on each message row.
                    /// </summary>
                    public virtual string Details
                    {
                        get
                        {
                            // Looked up by the exact name Details.
                            object value = base["Details"];
                            // A null Details value stays null after the cast.
                            return ((string)StiReport.ChangeType(value, typeof(string), true));
                        }
                    }
                }
            }

            /// <summary>
            /// MotorCatalogData is a section with a HeaderText caption and a flat DataDictionary of
            /// Key and Value rows.
            /// </summary>
            public class MotorCatalogDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {

                /// <summary>
                /// The field's type is the two-column DataDictionary class nested in this section.
                /// </summary>
                public OverviewPropertiesDataBusinessObject.MotorCatalogDataBusinessObject.DataDictionaryBusinessObject DataDictionary;

                /// <summary>
                /// The constructor creates the child, registers Key and Value and attaches it.
                /// </summary>
                public MotorCatalogDataBusinessObject() : 
                        base("", "MotorCatalogData", "MotorCatalogData", "a8032f32546e4f63b513d5ef5b08c3b0", null)
                {
                    // The child's constructor builds no sub-objects, so after this line it is an
                    // empty node with no columns.
                    this.DataDictionary = new OverviewPropertiesDataBusinessObject.MotorCatalogDataBusinessObject.DataDictionaryBusinessObject();
                    // The catalog sections register only Key and Value, unlike SafetyFeaturesData,
                    // which also has Count and Item. Templates must not bind Count or Item here.
                    this.DataDictionary.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string), null)});
                    // Added once its two columns are registered.
                    this.BusinessObjects.Add(this.DataDictionary);
                }

                /// <summary>
                /// HeaderText is read from the section itself, as in the other sections.
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        // Looked up by name on this object; the DataDictionary child has no
                        // HeaderText column.
                        object value = base["HeaderText"];
                        return ((string)StiReport.ChangeType(value, typeof(string), true));
                    }
                }

                /// <summary>
                /// This DataDictionary has no Comparer, Keys or Values children, so it holds only
                /// flat key/value rows.
                /// </summary>
                public class DataDictionaryBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {

                    /// <summary>
                    /// The constructor is empty, so the two columns added by
                    /// MotorCatalogDataBusinessObject are all this node has.
                    /// </summary>
                    public DataDictionaryBusinessObject() : 
                            base("", "DataDictionary", "DataDictionary", "eb2269e9fa024030b1863093f2e73e9a", null)
                    {
                    }

                    /// <summary>
                    /// Key is read as a string and matches the first of the two registered columns.
                    /// </summary>
                    public virtual string Key
                    {
                        get
                        {
                            // The name Key must equal the column name in the section constructor.
                            object value = base["Key"];
                            return ((string)StiReport.ChangeType(value, typeof(string), true));
                        }
                    }

                    /// <summary>
                    /// Value is the second and last column of this flat dictionary.
                    /// </summary>
                    public virtual string Value
                    {
                        get
                        {
                            // Looked up by the exact name Value.
                            object value = base["Value"];
                            return ((string)StiReport.ChangeType(value, typeof(string), true));
                        }
                    }
                }
            }

            /// <summary>
            /// FreqConvCatalogData is a section with a HeaderText caption and a two-column Key and
            /// Value DataDictionary, built the same way as MotorCatalogData.
            /// </summary>
            public class FreqConvCatalogDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {

                /// <summary>
                /// The field holds the two-column DataDictionary class nested in this section.
                /// </summary>
                public OverviewPropertiesDataBusinessObject.FreqConvCatalogDataBusinessObject.DataDictionaryBusinessObject DataDictionary;

                /// <summary>
                /// The constructor follows the same create, register and attach steps as the other
                /// sections.
                /// </summary>
                public FreqConvCatalogDataBusinessObject() : 
                        base("", "FreqConvCatalogData", "FreqConvCatalogData", "0708fa4d6b964193bc56bea93255f429", null)
                {
                    // After this line the child has no columns and no children; the next step
                    // gives it Key and Value.
                    this.DataDictionary = new OverviewPropertiesDataBusinessObject.FreqConvCatalogDataBusinessObject.DataDictionaryBusinessObject();
                    // Same two-column Key/Value layout as MotorCatalogData. The two must be
                    // changed together if templates share bands between them.
                    this.DataDictionary.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string), null)});
                    // Attaching last means the child joins BusinessObjects already holding both
                    // columns.
                    this.BusinessObjects.Add(this.DataDictionary);
                }

                /// <summary>
                /// HeaderText is one caption per section, read from this object.
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        // The name HeaderText is looked up on the section, not on DataDictionary.
                        object value = base["HeaderText"];
                        return ((string)StiReport.ChangeType(value, typeof(string), true));
                    }
                }

                /// <summary>
                /// A flat node with only Key and Value getters and no nested child classes.
                /// </summary>
                public class DataDictionaryBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {

                    /// <summary>
                    /// Empty constructor: no columns or children are created here.
                    /// </summary>
                    public DataDictionaryBusinessObject() : 
                            base("", "DataDictionary", "DataDictionary", "910dc97096074ad58de3b941fdc3ebf0", null)
                    {
                    }

                    /// <summary>
                    /// Key is read as a string by its exact registered name.
                    /// </summary>
                    public virtual string Key
                    {
                        get
                        {
                            // The name must match the Key column added by
                            // FreqConvCatalogDataBusinessObject.
                            object value = base["Key"];
                            return ((string)StiReport.ChangeType(value, typeof(string), true));
                        }
                    }

                    /// <summary>
                    /// Value pairs with Key in each row of this dictionary.
                    /// </summary>
                    public virtual string Value
                    {
                        get
                        {
                            // Looked up by the exact name Value.
                            object value = base["Value"];
                            return ((string)StiReport.ChangeType(value, typeof(string), true));
                        }
                    }
                }
            }

            /// <summary>
            /// MotionProfileData is a section with a HeaderText caption and a four-column
            /// DataDictionary child.
            /// </summary>
            public class MotionProfileDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {

                /// <summary>
                /// The field holds the MotionProfileData-specific DataDictionary class, which has
                /// its own Comparer, Keys and Values children.
                /// </summary>
                public OverviewPropertiesDataBusinessObject.MotionProfileDataBusinessObject.DataDictionaryBusinessObject DataDictionary;

                /// <summary>
                /// The constructor adds the same four columns, Count, Item, Key and Value, as
                /// SafetyFeaturesData and MotionControl.
                /// </summary>
                public MotionProfileDataBusinessObject() : 
                        base("", "MotionProfileData", "MotionProfileData", "408139d2c1c2458b82ec1374a972dfe8", null)
                {
                    // MotionProfileData uses the four-column dictionary layout, the same as
                    // SafetyFeaturesData and MotionControl.
                    this.DataDictionary = new OverviewPropertiesDataBusinessObject.MotionProfileDataBusinessObject.DataDictionaryBusinessObject();
                    // Count as int and the other three as strings, matching the getter casts in
                    // the nested DataDictionary class.
                    this.DataDictionary.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string), null)});
                    // Attached only after its columns are registered.
                    this.BusinessObjects.Add(this.DataDictionary);
                }

                /// <summary>
                /// HeaderText is read from this section object.
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        // Looked up by name on the section itself.
                        object value = base["HeaderText"];
                        return ((string)StiReport.ChangeType(value, typeof(string), true));
                    }
                }

                /// <summary>
                /// Its getters read Count, Item, Key and Value, and its constructor builds
                /// Comparer, Keys and Values.
                /// </summary>
                public class DataDictionaryBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {

                    /// <summary>
                    /// Comparer holds the same instance added first to BusinessObjects.
                    /// </summary>
                    public OverviewPropertiesDataBusinessObject.MotionProfileDataBusinessObject.DataDictionaryBusinessObject.ComparerBusinessObject Comparer;

                    /// <summary>
                    /// Keys is filled with Count and Data before it is attached.
                    /// </summary>
                    public OverviewPropertiesDataBusinessObject.MotionProfileDataBusinessObject.DataDictionaryBusinessObject.KeysBusinessObject Keys;

                    /// <summary>
                    /// Values is built like Keys and attached last.
                    /// </summary>
                    public OverviewPropertiesDataBusinessObject.MotionProfileDataBusinessObject.DataDictionaryBusinessObject.ValuesBusinessObject Values;

                    /// <summary>
                    /// Keeps the Comparer, Keys, Values order used by the other four-column
                    /// dictionaries. Keys and Values each receive Count and Data before they are
                    /// added.
                    /// </summary>
                    public DataDictionaryBusinessObject() : 
                            base("", "DataDictionary", "DataDictionary", "b263729a774047478311f74b66d122dd", null)
                    {
                        // Comparer is created without columns.
                        this.Comparer = new OverviewPropertiesDataBusinessObject.MotionProfileDataBusinessObject.DataDictionaryBusinessObject.ComparerBusinessObject();
                        // Added first, ahead of Keys and Values.
                        this.BusinessObjects.Add(this.Comparer);
                        // Keys must exist before its columns can be added.
                        this.Keys = new OverviewPropertiesDataBusinessObject.MotionProfileDataBusinessObject.DataDictionaryBusinessObject.KeysBusinessObject();
                        // The two columns are Count as int and Data as string, matching the casts
                        // in KeysBusinessObject.
                        this.Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string), null)});
                        // Keys becomes the second child.
                        this.BusinessObjects.Add(this.Keys);
                        // Values is created after Keys has been attached.
                        this.Values = new OverviewPropertiesDataBusinessObject.MotionProfileDataBusinessObject.DataDictionaryBusinessObject.ValuesBusinessObject();
                        // The same Count and Data pair as Keys.
                        this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string), null)});
                        // Values becomes the third and last child.
                        this.BusinessObjects.Add(this.Values);
                    }

                    /// <summary>
                    /// Reads Count from this node; the unboxing cast needs a boxed int result.
                    /// </summary>
                    public virtual int Count
                    {
                        get
                        {
                            // The name must match the int column registered by
                            // MotionProfileDataBusinessObject.
                            object value = base["Count"];
                            // Throws if ChangeType returns null or a boxed type other than int.
                            return ((int)StiReport.ChangeType(value, typeof(int), true));
                        }
                    }

                    /// <summary>
                    /// Item is a string column of the four-column layout.
                    /// </summary>
                    public virtual string Item
                    {
                        get
                        {
                            // Looked up by the exact name Item.
                            object value = base["Item"];
                            return ((string)StiReport.ChangeType(value, typeof(string), true));
                        }
                    }

                    /// <summary>
                    /// Key is read as a string; a null result stays null.
                    /// </summary>
                    public virtual string Key
                    {
                        get
                        {
                            // Matches the Key column added by the section constructor.
                            object value = base["Key"];
                            return ((string)StiReport.ChangeType(value, typeof(string), true));
                        }
                    }

                    /// <summary>
                    /// Value is the last of the four columns read here.
                    /// </summary>
                    public virtual string Value
                    {
                        get
                        {
                            // Looked up by the exact name Value.
                            object value = base["Value"];
                            return ((string)StiReport.ChangeType(value, typeof(string), true));
                        }
                    }

                    /// <summary>
                    /// Comparer has no properties and is given no columns.
                    /// </summary>
                    public class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {

                        /// <summary>
                        /// The constructor only names the node and passes its identifier string.
                        /// </summary>
                        public ComparerBusinessObject() : 
                                base("", "Comparer", "Comparer", "384d0ec78f324e9887c6b19298806a2f", null)
                        {
                        }
                    }

                    /// <summary>
                    /// Keys exposes Count and Data, matching the columns registered on it by the
                    /// DataDictionary constructor.
                    /// </summary>
                    public class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {

                        /// <summary>
                        /// No columns are registered here; the enclosing constructor adds them.
                        /// </summary>
                        public KeysBusinessObject() : 
                                base("", "Keys", "Keys", "990b542692644b64bf11dfa6020c071b", null)
                        {
                        }

                        /// <summary>
                        /// Count is typed int, so the getter depends on a boxed int result.
                        /// </summary>
                        public virtual int Count
                        {
                            get
                            {
                                // Read by name from this Keys node.
                                object value = base["Count"];
                                return ((int)StiReport.ChangeType(value, typeof(int), true));
                            }
                        }

                        /// <summary>
                        /// Data is a string; the cast accepts null.
                        /// </summary>
                        public virtual string Data
                        {
                            get
                            {
                                // The name Data must equal the registered column name.
                                object value = base["Data"];
                                return ((string)StiReport.ChangeType(value, typeof(string), true));
                            }
                        }
                    }

                    /// <summary>
                    /// Values has the same two properties as Keys.
                    /// </summary>
                    public class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {

                        /// <summary>
                        /// A distinct identifier string separates it from this section's Keys node
                        /// and from the other Values nodes.
                        /// </summary>
                        public ValuesBusinessObject() : 
                                base("", "Values", "Values", "97e5a4766c8a4f0c94f121781b0d3209", null)
                        {
                        }

                        /// <summary>
                        /// Count follows the int unboxing pattern and throws on a null result.
                        /// </summary>
                        public virtual int Count
                        {
                            get
                            {
                                // Looked up by the exact name Count.
                                object value = base["Count"];
                                return ((int)StiReport.ChangeType(value, typeof(int), true));
                            }
                        }

                        /// <summary>
                        /// Data is read as a string from this Values node.
                        /// </summary>
                        public virtual string Data
                        {
                            get
                            {
                                // The lookup string Data matches the column added by the
                                // DataDictionary constructor.
                                object value = base["Data"];
                                return ((string)StiReport.ChangeType(value, typeof(string), true));
                            }
                        }
                    }
                }
            }

            public partial class InertiaDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {

                /// <summary>
                /// Headers holds the instance that gets Count and Item columns and is added first
                /// to BusinessObjects.
                /// </summary>
                public OverviewPropertiesDataBusinessObject.InertiaDataBusinessObject.HeadersBusinessObject Headers;

                /// <summary>
                /// Rows holds the instance that gets the four row columns and is added second.
                /// </summary>
                public OverviewPropertiesDataBusinessObject.InertiaDataBusinessObject.RowsBusinessObject Rows;

                /// <summary>
                /// The constructor builds Headers first, then Rows, and registers each one's
                /// columns before attaching it.
                /// </summary>
                public InertiaDataBusinessObject() : 
                        base("", "InertiaData", "InertiaData", "ae5b1ce3303d46c4a514b5c41d350809", null)
                {
                    // Headers holds Count and Item, which makes it a list of column captions for
                    // the inertia table, while Rows holds the table body.
                    this.Headers = new OverviewPropertiesDataBusinessObject.InertiaDataBusinessObject.HeadersBusinessObject();
                    // Count as int and Item as string, the same pair the four-column dictionaries
                    // begin with.
                    this.Headers.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(string), null)});
                    // Headers joins the tree with its two columns and its own Comparer, Keys and
                    // Values children.
                    this.BusinessObjects.Add(this.Headers);
                    // Rows gets its own identifier string, distinct from Headers, and receives its
                    // columns on the next step.
                    this.Rows = new OverviewPropertiesDataBusinessObject.InertiaDataBusinessObject.RowsBusinessObject();
                    // Each inertia row is ParameterGroup, Symbol, Name and Value, all strings.
                    // Numeric values therefore reach the report already formatted as text.
                    this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("ParameterGroup", "ParameterGroup", "ParameterGroup", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string), null)});
                    // Headers is added before Rows, so Headers comes first in BusinessObjects.
                    this.BusinessObjects.Add(this.Rows);
                }

                /// <summary>
                /// HeaderText is read from the InertiaData object itself, separately from the
                /// Headers child.
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        // No HeaderText column is registered in this constructor; the value is
                        // looked up by name on this section.
                        object value = base["HeaderText"];
                        return ((string)StiReport.ChangeType(value, typeof(string), true));
                    }
                }

                /// <summary>
                /// Headers reads Count and Item, which InertiaData registers, and builds Comparer,
                /// Keys and Values children of its own. It has no Key or Value getters.
                /// </summary>
                public class HeadersBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {

                    /// <summary>
                    /// Holds the same Comparer instance that the constructor adds first.
                    /// </summary>
                    public OverviewPropertiesDataBusinessObject.InertiaDataBusinessObject.HeadersBusinessObject.ComparerBusinessObject Comparer;

                    /// <summary>
                    /// Keys in this section receives only a Count column.
                    /// </summary>
                    public OverviewPropertiesDataBusinessObject.InertiaDataBusinessObject.HeadersBusinessObject.KeysBusinessObject Keys;

                    /// <summary>
                    /// Values in this section receives only a Count column as well.
                    /// </summary>
                    public OverviewPropertiesDataBusinessObject.InertiaDataBusinessObject.HeadersBusinessObject.ValuesBusinessObject Values;

                    /// <summary>
                    /// The constructor follows the Comparer, Keys, Values order used by the
                    /// dictionary nodes.
                    /// </summary>
                    public HeadersBusinessObject() : 
                            base("", "Headers", "Headers", "fa69fdee6b944d71b985c32636fa9c68", null)
                    {
                        // Comparer carries no columns.
                        this.Comparer = new OverviewPropertiesDataBusinessObject.InertiaDataBusinessObject.HeadersBusinessObject.ComparerBusinessObject();
                        // Added first, so it comes before Keys and Values.
                        this.BusinessObjects.Add(this.Comparer);
                        // Keys is created before its single column can be added.
                        this.Keys = new OverviewPropertiesDataBusinessObject.InertiaDataBusinessObject.HeadersBusinessObject.KeysBusinessObject();
                        // Unlike the dictionary sections, the Headers Keys and Values register
                        // only Count, with no Data column.
                        this.Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null)});
                        // Keys becomes the second child, holding one column.
                        this.BusinessObjects.Add(this.Keys);
                        // Values is created after Keys has been attached.
                        this.Values = new OverviewPropertiesDataBusinessObject.InertiaDataBusinessObject.HeadersBusinessObject.ValuesBusinessObject();
                        // Only Count is registered as an int, matching the one getter in
                        // ValuesBusinessObject.
                        this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null)});
                        // Values is the last child of Headers.
                        this.BusinessObjects.Add(this.Values);
                    }

                    /// <summary>
                    /// Count is read from Headers itself, using the int column registered by
                    /// InertiaDataBusinessObject.
                    /// </summary>
                    public virtual int Count
                    {
                        get
                        {
                            // The name must match that registered int column.
                            object value = base["Count"];
                            // Unboxing throws on a null or non-int result.
                            return ((int)StiReport.ChangeType(value, typeof(int), true));
                        }
                    }

                    /// <summary>
                    /// Item is the string column registered next to Count on Headers.
                    /// </summary>
                    public virtual string Item
                    {
                        get
                        {
                            // Looked up by the exact name Item.
                            object value = base["Item"];
                            return ((string)StiReport.ChangeType(value, typeof(string), true));
                        }
                    }

                    /// <summary>
                    /// Comparer under Headers has no properties and is given no columns.
                    /// </summary>
                    public class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {

                        /// <summary>
                        /// The constructor only names the node and passes its identifier string.
                        /// </summary>
                        public ComparerBusinessObject() : 
                                base("", "Comparer", "Comparer", "f6ab518eee92431eb029dfc591826de7", null)
                        {
                        }
                    }

                    /// <summary>
                    /// Keys under Headers declares a single Count property.
                    /// </summary>
                    public class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {

                        /// <summary>
                        /// Its one column is added by the Headers constructor after this
                        /// constructor returns.
                        /// </summary>
                        public KeysBusinessObject() : 
                                base("", "Keys", "Keys", "181c9b8794b544e58b5420d3eb20f199", null)
                        {
                        }

                        /// <summary>
                        /// Count is the only field exposed here, matching the single column
                        /// registered at line 801.
                        /// </summary>
                        public virtual int Count
                        {
                            // The getter reads Count by name and converts it to int.
                            get
                            {
                                // Looked up by the exact name Count.
                                object value = base["Count"];
                                // Throws if ChangeType does not return a boxed int.
                                return ((int)StiReport.ChangeType(value, typeof(int), true));
                            }
                        }
                    }

                    /// <summary>
                    /// Values under Headers matches its Keys sibling: one Count property.
                    /// </summary>
                    public class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {

                        /// <summary>
                        /// A distinct identifier string separates it from the Keys node beside it.
                        /// </summary>
                        public ValuesBusinessObject() : 
                                base("", "Values", "Values", "23451ab14b8f4878a1b07da2c1873a14", null)
                        {
                        }

                        /// <summary>
                        /// Count is the only field exposed here, matching the single column
                        /// registered at line 805.
                        /// </summary>
                        public virtual int Count
                        {
                            // Reads the single Count column registered by the Headers constructor.
                            get
                            {
                                // The lookup name must equal that column's name.
                                object value = base["Count"];
                                // The int cast needs a non-null boxed int result.
                                return ((int)StiReport.ChangeType(value, typeof(int), true));
                            }
                        }
                    }
                }

                public partial class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {

                    /// <summary>
                    /// The constructor registers no columns. The four row columns are added by
                    /// InertiaDataBusinessObject after it creates this instance.
                    /// </summary>
                    public RowsBusinessObject() : 
                            base("", "Rows", "Rows", "5602673aab74413c9636a52bfcf84f66", null)
                    {
                    }
                }
            }
        }
    }
}
