namespace Parcels.classes
{
    /// <summary>
    /// A thematic layer set: layers for its geometries, their labels, the results and the result
    /// labels. Each colour defaults to ACI 7.
    /// </summary>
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
        /// Returns Name as is, which may be null.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }
    }
}
