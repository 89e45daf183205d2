/*
 * Pairs a 3D point with a distance value in two settable properties.
 */
using Teigha.Geometry;

namespace Parcels.classes
{
    public class PointDistance
    {
        public Point3d Point { get; set; }
        public double Distance { get; set; }
        public PointDistance() { }
    }
}
