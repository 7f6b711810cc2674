// The generated InitializeComponent of this report is not in the first commit: it created the components, styles and
// business objects of the report and set their layout. No part of it is in the first commit, so this also registers the pages and business objects.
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
            this.RegisterPagesAndBusinessObjects();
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

        /// <summary>Registers the report's pages and its business objects in the dictionary, the last step of the
        /// generated InitializeComponent.</summary>
        private void RegisterPagesAndBusinessObjects()
        {
            foreach (var field in typeof(Report).GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            {
                if (field.GetValue(this) is StiPage page) this.Pages.Add(page);
                else if (field.GetValue(this) is StiBusinessObject businessObject) this.Dictionary.BusinessObjects.Add(businessObject);
            }
        }
    }
}
