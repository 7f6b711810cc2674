// The generated InitializeComponent2 and InitializeComponent3 of this report are not in the first commit: they created
// the rest of the components, styles and business objects that InitializeComponent4 places, and set their layout. The
// layout is lost; these restore the creation (InitializeComponent2) and the naming (InitializeComponent3) of the
// fields that InitializeComponent left unset.
using System.Reflection;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;

namespace Reports
{
    public partial class Report
    {
        private readonly List<FieldInfo> _createdFields = new List<FieldInfo>();

        /// <summary>Creates every component, style and business object field that is still unset.</summary>
        public void InitializeComponent2()
        {
            foreach (var field in typeof(Report).GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            {
                if (field.GetValue(this) != null || field.FieldType.IsAbstract) continue;
                if (!typeof(StiBase).IsAssignableFrom(field.FieldType) && !typeof(StiBusinessObject).IsAssignableFrom(field.FieldType)) continue;
                field.SetValue(this, Activator.CreateInstance(field.FieldType));
                _createdFields.Add(field);
            }
        }

        /// <summary>Names the created components after their fields and ties them to the report.</summary>
        public void InitializeComponent3()
        {
            foreach (var field in _createdFields)
            {
                if (field.GetValue(this) is StiBase named) named.Name = field.Name;
                if (field.GetValue(this) is StiComponent component) component.Report = this;
            }
        }
    }
}
