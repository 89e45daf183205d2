using Newtonsoft.Json;
using System.Runtime.InteropServices;

namespace Parcels.classes
{
    //Clase Config
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public partial class Settings
    {
        /// <summary>
        /// Generador para cargar una nueva configuración con los valores predeterminados
        /// </summary>
        /// <param name="_DBFile"></param>
        /// <param name="_AppLanguage"></param>
        /// <param name="_LayersToProcess"></param>
        /// <param name="_HardwareKeyGenerator"></param>
        /// <param name="_ACIOriginalGeometryColor"></param>
        /// <param name="_OriginalLabelsColor"></param>
        /// <param name="_ACIRemarkColor"></param>
        /// <param name="_ACIInterferencesColor"></param>
        /// <param name="_ACITempLayerColor"></param>
        /// <param name="_RemarkLayer"></param>
        /// <param name="_InterferencesLayer"></param>
        /// <param name="_TempLayer"></param>
        /// <param name="_Language"></param>
        public Settings(string _DBFile,
                        string _AppLanguage, 
                        string _LayersToProcess,
                        bool _HardwareKeyGenerator,
                        short _ACIOriginalGeometryColor,
                        short _OriginalLabelsColor,
                        short _ACIRemarkColor,
                        short _ACIInterferencesColor,
                        short _ACITempLayerColor,
                        string _RemarkLayer,
                        string _InterferencesLayer,
                        string _TempLayer,
                        string _Language)
        {
            // _AppLanguage fills FileLanguage, which is the property GetTranslations and PRC_HELP
            // read. _Language fills TransFile.
            DBFile = _DBFile;
            FileLanguage = _AppLanguage;
            LayersToProcess = _LayersToProcess;
            HardwareKeyGenerator = _HardwareKeyGenerator;
            ACIOriginalGeometryColor = _ACIOriginalGeometryColor;
            ACIOriginalLabelsColor = _OriginalLabelsColor;
            ACIRemarkColor = _ACIRemarkColor;
            ACIInterferencesColor = _ACIInterferencesColor;
            ACITempLayerColor = _ACITempLayerColor;
            RemarkLayer = _RemarkLayer;
            InterferencesLayer = _InterferencesLayer;
            TempLayer = _TempLayer;
            TransFile = _Language;
        }

        #region PROPERTIES

        //Base de datos de líneas
        public string DBFile { get; set; }
        //Lista de layers a buscar el campo BLOCKNAME
        public string LayersToProcess { get; set; }

        //Si es true genera la llave de hardware
        public bool HardwareKeyGenerator { get; set; }

        //Almacena el color de la geometría original
        public short ACIOriginalGeometryColor { get; set; }
        //Almacena el color de las etiquetas de la geometría original
        public short ACIOriginalLabelsColor { get; set; }

        public string TransFile { get; set; }

        #endregion
    }
}
