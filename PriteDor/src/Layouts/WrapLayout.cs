using System;
using Xamarin.Forms;

namespace PriteDor.Layouts
{
    /// <summary>
    /// Lays its children out in rows, left to right, and starts a new row where one is full.
    /// </summary>
    public class WrapLayout : Layout<View>
    {
        public double Spacing { get; set; } = 10;

        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            Size size = Arrange(widthConstraint, null);
            return new SizeRequest(size);
        }

        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            Arrange(width, new Point(x, y));
        }

        /// <summary>
        /// Places the children in rows within the width (at the origin, if one is given) and
        /// returns the size taken.
        /// </summary>
        private Size Arrange(double width, Point? origin)
        {
            double left = 0, top = 0, rowHeight = 0, widest = 0;
            foreach (View child in Children)
            {
                if (!child.IsVisible)
                    continue;
                Size size = child.Measure(width, double.PositiveInfinity).Request;
                if (left > 0 && left + size.Width > width)
                {
                    left = 0;
                    top += rowHeight + Spacing;
                    rowHeight = 0;
                }
                if (origin.HasValue)
                    LayoutChildIntoBoundingRegion(child, new Rectangle(origin.Value.X + left, origin.Value.Y + top, size.Width, size.Height));
                left += size.Width + Spacing;
                rowHeight = Math.Max(rowHeight, size.Height);
                widest = Math.Max(widest, left - Spacing);
            }
            return new Size(widest, top + rowHeight);
        }
    }
}
