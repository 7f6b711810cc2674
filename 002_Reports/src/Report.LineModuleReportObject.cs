/*
 * Describes, as nested Stimulsoft business objects, the data a report can bind to. There is a set
 * of general labels, a message list, and sections for overall state, utilization, article numbers,
 * options, operating conditions, catalog data and a type description. Each constructor builds its
 * part of the tree the same way: create the child object, register its columns, then add it to
 * BusinessObjects and keep it in a public field. Every property reads one value by its string key
 * through the object's indexer and converts it with StiReport.ChangeType. Three sections repeat
 * the same DataDictionary/Comparer/Keys/Values shape. Each declares its own nested types, and they
 * differ in which columns they register.
 */
namespace Reports
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing.Printing;
    using System.Windows.Forms;
    using Stimulsoft.Base;
    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Dictionary;
    using Stimulsoft.Report.Engine;

    /// <summary>
    /// Summary description for Report.
    /// </summary>
    public partial class Report : StiReport
    {
        public partial class DcLinkDevicePropertiesDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
        {
            public partial class LineModuleReportObjectBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public partial class DeviceStatusMessagesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public partial class MessageListBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        /// <summary>
                        /// Details is read from the message list object itself, which is reached
                        /// four levels down through the DcLinkDeviceProperties,
                        /// LineModuleReportObject and DeviceStatusMessages business objects.
                        /// </summary>
                        public virtual string Details
                        {
                            get
                            {
                                // Every getter reads the bound value by column name and converts
                                // it to the declared type with StiReport.ChangeType. Renaming a
                                // property does not rename the column it reads.
                                return (string)(Stimulsoft.Report.StiReport.ChangeType(this["Details"], typeof(string), true));
                            }
                        }
                    }
                }
                /// <summary>
                /// Top-level label strings for the report. No child collections are registered, so
                /// the designer sees only these scalar columns.
                /// </summary>
                public class GeneralLabelsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// GeneralLabels
                    /// </summary>
                    public GeneralLabelsBusinessObject() : 
                        base("", "GeneralLabels", "GeneralLabels", "bc188fb477f74f69b38a393c466e083b", null)
                    {



                    }

                    /// <summary>
                    /// GroupName here and GroupName on OptionWMlfbs rows are different keys on
                    /// different objects, so one never supplies the other's value.
                    /// </summary>
                    public virtual string GroupName
                    {
                        get
                        {
                            return (string)(Stimulsoft.Report.StiReport.ChangeType(this["GroupName"], typeof(string), true));
                        }
                    }

                    /// <summary>
                    /// DeviceName and DeviceNameText are two separate keys. Each getter reads only
                    /// its own key, and neither is built from the other.
                    /// </summary>
                    public virtual string DeviceName
                    {
                        get
                        {
                            return (string)(Stimulsoft.Report.StiReport.ChangeType(this["DeviceName"], typeof(string), true));
                        }
                    }

                    /// <summary>
                    /// Like the other Text-suffixed labels, this is a plain string read from the
                    /// GeneralLabels object, with no link to any section's HeaderText.
                    /// </summary>
                    public virtual string DeviceNameText
                    {
                        get
                        {
                            return (string)(Stimulsoft.Report.StiReport.ChangeType(this["DeviceNameText"], typeof(string), true));
                        }
                    }

                    /// <summary>
                    /// This label is a separate value from
                    /// SpecialProductPropertiesBusinessObject.HeaderText; the two are read from
                    /// different objects.
                    /// </summary>
                    public virtual string SpecialProductPropertiesText
                    {
                        get
                        {
                            return (string)(Stimulsoft.Report.StiReport.ChangeType(this["SpecialProductPropertiesText"], typeof(string), true));
                        }
                    }

                    /// <summary>
                    /// Converted to string like every label on this object; no label here is
                    /// registered as a column in the constructor, which adds none.
                    /// </summary>
                    public virtual string DetailedInformationText
                    {
                        get
                        {
                            return (string)(Stimulsoft.Report.StiReport.ChangeType(this["DetailedInformationText"], typeof(string), true));
                        }
                    }

                    /// <summary>
                    /// Read by the exact key MessagesText; renaming the property leaves the
                    /// looked-up key unchanged.
                    /// </summary>
                    public virtual string MessagesText
                    {
                        get
                        {
                            return (string)(Stimulsoft.Report.StiReport.ChangeType(this["MessagesText"], typeof(string), true));
                        }
                    }

                    /// <summary>
                    /// A plain label string; it is not derived from the CatalogData or Utilization
                    /// sections.
                    /// </summary>
                    public virtual string MotorCharacteristicsText
                    {
                        get
                        {
                            return (string)(Stimulsoft.Report.StiReport.ChangeType(this["MotorCharacteristicsText"], typeof(string), true));
                        }
                    }

                    /// <summary>
                    /// Last of the label strings on this object; adding another label means adding
                    /// another getter with a matching key.
                    /// </summary>
                    public virtual string MechanicalBrakeText
                    {
                        get
                        {
                            return (string)(Stimulsoft.Report.StiReport.ChangeType(this["MechanicalBrakeText"], typeof(string), true));
                        }
                    }
                }
                /// <summary>
                /// Key/value section of special product properties, exposed to the designer as a
                /// nested DataDictionary object with Comparer, Keys and Values children.
                /// </summary>
                public class SpecialProductPropertiesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Assigned once in the constructor, and the same reference is added to
                    /// BusinessObjects. Code reaching the child through this field therefore sees
                    /// the same instance as code walking the collection.
                    /// </summary>
                    public DataDictionaryBusinessObject DataDictionary;

                    /// <summary>
                    /// SpecialProductProperties
                    /// </summary>
                    public SpecialProductPropertiesBusinessObject() : base("", "SpecialProductProperties", "SpecialProductProperties", "5c0c9bd7b2614a8fa42063d250817748", null)
                    {

                        // The child must exist before its Columns collection can be filled, so it
                        // is created first.
                        this.DataDictionary = new DataDictionaryBusinessObject();
                        // The column names registered here must match the indexer keys used by the
                        // properties below, because each getter looks its value up by that exact
                        // string.
                        this.DataDictionary.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] { new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null), new Stimulsoft.Report.Dictionary.StiDataColumn("Capacity", "Capacity", "Capacity", typeof(int), null), new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(string), null), new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(string), null), new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string), null) });
                        // The child is added only after its columns are set up, so it is complete
                        // when it becomes part of this object's BusinessObjects.
                        base.BusinessObjects.Add(this.DataDictionary);

                    }

                    /// <summary>
                    /// HeaderText is not among the columns the constructor registers. It is read
                    /// from this section object through the indexer, so there is one header per
                    /// section rather than one per dictionary entry.
                    /// </summary>
                    public virtual string HeaderText
                    {
                        get
                        {
                            return (string)(Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true));
                        }
                    }

                    /// <summary>
                    /// Each section declares its own nested DataDictionary type. Editing this one
                    /// does not affect the same-named types under ArticleNumbers or
                    /// OperatingConditions.
                    /// </summary>
                    public class DataDictionaryBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        /// <summary>
                        /// Comparer, Keys and Values are public fields set only in the constructor
                        /// below. Each is also held in BusinessObjects.
                        /// </summary>
                        public ComparerBusinessObject Comparer;
                        public KeysBusinessObject Keys;
                        public ValuesBusinessObject Values;

                        /// <summary>
                        /// DataDictionary
                        /// </summary>
                        public DataDictionaryBusinessObject() : base("", "DataDictionary", "DataDictionary", "4453a1504acb4e08801ef73c9c747fd1", null)
                        {
                            // Comparer has no columns. It is registered only so the nested
                            // Comparer, Keys and Values children can be reached under
                            // DataDictionary.
                            this.Comparer = new ComparerBusinessObject();
                            // Comparer is added first. The order of these Add calls is the order
                            // the three children sit in this object's BusinessObjects collection.
                            base.BusinessObjects.Add(this.Comparer);
                            // Keys is created before its columns are registered, following the
                            // same create, register, add order as the section constructors.
                            this.Keys = new KeysBusinessObject();
                            // Here Keys and Values get both a Count and a Data column. The
                            // DataDictionary types under ArticleNumbers and OperatingConditions
                            // register only Count, so a Data binding there has no column behind
                            // it.
                            this.Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] { new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null), new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string), null) });
                            // Keys is added only after its Count and Data columns are in place.
                            base.BusinessObjects.Add(this.Keys);
                            // Values is built the same way as Keys with an identical column list,
                            // so a binding that works on Keys.Data has a matching Values.Data.
                            this.Values = new ValuesBusinessObject();
                            this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] { new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null), new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string), null) });
                            // After this line the dictionary has exactly three children: Comparer,
                            // Keys and Values, in that order.
                            base.BusinessObjects.Add(this.Values);

                        }

                        /// <summary>
                        /// Count and Capacity are converted to int, while Item, Key and Value stay
                        /// strings, matching the types declared for those columns in the owning
                        /// constructor.
                        /// </summary>
                        public virtual int Count
                        {
                            // The result is unboxed to int. If the conversion yields null, the
                            // cast throws rather than giving 0.
                            get
                            {
                                return (int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true));
                            }
                        }

                        /// <summary>
                        /// Read independently of Count. Both are whatever the bound data supplies
                        /// for these keys.
                        /// </summary>
                        public virtual int Capacity
                        {
                            get
                            {
                                return (int)(Stimulsoft.Report.StiReport.ChangeType(this["Capacity"], typeof(int), true));
                            }
                        }

                        /// <summary>
                        /// Item is registered as a string column, so the value is read as text even
                        /// where the bound data holds another type.
                        /// </summary>
                        public virtual string Item
                        {
                            get
                            {
                                return (string)(Stimulsoft.Report.StiReport.ChangeType(this["Item"], typeof(string), true));
                            }
                        }

                        /// <summary>
                        /// Key and Value are read from the DataDictionary object itself, not from
                        /// the Keys or Values children. Those children expose only Count and Data.
                        /// </summary>
                        public virtual string Key
                        {
                            get
                            {
                                return (string)(Stimulsoft.Report.StiReport.ChangeType(this["Key"], typeof(string), true));
                            }
                        }

                        /// <summary>
                        /// Converted to string to match the Value column declared in the
                        /// SpecialProductProperties constructor.
                        /// </summary>
                        public virtual string Value
                        {
                            get
                            {
                                return (string)(Stimulsoft.Report.StiReport.ChangeType(this["Value"], typeof(string), true));
                            }
                        }

                        /// <summary>
                        /// Has no properties, and its constructor adds no columns, so it
                        /// contributes only its name to the tree.
                        /// </summary>
                        public class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            /// <summary>
                            /// Comparer
                            /// </summary>
                            public ComparerBusinessObject() : base("", "Comparer", "Comparer", "950b7eae646243d1ad07b8758d8e1f55", null)
                            {
                            }
                        }
                        /// <summary>
                        /// Its constructor registers nothing. The Count and Data columns it exposes
                        /// are added by the owning DataDictionary constructor.
                        /// </summary>
                        public class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            /// <summary>
                            /// Keys
                            /// </summary>
                            public KeysBusinessObject() : base("", "Keys", "Keys", "036dcb3da1394e24a42ae03fe7241e10", null)
                            {
                            }

                            /// <summary>
                            /// Reads the Count column registered for Keys in the DataDictionary
                            /// constructor.
                            /// </summary>
                            public virtual int Count
                            {
                                get
                                {
                                    return (int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true));
                                }
                            }

                            /// <summary>
                            /// Data is registered for Keys only in this section's DataDictionary.
                            /// </summary>
                            public virtual string Data
                            {
                                get
                                {
                                    return (string)(Stimulsoft.Report.StiReport.ChangeType(this["Data"], typeof(string), true));
                                }
                            }
                        }
                        /// <summary>
                        /// Built the same way as KeysBusinessObject. Its columns come from the
                        /// DataDictionary constructor, not from here.
                        /// </summary>
                        public class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            /// <summary>
                            /// Values
                            /// </summary>
                            public ValuesBusinessObject() : base("", "Values", "Values", "8106405d651b491a911b9f54778a67b4", null)
                            {
                            }

                            /// <summary>
                            /// Same key as Keys.Count but read from the Values object, so the two
                            /// counts come from different bound objects.
                            /// </summary>
                            public virtual int Count
                            {
                                get
                                {
                                    return (int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true));
                                }
                            }

                            /// <summary>
                            /// Matches the Data column registered on Values in this section's
                            /// DataDictionary constructor.
                            /// </summary>
                            public virtual string Data
                            {
                                get
                                {
                                    return (string)(Stimulsoft.Report.StiReport.ChangeType(this["Data"], typeof(string), true));
                                }
                            }
                        }
                    }
                }
                /// <summary>
                /// Overall state header with an icon. The icon is read as raw bytes, and the report
                /// decides how to render them.
                /// </summary>
                public class OverallStateBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// OverallState
                    /// </summary>
                    public OverallStateBusinessObject() : base("", "OverallState", "OverallState", "c1a88cc62fba49ddb2e67ae88ae29624", null)
                    {



                    }

                    /// <summary>
                    /// The icon is a reference type, so if the conversion yields null the cast
                    /// passes null through instead of throwing, unlike the int and bool properties
                    /// in this model.
                    /// </summary>
                    public virtual byte[] StateIcon
                    {
                        get
                        {
                            // Conversion targets byte[], so the bound value must be convertible to
                            // a byte array for the icon to appear.
                            return (byte[])(Stimulsoft.Report.StiReport.ChangeType(this["StateIcon"], typeof(byte[]), true));
                        }
                    }

                    /// <summary>
                    /// Read from the OverallState object itself. This section registers no child
                    /// objects or columns.
                    /// </summary>
                    public virtual string HeaderText
                    {
                        get
                        {
                            return (string)(Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true));
                        }
                    }
                }
                /// <summary>
                /// Utilization table: each row pairs an actual value with a limit value and a unit.
                /// </summary>
                public class UtilizationBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Holds the single DataRows child created in the constructor. The row shape
                    /// lives on that child, not on this object.
                    /// </summary>
                    public DataRowsBusinessObject DataRows;

                    /// <summary>
                    /// Utilization
                    /// </summary>
                    public UtilizationBusinessObject() : base("", "Utilization", "Utilization", "0c682deed2004e7ea637d6c1dd72918f", null)
                    {

                        // Created before its five columns are registered, then added to
                        // BusinessObjects only once they are in place.
                        this.DataRows = new DataRowsBusinessObject();
                        // ActualValue and LimitValue are declared as strings, so any comparison or
                        // formatting between them happens before binding, not in this model.
                        this.DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] { new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null), new Stimulsoft.Report.Dictionary.StiDataColumn("ActualValue", "ActualValue", "ActualValue", typeof(string), null), new Stimulsoft.Report.Dictionary.StiDataColumn("LimitValue", "LimitValue", "LimitValue", typeof(string), null), new Stimulsoft.Report.Dictionary.StiDataColumn("Unit", "Unit", "Unit", typeof(string), null), new Stimulsoft.Report.Dictionary.StiDataColumn("StatusIcon", "StatusIcon", "StatusIcon", typeof(byte[]), null) });
                        // After this Add, DataRows is the only child of Utilization.
                        base.BusinessObjects.Add(this.DataRows);

                    }

                    /// <summary>
                    /// A header for the whole utilization table, read from the parent rather than
                    /// from any row.
                    /// </summary>
                    public virtual string HeaderText
                    {
                        get
                        {
                            return (string)(Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true));
                        }
                    }

                    /// <summary>
                    /// Its constructor registers nothing itself. The five columns its getters read
                    /// are the ones added by the Utilization constructor, so a new getter here also
                    /// needs a matching column there.
                    /// </summary>
                    public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        /// <summary>
                        /// DataRows
                        /// </summary>
                        public DataRowsBusinessObject() : base("", "DataRows", "DataRows", "a21d493e1855429290329aea8de2662d", null)
                        {
                        }

                        /// <summary>
                        /// Each row carries its own Name, read by the same key as the Name column
                        /// on CatalogData rows but from a different object.
                        /// </summary>
                        public virtual string Name
                        {
                            get
                            {
                                return (string)(Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(string), true));
                            }
                        }

                        /// <summary>
                        /// Returned as the raw string. No parsing or unit handling happens here, so
                        /// a value such as 12.5 stays the text "12.5".
                        /// </summary>
                        public virtual string ActualValue
                        {
                            get
                            {
                                return (string)(Stimulsoft.Report.StiReport.ChangeType(this["ActualValue"], typeof(string), true));
                            }
                        }

                        /// <summary>
                        /// Read independently of ActualValue, so nothing here relates the two
                        /// values.
                        /// </summary>
                        public virtual string LimitValue
                        {
                            get
                            {
                                return (string)(Stimulsoft.Report.StiReport.ChangeType(this["LimitValue"], typeof(string), true));
                            }
                        }

                        /// <summary>
                        /// The unit is a separate string per row. It is not appended to ActualValue
                        /// or LimitValue.
                        /// </summary>
                        public virtual string Unit
                        {
                            get
                            {
                                return (string)(Stimulsoft.Report.StiReport.ChangeType(this["Unit"], typeof(string), true));
                            }
                        }

                        /// <summary>
                        /// A per-row icon, distinct from OverallState.StateIcon, which is read from
                        /// the section object.
                        /// </summary>
                        public virtual byte[] StatusIcon
                        {
                            get
                            {
                                // StatusIcon is a byte array column, declared as byte[] in the
                                // Utilization constructor.
                                return (byte[])(Stimulsoft.Report.StiReport.ChangeType(this["StatusIcon"], typeof(byte[]), true));
                            }
                        }
                    }
                }
                /// <summary>
                /// Article number section, built with the same DataDictionary shape as
                /// SpecialProductProperties.
                /// </summary>
                public class ArticleNumbersBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// The field's type resolves to the DataDictionaryBusinessObject nested in
                    /// ArticleNumbersBusinessObject, not the same-named type under
                    /// SpecialProductProperties, because C# binds to the nearest enclosing
                    /// declaration.
                    /// </summary>
                    public DataDictionaryBusinessObject DataDictionary;

                    /// <summary>
                    /// ArticleNumbers
                    /// </summary>
                    public ArticleNumbersBusinessObject() : 
                        base("", "ArticleNumbers", "ArticleNumbers", "cde9617133ec4890b2d8ff0606bfd307", null)
                    {
                        
                        // Created first so its Columns collection can be filled before it joins
                        // the tree.
                        this.DataDictionary = new DataDictionaryBusinessObject();
                        // Same five columns, with the same names and types, as the
                        // SpecialProductProperties dictionary. Each getter below reads one of
                        // these keys.
                        this.DataDictionary.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null), 
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Capacity", "Capacity", "Capacity", typeof(int), null), 
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(string), null), 
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(string), null), 
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string), null) });
                        // Added last, after its columns are set, making it the only child of
                        // ArticleNumbers.
                        base.BusinessObjects.Add(this.DataDictionary);
                        
                    }

                    /// <summary>
                    /// One header string for the article number section, read from this object
                    /// through the indexer.
                    /// </summary>
                    public virtual string HeaderText
                    {
                        get
                        {
                            return (string)(Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true));
                        }
                    }

                    /// <summary>
                    /// Same member layout as the SpecialProductProperties dictionary, except that
                    /// its Keys and Values types declare only Count.
                    /// </summary>
                    public class DataDictionaryBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        /// <summary>
                        /// Set once in the constructor, with each instance also added to
                        /// BusinessObjects.
                        /// </summary>
                        public ComparerBusinessObject Comparer;
                        public KeysBusinessObject Keys;
                        public ValuesBusinessObject Values;

                        /// <summary>
                        /// DataDictionary
                        /// </summary>
                        public DataDictionaryBusinessObject() : base("", "DataDictionary", "DataDictionary", "65038bc188da4a7986dda0691455593a", null)
                        {

                            // Comparer is created and added before Keys and Values, keeping the
                            // same child order as the other two dictionaries.
                            this.Comparer = new ComparerBusinessObject();
                            // Comparer gets no columns, so it is added straight after creation.
                            base.BusinessObjects.Add(this.Comparer);
                            this.Keys = new KeysBusinessObject();
                            // Only Count is registered on Keys and Values here, so the designer
                            // offers no Data column for this section.
                            this.Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] { new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null) });
                            // Keys is added after its single Count column is registered.
                            base.BusinessObjects.Add(this.Keys);

                            // Values is created only after Keys has been added, so the child order
                            // is Comparer, Keys, Values.
                            this.Values = new ValuesBusinessObject();
                            // Values mirrors Keys and registers only Count.
                            this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] { new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null) });
                            // Completes the three-child tree for this dictionary.
                            base.BusinessObjects.Add(this.Values);

                        }

                        /// <summary>
                        /// Unboxed to int, so a null conversion result makes the cast throw instead
                        /// of reading as 0.
                        /// </summary>
                        public virtual int Count
                        {
                            get
                            {
                                return (int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true));
                            }
                        }

                        /// <summary>
                        /// Read by its own key, with no relation to Count enforced here.
                        /// </summary>
                        public virtual int Capacity
                        {
                            get
                            {
                                return (int)(Stimulsoft.Report.StiReport.ChangeType(this["Capacity"], typeof(int), true));
                            }
                        }

                        /// <summary>
                        /// Item is read as a string, matching its string column in the
                        /// ArticleNumbers constructor.
                        /// </summary>
                        public virtual string Item
                        {
                            get
                            {
                                return (string)(Stimulsoft.Report.StiReport.ChangeType(this["Item"], typeof(string), true));
                            }
                        }

                        /// <summary>
                        /// Key is read from the dictionary object. The Keys child offers only its
                        /// Count here.
                        /// </summary>
                        public virtual string Key
                        {
                            get
                            {
                                return (string)(Stimulsoft.Report.StiReport.ChangeType(this["Key"], typeof(string), true));
                            }
                        }

                        /// <summary>
                        /// Converted to string, matching the Value column declared in the
                        /// ArticleNumbers constructor.
                        /// </summary>
                        public virtual string Value
                        {
                            get
                            {
                                return (string)(Stimulsoft.Report.StiReport.ChangeType(this["Value"], typeof(string), true));
                            }
                        }

                        /// <summary>
                        /// Has no members beyond its constructor, so it contributes only its name
                        /// to the tree.
                        /// </summary>
                        public class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            /// <summary>
                            /// Comparer
                            /// </summary>
                            public ComparerBusinessObject() : base("", "Comparer", "Comparer", "d28d5496514d4e14a060125c0477035b", null)
                            {
                            }
                        }
                        /// <summary>
                        /// Declares only Count, matching the single column the ArticleNumbers
                        /// dictionary registers on it.
                        /// </summary>
                        public class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            /// <summary>
                            /// Keys
                            /// </summary>
                            public KeysBusinessObject() : base("", "Keys", "Keys", "5e1cd361b2754f92859a64459cefe3e4", null)
                            {
                            }

                            /// <summary>
                            /// Reads the Count column that the owning constructor registers on
                            /// Keys.
                            /// </summary>
                            public virtual int Count
                            {
                                get
                                {
                                    return (int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true));
                                }
                            }
                        }
                        /// <summary>
                        /// Mirrors this section's KeysBusinessObject, with Count as its only value.
                        /// </summary>
                        public class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            /// <summary>
                            /// Values
                            /// </summary>
                            public ValuesBusinessObject() : base("", "Values", "Values", "465389684baf419bb97da0cb6b7c5ab3", null)
                            {
                            }

                            /// <summary>
                            /// Read from the Values object, separate from Keys.Count.
                            /// </summary>
                            public virtual int Count
                            {
                                get
                                {
                                    return (int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true));
                                }
                            }
                        }
                    }
                }
                /// <summary>
                /// Options section. OptionWMlfbs rows carry collection, group, name, value and Mlfb
                /// columns.
                /// </summary>
                public class DetailsAndOptionsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Holds the one OptionWMlfbs child built in the constructor. Each row's values
                    /// come from that child, not from this object.
                    /// </summary>
                    public OptionWMlfbsBusinessObject OptionWMlfbs;

                    /// <summary>
                    /// DetailsAndOptions
                    /// </summary>
                    public DetailsAndOptionsBusinessObject() : 
                        base("", "DetailsAndOptions", "DetailsAndOptions", "a3a3b79263a242149eeec7defbc05753", null)
                    {

                        // Created before its columns so they can be registered before it joins the
                        // tree.
                        this.OptionWMlfbs = new OptionWMlfbsBusinessObject();
                        // Column order here sets the order the designer lists them in. The getters
                        // below depend only on the names, not on the order.
                        this.OptionWMlfbs.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] { new Stimulsoft.Report.Dictionary.StiDataColumn("CollectionName", "CollectionName", "CollectionName", typeof(string), null), new Stimulsoft.Report.Dictionary.StiDataColumn("GroupName", "GroupName", "GroupName", typeof(string), null), new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null), new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string), null), new Stimulsoft.Report.Dictionary.StiDataColumn("Mlfb", "Mlfb", "Mlfb", typeof(string), null) });
                        // After this Add, OptionWMlfbs is the only child of DetailsAndOptions.
                        base.BusinessObjects.Add(this.OptionWMlfbs);

                    }

                    /// <summary>
                    /// A single header for the options section, read from the parent rather than
                    /// from any option row.
                    /// </summary>
                    public virtual string HeaderText
                    {
                        get
                        {
                            return (string)(Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true));
                        }
                    }

                    /// <summary>
                    /// Its constructor registers no columns. The five values its getters read are
                    /// the columns added by the DetailsAndOptions constructor.
                    /// </summary>
                    public class OptionWMlfbsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        /// <summary>
                        /// OptionWMlfbs
                        /// </summary>
                        public OptionWMlfbsBusinessObject() : base("", "OptionWMlfbs", "OptionWMlfbs", "1ee62fa11af54f51989cfbd1ec5747be", null)
                        {
                        }

                        /// <summary>
                        /// CollectionName and GroupName are separate strings on each row. No
                        /// grouping is done here.
                        /// </summary>
                        public virtual string CollectionName
                        {
                            get
                            {
                                return (string)(Stimulsoft.Report.StiReport.ChangeType(this["CollectionName"], typeof(string), true));
                            }
                        }

                        /// <summary>
                        /// Read from the option row, independent of the GroupName label on
                        /// GeneralLabels.
                        /// </summary>
                        public virtual string GroupName
                        {
                            get
                            {
                                return (string)(Stimulsoft.Report.StiReport.ChangeType(this["GroupName"], typeof(string), true));
                            }
                        }

                        /// <summary>
                        /// The option's name, kept apart from its Value so that each can be bound
                        /// to its own field.
                        /// </summary>
                        public virtual string Name
                        {
                            get
                            {
                                return (string)(Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(string), true));
                            }
                        }

                        /// <summary>
                        /// Returned as text, whatever type the bound value has.
                        /// </summary>
                        public virtual string Value
                        {
                            get
                            {
                                return (string)(Stimulsoft.Report.StiReport.ChangeType(this["Value"], typeof(string), true));
                            }
                        }

                        /// <summary>
                        /// Read by the key Mlfb, the last of the five columns registered for these
                        /// rows.
                        /// </summary>
                        public virtual string Mlfb
                        {
                            get
                            {
                                return (string)(Stimulsoft.Report.StiReport.ChangeType(this["Mlfb"], typeof(string), true));
                            }
                        }
                    }
                }
                /// <summary>
                /// Operating conditions section. Its DataDictionary registers only Count, Capacity
                /// and Item columns.
                /// </summary>
                public class OperatingConditionsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Its type is the DataDictionaryBusinessObject nested in
                    /// OperatingConditionsBusinessObject, the third of the same-named nested types
                    /// in this model.
                    /// </summary>
                    public DataDictionaryBusinessObject DataDictionary;

                    /// <summary>
                    /// OperatingConditions
                    /// </summary>
                    public OperatingConditionsBusinessObject() : 
                        base("", "OperatingConditions", "OperatingConditions", "81aaf46ed19b442fbbc4beb27a8c79bb", null)
                    {
                        
                        // Created first so its three columns can be registered before it is added.
                        this.DataDictionary = new DataDictionaryBusinessObject();
                        // Key and Value are not registered here, and this DataDictionary type
                        // declares no Key or Value properties either.
                        this.DataDictionary.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null), 
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Capacity", "Capacity", "Capacity", typeof(int), null), 
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(string), null) });
                        // Added only after its columns are in place, as the single child of
                        // OperatingConditions.
                        base.BusinessObjects.Add(this.DataDictionary);
                        
                    }

                    /// <summary>
                    /// One header for the operating conditions section, read through this object's
                    /// indexer.
                    /// </summary>
                    public virtual string HeaderText
                    {
                        get
                        {
                            return (string)(Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true));
                        }
                    }

                    /// <summary>
                    /// Exposes only Count, Capacity and Item. Compared with the other two
                    /// dictionaries, Key and Value are absent both as columns and as properties.
                    /// </summary>
                    public class DataDictionaryBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        /// <summary>
                        /// Public fields set once in the constructor, each also held in
                        /// BusinessObjects.
                        /// </summary>
                        public ComparerBusinessObject Comparer;
                        public KeysBusinessObject Keys;
                        public ValuesBusinessObject Values;

                        /// <summary>
                        /// DataDictionary
                        /// </summary>
                        public DataDictionaryBusinessObject() : base("", "DataDictionary", "DataDictionary", "737ab472bb1946419980f861f82315e2", null)
                        {

                            // Comparer is added first, keeping the child order shared by all three
                            // dictionaries.
                            this.Comparer = new ComparerBusinessObject();
                            base.BusinessObjects.Add(this.Comparer);
                            this.Keys = new KeysBusinessObject();
                            // As under ArticleNumbers, Keys and Values carry only a Count column.
                            this.Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] { new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null) });
                            // Keys is added after its single Count column is registered.
                            base.BusinessObjects.Add(this.Keys);

                            // Values is created after Keys is in the tree, so the order is
                            // Comparer, Keys, Values.
                            this.Values = new ValuesBusinessObject();
                            this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] { new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null) });
                            // Last child added. The dictionary now has three children, with Count
                            // as the only column on Keys and Values.
                            base.BusinessObjects.Add(this.Values);

                        }

                        /// <summary>
                        /// Unboxed to int, so a null conversion result makes the cast throw rather
                        /// than giving 0.
                        /// </summary>
                        public virtual int Count
                        {
                            get
                            {
                                return (int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true));
                            }
                        }

                        /// <summary>
                        /// Read independently of Count. No relation between them is enforced here.
                        /// </summary>
                        public virtual int Capacity
                        {
                            get
                            {
                                return (int)(Stimulsoft.Report.StiReport.ChangeType(this["Capacity"], typeof(int), true));
                            }
                        }

                        /// <summary>
                        /// Item is the only text value this dictionary exposes, read as a string as
                        /// its column declares.
                        /// </summary>
                        public virtual string Item
                        {
                            get
                            {
                                return (string)(Stimulsoft.Report.StiReport.ChangeType(this["Item"], typeof(string), true));
                            }
                        }

                        /// <summary>
                        /// An empty named child with no columns and no properties.
                        /// </summary>
                        public class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            /// <summary>
                            /// Comparer
                            /// </summary>
                            public ComparerBusinessObject() : base("", "Comparer", "Comparer", "3a1d188e6c3d4d949065a32653fe481b", null)
                            {
                            }
                        }
                        /// <summary>
                        /// Declares only Count, the one column the owning constructor registers on
                        /// Keys.
                        /// </summary>
                        public class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            /// <summary>
                            /// Keys
                            /// </summary>
                            public KeysBusinessObject() : base("", "Keys", "Keys", "b9edd362dbab4589b0f2b93d058a940c", null)
                            {
                            }

                            /// <summary>
                            /// Reads the Count registered on Keys in this section's DataDictionary
                            /// constructor.
                            /// </summary>
                            public virtual int Count
                            {
                                get
                                {
                                    return (int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true));
                                }
                            }
                        }
                        /// <summary>
                        /// Mirrors KeysBusinessObject in this section, with Count as its only
                        /// value.
                        /// </summary>
                        public class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            /// <summary>
                            /// Values
                            /// </summary>
                            public ValuesBusinessObject() : base("", "Values", "Values", "72daddf73c694fb499e38cf77fe1e166", null)
                            {
                            }

                            /// <summary>
                            /// Read from the Values object, so it may differ from Keys.Count.
                            /// </summary>
                            public virtual int Count
                            {
                                get
                                {
                                    return (int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true));
                                }
                            }
                        }
                    }
                }
                /// <summary>
                /// Catalog values table with an optional derated value per row.
                /// </summary>
                public class CatalogDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Holds the DataRows child built in the constructor. Each row's Name, Symbol,
                    /// Value and DeratedValue are read from it.
                    /// </summary>
                    public DataRowsBusinessObject DataRows;

                    /// <summary>
                    /// CatalogData
                    /// </summary>
                    public CatalogDataBusinessObject() : 
                        base("", "CatalogData", "CatalogData", "83f4902e90a24e17a473edd5b993c215", null)
                    {
                        
                        // Created first so its four columns can be registered before it joins the
                        // tree.
                        this.DataRows = new DataRowsBusinessObject();
                        // DeratedValue is a column on every row. HasDeratedValues, on the parent,
                        // lets the report decide whether to show it.
                        this.DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null), 
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(string), null), 
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string), null), 
                            new Stimulsoft.Report.Dictionary.StiDataColumn("DeratedValue", "DeratedValue", "DeratedValue", typeof(string), null) });
                        // After this Add, DataRows is the only child of CatalogData.
                        base.BusinessObjects.Add(this.DataRows);
                        
                    }

                    /// <summary>
                    /// Converted to bool and read from the parent object rather than from the rows,
                    /// so it applies to the whole table.
                    /// </summary>
                    public virtual bool HasDeratedValues
                    {
                        // Unboxed to bool, so a null conversion result makes the cast throw
                        // instead of reading as false.
                        get
                        {
                            return (bool)(Stimulsoft.Report.StiReport.ChangeType(this["HasDeratedValues"], typeof(bool), true));
                        }
                    }

                    /// <summary>
                    /// A header for the whole catalog table, read from the parent through the
                    /// indexer.
                    /// </summary>
                    public virtual string HeaderText
                    {
                        get
                        {
                            return (string)(Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true));
                        }
                    }

                    /// <summary>
                    /// Declared under CatalogDataBusinessObject, so it is a different type from the
                    /// same-named DataRowsBusinessObject under Utilization.
                    /// </summary>
                    public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        /// <summary>
                        /// DataRows
                        /// </summary>
                        public DataRowsBusinessObject() : base("", "DataRows", "DataRows", "c58036a293834db68ebf1fc407ed8b3b", null)
                        {
                        }

                        /// <summary>
                        /// Read by the same key as Utilization rows' Name, but from a catalog row
                        /// object.
                        /// </summary>
                        public virtual string Name
                        {
                            get
                            {
                                return (string)(Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(string), true));
                            }
                        }

                        /// <summary>
                        /// Symbol is a separate string per row. It is not combined with Name or
                        /// Value here.
                        /// </summary>
                        public virtual string Symbol
                        {
                            get
                            {
                                return (string)(Stimulsoft.Report.StiReport.ChangeType(this["Symbol"], typeof(string), true));
                            }
                        }

                        /// <summary>
                        /// Returned as text. Any numeric formatting is already present in the bound
                        /// string.
                        /// </summary>
                        public virtual string Value
                        {
                            get
                            {
                                return (string)(Stimulsoft.Report.StiReport.ChangeType(this["Value"], typeof(string), true));
                            }
                        }

                        /// <summary>
                        /// Read on every row whatever HasDeratedValues says. The flag only lets the
                        /// report choose whether to show it.
                        /// </summary>
                        public virtual string DeratedValue
                        {
                            get
                            {
                                return (string)(Stimulsoft.Report.StiReport.ChangeType(this["DeratedValue"], typeof(string), true));
                            }
                        }
                    }
                }
                /// <summary>
                /// Type description section: a single text value plus its header.
                /// </summary>
                public class TypeDescriptionBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// TypeDescription
                    /// </summary>
                    public TypeDescriptionBusinessObject() : 
                        base("", "TypeDescription", "TypeDescription", "81b5cb821da7413688bad2df0c5aa939", null)
                    {



                    }

                    /// <summary>
                    /// This property shares its name with the string key it reads, which is a
                    /// different thing from the class name TypeDescriptionBusinessObject.
                    /// </summary>
                    public virtual string TypeDescription
                    {
                        // The single text value of this section, read from the TypeDescription
                        // object.
                        get
                        {
                            return (string)(Stimulsoft.Report.StiReport.ChangeType(this["TypeDescription"], typeof(string), true));
                        }
                    }

                    /// <summary>
                    /// The header for the type description, read separately from the description
                    /// text so the two can be placed apart.
                    /// </summary>
                    public virtual string HeaderText
                    {
                        get
                        {
                            return (string)(Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true));
                        }
                    }
                }
            }
        }
    }
}
