/*
 * Renders a rating as a row of icon slots whose filled state follows the ratio of Current to
 * Maximum. Changing Current, Maximum or RatingCount rebuilds the whole Ratings list, with
 * RatingCount items and the first ones marked filled. The two icon templates are only stored here
 * and play no part in the count. The callbacks run only on a change, so Ratings stays null while
 * all three values keep their defaults.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Base.Windows.SelectionTool.Controls.Rating
{
    public class Rating : System.Windows.Controls.Control
    {
        public static readonly DependencyProperty CurrentProperty = DependencyProperty.RegisterAttached("Current", typeof(int), typeof(Rating), new PropertyMetadata(0, OnCurrentChanged));
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.RegisterAttached("Maximum", typeof(int), typeof(Rating), new PropertyMetadata(1, OnMaximumChanged));
        public static readonly DependencyProperty RatingCountProperty = DependencyProperty.RegisterAttached("RatingCount", typeof(int), typeof(Rating), new PropertyMetadata(5, OnRatingCountChanged));
        public static readonly DependencyProperty RatingIconFillTemplateProperty = DependencyProperty.RegisterAttached("RatingIconFillTemplate", typeof(ControlTemplate), typeof(Rating), new PropertyMetadata(null));
        public static readonly DependencyProperty RatingIconUnfillTemplateProperty = DependencyProperty.RegisterAttached("RatingIconUnfillTemplate", typeof(ControlTemplate), typeof(Rating), new PropertyMetadata(null));
        public static readonly DependencyProperty RatingsProperty = DependencyProperty.RegisterAttached("Ratings", typeof(IEnumerable<RatingItem>), typeof(Rating), new PropertyMetadata(null));

        static Rating()
        {
            // Makes the control look up its default style under the Rating type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Rating), new FrameworkPropertyMetadata(typeof(Rating)));
        }

        public int Current
        {
            get => (int)GetValue(CurrentProperty);
            set => SetValue(CurrentProperty, value);
        }

        public int Maximum
        {
            get => (int)GetValue(MaximumProperty);
            set => SetValue(MaximumProperty, value);
        }

        public int RatingCount
        {
            get => (int)GetValue(RatingCountProperty);
            set => SetValue(RatingCountProperty, value);
        }

        public ControlTemplate RatingIconFillTemplate
        {
            get => (ControlTemplate)GetValue(RatingIconFillTemplateProperty);
            set => SetValue(RatingIconFillTemplateProperty, value);
        }

        public ControlTemplate RatingIconUnfillTemplate
        {
            get => (ControlTemplate)GetValue(RatingIconUnfillTemplateProperty);
            set => SetValue(RatingIconUnfillTemplateProperty, value);
        }

        public IEnumerable<RatingItem> Ratings
        {
            get => (IEnumerable<RatingItem>)GetValue(RatingsProperty);
            set => SetValue(RatingsProperty, value);
        }

        private static void OnCurrentChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            UpdateRating(dependencyObject);
        }

        private static void OnMaximumChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            UpdateRating(dependencyObject);
        }

        private static void OnRatingCountChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            UpdateRating(dependencyObject);
        }

        private static void UpdateRating(DependencyObject dependencyObject)
        {
            if (!(dependencyObject is Rating rating))
            {
                return;
            }
            // This is double division, so 3 of 10 gives 0.3. A Maximum of 0 gives infinity or NaN,
            // which makes the conversion below throw an OverflowException.
            double share = (double)rating.Current / rating.Maximum;
            // With a RatingCount of 0 this is infinity, so every share divides to 0 and the list
            // comes out empty.
            double sharePerIcon = 1.0 / rating.RatingCount;
            // Shares below 0.05 show no icon; otherwise the count rounds up. For example, 0.3 /
            // 0.2 = 1.5 gives 2 of 5 filled, 1 of 100 gives 0, and 5 of 100 gives 1.
            int filledCount = share < 0.05 ? 0 : System.Convert.ToInt32(System.Math.Ceiling(share / sharePerIcon));
            List<RatingItem> ratingItemList = new List<RatingItem>();
            // A share above 1 yields more than RatingCount, but the loop stops at RatingCount, so
            // all slots end up filled.
            for (int index = 0; index < rating.RatingCount; ++index)
            {
                ratingItemList.Add(index >= filledCount ? new RatingItem() : new RatingItem()
                {
                    IsFilled = true
                });
            }
            // A new list is assigned each time, so the property change is raised even when the
            // contents are the same.
            rating.Ratings = ratingItemList;
        }
    }
}
