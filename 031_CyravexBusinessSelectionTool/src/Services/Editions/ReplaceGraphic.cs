namespace Cyravex.Business.SelectionTool.Services.Editions
{
	using System;

	/// <summary>
	/// DTO for graphic replace information.
	/// </summary>
	public class ReplaceGraphic
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ReplaceGraphic" /> class.
		/// </summary>
		/// <param name="graphicTextId">The TextID of the graphic whose image in Common Package is supposed to be changed.</param>
		/// <param name="changedGraphicFileName">The changed Common Package image's file name.</param>
		public ReplaceGraphic(string graphicTextId, string changedGraphicFileName)
		{
			GraphicTextId = graphicTextId;
			ChangedGraphicFileName = changedGraphicFileName;
		}
	
		/// <summary>
		/// Gets or sets the changed Common Package image's file name.
		/// </summary>
		public string ChangedGraphicFileName { get; set; }

		/// <summary>
		/// Gets or sets the textId of the graphic whose image in Common Package is supposed to be changed.
		/// </summary>
		public string GraphicTextId { get; set; }
		/// <inheritdoc />
		protected bool Equals(ReplaceGraphic other)
		{
			// File names compare ordinally and case-sensitively, so names differing only in letter
			// case count as different replacements.
			return string.Equals(ChangedGraphicFileName, other.ChangedGraphicFileName) && string.Equals(GraphicTextId, other.GraphicTextId);
		}

		/// <inheritdoc />
		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != GetType()) return false;
			return Equals((ReplaceGraphic)obj);
		}

		/// <inheritdoc />
		public override int GetHashCode()
		{
			// Unchecked lets the multiplication wrap instead of throwing under a checked build.
			unchecked
			{
				// Multiplying by 397 makes the order of the two fields matter, and a null field
				// counts as 0. Both properties are settable, so changing one alters the hash while
				// the object sits in a hash set.
				return ((ChangedGraphicFileName != null ? ChangedGraphicFileName.GetHashCode() : 0) * 397) ^ (GraphicTextId != null ? GraphicTextId.GetHashCode() : 0);
			}
		}
	}
}
