/*
 * Value objects for printing potential distribution: each PotentialObject pairs a graphic's bytes
 * with a slot name, and PotentialPrintObject collects these pairs along with an identifying text.
 */
namespace Cyravex.SelectionTool.Product.PotentialDistribution.Printing.ValueObjects
{
    using Base.Prism.SelectionTool.Printing.Utility;
    using System.Collections.Generic;

    public class PotentialObject
    {
        public PotentialObject(byte[] graphicByteArray, string slot)
        {
            GraphicByteArray = graphicByteArray;
            Slot = slot;
        }

        public byte[] GraphicByteArray { get; set; }
        public string Slot { get; set; }
    }

    public class PotentialPrintObject : PrintObjectWithSiemensHeader
    {
        public string IdentifiableText { get; set; }

        /// <summary>
        /// Starts as an empty list, so AddGraphic can be called right away without any setup.
        /// </summary>
        public IList<PotentialObject> Graphics { get; set; } = new List<PotentialObject>();

        #region public

        /// <summary>
        /// Appends in call order, so graphics keep the order in which slots were added.
        /// </summary>
        public void AddGraphic(byte[] graphicBytes,string slot)
        {
            Graphics.Add(new PotentialObject(graphicBytes, slot));
        }

        #endregion
    }
}
