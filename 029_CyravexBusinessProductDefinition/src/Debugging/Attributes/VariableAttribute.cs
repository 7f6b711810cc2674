/*
 * Marks a property, at most once, with an optional product level and an optional operand region.
 * Each constructor sets only the values it receives, so an omitted one stays null, and the private
 * setters keep both fixed after construction.
 */
using Cyravex.Business.ProductDefinition.Model;

namespace Cyravex.Business.ProductDefinition.Debugging.Attributes
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class VariableAttribute : Attribute
    {
        public VariableAttribute()
        {
        }

        public VariableAttribute(ProductLevels productLevel)
        {
            ProductLevel = productLevel;
        }

        public VariableAttribute(OperandRegions operandRegion)
        {
            OperandRegion = operandRegion;
        }

        public VariableAttribute(ProductLevels productLevel, OperandRegions operandRegion)
        {
            ProductLevel = productLevel;
            OperandRegion = operandRegion;
        }

        public OperandRegions? OperandRegion { get; private set; }
        public ProductLevels? ProductLevel { get; private set; }
    }
}
