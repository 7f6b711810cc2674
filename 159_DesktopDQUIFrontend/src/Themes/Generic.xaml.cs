namespace Desktop.DQ.UI.Frontend.Themes
{
    public partial class Generic
    {
    }
}
