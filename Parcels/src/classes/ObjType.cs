namespace Parcels.classes
{
    /// <summary>
    /// Entity kind offered in the selection list. The codes are the ones SelectionParams.CadTypes
    /// reads: 1 polyline (open), 2 line, 3 arc, 4 polyline (closed), 5 circle, 6 block reference,
    /// 7 text, 8 mtext, 9 point.
    /// </summary>
    public class ObjType
    {
        public ObjType(int code)
        {
            this.code = code;
        }

        public int code { get; set; }

        /// <summary>
        /// Translated name of the entity kind, shown by the list. Unknown codes show the number.
        /// </summary>
        public override string ToString()
        {
            switch (this.code)
            {
                case 1: return AppModule.Translate("OBJ_OPEN_POLYLINE", "Polyline (open)");
                case 2: return AppModule.Translate("OBJ_LINE", "Line");
                case 3: return AppModule.Translate("OBJ_ARC", "Arc");
                case 4: return AppModule.Translate("OBJ_CLOSED_POLYLINE", "Polyline (closed)");
                case 5: return AppModule.Translate("OBJ_CIRCLE", "Circle");
                case 6: return AppModule.Translate("OBJ_BLOCK_REFERENCE", "Block reference");
                case 7: return AppModule.Translate("OBJ_TEXT", "Text");
                case 8: return AppModule.Translate("OBJ_MTEXT", "Multiline text");
                case 9: return AppModule.Translate("OBJ_POINT", "Point");
                default: return this.code.ToString();
            }
        }
    }
}
