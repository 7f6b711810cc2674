namespace Cyravex.Business.SelectionTool.TstEcad
{
    public enum OutputType
    {
        /// <summary>
        /// Default value of the enum, so an unset output type reads as Undefined.
        /// </summary>
        Undefined,
        QuadatoPageMacro,

        // Members that 016 uses (another version of this enum); added after the existing ones.
        TIA
    }
}
