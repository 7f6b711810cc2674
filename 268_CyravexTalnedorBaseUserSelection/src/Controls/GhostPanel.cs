/*
 * A WrapPanel that lays children out in fixed ItemWidth by ItemHeight cells, left to right. The
 * first row starts one cell in, so its leftmost cell stays empty. MeasureOverride and
 * ArrangeOverride walk the same wrapping rule, so the measured height matches the arranged one.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Controls;

public class GhostPanel : WrapPanel
{
    protected override Size ArrangeOverride(Size finalSize)
    {
        // Starting x at ItemWidth leaves the first cell free. With ItemWidth 100, ItemHeight 50
        // and a width of 250, the first child goes to (100,0), the second wraps to (0,50) and the
        // third goes to (100,50), giving a height of 100.
        double x = ItemWidth;
        double y = 0;
        double height = ItemHeight;
        foreach (FrameworkElement current in base.InternalChildren)
        {
            if (x + ItemWidth > finalSize.Width)
            {
                if (x > 0.0)
                {
                    x = 0.0;
                    // The next row starts at the running height, which is the bottom of the rows
                    // placed so far.
                    y = height;
                    current.Arrange(new Rect(new Point(x, y), current.DesiredSize));
                    x += ItemWidth;
                }
                else
                {
                    current.Arrange(new Rect(new Point(x, y), current.DesiredSize));
                    x += ItemWidth;
                }
            }
            else
            {
                current.Arrange(new Rect(new Point(x, y), current.DesiredSize));
                x += ItemWidth;
            }

            height = Math.Max(height, y + ItemHeight);
        }
        
        return new Size(finalSize.Width, height);
    }

    protected override Size MeasureOverride(Size constraint)
    {
        double x = ItemWidth;
        double y = 0;
        double height = ItemHeight;
        double width = ItemWidth;
        var neededSize = new Size(ItemWidth, ItemHeight);

        foreach (FrameworkElement current in base.InternalChildren)
        {
            // Each child is measured against a single cell's size, the same size every child is
            // given.
            current.Measure(neededSize);
        }
        
        foreach (FrameworkElement current in base.InternalChildren)
        {
            if (x + ItemWidth > constraint.Width)
            {
                if (x > 0.0)
                {
                    x = 0.0;
                    y = height;
                    x += ItemWidth;
                }
                else
                {
                    x += ItemWidth;
                }
            }
            else
            {
                x += ItemWidth;
            }

            height = Math.Max(height, y + ItemHeight);
            width = Math.Max(width, x + ItemWidth);
        }

        // The reported width is clamped to the available width, but the height is not, so a long
        // list grows downward. With no children the result is one cell.
        if (width > constraint.Width)
        {
            return new Size(constraint.Width, height);
        }

        return new Size(width, height);
    }
}
