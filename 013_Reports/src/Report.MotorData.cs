/*
 * Declares the nested data shape that a Stimulsoft report binds to for motor data: operation-point
 * rows, operational data with a key/value dictionary, a datasheet link and an output chart. Each
 * part is a StiBusinessObject subclass nested inside its parent. Constructors build the tree by
 * creating child objects, giving some of them typed StiDataColumn definitions and adding them to
 * the parent's BusinessObjects collection, so the hierarchy exists once the outer object is
 * created. Every property is read-only: it fetches its value by name through the base indexer and
 * passes it through ChangeType to the declared type.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;

namespace Reports
{
    /// <summary>
    /// Summary description for Report.
    /// </summary>
    public partial class Report : Stimulsoft.Report.StiReport
    {
        #region OverviewPropertiesData
        public partial class OverviewPropertiesDataBusinessObject : StiBusinessObject
        {
            #region MotorData
            public partial class MotorDataBusinessObject : StiBusinessObject
            {
                #region OperationPointsData
                public partial class OperationPointsDataBusinessObject : StiBusinessObject
                {
                    #region Rows
                    public partial class RowsBusinessObject : StiBusinessObject
                    {
                        #region Props

                        /// <summary>
                        /// Torque, Speed and Utilization are all typed as string, so a report
                        /// expression that needs a number has to convert the text itself.
                        /// </summary>
                        public virtual string Torque
                        {
                            get
                            {
                                // The string key is the only link between this property and its
                                // data field, so renaming the property without changing the key
                                // leaves it reading the old field name.
                                return (string)ChangeType(this["Torque"], typeof(string), true);
                            }
                        }

                        public virtual string Speed
                        {
                            get
                            {
                                return (string)ChangeType(this["Speed"], typeof(string), true);
                            }
                        }

                        public virtual string Utilization
                        {
                            get
                            {
                                return (string)ChangeType(this["Utilization"], typeof(string), true);
                            }
                        }

                        #endregion

                    }
                    #endregion
                }
                #endregion
                #region OperationalData
                /// <summary>
                /// Operational data section holding a HeaderText value and one child,
                /// DataDictionary, which the constructor creates and registers.
                /// </summary>
                public class OperationalDataBusinessObject : StiBusinessObject
                {
                    /// <summary>
                    /// Holds the same instance that the constructor adds to BusinessObjects, so
                    /// code can reach the child directly instead of searching the collection by
                    /// name.
                    /// </summary>
                    public DataDictionaryBusinessObject DataDictionary;

                    /// <summary>
                    /// The base arguments are an empty string, the name OperationalData twice, a
                    /// fixed identifier string and null, the same pattern every constructor in this
                    /// file follows.
                    /// </summary>
                    public OperationalDataBusinessObject() : 
                        base("", "OperationalData", "OperationalData", "257056e6107844a4af86025e004c31e3", null)
                    {
                        // The dictionary's four columns are defined here by the parent, not in
                        // DataDictionaryBusinessObject's own constructor, so a
                        // DataDictionaryBusinessObject created on its own has its Comparer, Keys
                        // and Values children but none of the Key, Value, Count and Item columns.
                        DataDictionary = new DataDictionaryBusinessObject();
                        // The column types match the getters in DataDictionaryBusinessObject:
                        // Count is int and the other three are string, and each column name has a
                        // property of the same name.
                        DataDictionary.Columns.AddRange(new StiDataColumn[] {
                            new StiDataColumn("Key", "Key", "Key", typeof(string), null),
                            new StiDataColumn("Value", "Value", "Value", typeof(string), null),
                            new StiDataColumn("Count", "Count", "Count", typeof(int), null),
                            new StiDataColumn("Item", "Item", "Item", typeof(string), null)});
                        // The child is added only after its columns are set, so the registered
                        // object already carries its full column list.
                        this.BusinessObjects.Add(DataDictionary);
                    }

                    #region Props

                    public virtual string HeaderText
                    {
                        get
                        {
                            return (string)ChangeType(this["HeaderText"], typeof(string), true);
                        }
                    }

                    #endregion

                    #region DataDictionary
                    /// <summary>
                    /// Key/value container with three children, Comparer, Keys and Values, which
                    /// its constructor builds and adds in that order.
                    /// </summary>
                    public class DataDictionaryBusinessObject : StiBusinessObject
                    {
                        /// <summary>
                        /// These three fields hold the same instances that the constructor adds to
                        /// BusinessObjects.
                        /// </summary>
                        public ComparerBusinessObject Comparer;
                        public KeysBusinessObject Keys;
                        public ValuesBusinessObject Values;

                        public DataDictionaryBusinessObject() : 
                            base("", "DataDictionary", "DataDictionary", "c9505337a57e43f6ae3175c153f865f6", null)
                        {
                            // Comparer gets no columns or properties; it exists only as a named
                            // node in the tree.
                            Comparer = new ComparerBusinessObject();
                            this.BusinessObjects.Add(Comparer);
                            Keys = new KeysBusinessObject();
                            // Keys and Values get identical column sets, Data as string and Count
                            // as int, matching the two getters that each of those classes exposes.
                            Keys.Columns.AddRange(new StiDataColumn[] {
                                new StiDataColumn("Data", "Data", "Data", typeof(string), null),
                                new StiDataColumn("Count", "Count", "Count", typeof(int), null)});
                            this.BusinessObjects.Add(Keys);
                            Values = new ValuesBusinessObject();
                            Values.Columns.AddRange(new StiDataColumn[] {
                                new StiDataColumn("Data", "Data", "Data", typeof(string), null),
                                new StiDataColumn("Count", "Count", "Count", typeof(int), null)});
                            this.BusinessObjects.Add(Values);
                        }

                        #region Props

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
                        /// Count is the only int member here: ChangeType is asked for typeof(int),
                        /// and the result is unboxed with an int cast.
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

                        #region Comparer
                        /// <summary>
                        /// Carries only its name and identifier, with no columns and no properties.
                        /// </summary>
                        public class ComparerBusinessObject : StiBusinessObject
                        {
                            public ComparerBusinessObject() : 
                                base("", "Comparer", "Comparer", "ed8d84893225471988b85e501df80493", null)
                            {
                            }

                        }
                        #endregion
                        #region Keys
                        /// <summary>
                        /// Its columns are added by DataDictionaryBusinessObject's constructor
                        /// rather than its own, which is why this constructor body is empty.
                        /// </summary>
                        public class KeysBusinessObject : StiBusinessObject
                        {
                            public KeysBusinessObject() : 
                                base("", "Keys", "Keys", "b8e5b62bef7b426f8fdd5d0194084b79", null)
                            {
                            }

                            #region Props

                            public virtual string Data
                            {
                                get
                                {
                                    return (string)ChangeType(this["Data"], typeof(string), true);
                                }
                            }

                            /// <summary>
                            /// This getter reads the same key as
                            /// DataDictionaryBusinessObject.Count, but on the Keys child, so the
                            /// two can return different values.
                            /// </summary>
                            public virtual int Count
                            {
                                get
                                {
                                    return (int)ChangeType(this["Count"], typeof(int), true);
                                }
                            }

                            #endregion

                        }
                        #endregion
                        #region Values
                        /// <summary>
                        /// Mirrors KeysBusinessObject member for member, and its columns likewise
                        /// come from the parent constructor.
                        /// </summary>
                        public class ValuesBusinessObject : StiBusinessObject
                        {
                            public ValuesBusinessObject() : 
                                base("", "Values", "Values", "7f0ba37f743045cfb3628061371ef66e", null)
                            {
                            }

                            #region Props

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

                        }
                        #endregion
                    }
                    #endregion
                }
                #endregion
                #region DatasheetLink
                /// <summary>
                /// Datasheet link with an image, a text and a URL; its constructor adds no children
                /// or columns.
                /// </summary>
                public class DatasheetLinkBusinessObject : StiBusinessObject
                {
                    public DatasheetLinkBusinessObject() : 
                        base("", "DatasheetLink", "DatasheetLink", "89e8cfe548ec4adea0d0717e0ce2e0bd", null)
                    {
                    }

                    #region Props

                    /// <summary>
                    /// Image is converted to byte[], so the getter returns raw bytes and leaves any
                    /// image decoding to the caller.
                    /// </summary>
                    public virtual byte[] Image
                    {
                        get
                        {
                            return (byte[])ChangeType(this["Image"], typeof(byte[]), true);
                        }
                    }

                    public virtual string Text
                    {
                        get
                        {
                            return (string)ChangeType(this["Text"], typeof(string), true);
                        }
                    }

                    /// <summary>
                    /// The URL is returned as a plain string with no parsing or validation here.
                    /// </summary>
                    public virtual string Url
                    {
                        get
                        {
                            return (string)ChangeType(this["Url"], typeof(string), true);
                        }
                    }

                    #endregion

                }
                #endregion
            }
            #endregion
            #region MotorOutputChart
            /// <summary>
            /// Sibling of MotorData under OverviewPropertiesData, holding an output chart and a
            /// header text; like DatasheetLink, it adds no children or columns.
            /// </summary>
            public class MotorOutputChartBusinessObject : StiBusinessObject
            {
                public MotorOutputChartBusinessObject() : 
                    base("", "MotorOutputChart", "MotorOutputChart", "ae76dc5d10f24cf9b635a98744a9efb2", null)
                {
                }

                #region Props

                /// <summary>
                /// Chart is requested as byte[] the same way as DatasheetLink.Image, so the chart
                /// reaches the report as raw bytes rather than as a drawn object.
                /// </summary>
                public virtual byte[] Chart
                {
                    get
                    {
                        return (byte[])ChangeType(this["Chart"], typeof(byte[]), true);
                    }
                }

                /// <summary>
                /// This getter uses the same key as OperationalDataBusinessObject.HeaderText, but
                /// each reads from its own object.
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        return (string)ChangeType(this["HeaderText"], typeof(string), true);
                    }
                }

                #endregion

            }
            #endregion
        }
        #endregion
    }
}
