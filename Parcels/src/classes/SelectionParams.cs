/*
 * Bundles what a selection needs: a geometry type number, a manual flag, object types and layer
 * names. It turns the last two into comma-separated text. CadTypes maps each object type code to
 * entity type names and CadLayers joins the layer names, both in list order. Neither method
 * changes the lists, so they can be called in any order, and again after the lists change.
 */
using System.Collections.Generic;

namespace Parcels.classes
{
    public class SelectionParams
    {
        /// <summary>
        /// The arguments replace the default empty lists, so a null list stays null and makes the
        /// matching method throw NullReferenceException when it loops.
        /// </summary>
        public SelectionParams(int gType, bool manualSelection, List<ObjType> objectTypes, List<string> layerNames)
        {
            this.GeomType = gType;
            this.ObjectTypes = objectTypes;
            this.LayerNames = layerNames;
            this.ManualSelection = manualSelection;
        }
        public int GeomType { get; set; }
        public bool ManualSelection { get; set; }
        public List<ObjType> ObjectTypes { get; set; } = new List<ObjType>();
        public List<string> LayerNames { get; set; } = new List<string>();
        /// <summary>
        /// Builds the text by appending names code by code. Codes outside 1 to 9 add nothing, and
        /// an empty ObjectTypes list gives an empty string. For codes 2 and 7 the result is
        /// "LINE,TEXT".
        /// </summary>
        public string CadTypes()
        {
            string cTypes = "";
            foreach (var obj in this.ObjectTypes)
            {
                switch (obj.code)
                {
                    case 1: //Polyline
                        {
                            // The comma goes in only when the text already holds something, so the
                            // result never starts with one.
                            if (string.IsNullOrWhiteSpace(cTypes))
                                cTypes = "POLYLINE,LWPOLYLINE";
                            else
                                cTypes = cTypes + ",POLYLINE,LWPOLYLINE";
                        }
                        break;
                    case 2: //Line
                        {
                            if (string.IsNullOrWhiteSpace(cTypes))
                                cTypes = "LINE";
                            else
                                cTypes = cTypes + ",LINE";
                        }
                        break;
                    case 3: //Arc
                        {
                            if (string.IsNullOrWhiteSpace(cTypes))
                                cTypes = "ARC";
                            else
                                cTypes = cTypes + ",ARC";
                        }
                        break;
                    // Code 4 yields the same names as code 1, so codes 1 and 4 together give
                    // "POLYLINE,LWPOLYLINE,POLYLINE,LWPOLYLINE"; names are never merged.
                    case 4:
                        {
                            if (string.IsNullOrWhiteSpace(cTypes))
                                cTypes = "POLYLINE,LWPOLYLINE";
                            else
                                cTypes = cTypes + ",POLYLINE,LWPOLYLINE";
                        }
                        break;
                    case 5: //Circle
                        {
                            if (string.IsNullOrWhiteSpace(cTypes))
                                cTypes = "CIRCLE";
                            else
                                cTypes = cTypes + ",CIRCLE";
                        }
                        break;
                    case 6: // insert
                        {
                            if (string.IsNullOrWhiteSpace(cTypes))
                                cTypes = "INSERT";
                            else
                                cTypes = cTypes + ",INSERT";
                        }
                        break;
                    case 7: //Text
                        {
                            if (string.IsNullOrWhiteSpace(cTypes))
                                cTypes = "TEXT";
                            else
                                cTypes = cTypes + ",TEXT";
                        }
                        break;
                    case 8: //MText
                        {
                            if (string.IsNullOrWhiteSpace(cTypes))
                                cTypes = "MTEXT";
                            else
                                cTypes = cTypes + ",MTEXT";
                        }
                        break;
                    case 9: //Point
                        {
                            if (string.IsNullOrWhiteSpace(cTypes))
                                cTypes = "POINT";
                            else
                                cTypes = cTypes + ",POINT";
                        }
                        break;
                }
            }
            return cTypes;
        }

        /// <summary>
        /// Joins layer names with commas and no spaces; an empty list gives an empty string.
        /// </summary>
        public string CadLayers()
        {
            string cLayers = "";
            foreach (var lay in this.LayerNames)
            {
                // The test is on the text built so far, so leading empty names vanish: ["", "A"]
                // gives "A", while ["A", ""] gives "A,".
                if (string.IsNullOrEmpty(cLayers))
                    cLayers = lay;
                else
                    cLayers = cLayers + "," + lay;
            }
            return cLayers;
        }
    }
}
