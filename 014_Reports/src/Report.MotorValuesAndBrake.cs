/*
 * Describes, as nested Stimulsoft business objects, the data tree the report reads for motor peak
 * and effective values, utilization lists, article data, motor speed data and mechanical brake
 * values. Each container's constructor creates its child objects, fills each child's Columns
 * collection with StiDataColumn definitions, and only then adds the child to its own
 * BusinessObjects collection, so every child is registered with its columns already declared. Each
 * typed property reads a column by name through the StiBusinessObject indexer, passes the raw
 * value through StiReport.ChangeType and casts the result to string, int or byte[]. Nothing here
 * is static; each container builds its own children when it is constructed.
 */
namespace Reports {
    using Stimulsoft.Base;
    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Dictionary;
    using Stimulsoft.Report.Components;
    
    public partial class Report : Stimulsoft.Report.StiReport {
        

        #region BusinessObjects
        /// <summary>
        /// Represents the business object named RotaryMotorDevicePropertiesData.
        /// </summary>
        public partial class RotaryMotorDevicePropertiesDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
            
            #region BusinessObjects
            public partial class GearboxUtilizationBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {

                /// <summary>
                /// Row type exposing a name, an actual value, a limit value, a unit and a status
                /// image, the same five columns the Utilization lists use. Its constructor declares
                /// no columns, so the columns it carries depend entirely on what its creator adds
                /// to its Columns collection.
                /// </summary>
                public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {

                    /// <summary>
                    /// Passes an empty string, the name DataRows twice, a fixed identifier string
                    /// and null to the base constructor; every DataRows class in this file passes a
                    /// different identifier.
                    /// </summary>
                    public DataRowsBusinessObject() : 
                            base("", "DataRows", "DataRows", "b7d180b0e6bb4c3f8af14583d68c6582", null) {
                    }

                    #region Properties
                    /// <summary>
                    /// Gets the value of the column with name 'Name'.
                    /// </summary>
                    public virtual string Name { 
                        // Every getter in this file follows the same three steps: index by column
                        // name, convert with StiReport.ChangeType, cast.
                        get {
                            // The string cast succeeds only if ChangeType returns a string or
                            // null; any other returned type would raise InvalidCastException here
                            // rather than inside the report engine.
                            return ((string)(StiReport.ChangeType(this["Name"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Gets the value of the column with name 'ActualValue'.
                    /// </summary>
                    public virtual string ActualValue { 
                        get {
                            // ActualValue is carried as a string, not a number, so any comparison
                            // with LimitValue in a report expression has to parse both values
                            // first.
                            return ((string)(StiReport.ChangeType(this["ActualValue"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Gets the value of the column with name 'LimitValue'.
                    /// </summary>
                    public virtual string LimitValue { 
                        get {
                            // The lookup key must match the column name exactly; a column declared
                            // under a different spelling would not be the one this getter reads.
                            return ((string)(StiReport.ChangeType(this["LimitValue"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Gets the value of the column with name 'Unit'.
                    /// </summary>
                    public virtual string Unit { 
                        get {
                            // Unit is a separate string column, so a layout has to join it with
                            // the value itself when printing.
                            return ((string)(StiReport.ChangeType(this["Unit"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Gets the value of the column with name 'StatusIcon'.
                    /// </summary>
                    public virtual byte[] StatusIcon { 
                        // Binary column, read as raw bytes; no decoding or format check happens in
                        // this getter.
                        get {
                            // The byte[] cast succeeds only when ChangeType hands back a byte
                            // array or null; the getter passes the returned array to the caller
                            // unchanged.
                            return ((byte[])(StiReport.ChangeType(this["StatusIcon"], typeof(byte[]), true)));
                        }
                    }
                    #endregion
                }
            }
            #endregion

            #region BusinessObjects
            /// <summary>
            /// Container for one peak-value table: a HeaderText value plus a DataRows child whose
            /// five string columns are declared in the constructor below.
            /// </summary>
            public class MotorPeakValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {

                /// <summary>
                /// Public field so report code can reach the child directly. Its type resolves to
                /// the DataRowsBusinessObject nested in this class; the same-named classes in the
                /// sibling containers are separate, unrelated types.
                /// </summary>
                public DataRowsBusinessObject DataRows;

                /// <summary>
                /// Identifies this container by the name MotorPeakValues and its own fixed
                /// identifier, in the same argument layout the DataRows constructors use.
                /// </summary>
                public MotorPeakValuesBusinessObject() : 
                        base("", "MotorPeakValues", "MotorPeakValues", "087bca96c8934126af0055688b3911ec", null) {
                    // The child must exist before the AddRange call below, which writes into its
                    // Columns collection.
                    DataRows = new DataRowsBusinessObject();
                    // These five names must stay identical to the strings the child's getters pass
                    // to the indexer; renaming only one side leaves the getter looking up a name
                    // that is not declared here.
                    DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("RequiredValue", "RequiredValue", "RequiredValue", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("AvailableValue", "AvailableValue", "AvailableValue", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Utilization", "Utilization", "Utilization", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("MotorCurrent", "MotorCurrent", "MotorCurrent", typeof(string), null)});
                    // Registration comes after AddRange, so the child enters this container's
                    // BusinessObjects collection with all five columns in place.
                    BusinessObjects.Add(DataRows);
                }

                #region Properties
                /// <summary>
                /// Gets the value of the column with name 'HeaderText'.
                /// </summary>
                public virtual string HeaderText { 
                    // Unlike the row values, the header is read from this container itself and not
                    // from DataRows.
                    get {
                        // No HeaderText column is declared in this constructor; the getter only
                        // reads the container's current value by that name.
                        return ((string)(StiReport.ChangeType(this["HeaderText"], typeof(string), true)));
                    }
                }
                #endregion

                #region BusinessObjects
                /// <summary>
                /// Row type for peak values: name, required value, available value, utilization and
                /// motor current, all read as strings in the same order the parent declares them.
                /// </summary>
                public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {

                    /// <summary>
                    /// Carries its own identifier, different from the DataRows type in
                    /// MotorEffectiveValues even though both classes expose the same five columns.
                    /// </summary>
                    public DataRowsBusinessObject() : 
                            base("", "DataRows", "DataRows", "ddbe8bee98254440b24bf1486550f66e", null) {
                    }

                    #region Properties
                    /// <summary>
                    /// Gets the value of the column with name 'Name'.
                    /// </summary>
                    public virtual string Name { 
                        get {
                            // Returns the row label as text after the ChangeType conversion to
                            // string.
                            return ((string)(StiReport.ChangeType(this["Name"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Gets the value of the column with name 'RequiredValue'.
                    /// </summary>
                    public virtual string RequiredValue { 
                        get {
                            // RequiredValue and AvailableValue are separate strings; no arithmetic
                            // between them happens in this class.
                            return ((string)(StiReport.ChangeType(this["RequiredValue"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Gets the value of the column with name 'AvailableValue'.
                    /// </summary>
                    public virtual string AvailableValue { 
                        get {
                            // Read exactly like RequiredValue, only under its own column name.
                            return ((string)(StiReport.ChangeType(this["AvailableValue"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Gets the value of the column with name 'Utilization'.
                    /// </summary>
                    public virtual string Utilization { 
                        get {
                            // Utilization arrives as a string, so any percentage formatting is
                            // already in the data rather than computed here.
                            return ((string)(StiReport.ChangeType(this["Utilization"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Gets the value of the column with name 'MotorCurrent'.
                    /// </summary>
                    public virtual string MotorCurrent { 
                        get {
                            // Motor current is the fifth declared column and the last property of
                            // this row type.
                            return ((string)(StiReport.ChangeType(this["MotorCurrent"], typeof(string), true)));
                        }
                    }
                    #endregion
                }
                #endregion
            }
            #endregion

            #region BusinessObjects
            /// <summary>
            /// Same shape as MotorPeakValues, a header text plus a five-column DataRows child, but
            /// a separate type with its own identifiers, so changing one table's columns leaves the
            /// other untouched.
            /// </summary>
            public class MotorEffectiveValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {

                /// <summary>
                /// Resolves to the DataRowsBusinessObject nested in this class, not to the one in
                /// MotorPeakValues.
                /// </summary>
                public DataRowsBusinessObject DataRows;

                /// <summary>
                /// Registers this container under the name MotorEffectiveValues with its own fixed
                /// identifier.
                /// </summary>
                public MotorEffectiveValuesBusinessObject() : 
                        base("", "MotorEffectiveValues", "MotorEffectiveValues", "9103c817aaf7426ca7ca783d9ec50c83", null) {
                    // Created first so that the column declarations below have a target.
                    DataRows = new DataRowsBusinessObject();
                    // The column list repeats the peak-value columns name for name; both lists
                    // have to be edited together if the two tables are meant to stay alike.
                    DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("RequiredValue", "RequiredValue", "RequiredValue", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("AvailableValue", "AvailableValue", "AvailableValue", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Utilization", "Utilization", "Utilization", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("MotorCurrent", "MotorCurrent", "MotorCurrent", typeof(string), null)});
                    // Added only after its columns are declared, following the same order as the
                    // other containers.
                    BusinessObjects.Add(DataRows);
                }

                #region Properties
                /// <summary>
                /// Gets the value of the column with name 'HeaderText'.
                /// </summary>
                public virtual string HeaderText { 
                    get {
                        // Reads this container's HeaderText value; the rows below are reached
                        // through DataRows instead.
                        return ((string)(StiReport.ChangeType(this["HeaderText"], typeof(string), true)));
                    }
                }
                #endregion

                #region BusinessObjects
                /// <summary>
                /// Row type for effective values, a copy of the peak-value row with the same five
                /// string properties.
                /// </summary>
                public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {

                    /// <summary>
                    /// Its identifier differs from the peak-value row's identifier, which is the
                    /// only difference between the two constructors.
                    /// </summary>
                    public DataRowsBusinessObject() : 
                            base("", "DataRows", "DataRows", "f93ccd714eef416cb8f44c0354a45180", null) {
                    }

                    #region Properties
                    /// <summary>
                    /// Gets the value of the column with name 'Name'.
                    /// </summary>
                    public virtual string Name { 
                        get {
                            // Converts the Name column to string before returning it.
                            return ((string)(StiReport.ChangeType(this["Name"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Gets the value of the column with name 'RequiredValue'.
                    /// </summary>
                    public virtual string RequiredValue { 
                        get {
                            // Reads the required value for this row as text.
                            return ((string)(StiReport.ChangeType(this["RequiredValue"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Gets the value of the column with name 'AvailableValue'.
                    /// </summary>
                    public virtual string AvailableValue { 
                        get {
                            // Reads the available value as text; it is not compared with
                            // RequiredValue in this class.
                            return ((string)(StiReport.ChangeType(this["AvailableValue"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Gets the value of the column with name 'Utilization'.
                    /// </summary>
                    public virtual string Utilization { 
                        get {
                            // Returned as the string the data holds, with no numeric parsing.
                            return ((string)(StiReport.ChangeType(this["Utilization"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Gets the value of the column with name 'MotorCurrent'.
                    /// </summary>
                    public virtual string MotorCurrent { 
                        get {
                            // Final column of the effective-value row, matching the last
                            // declaration in the parent's AddRange.
                            return ((string)(StiReport.ChangeType(this["MotorCurrent"], typeof(string), true)));
                        }
                    }
                    #endregion
                }
                #endregion
            }
            #endregion

            #region BusinessObjects
            /// <summary>
            /// Holds two children, DataList and DataRows, declared with the identical five columns;
            /// a change to that column set has to be made in both AddRange calls and in both nested
            /// classes to keep them matching.
            /// </summary>
            public class UtilizationBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {

                /// <summary>
                /// Points to the DataListBusinessObject nested in this class.
                /// </summary>
                public DataListBusinessObject DataList;

                /// <summary>
                /// Points to the DataRowsBusinessObject nested in this class, not to the one inside
                /// GearboxUtilization.
                /// </summary>
                public DataRowsBusinessObject DataRows;

                /// <summary>
                /// Registers this container under the name Utilization with its own fixed
                /// identifier.
                /// </summary>
                public UtilizationBusinessObject() : 
                        base("", "Utilization", "Utilization", "394282cc7b2f4b2397573b029cec49dc", null) {
                    // Built first of the two children, so it also ends up first in
                    // BusinessObjects.
                    DataList = new DataListBusinessObject();
                    // Declares StatusIcon as byte[] and the other four columns as strings,
                    // matching the return types of DataList's getters.
                    DataList.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("ActualValue", "ActualValue", "ActualValue", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("LimitValue", "LimitValue", "LimitValue", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Unit", "Unit", "Unit", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("StatusIcon", "StatusIcon", "StatusIcon", typeof(byte[]), null)});
                    // DataList is registered before DataRows is even created.
                    BusinessObjects.Add(DataList);
                    // Second child, built and filled exactly like DataList.
                    DataRows = new DataRowsBusinessObject();
                    // Same five names and types as the DataList declaration above; only the target
                    // object differs.
                    DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("ActualValue", "ActualValue", "ActualValue", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("LimitValue", "LimitValue", "LimitValue", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Unit", "Unit", "Unit", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("StatusIcon", "StatusIcon", "StatusIcon", typeof(byte[]), null)});
                    // After this call the container holds both children, DataList first and
                    // DataRows second.
                    BusinessObjects.Add(DataRows);
                }

                #region Properties
                /// <summary>
                /// Gets the value of the column with name 'HeaderText'.
                /// </summary>
                public virtual string HeaderText { 
                    get {
                        // Reads the Utilization header from the container, separate from either
                        // list.
                        return ((string)(StiReport.ChangeType(this["HeaderText"], typeof(string), true)));
                    }
                }
                #endregion

                #region BusinessObjects
                /// <summary>
                /// First utilization row type; its properties match the five columns declared for
                /// DataList.
                /// </summary>
                public class DataListBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {

                    /// <summary>
                    /// Registers itself as DataList with an identifier distinct from the DataRows
                    /// sibling.
                    /// </summary>
                    public DataListBusinessObject() : 
                            base("", "DataList", "DataList", "00e6761de7d24f439633480760d871b6", null) {
                    }

                    #region Properties
                    /// <summary>
                    /// Gets the value of the column with name 'Name'.
                    /// </summary>
                    public virtual string Name { 
                        get {
                            // Name of the utilization entry as text.
                            return ((string)(StiReport.ChangeType(this["Name"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Gets the value of the column with name 'ActualValue'.
                    /// </summary>
                    public virtual string ActualValue { 
                        get {
                            // ActualValue stays a string here, like every other value column in
                            // this file.
                            return ((string)(StiReport.ChangeType(this["ActualValue"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Gets the value of the column with name 'LimitValue'.
                    /// </summary>
                    public virtual string LimitValue { 
                        get {
                            // Limit for the entry, read as text alongside ActualValue.
                            return ((string)(StiReport.ChangeType(this["LimitValue"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Gets the value of the column with name 'Unit'.
                    /// </summary>
                    public virtual string Unit { 
                        get {
                            // Unit text for the entry, kept apart from the values.
                            return ((string)(StiReport.ChangeType(this["Unit"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Gets the value of the column with name 'StatusIcon'.
                    /// </summary>
                    public virtual byte[] StatusIcon { 
                        get {
                            // Status image bytes, returned as ChangeType produced them.
                            return ((byte[])(StiReport.ChangeType(this["StatusIcon"], typeof(byte[]), true)));
                        }
                    }
                    #endregion
                }
                #endregion

                #region BusinessObjects
                /// <summary>
                /// Second utilization row type, structurally identical to DataListBusinessObject.
                /// </summary>
                public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {

                    /// <summary>
                    /// Registers itself as DataRows with its own identifier.
                    /// </summary>
                    public DataRowsBusinessObject() : 
                            base("", "DataRows", "DataRows", "3deaecc6e1254cb0b46be18c2e86d5eb", null) {
                    }

                    #region Properties
                    /// <summary>
                    /// Gets the value of the column with name 'Name'.
                    /// </summary>
                    public virtual string Name { 
                        get {
                            // Reads the entry name as text.
                            return ((string)(StiReport.ChangeType(this["Name"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Gets the value of the column with name 'ActualValue'.
                    /// </summary>
                    public virtual string ActualValue { 
                        get {
                            // Reads the actual value as text.
                            return ((string)(StiReport.ChangeType(this["ActualValue"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Gets the value of the column with name 'LimitValue'.
                    /// </summary>
                    public virtual string LimitValue { 
                        get {
                            // Reads the limit value as text.
                            return ((string)(StiReport.ChangeType(this["LimitValue"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Gets the value of the column with name 'Unit'.
                    /// </summary>
                    public virtual string Unit { 
                        get {
                            // Reads the unit as text.
                            return ((string)(StiReport.ChangeType(this["Unit"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Gets the value of the column with name 'StatusIcon'.
                    /// </summary>
                    public virtual byte[] StatusIcon { 
                        get {
                            // Reads the status image as a byte array, or null when ChangeType
                            // returns null.
                            return ((byte[])(StiReport.ChangeType(this["StatusIcon"], typeof(byte[]), true)));
                        }
                    }
                    #endregion
                }
                #endregion
            }
            #endregion

            #region BusinessObjects
            /// <summary>
            /// Container for article data: a HeaderText value plus rows of an icon, an article
            /// number and a description.
            /// </summary>
            public class ArticleDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {

                /// <summary>
                /// Resolves to the three-column DataRows type nested in this class.
                /// </summary>
                public DataRowsBusinessObject DataRows;

                /// <summary>
                /// Registers this container under the name ArticleData with its own fixed
                /// identifier.
                /// </summary>
                public ArticleDataBusinessObject() : 
                        base("", "ArticleData", "ArticleData", "8a2611e8695143cb80cc6d85a647c56a", null) {
                    DataRows = new DataRowsBusinessObject();
                    // Declares Icon first as byte[], then two string columns; this order matches
                    // the getters of the nested row type.
                    DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Icon", "Icon", "Icon", typeof(byte[]), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("ArticleNumber", "ArticleNumber", "ArticleNumber", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Description", "Description", "Description", typeof(string), null)});
                    // Registered once its three columns are declared.
                    BusinessObjects.Add(DataRows);
                }

                #region Properties
                /// <summary>
                /// Gets the value of the column with name 'HeaderText'.
                /// </summary>
                public virtual string HeaderText { 
                    get {
                        // Header text for the article section, read from the container.
                        return ((string)(StiReport.ChangeType(this["HeaderText"], typeof(string), true)));
                    }
                }
                #endregion

                #region BusinessObjects
                /// <summary>
                /// Article row type with one binary and two text properties.
                /// </summary>
                public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {

                    /// <summary>
                    /// Registers itself as DataRows with an identifier unique to the article rows.
                    /// </summary>
                    public DataRowsBusinessObject() : 
                            base("", "DataRows", "DataRows", "f00087eefed9451a8e4adfc0fd24562a", null) {
                    }

                    #region Properties
                    /// <summary>
                    /// Gets the value of the column with name 'Icon'.
                    /// </summary>
                    public virtual byte[] Icon { 
                        get {
                            // Icon bytes are returned without any image handling in this getter.
                            return ((byte[])(StiReport.ChangeType(this["Icon"], typeof(byte[]), true)));
                        }
                    }

                    /// <summary>
                    /// Gets the value of the column with name 'ArticleNumber'.
                    /// </summary>
                    public virtual string ArticleNumber { 
                        get {
                            // ArticleNumber is read as a string, so values are not treated as
                            // numbers here.
                            return ((string)(StiReport.ChangeType(this["ArticleNumber"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Gets the value of the column with name 'Description'.
                    /// </summary>
                    public virtual string Description { 
                        get {
                            // Free-text description for the article row.
                            return ((string)(StiReport.ChangeType(this["Description"], typeof(string), true)));
                        }
                    }
                    #endregion
                }
                #endregion
            }
            #endregion

            #region BusinessObjects
            /// <summary>
            /// Container for motor speed data, built in two levels: creating it runs the Headers
            /// constructor, which adds Comparer, Keys and Values to Headers, and only afterwards
            /// does this constructor add the Count and Item columns to Headers.
            /// </summary>
            public class MotorSpeedDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {

                /// <summary>
                /// Resolves to the HeadersBusinessObject nested in this class.
                /// </summary>
                public HeadersBusinessObject Headers;

                /// <summary>
                /// Resolves to the RowsBusinessObject nested in this class.
                /// </summary>
                public RowsBusinessObject Rows;

                /// <summary>
                /// Registers this container under the name MotorSpeedData with its own fixed
                /// identifier.
                /// </summary>
                public MotorSpeedDataBusinessObject() : 
                        base("", "MotorSpeedData", "MotorSpeedData", "c988f04439254d30a20bc1dd1bfe416d", null) {
                    // Headers' own constructor has already added its three children by the time
                    // this assignment completes.
                    Headers = new HeadersBusinessObject();
                    // Count is declared as int and Item as string, matching the return types of
                    // the Headers getters.
                    Headers.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(string), null)});
                    // Headers is registered before Rows is created.
                    BusinessObjects.Add(Headers);
                    // Second child, holding the symbol, name and value rows.
                    Rows = new RowsBusinessObject();
                    // Three string columns, in the same order as the Rows getters.
                    Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string), null)});
                    // Registered after its columns, the same order used for Headers.
                    BusinessObjects.Add(Rows);
                }

                #region Properties
                /// <summary>
                /// Gets the value of the column with name 'HeaderText'.
                /// </summary>
                public virtual string HeaderText { 
                    get {
                        // Header text for the motor speed section, read from the container.
                        return ((string)(StiReport.ChangeType(this["HeaderText"], typeof(string), true)));
                    }
                }
                #endregion

                #region BusinessObjects
                /// <summary>
                /// Exposes Count and Item, declared on it by MotorSpeedData, and owns three child
                /// objects it creates itself.
                /// </summary>
                public class HeadersBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {

                    /// <summary>
                    /// Child without columns or properties; it is present only as a named node
                    /// under Headers.
                    /// </summary>
                    public ComparerBusinessObject Comparer;

                    /// <summary>
                    /// Child carrying a single int Count column.
                    /// </summary>
                    public KeysBusinessObject Keys;

                    /// <summary>
                    /// Child carrying a single int Count column, declared like Keys.
                    /// </summary>
                    public ValuesBusinessObject Values;

                    /// <summary>
                    /// Registers itself as Headers with its own identifier before the children
                    /// below are built.
                    /// </summary>
                    public HeadersBusinessObject() : 
                            base("", "Headers", "Headers", "2278d661631440b98a5ad9198314f0e8", null) {
                        // Comparer is added with an empty column list; no AddRange call targets
                        // it.
                        Comparer = new ComparerBusinessObject();
                        BusinessObjects.Add(Comparer);
                        // Keys follows the create, declare, register order the other children use.
                        Keys = new KeysBusinessObject();
                        // Count is the only column on Keys.
                        Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null)});
                        BusinessObjects.Add(Keys);
                        // Values is built the same way as Keys.
                        Values = new ValuesBusinessObject();
                        // Count is the only column on Values as well.
                        Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null)});
                        // After this call Headers holds Comparer, Keys and Values, in that order.
                        BusinessObjects.Add(Values);
                    }

                    #region Properties
                    /// <summary>
                    /// Gets the value of the column with name 'Count'.
                    /// </summary>
                    public virtual int Count { 
                        // Count is the only int property in this file.
                        get {
                            // The (int) cast unboxes the object ChangeType returns, so it must be
                            // a boxed int; a null would raise NullReferenceException and a boxed
                            // long would raise InvalidCastException.
                            return ((int)(StiReport.ChangeType(this["Count"], typeof(int), true)));
                        }
                    }

                    /// <summary>
                    /// Gets the value of the column with name 'Item'.
                    /// </summary>
                    public virtual string Item { 
                        get {
                            // Item is read as a string, unlike Count on the same object.
                            return ((string)(StiReport.ChangeType(this["Item"], typeof(string), true)));
                        }
                    }
                    #endregion

                    #region BusinessObjects
                    /// <summary>
                    /// Empty business object: no columns are declared on it and it exposes no
                    /// properties.
                    /// </summary>
                    public class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {

                        /// <summary>
                        /// Registers itself as Comparer with its own identifier and nothing else.
                        /// </summary>
                        public ComparerBusinessObject() : 
                                base("", "Comparer", "Comparer", "2e5c9c947264424bb33e6ff34a734a83", null) {
                        }
                    }
                    #endregion

                    #region BusinessObjects
                    /// <summary>
                    /// Business object whose one property reads the Count column declared by
                    /// Headers.
                    /// </summary>
                    public class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {

                        /// <summary>
                        /// Registers itself as Keys with its own identifier.
                        /// </summary>
                        public KeysBusinessObject() : 
                                base("", "Keys", "Keys", "688ec9c24c884aa1a0f3802911925867", null) {
                        }

                        #region Properties
                        /// <summary>
                        /// Gets the value of the column with name 'Count'.
                        /// </summary>
                        public virtual int Count { 
                            get {
                                // Same unboxing rule as Headers.Count: only a boxed int converts
                                // without an exception.
                                return ((int)(StiReport.ChangeType(this["Count"], typeof(int), true)));
                            }
                        }
                        #endregion
                    }
                    #endregion

                    #region BusinessObjects
                    /// <summary>
                    /// Twin of KeysBusinessObject under the name Values.
                    /// </summary>
                    public class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {

                        /// <summary>
                        /// Registers itself as Values with its own identifier.
                        /// </summary>
                        public ValuesBusinessObject() : 
                                base("", "Values", "Values", "891c4ef10c7b4cceac22284b70b76361", null) {
                        }

                        #region Properties
                        /// <summary>
                        /// Gets the value of the column with name 'Count'.
                        /// </summary>
                        public virtual int Count { 
                            get {
                                // Unboxes the converted value to int, with the same failure cases
                                // as the other Count getters.
                                return ((int)(StiReport.ChangeType(this["Count"], typeof(int), true)));
                            }
                        }
                        #endregion
                    }
                    #endregion
                }
                #endregion

                #region BusinessObjects
                /// <summary>
                /// Motor speed row type: symbol, name and value, all strings.
                /// </summary>
                public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {

                    /// <summary>
                    /// Registers itself as Rows with its own identifier.
                    /// </summary>
                    public RowsBusinessObject() : 
                            base("", "Rows", "Rows", "84fab31acb71460fbff92d95845d5cb5", null) {
                    }

                    #region Properties
                    /// <summary>
                    /// Gets the value of the column with name 'Symbol'.
                    /// </summary>
                    public virtual string Symbol { 
                        get {
                            // Symbol text for the row; nothing here interprets it.
                            return ((string)(StiReport.ChangeType(this["Symbol"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Gets the value of the column with name 'Name'.
                    /// </summary>
                    public virtual string Name { 
                        get {
                            // Name text for the row.
                            return ((string)(StiReport.ChangeType(this["Name"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Gets the value of the column with name 'Value'.
                    /// </summary>
                    public virtual string Value { 
                        get {
                            // Value is a string, so units or formatting travel inside it.
                            return ((string)(StiReport.ChangeType(this["Value"], typeof(string), true)));
                        }
                    }
                    #endregion
                }
                #endregion
            }
            #endregion

            #region BusinessObjects
            /// <summary>
            /// Container for mechanical brake catalog data: a HeaderText value plus rows of name,
            /// symbol, value and a value under operating conditions.
            /// </summary>
            public class MechanicalBrakeCatalogDataValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {

                /// <summary>
                /// Resolves to the four-column DataRows type nested in this class.
                /// </summary>
                public DataRowsBusinessObject DataRows;

                /// <summary>
                /// Registers this container under its own name and fixed identifier.
                /// </summary>
                public MechanicalBrakeCatalogDataValuesBusinessObject() : 
                        base("", "MechanicalBrakeCatalogDataValues", "MechanicalBrakeCatalogDataValues", "d9f73f4e877445c1b3a778f85a808e9f", null) {
                    DataRows = new DataRowsBusinessObject();
                    // Four string columns; UnderOperatingConditionValue is the only column name
                    // used nowhere else in this file.
                    DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("UnderOperatingConditionValue", "UnderOperatingConditionValue", "UnderOperatingConditionValue", typeof(string), null)});
                    // Registered after its four columns are declared.
                    BusinessObjects.Add(DataRows);
                }

                #region Properties
                /// <summary>
                /// Gets the value of the column with name 'HeaderText'.
                /// </summary>
                public virtual string HeaderText { 
                    get {
                        // Header text for the catalog section, read from the container.
                        return ((string)(StiReport.ChangeType(this["HeaderText"], typeof(string), true)));
                    }
                }
                #endregion

                #region BusinessObjects
                /// <summary>
                /// Catalog row type with four string properties in declaration order.
                /// </summary>
                public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {

                    /// <summary>
                    /// Registers itself as DataRows with an identifier unique to the catalog rows.
                    /// </summary>
                    public DataRowsBusinessObject() : 
                            base("", "DataRows", "DataRows", "f0178492047a46eb8cdab8a397cb0b10", null) {
                    }

                    #region Properties
                    /// <summary>
                    /// Gets the value of the column with name 'Name'.
                    /// </summary>
                    public virtual string Name { 
                        get {
                            // Row label read as text.
                            return ((string)(StiReport.ChangeType(this["Name"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Gets the value of the column with name 'Symbol'.
                    /// </summary>
                    public virtual string Symbol { 
                        get {
                            // Symbol read as text, as in the motor speed rows.
                            return ((string)(StiReport.ChangeType(this["Symbol"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Gets the value of the column with name 'Value'.
                    /// </summary>
                    public virtual string Value { 
                        get {
                            // Catalog value read as text.
                            return ((string)(StiReport.ChangeType(this["Value"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Gets the value of the column with name 'UnderOperatingConditionValue'.
                    /// </summary>
                    public virtual string UnderOperatingConditionValue { 
                        get {
                            // Second value column of the row, read as a string separate from
                            // Value.
                            return ((string)(StiReport.ChangeType(this["UnderOperatingConditionValue"], typeof(string), true)));
                        }
                    }
                    #endregion
                }
                #endregion
            }
            #endregion

            #region BusinessObjects
            /// <summary>
            /// Container for mechanical brake suitability checks: a HeaderText value plus rows of
            /// name, status image, actual value and limit value.
            /// </summary>
            public class MechanicalBrakeSuitabilityValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {

                /// <summary>
                /// Resolves to the DataRows type nested in this class.
                /// </summary>
                public DataRowsBusinessObject DataRows;

                /// <summary>
                /// Registers this container under its own name and fixed identifier.
                /// </summary>
                public MechanicalBrakeSuitabilityValuesBusinessObject() : 
                        base("", "MechanicalBrakeSuitabilityValues", "MechanicalBrakeSuitabilityValues", "acfed46eac3d4e95b9576a90ea3748de", null) {
                    DataRows = new DataRowsBusinessObject();
                    // StatusIcon comes second here, unlike the utilization lists where it is last;
                    // the nested getters follow this order.
                    DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("StatusIcon", "StatusIcon", "StatusIcon", typeof(byte[]), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("ActualValue", "ActualValue", "ActualValue", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("LimitValue", "LimitValue", "LimitValue", typeof(string), null)});
                    // Registered after its four columns are declared.
                    BusinessObjects.Add(DataRows);
                }

                #region Properties
                /// <summary>
                /// Gets the value of the column with name 'HeaderText'.
                /// </summary>
                public virtual string HeaderText { 
                    get {
                        // Header text for the suitability section, read from the container.
                        return ((string)(StiReport.ChangeType(this["HeaderText"], typeof(string), true)));
                    }
                }
                #endregion

                #region BusinessObjects
                /// <summary>
                /// Suitability row type with one binary and three text properties.
                /// </summary>
                public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {

                    /// <summary>
                    /// Registers itself as DataRows with an identifier unique to the suitability
                    /// rows.
                    /// </summary>
                    public DataRowsBusinessObject() : 
                            base("", "DataRows", "DataRows", "749c1c3a7b06475f90459b9226796fd8", null) {
                    }

                    #region Properties
                    /// <summary>
                    /// Gets the value of the column with name 'Name'.
                    /// </summary>
                    public virtual string Name { 
                        get {
                            // Name of the checked item as text.
                            return ((string)(StiReport.ChangeType(this["Name"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Gets the value of the column with name 'StatusIcon'.
                    /// </summary>
                    public virtual byte[] StatusIcon { 
                        get {
                            // Status image bytes, or null when ChangeType returns null.
                            return ((byte[])(StiReport.ChangeType(this["StatusIcon"], typeof(byte[]), true)));
                        }
                    }

                    /// <summary>
                    /// Gets the value of the column with name 'ActualValue'.
                    /// </summary>
                    public virtual string ActualValue { 
                        get {
                            // Actual value of the check as text.
                            return ((string)(StiReport.ChangeType(this["ActualValue"], typeof(string), true)));
                        }
                    }

                    /// <summary>
                    /// Gets the value of the column with name 'LimitValue'.
                    /// </summary>
                    public virtual string LimitValue { 
                        get {
                            // Limit of the check as text; no comparison with ActualValue happens
                            // in this class.
                            return ((string)(StiReport.ChangeType(this["LimitValue"], typeof(string), true)));
                        }
                    }
                    #endregion
                }
                #endregion
            }
            #endregion

            #endregion
        }
    }
}
