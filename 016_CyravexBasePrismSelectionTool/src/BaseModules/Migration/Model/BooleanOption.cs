namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model
{
    /// <summary>
    /// Boolscher Wert in der Migration welcher von den Anwendern angepasst werden kann
    /// </summary>
    public class BooleanOption : ValueOption<bool>
    {
        /// <inheritdoc />
        public BooleanOption(Ids id, string textId, bool value) : base(id, textId, value)
        {
        }
    }
}
