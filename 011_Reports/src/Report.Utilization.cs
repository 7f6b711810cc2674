// The rest of MotorModuleDevicePropertiesDataBusinessObject.UtilizationBusinessObject, which Report.BusinessObjects.cs declares as
// partial and which the first commit does not hold: its name, its DataList and DataRows lists with their columns and
// the typed getters. DataBand3 binds the DataRows GUID e5ea729293f147f6a4f633b14a337cf8, the Utilization list of the
// same template family in 006_Reports (FreqConvDeviceProperties), from which this part is taken.
using Stimulsoft.Report;

namespace Reports
{
    public partial class Report
    {
        public partial class MotorModuleDevicePropertiesDataBusinessObject
        {
            public partial class UtilizationBusinessObject
            {
                /// <summary>
                /// Passes an empty first argument, the name Utilization twice and a fixed GUID to
                /// the base constructor. It then builds two child business objects and adds each
                /// one to BusinessObjects only after its columns are in place, so both are complete
                /// by the time they become children.
                /// </summary>
                public UtilizationBusinessObject() :
                        base("", "Utilization", "Utilization", "733c01ade36e4b4997cf16497923fb71", null) {
                    this.DataList = new DataListBusinessObject();
                    // These five column names are the keys that the typed getters in
                    // DataListBusinessObject pass to the indexer, so renaming a column here
                    // without its getter leaves the getter reading a name that is not declared.
                    // StatusIcon is the only byte[] column; the rest are strings.
                    this.DataList.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("ActualValue", "ActualValue", "ActualValue", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("LimitValue", "LimitValue", "LimitValue", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Unit", "Unit", "Unit", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("StatusIcon", "StatusIcon", "StatusIcon", typeof(byte[]))});
                    this.BusinessObjects.Add(this.DataList);
                    // DataRows is a second, independent object that declares the same five columns
                    // again, so a column added to one list is not added to the other.
                    this.DataRows = new DataRowsBusinessObject();
                    this.DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("ActualValue", "ActualValue", "ActualValue", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("LimitValue", "LimitValue", "LimitValue", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Unit", "Unit", "Unit", typeof(string)),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("StatusIcon", "StatusIcon", "StatusIcon", typeof(byte[]))});
                    this.BusinessObjects.Add(this.DataRows);
                }

                /// <summary>
                /// Reads HeaderText from the current Utilization item by name and converts it to
                /// string with StiReport.ChangeType.
                /// </summary>
                public virtual string HeaderText { get { return ((string)(StiReport.ChangeType(this["HeaderText"], typeof(string), true))); } }

                /// <summary>
                /// This child list's getters read the five declared columns of the current item.
                /// Its name and the GUID in the constructor below are all that set it apart from
                /// DataRows, whose columns are the same.
                /// </summary>
                public class DataListBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                    public DataListBusinessObject() :
                            base("", "DataList", "DataList", "da8b0ab3f1d340ba8a08f52b0acb68a0", null) {
                    }

                    /// <summary>
                    /// Each getter looks up its column through the indexer and converts the value
                    /// with StiReport.ChangeType to the property type, so these names must match
                    /// the columns declared in the Utilization constructor.
                    /// </summary>
                    public virtual string Name { get { return ((string)(StiReport.ChangeType(this["Name"], typeof(string), true))); } }
                    public virtual string ActualValue { get { return ((string)(StiReport.ChangeType(this["ActualValue"], typeof(string), true))); } }
                    public virtual string LimitValue { get { return ((string)(StiReport.ChangeType(this["LimitValue"], typeof(string), true))); } }
                    public virtual string Unit { get { return ((string)(StiReport.ChangeType(this["Unit"], typeof(string), true))); } }
                    /// <summary>
                    /// StatusIcon is converted to byte[], holding the bytes of an image, which
                    /// matches the byte[] type of its column.
                    /// </summary>
                    public virtual byte[] StatusIcon { get { return ((byte[])(StiReport.ChangeType(this["StatusIcon"], typeof(byte[]), true))); } }
                }

                /// <summary>
                /// Has the same five getters as DataListBusinessObject; only the name DataRows and
                /// the GUID differ, so the two lists can be bound separately.
                /// </summary>
                public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                    public DataRowsBusinessObject() :
                            base("", "DataRows", "DataRows", "e5ea729293f147f6a4f633b14a337cf8", null) {
                    }

                    public virtual string Name { get { return ((string)(StiReport.ChangeType(this["Name"], typeof(string), true))); } }
                    public virtual string ActualValue { get { return ((string)(StiReport.ChangeType(this["ActualValue"], typeof(string), true))); } }
                    public virtual string LimitValue { get { return ((string)(StiReport.ChangeType(this["LimitValue"], typeof(string), true))); } }
                    public virtual string Unit { get { return ((string)(StiReport.ChangeType(this["Unit"], typeof(string), true))); } }
                    public virtual byte[] StatusIcon { get { return ((byte[])(StiReport.ChangeType(this["StatusIcon"], typeof(byte[]), true))); } }
                }
            }
        }
    }
}
