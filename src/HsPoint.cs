/*
 * Immutable 2D point whose equality snaps each coordinate to a 1e-7 grid, so drawing coordinates
 * that differ only by floating-point noise match as vertices.
 */
using System;

namespace HsPolygonSegmentsDetail
{
    public readonly struct HsPoint : IEquatable<HsPoint>
    {
        public double X { get; }
        public double Y { get; }

        public HsPoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        private const double eps = 1e-7;

        /// <summary>
        /// Floors to the cell index, e.g. 0.30000001 and 0.30000004 both give 3000000 and compare
        /// equal.
        /// </summary>
        private static long Q(double v) => (long)Math.Floor(v / eps);

        public bool Equals(HsPoint other) => Q(X) == Q(other.X) && Q(Y) == Q(other.Y);

        public override bool Equals(object obj) => obj is HsPoint p && Equals(p);
        public static bool operator ==(HsPoint a, HsPoint b) => a.Equals(b);
        public static bool operator !=(HsPoint a, HsPoint b) => !a.Equals(b);

        public override string ToString() => $"({X:F6}, {Y:F6})";
    }
}
