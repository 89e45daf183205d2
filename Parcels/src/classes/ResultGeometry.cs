/*
 * Carries one result geometry: its id, the source polygon and theme with their labels, a type
 * number, label text and position, and area, perimeter and length.
 */
namespace Parcels.classes
{
    public class ResultGeometry
    {
        public ResultGeometry() { }
        public int ResultId { get; set; }
        public int OriginalPolygonId { get; set; }
        public string OriginalLabel { get; set; }
        public int ThemeId { get; set; }
        public string ThemeLabel { get; set; }
        public short GeomType { get; set; }
        public string LabelString { get; set; }
        public double LabelX { get; set; }
        public double LabelY { get; set; }
        public double LabelZ { get; set; }
        public double Area { get; set; }
        public double Perimeter { get; set; }
        public double Lenght { get; set; }
        /// <summary>
        /// A null, empty or whitespace label falls back to the id, so a label of "  " with ResultId
        /// 12 shows as "12".
        /// </summary>
        public override string ToString()
        {
            if (!string.IsNullOrWhiteSpace(this.LabelString))
                return this.LabelString;
            else
                return this.ResultId.ToString();
        }
    }
}
