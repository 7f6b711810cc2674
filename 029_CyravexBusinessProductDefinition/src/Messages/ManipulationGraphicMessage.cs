/*
 * Message that pairs a ManipulationModes value, Default unless given, with the graphics it
 * concerns. Unlike the mode, the Graphics array can be replaced after construction.
 */
using Cyravex.Business.ProductDefinition.Model.Graphics;


namespace Cyravex.Business.ProductDefinition.Messages
{
    public class ManipulationGraphicMessage
    {
        public ManipulationGraphicMessage(ManipulationModes manipulationModes = ManipulationModes.Default, params Graphic[] graphics)
        {
            ManipulationModesAction = manipulationModes;
            Graphics = graphics;
        }

        public Graphic[] Graphics { get; set; }
        public ManipulationModes ManipulationModesAction { get; private set; }
    }
}
