namespace Cyravex.SelectionEngine.Core.Configuration.Options
{
    /// <summary>
    /// An option made of other parts, which the derived option yields in <see cref="ResolveParts" />; they are
    /// resolved once, on first use, and disposed with the composite.
    /// </summary>
    public abstract class CompositeOption : ConfigurationPart
    {
        private List<IConfigurationPart> _parts;

        protected CompositeOption(string textId = "") : base(textId)
        {
        }

        public IReadOnlyList<IConfigurationPart> Parts => _parts ??= ResolveParts().ToList();

        protected abstract IEnumerable<IConfigurationPart> ResolveParts();

        protected override void Dispose(bool disposing)
        {
            if (disposing && _parts != null)
            {
                foreach (var part in _parts)
                {
                    part.Dispose();
                }
            }

            base.Dispose(disposing);
        }
    }
}
