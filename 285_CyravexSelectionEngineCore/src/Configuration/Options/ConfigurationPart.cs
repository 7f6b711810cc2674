namespace Cyravex.SelectionEngine.Core.Configuration.Options
{
    /// <summary>
    /// Common base of the options: a new <see cref="Guid" /> per part, its caption text id and the dispose pattern.
    /// </summary>
    public abstract class ConfigurationPart : IConfigurationPart
    {
        protected ConfigurationPart(string textId)
        {
            TextId = textId ?? string.Empty;
        }

        public Guid Guid { get; } = Guid.NewGuid();

        public string TextId { get; }

        protected bool IsDisposed { get; private set; }

        public void Dispose()
        {
            if (IsDisposed)
            {
                return;
            }

            Dispose(true);
            IsDisposed = true;
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
