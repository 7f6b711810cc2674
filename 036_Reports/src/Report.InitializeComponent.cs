// The generated InitializeComponent of this report is not in the first commit: it created the components, styles and
// business objects of the report and set their layout. The rest (InitializeComponent2) is in the first commit and runs after it.
// The layout is lost; this restores the creation, so that the code that uses the fields finds them.
using System.Reflection;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;

namespace Reports
{
    public partial class Report
    {
        private void InitializeComponent()
        {
            this.CreateComponents();
            this.InitializeComponent2();
        }

        /// <summary>Creates every component, style and business object field of the report that is still unset,
        /// named after its field.</summary>
        private void CreateComponents()
        {
            foreach (var field in typeof(Report).GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            {
                if (field.GetValue(this) != null || field.FieldType.IsAbstract) continue;
                if (!typeof(StiBase).IsAssignableFrom(field.FieldType) && !typeof(StiBusinessObject).IsAssignableFrom(field.FieldType)) continue;
                var value = Activator.CreateInstance(field.FieldType);
                if (value is StiBase named) named.Name = field.Name;
                if (value is StiComponent component) component.Report = this;
                field.SetValue(this, value);
            }
        }
    }
}
