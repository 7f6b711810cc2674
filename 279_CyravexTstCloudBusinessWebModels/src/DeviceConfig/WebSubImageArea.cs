/*
 * Describes a rectangular area of a device image tied to a rack slot. It holds the area's
 * position, its nominal and rendered sizes, an image source, and nested areas of the same type,
 * forming a tree.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Cyravex.TstCloud.Business.Web.Models.DeviceConfig
{
    [DataContract]
    public class WebSubImageArea
    {
        /// <summary>
        /// Gets or sets the position of the slot in the rack.
        /// </summary>
        [DataMember(Name = "slotPositionInRack")]
        public int SlotPositionInRack { get; set; }

        [DataMember(Name = "slotId")]
        public string SlotId { get; set; }

        [DataMember(Name = "x")]
        public double X { get; set; }

        [DataMember(Name = "y")]
        public double Y { get; set; }

        [DataMember(Name = "width")]
        public double Width { get; set; }

        /// <summary>
        /// Stored separately from Width; nothing here derives one from the other.
        /// </summary>
        [DataMember(Name = "renderedWidth")]
        public double RenderedWidth { get; set; }

        [DataMember(Name = "height")]
        public double Height { get; set; }

        [DataMember(Name = "renderedHeight")]
        public double RenderedHeight { get; set; }

        [DataMember(Name = "source")]
        public string Source { get; set; }

        /// <summary>
        /// Not initialized, so an area without nested areas may carry null rather than an empty
        /// list.
        /// </summary>
        [DataMember(Name = "subImageAreas")]
        public List<WebSubImageArea> SubImageAreas { get; set; }
    }
}
