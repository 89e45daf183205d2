using Teigha.DatabaseServices;
using Teigha.Geometry;
using System.Collections.Generic;

namespace Parcels.classes
{
    /// <summary>
    /// Plain data holder with no validation, so any mix of fields can be set whatever EntityName
    /// says.
    /// </summary>
    public class AcEntity
    {
        public string EntityName { get; set; }          // Entity type ("POLYLINE", "LINE", etc.)
        /// <summary>
        /// Being a struct, this stays ObjectId.Null for an entity never read from a drawing.
        /// </summary>
        public ObjectId ObjectId { get; set; }          // Drawing entity ID

        public bool PlineIsClosed { get; set; }                         // True if the polyline is closed

        public double Area { get; set; }
        public double Lenght { get; set; }

        /// <summary>
        /// Both lists start empty, so callers can add or iterate without a null check; nothing here
        /// keeps their counts in step.
        /// </summary>
        public List<Point3d> Vertex { get; set; } = new List<Point3d>(); // List of vertex points
        public List<double> Bulges { get; set; } = new List<double>();   // List of bulge factors for arcs

        public Point3d InsertionPoint { get; set; }                      // Placement point
        public string TextString { get; set; }                           // Text content for text entities

        public Point3d StartPoint { get; set; }                          // Start point for lines
        public Point3d EndPoint { get; set; }                            // End point for lines

        public Point3d Center { get; set; }                              // Center for arcs/circles
        public double Radius { get; set; }                               // Radius for arcs/circles

        public double Rotation { get; set; }

        public string BlockName { get; set; }                            // Block name for block references

        public double StartAngle { get; set; }                           // Arc start angle
        public double EndAngle { get; set; }                             // Arc end angle

        public double Angle { get; set; }

        /// <summary>
        /// Left unset, this is the default struct with every factor zero, not a unit scale.
        /// </summary>
        public Scale3d Scale { get; set; }

        public string Layer { get; set; }                                // Layer of the object
        public double ArcBulge { get; set; }                             // Arc bulge factor

        public Point3d MidPoint { get; set; }
        public Point3d LabelPoint { get; set; }

        public int GeomType { get; set; }
        public int DatabaseId { get; set; }


        /// <summary>
        /// Lists and debuggers show only the entity type; this returns null when EntityName was
        /// never set.
        /// </summary>
        public override string ToString()
        {
            return EntityName;
        }
    }
}
