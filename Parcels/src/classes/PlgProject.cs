/*
 * Holds the settings of one project in settable properties, each with a fixed default: type
 * "TERRITORY", two decimals, scale 1, label text height 2.5, and a geometry layer and a labels
 * layer name, each with a colour number. Both dates stay at DateTime.MinValue until set. ToString
 * gives the project name, or "NoName" when it is null or empty.
 */
using System;

namespace Parcels.classes
{
    public class PlgProject
    {
        public override string ToString()
        {
            if (string.IsNullOrEmpty(this.ProjectName))
                return "NoName";
            else
                return ProjectName;
        }

        public string PathProject { get; set; } = string.Empty;
        public string ProjectType { get; set; } = "TERRITORY";
        public string ProjectName { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string Author { get; set; } = string.Empty;
        public DateTime DateCreated { get; set; } = DateTime.MinValue;
        public DateTime DateUpdated { get; set; } = DateTime.MinValue;
        public short DecimalPrecision { get; set; } = 2;
        public double ScaleFactor { get; set; } = 1;
        public string City { get; set; } = string.Empty;
        public string LayerOriginalGeometry { get; set; } = "BASE_GEOMETRY";
        public short LayerOriginalGeometryACIColor { get; set; } = 7;
        public string LayerOriginalLabels { get; set; } = "BASE_LABELS";
        public short LayerOriginalLabelsACIColor { get; set; } = 7;
        public double HeightTextsLabels { get; set; } = 2.5;

        public PlgProject() { }
    }
}
