/*
 * Defines, for the Stimulsoft report engine, a nested data schema: a Table business object holding
 * a HeaderText value and two child business objects, Headers and Rows. The Table constructor
 * creates both children, fills their column lists and adds them to its BusinessObjects collection,
 * so the whole tree exists as soon as a Table is built. Every typed property reads its value by
 * column name through the base indexer and passes it through StiReport.ChangeType. The quoted
 * names in the accessors and in the column arrays are therefore the only link between a property
 * and its data.
 */
#region StiReport Designer generated code - do not modify
#region Usings
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using System.ComponentModel;
using System.Collections.Generic;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
#endregion

namespace Reports
{
    /// <summary>
    /// Represents the class contains the code of the report.
    /// </summary>
    public partial class Report : Stimulsoft.Report.StiReport
    {
        #region DataSources
        #region ControlUnitDataBusinessObject
        public partial class ControlUnitDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
        {
            #region Tables

            #region TableBusinessObject
            public partial class TableBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                #region Properties
                /// <summary>
                /// Unlike the other accessors, this name is not among the columns the constructor
                /// registers for Headers or Rows, so it belongs to the Table object itself.
                /// </summary>
                public virtual string HeaderText
                {
                    get
                    {
                        // Reads the value stored under "HeaderText", converts it with
                        // StiReport.ChangeType to string, then casts the result.
                        return (string)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true);
                    }
                }
                #endregion

                #region BusinessObjects

                #region HeadersBusinessObject
                /// <summary>
                /// Describes the header line of the table: ten text fields, registered as columns
                /// by the Table constructor.
                /// </summary>
                public class HeadersBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    #region Constructor
                    /// <summary>
                    /// Passes an empty first argument, the name "Headers" twice and a fixed
                    /// identifier string to the StiBusinessObject base constructor.
                    /// </summary>
                    public HeadersBusinessObject() : 
                            base("", "Headers", "Headers", "90dced1362eb4dc29815fb083e0493fa")
                    {
                    }
                    #endregion

                    #region Properties
                    /// <summary>
                    /// The quoted key must match the column name "Numbering" registered in the
                    /// Table constructor, or the indexer lookup will not reach this column's data.
                    /// </summary>
                    public virtual string Numbering
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["Numbering"], typeof(string), true);
                        }
                    }
                    /// <summary>
                    /// Same lookup-and-convert pattern as the other accessors, here for the "From"
                    /// column.
                    /// </summary>
                    public virtual string From
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["From"], typeof(string), true);
                        }
                    }
                    public virtual string FromPort
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["FromPort"], typeof(string), true);
                        }
                    }
                    /// <summary>
                    /// "To" and "ToPort" mirror "From" and "FromPort" and use the same pattern.
                    /// </summary>
                    public virtual string To
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["To"], typeof(string), true);
                        }
                    }
                    public virtual string ToPort
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["ToPort"], typeof(string), true);
                        }
                    }
                    /// <summary>
                    /// The property name, the indexer key and the registered column name are all
                    /// spelled "Lenght"; renaming only one of them breaks the link.
                    /// </summary>
                    public virtual string Lenght
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["Lenght"], typeof(string), true);
                        }
                    }
                    public virtual string RecommendedLenght
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["RecommendedLenght"], typeof(string), true);
                        }
                    }
                    /// <summary>
                    /// Holds the column header text for the comment field, read from "Comment".
                    /// </summary>
                    public virtual string Comment
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["Comment"], typeof(string), true);
                        }
                    }
                    /// <summary>
                    /// In Headers, Status is a string column, whereas Rows has a byte[] StatusIcon
                    /// column in its place.
                    /// </summary>
                    public virtual string Status
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["Status"], typeof(string), true);
                        }
                    }
                    /// <summary>
                    /// Title exists only on Headers; Rows has no matching column or property.
                    /// </summary>
                    public virtual string Title
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["Title"], typeof(string), true);
                        }
                    }
                    #endregion
                }
                #endregion

                #region RowsBusinessObject
                /// <summary>
                /// Describes one data line of the table: eight text fields plus one binary field,
                /// nine columns in total, registered by the Table constructor.
                /// </summary>
                public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    #region Constructor
                    /// <summary>
                    /// Same base-constructor pattern as Headers, with the name "Rows" and its own
                    /// identifier string.
                    /// </summary>
                    public RowsBusinessObject() : 
                            base("", "Rows", "Rows", "45004cd0891b46f7aaf328fa8144fd7c")
                    {
                    }
                    #endregion

                    #region Properties
                    /// <summary>
                    /// Rows repeats the first eight field names of Headers, so the same name can be
                    /// used in both objects.
                    /// </summary>
                    public virtual string Numbering
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["Numbering"], typeof(string), true);
                        }
                    }
                    public virtual string From
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["From"], typeof(string), true);
                        }
                    }
                    public virtual string FromPort
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["FromPort"], typeof(string), true);
                        }
                    }
                    public virtual string To
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["To"], typeof(string), true);
                        }
                    }
                    public virtual string ToPort
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["ToPort"], typeof(string), true);
                        }
                    }
                    public virtual string Lenght
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["Lenght"], typeof(string), true);
                        }
                    }
                    public virtual string RecommendedLenght
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["RecommendedLenght"], typeof(string), true);
                        }
                    }
                    public virtual string Comment
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["Comment"], typeof(string), true);
                        }
                    }
                    /// <summary>
                    /// The one non-string field in this file: the value under "StatusIcon" is
                    /// converted with StiReport.ChangeType to byte[] and cast to byte[].
                    /// </summary>
                    public virtual byte[] StatusIcon
                    {
                        get
                        {
                            // If the stored value cannot be cast to byte[] after conversion, the
                            // cast throws, so the data behind this column has to be binary.
                            return (byte[])Stimulsoft.Report.StiReport.ChangeType(this["StatusIcon"], typeof(byte[]), true);
                        }
                    }
                    #endregion
                }
                #endregion

                #endregion

                #region Constructor
                /// <summary>
                /// Passes an empty first argument, the name "Table" twice and a fixed identifier
                /// string to the base, then builds the two child objects in order: Headers first,
                /// then Rows.
                /// </summary>
                public TableBusinessObject() : 
                        base("", "Table", "Table", "0a20da523823470b90619496f2dbc692")
                {
                    // Each Table instance gets its own new Headers object.
                    Headers = new Report.ControlUnitDataBusinessObject.TableBusinessObject.HeadersBusinessObject();
                    // Registers the ten string columns in the same order as the Headers
                    // properties; each column repeats its name three times and declares the string
                    // type.
                    Headers.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Numbering", "Numbering", "Numbering", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("From", "From", "From", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("FromPort", "FromPort", "FromPort", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("To", "To", "To", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("ToPort", "ToPort", "ToPort", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Lenght", "Lenght", "Lenght", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("RecommendedLenght", "RecommendedLenght", "RecommendedLenght", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Comment", "Comment", "Comment", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Status", "Status", "Status", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Title", "Title", "Title", typeof(string))});
                    // Adds Headers to this Table's BusinessObjects collection, after its columns
                    // are filled, so the object is added with its full column list.
                    this.BusinessObjects.Add(Headers);
                    // Rows is built in the same way as Headers.
                    Rows = new Report.ControlUnitDataBusinessObject.TableBusinessObject.RowsBusinessObject();
                    // Registers nine columns: eight strings matching Headers and a final
                    // StatusIcon column typed byte[], which must agree with the cast in the
                    // StatusIcon accessor.
                    Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Numbering", "Numbering", "Numbering", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("From", "From", "From", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("FromPort", "FromPort", "FromPort", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("To", "To", "To", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("ToPort", "ToPort", "ToPort", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Lenght", "Lenght", "Lenght", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("RecommendedLenght", "RecommendedLenght", "RecommendedLenght", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Comment", "Comment", "Comment", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("StatusIcon", "StatusIcon", "StatusIcon", typeof(byte[]))});
                    // Adds Rows after Headers, so the BusinessObjects collection holds Headers
                    // first and Rows second.
                    this.BusinessObjects.Add(Rows);
                }
                #endregion
            }
            #endregion
            #endregion
        }
        #endregion
        #endregion
    }
}
#endregion
