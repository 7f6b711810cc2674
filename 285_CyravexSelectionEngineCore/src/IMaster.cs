namespace Cyravex.SelectionEngine.Core
{
    /// <summary>
    /// The master of a selection: the object that owns a selection's configuration and that its view (018's
    /// MasterPresenter) presents; initializers set it up at start (017's IMasterInitializer).
    /// </summary>
    public interface IMaster
    {
    }
}
