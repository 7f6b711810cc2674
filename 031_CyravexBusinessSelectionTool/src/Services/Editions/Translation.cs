namespace Cyravex.Business.SelectionTool.Services.Editions
{
	/// <summary>
	/// DTO for translation information.
	/// </summary>
	public class Translation
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Translation" /> class.
		/// </summary>
		/// <param name="textId">The textId of the text to translate in the Common Package.</param>
		/// <param name="language">The language of this text translation's target language.</param>
		/// <param name="textValue">The translated text.</param>
		public Translation(string textId, string language, string textValue)
		{
			TextId = textId;
			Language = language;
			TextValue = textValue;
		}

		/// <summary>
		/// Gets or sets the language of this text translation's target language.
		/// </summary>
		public string Language { get; set; }

		/// <summary>
		/// Gets or sets the textId of the text to translate in the Common Package.
		/// </summary>
		public string TextId { get; set; }

		/// <summary>
		/// Gets or sets the translated text.
		/// </summary>
		public string TextValue { get; set; }
		
		/// <inheritdoc />
		protected bool Equals(Translation other)
		{
			// All three fields must match, so two texts with the same TextId and Language but
			// different wording are distinct items.
			return string.Equals(TextId, other.TextId) && string.Equals(Language, other.Language) && string.Equals(TextValue, other.TextValue);
		}

		/// <inheritdoc />
		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != GetType()) return false;
			return Equals((Translation)obj);
		}

		/// <inheritdoc />
		public override int GetHashCode()
		{
			// Unchecked lets the multiplications wrap instead of throwing under a checked build.
			unchecked
			{
				// Each earlier result is multiplied by 397 before the next field is mixed in, so
				// swapping values between fields usually gives a different hash. Null fields count
				// as 0.
				return (((TextId != null ? TextId.GetHashCode() : 0) * 397) ^ (Language != null ? Language.GetHashCode() : 0)) * 397 ^ (TextValue != null ? TextValue.GetHashCode() : 0);
			}
		}
	}
}
