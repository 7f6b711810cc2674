using System.Data;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model.Options;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model
{
    /// <summary>
    /// Fabrik zum Anlegen von Optionen und Optionengruppen
    /// </summary>
    public class MigrationFactory
    {
        /// <summary>
        /// Erstellt eine Boolsche Option
        /// </summary>
        public static BooleanOption CreateBooleanOption(Ids id, string textId, bool value)
        {
            // The factory methods only forward to constructors, so instances get no registration
            // or other setup here.
            return new BooleanOption(id, textId, value);
        }

        /// <summary>
        /// Erstellt eine Feature Vergleichsoption aus der übergebenen Tabelle.
        /// </summary>
        public static FeatureCompareOption CreateFeatureCompareOption(Ids id, string textId, DataTable compareDataTable)
        {
            // The table is handed over as is, so later changes to it are visible to the option.
            return new FeatureCompareOption(id, textId, compareDataTable);
        }

        /// <summary>
        /// Erstellt eine <see cref="HeaderOptionGroup"/>
        /// </summary>
        public static HeaderOptionGroup CreateHeaderOptionGroup(Ids id, string textId)
        {
            return new HeaderOptionGroup(id, textId);
        }

        /// <summary>
        /// Erstellt eine IntegerOption.
        /// :param value Der initiale Wert.
        /// :param minValue Optional der kleinste Wert.
        /// :param maxValue Optional der größte Wert.
        /// </summary>
        public static IntegerOption CreateIntegerOption(
                Ids id,
                string textId,
                int? value = null,
                int minValue = int.MinValue,
                int maxValue = int.MaxValue)
        {
            // The min and max arguments are swapped into the constructor's own order of min, max,
            // value.
            return new IntegerOption(id, textId, minValue, maxValue, value);
        }

        /// <summary>
        /// Erstellt eine Optionengruppe ohne Formatierung
        /// </summary>
        public static OptionGroup CreateOptionGroup(Ids id, string textId)
        {
            return new OptionGroup(id, textId);
        }

        /// <summary>
        /// Erstellt eine schreibgeschützte Text Option
        /// </summary>
        public static TextOption CreateReadOnlyTextOption(Ids id, string textId, string value)
        {
            // The trailing true makes the option read-only; CreateTextOption below leaves that
            // flag out.
            return new TextOption(id, textId, value, true);
        }

        /// <summary>
        /// Erstellt eine SelectionOption
        /// </summary>
        public static ISelectionOption CreateSelectionOption(
                Ids id,
                string textId,
                string descriptionTextId = null)
        {
            // descriptionTextId is optional and is passed on as null when omitted.
            return new SelectionOption(id, textId, descriptionTextId);
        }

        /// <summary>
        /// Erstellt eine SingleSelectionListOption
        /// </summary>
        public static SingleSelectionListOption CreateSingleSelectionListOption(Ids id, string textId)
        {
            // The list starts empty; callers add values and decide which one is preselected.
            return new SingleSelectionListOption(id, textId);
        }

        /// <summary>
        /// Erstellt eine Text Option
        /// </summary>
        public static TextOption CreateTextOption(Ids id, string textId, string value)
        {
            return new TextOption(id, textId, value);
        }

        /// <summary>
        /// Erstellt eine <see cref="ValueOption{T}"/>.
        /// </summary>
        public static ValueOption<T> CreateValueOption<T>(
                Ids id,
                string textId,
                T value)
        {
            return new ValueOption<T>(id, textId, value);
        }

        /// <summary>
        /// Erstellt eine <see cref="ValuesOption{T}"/>.
        /// </summary>
        public static ValuesOption<T> CreateValuesOption<T>(Ids id, string textId)
        {
            return new ValuesOption<T>(id, textId);
        }
    }
}
