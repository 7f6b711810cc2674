/*
 * Where ILoadSave works: UserSelection, Cloud or Local; UserSelection is the default value 0.
 */
namespace Cyravex.Base.Prism.SelectionTool.LoadSave
{
    public enum TargetPlatform
    {
        UserSelection,
        Cloud,
        Local
    }
}
