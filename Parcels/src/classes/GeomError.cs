/*
 * Holds one geometry error for JSON storage: the entity's ObjectId, which is excluded from JSON,
 * its handle as a string, a message, comments, a numeric type and a list of points with bulge
 * values.
 */
using System.Collections.Generic;
using Teigha.DatabaseServices;
using Teigha.Geometry;
using Newtonsoft.Json;

namespace Parcels.classes
{
    //Clase para manejar los errores
    public class GeomError
    {
        public GeomError() { }

        public GeomError(ObjectId id,
                    string message,
                    string comments)
        {
            ObjErrorId = id;
            Message = message;
            Comments = comments;
            // Handle is copied from the id only here; setting ObjErrorId later does not update it.
            Handle = id.Handle.ToString();
        }

        /// <summary>
        /// An ObjectId is valid only for the open drawing, so it is not written to JSON and after
        /// loading holds its default; Handle is the persisted reference.
        /// </summary>
        [JsonIgnore]
        public ObjectId ObjErrorId { get; set; }

        public string Handle { get; set; }

        public string Message { get; set; }

        public string Comments { get; set; }

        //Tipo de error
        public int ErrType { get; set; }

        public void AddErrPoint(double x, double y, double z, double bulge)
        {
            ErrPoints.Add(new ErrPoint(x, y, z, bulge));
        }

        /// <summary>
        /// Initialised up front, so AddErrPoint works on any new instance.
        /// </summary>
        public List<ErrPoint> ErrPoints { get; set; } = new List<ErrPoint>();

        public class ErrPoint
        {
            public ErrPoint() { }

            public ErrPoint(double x, double y, double z, double bulge)
            {
                X = x;
                Y = y;
                Z = z;
                Bulge = bulge;
            }

            //Coordenada X
            public double X { get; set; }

            //Coordenada Y
            public double Y { get; set; }

            //Coordenada Z
            public double Z { get; set; }

            //Bulge
            public double Bulge { get; set; }
        }

        public override string ToString()
        {
            // Returning Message lets list controls display the error text.
            return Message;
        }
    }
}
