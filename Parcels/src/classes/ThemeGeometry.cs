/*
 * Carries one geometry of a theme: ids, a type number, label text and position, and area,
 * perimeter and length. ToString shows the label, or the GeomId when the label is null, empty or
 * whitespace.
 */
namespace Parcels.classes
{
    public class ThemeGeometry
    {
        public ThemeGeometry() { }
        public int GeomId { get; set; }
        public int ThemeId { get; set; }
        public short GeomType { get; set; }
        public string LabelString { get; set; }
        public double LabelX { get; set; }
        public double LabelY { get; set; }
        public double LabelZ { get; set; }
        public double Area { get; set; }
        public double Perimeter { get; set; }
        public double Lenght { get; set; }
        public override string ToString()
        {
            if (!string.IsNullOrWhiteSpace(this.LabelString))
                return this.LabelString;
            else
                return this.GeomId.ToString();
        }
    }
}
