/*
 * Marks whether one icon slot in a Rating row is drawn filled.
 */
namespace Cyravex.Base.Windows.SelectionTool.Controls.Rating
{
    public class RatingItem
    {
        public bool IsFilled { get; set; }
    }
}
