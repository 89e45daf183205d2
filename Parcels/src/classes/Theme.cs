/*
 * Describes a theme: an id, a name, a description, a geometry type number and four layers, each
 * with a name and a colour number that starts at 7. ThemeId stays null until set. FromRecord fills
 * every property from one data row, read by column name. ToString shows the name, which is null
 * until set.
 */
using System;
using System.Data;

namespace Parcels.classes
{
    public class Theme
    {
        public Theme() { }
        public int? ThemeId { get; set; } = null;
        public string Name { get; set; }
        public string Description { get; set; }
        public int GeomType { get; set; }
        public string GeomLayer { get; set; }
        public short GeomLayerColor { get; set; } = 7;
        public string GeomLayerLabel { get; set; }
        public short GeomLayerLabelColor { get; set; } = 7;
        public string ResultsLayer { get; set; }
        public short ResultsLayerColor { get; set; } = 7;
        public string ResultsLayerLabel { get; set; }
        public short ResultsLayerLabelColor { get; set; } = 7;
        /// <summary>
        /// A theme from a row of THEMES with every column.
        /// </summary>
        public static Theme FromRecord(IDataRecord dr)
        {
            // Convert.ToInt32 and ToInt16 throw InvalidCastException on DBNull, so the id, type
            // and colour columns must hold values. ToInt16 also throws OverflowException outside
            // -32768 to 32767, even for the int GeomType. Text columns holding DBNull become empty
            // strings.
            return new Theme
            {
                ThemeId = Convert.ToInt32(dr["THEME_ID"]),
                Name = dr["THEME_NAME"].ToString(),
                Description = Convert.ToString(dr["DESCRIPTION"]),
                GeomType = Convert.ToInt16(dr["GEOM_TYPE"]),
                GeomLayer = dr["LAYER_GEOMETRY_NAME"].ToString(),
                GeomLayerColor = Convert.ToInt16(dr["LAYER_GEOMETRY_COLOR"]),
                GeomLayerLabel = dr["LAYER_LABELS_NAME"].ToString(),
                GeomLayerLabelColor = Convert.ToInt16(dr["LAYER_LABELS_COLOR"]),
                ResultsLayer = dr["LAYER_RESULTS_NAME"].ToString(),
                ResultsLayerColor = Convert.ToInt16(dr["LAYER_RESULTS_COLOR"]),
                ResultsLayerLabel = dr["LAYER_RESULTS_LABELS_NAME"].ToString(),
                ResultsLayerLabelColor = Convert.ToInt16(dr["LAYER_RESULTS_LABELS_COLOR"])
            };
        }
        public override string ToString()
        {
            return this.Name;
        }
    }
}
