/*
 * Holds a rectangle's position, size and rotation as doubles, where NaN in X, Y, Width or Height
 * means not set. The overlap tests compare the edges of two transforms. Rotate, Scale and
 * Translate add another transform's values in place and return this for chaining; Scale and
 * Translate first turn a NaN size or position into 0. The Rotation setter folds any finite angle
 * into the range from 0 up to, but not including, 360.
 */
using System;

namespace Cyravex.Business.SelectionTool.Model.ValueObjects
{
    public class Transform
    {
        #region fields

        private double _rotation;

        #endregion fields

        #region construction and destruction

        public Transform()
        {
        }

        /// <summary>
        /// A transform built from a point alone has NaN width and height.
        /// </summary>
        public Transform(double x, double y, double width = double.NaN, double height = double.NaN)
        {
            X = x;
            Y = y;

            Width  = width;
            Height = height;
        }

        public Transform(Transform transform)
        {
            X = transform.X;
            Y = transform.Y;

            Width  = transform.Width;
            Height = transform.Height;

            // Copied through the setter, and the value is already normalized.
            Rotation = transform.Rotation;
        }

        #endregion construction and destruction

        #region properties

        public double Height { get; set; } = double.NaN;

        public double Rotation
        {
            get => _rotation;
            set
            {
                if (value == _rotation)
                {
                    return;
                }

                // For 370 the result is 370 - floor(1.03) * 360 = 10, and for -30 it is -30 - (-1)
                // * 360 = 330.
                _rotation = value - Math.Floor(value / 360.0d) * 360.0d;
            }
        }

        public double Width { get; set; } = double.NaN;

        public double X { get; set; } = double.NaN;

        public double Y { get; set; } = double.NaN;

        #endregion properties

        #region methods

        public bool OverlapsHorizontally(Transform otherTransform)
        {
            // Edges that only touch do not overlap, since other.X == X + Width gives false. If any
            // operand is NaN, both comparisons are false, so the result is true.
            return !(otherTransform.X >= X + Width) && !(otherTransform.X + otherTransform.Width <= X);
        }

        public bool OverlapsVertically(Transform otherTransform)
        {
            return !(otherTransform.Y >= Y + Height) && !(otherTransform.Y + otherTransform.Height <= Y);
        }

        public bool OverlapsWith(Transform otherTransform)
        {
            return OverlapsHorizontally(otherTransform) && OverlapsVertically(otherTransform);
        }

        public Transform Rotate(Transform deltaRotation)
        {
            // A NaN delta is skipped so it cannot spread into the rotation.
            if (!double.IsNaN(deltaRotation.Rotation))
            {
                Rotation += deltaRotation.Rotation;
            }

            return this;
        }

        public Transform Scale(Transform deltaScale)
        {
            // A NaN size is replaced by 0 so that adding a delta yields a number; a size of NaN
            // and a delta of 5 become 5.
            if (double.IsNaN(Height))
            {
                Height = 0.0d;
            }

            if (double.IsNaN(Width))
            {
                Width = 0.0d;
            }

            Height += deltaScale.Height;
            Width  += deltaScale.Width;

            return this;
        }

        public Transform Translate(Transform deltaTranslation)
        {
            // Same NaN-to-0 step as in Scale, here for the position.
            if (double.IsNaN(X))
            {
                X = 0.0d;
            }

            if (double.IsNaN(Y))
            {
                Y = 0.0d;
            }

            X += deltaTranslation.X;
            Y += deltaTranslation.Y;

            return this;
        }

        #endregion methods
    }
}
