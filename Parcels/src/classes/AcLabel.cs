using System;
using System.Collections.Generic;
using System.Linq;
using Teigha.DatabaseServices;
using Teigha.Geometry;

namespace Parcels.classes
{
    /// <summary>
    /// Label for one parcel outline: the texts found inside the outline, joined top to bottom, and
    /// a point to place the label at.
    /// </summary>
    public class AcLabel
    {
        /// <summary>
        /// Texto completo de la etiqueta
        /// </summary>
        public string TextString { get; set; } = string.Empty;

        public AcLabel()
        {
        }

        /// <summary>
        /// Calcula los textos de de una polilínea
        /// <param name="PlineId">Identificador de la polilínea.</param>
        /// </summary>
        public AcLabel(ObjectId PlineId, List<AcEntity> Texts)
        {
            CalculeTexts(PlineId, Texts);
        }

        public Point3d Position { get; set; }

        public override string ToString()
        {
            // An empty or whitespace-only label prints as "Undefined" rather than as an empty
            // string.
            if (string.IsNullOrWhiteSpace(TextString))
            {
                return "Undefined";
            }
            else return TextString;
        }

        /// <summary>
        /// Reconoce las etiquetas de texto contenidas dentro de la polylínea
        /// </summary>
        public void CalculeTexts(ObjectId PlineId, List<AcEntity> Texts)
        {
            // When no text lies inside the outline, TextString and Position keep their earlier
            // values.
            List<AcEntity> texts = new List<AcEntity>();
            double X = 0;
            double Y = 0;
            double Z = 0;
            string Label = string.Empty;
            ObjectIdCollection ids = new ObjectIdCollection();
            // Filtra los textos que están dentro de la polylínea
            foreach (AcEntity text in Texts)
            {
                if (text.GeomType == 8 ? AcFunctions.MTextInPline(PlineId, text.ObjectId) : AcFunctions.TextInPline(PlineId, text.ObjectId))
                {
                    ids.Add(text.ObjectId);
                    texts.Add(text);
                }
            }
            if (texts.Count > 0)
            {
                bool LocCalculed = false;
                // The midpoint of the box around all inner texts is preferred; the insertion point
                // of the top text is used only when the box cannot be computed.
                if (AcFunctions.GetBoundObjects(ids, out Point3d PtMin, out Point3d PtMax))
                {
                    Point3d PtMid = AcFunctions.MidPoint(PtMin, PtMax);
                    X = PtMid.X;
                    Y = PtMid.Y;
                    Z = PtMid.Z;
                    LocCalculed = true;
                }

                // Ordena los elementos de la lista en orden descendente
                var sortedList = texts.OrderByDescending(s => s.InsertionPoint.Y);
                // Texts are ordered by insertion Y, highest first, so the label reads top to
                // bottom. Only the first text is trimmed; the rest are appended as they are after
                // a "-", e.g. "12", "A " gives "12-A ".
                bool First = false;
                // Une todos los valores de los textos en un string
                foreach (AcEntity ent in sortedList)
                {
                    if (!First)
                    {
                        Label = ent.TextString.Trim();
                        // When the box failed, the position comes from this first (highest) text.
                        if (!LocCalculed)
                        {
                            X = ent.InsertionPoint.X;
                            Y = ent.InsertionPoint.Y;
                            Z = ent.InsertionPoint.Z;
                        }
                        First = true;
                    }
                    else
                    {
                        Label += "-" + ent.TextString;
                    }
                }

                // Genera una cordenada a partir de los valores calculados
                Position = new Point3d(X, Y, Z);
                TextString = Label;
            }
        }
    }
}
