using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Bricscad.Windows;
using ClsSQLiteDB;
using DraneVik;
using Teigha.Colors;
using Teigha.DatabaseServices;
using Teigha.Geometry;
using Label = System.Windows.Forms.Label;
using Management = System.Management;
using Color = Teigha.Colors.Color;

namespace Parcels.classes
{
    /// <summary>
    /// Process-wide state shared by every command, form and palette for the life of the host
    /// session.
    /// </summary>
    public static class AppModule
    {
        #region CONSTANTS

        public const string ProductCode = "PARCELS";
        /// <summary>
        /// These strings must match the licence SubProducts entries exactly, since VerifyLicense
        /// compares them with ==.
        /// </summary>
        public const string SubproductBasic = "PARCELS. BASIC";
        public const string SubproductExtens1 = "PARCELS. EXTENSSION 1";
        public const string SubproductExtens2 = "PARCELS. EXTENSSION 2";
        public const string SubproductExtens3 = "PARCELS. EXTENSSION 3";

        #endregion

        #region GLOBALS VARIABLES

        //Bandera si la aplicación se cargó correctamente
        public static bool AppIsReady = true;

        //Banderas de productos en el archivo de licencia cargado (que cuente con permiso)
        public static bool SubproductBasicReady = false;
        /// <summary>
        /// Extension flags are set only in VerifyLicense, and only when the basic subproduct is
        /// also licensed.
        /// </summary>
        public static bool SubproductExtens1Ready = false;
        public static bool SubproductExtens2Ready = false;
        public static bool SubproductExtens3Ready = false;

        //Archivo de licencia
        public static string LicenseFile = "Parcels.lic";

        //Archivo de configuración
        public static string cfgFile = "Parcels.cfg";

        //Archivo de traducciones predeterminado
        public static string DefaultTransFile = "Parcels_ES.trn";

        //Traductor actual cargado
        public static Translator currentTranslator = null;

        //Configuración de la aplicación
        public static Settings AppSettings = null;

        //Si es "true" está cargado el archivo de traducciones
        public static bool HaveTranslations = false;

        /// <summary>
        /// Stays null until VerifyLicense succeeds.
        /// </summary>
        public static DraneVik.DraneVik CurrentLicense = null;

        public static SQLite db = new SQLite();

        /// <summary>
        /// Null until a project is created or loaded. PrepareLayers dereferences it.
        /// </summary>
        public static PlgProject CurrentPlgProject = null;
        public static string CurrentPlgProjectPath = null;

        public static string AppName = "PARCELS";

        //Tolerancia geométrica de la aplicación
        public static Tolerance AppTolerance = new Tolerance(1e-05, 1e-05);

        /// <summary>
        /// Sheet names used for the workbook data.
        /// </summary>
        public static string SheetPolygName = "Polygons";
        public static string SheetVertexName = "Vertex";
        public static string SheetLinearName = "Entities";
        public static string SheetPointsName = "Positions";
        public static string SheetGroups = "Groups";
        public static string SheetResults = "Results";

        //Correo para solicitar licencias
        public static string MailForLics = "licenses@vendor.example";

    #endregion

        /// <summary>
        /// Requires CurrentPlgProject to be set. The project's two layers are created, or have
        /// their colour reset if they already exist. The three settings layers are only created
        /// when missing; existing ones keep their colour.
        /// </summary>
        public static void PrepareLayers()
        {
            //Layers
            //Primero la capa del temporal original, si el layer original block geometry no existe lo creo
            if (AcFunctions.ExistLayer(CurrentPlgProject.LayerOriginalGeometry) == ObjectId.Null)
            {
                AcFunctions.CreateLayer(CurrentPlgProject.LayerOriginalGeometry, Color.FromColorIndex(ColorMethod.ByAci, CurrentPlgProject.LayerOriginalGeometryACIColor));
            }
            else
            {
                AcFunctions.ChangeLayerColor(CurrentPlgProject.LayerOriginalGeometry, CurrentPlgProject.LayerOriginalGeometryACIColor);
            }

            //El layer para los labels originales igual lo creo en caso de que no exista
            if (AcFunctions.ExistLayer(CurrentPlgProject.LayerOriginalLabels) == ObjectId.Null)
            {
                AcFunctions.CreateLayer(CurrentPlgProject.LayerOriginalLabels, Color.FromColorIndex(ColorMethod.ByAci, CurrentPlgProject.LayerOriginalLabelsACIColor));
            }
            else
            {
                AcFunctions.ChangeLayerColor(CurrentPlgProject.LayerOriginalLabels, CurrentPlgProject.LayerOriginalLabelsACIColor);
            }

            //1. Preparar el layer donde se guardará el resultado final de las interferencias en los temas
            if (AcFunctions.ExistLayer(AppModule.AppSettings.InterferencesLayer) == ObjectId.Null)
            {
                AcFunctions.CreateLayer(AppModule.AppSettings.InterferencesLayer, Color.FromColorIndex(ColorMethod.ByAci, AppModule.AppSettings.ACIInterferencesColor));
            }

            //2. Crear también el layer de remarks
            if (AcFunctions.ExistLayer(AppModule.AppSettings.RemarkLayer) == ObjectId.Null)
            {
                AcFunctions.CreateLayer(AppModule.AppSettings.RemarkLayer, Color.FromColorIndex(ColorMethod.ByAci, AppModule.AppSettings.ACIRemarkColor));
            }

            //3. Crear el Layer para objetos temporales
            if (AcFunctions.ExistLayer(AppModule.AppSettings.TempLayer) == ObjectId.Null)
            {
                AcFunctions.CreateLayer(AppModule.AppSettings.TempLayer, Color.FromColorIndex(ColorMethod.ByAci, AppModule.AppSettings.ACITempLayerColor));
            }
        }

        //Configura el color especificado al control Label
        public static void SetACIColor(Label label, short ACIColor)
        {
            // Back and fore colours are set the same so the label shows a plain swatch. The ACI
            // number is kept in Text so it can be read back.
            System.Drawing.Color sysColor = AcFunctions.GetSysColorFromACI(ACIColor);
            label.BackColor = sysColor;
            label.ForeColor = sysColor;
            label.Text = ACIColor.ToString();
        }

        //Comprueba si el texto cabe en el combo
        public static bool IsTextVisible(System.Windows.Forms.ComboBox comboBox, string text)
        {
            using (System.Drawing.Graphics g = comboBox.CreateGraphics())
            {
                // Compares only against the client width and takes no account of the drop-down
                // button.
                var textSize = g.MeasureString(text, comboBox.Font);
                var comboSize = comboBox.ClientSize;
                return textSize.Width <= comboSize.Width;
            }
        }

        #region GLOBAL FUNCTIONS

        //Devuelve la ruta del programa
        public static string AppPath(bool BackSlash = false)
        {
            // Folder of the plug-in DLL itself, not of the host executable.
            string tmpPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (BackSlash) tmpPath += "\\";

            return tmpPath;
        }

        //Traducir
        public static string Translate(string transCode, string defaultValue = "")
        {
            string tmpTrans;

            // Fallback order: the translation, then defaultValue if it is not blank, then the code
            // itself. A lookup that returns the code unchanged is treated as missing.
            if (HaveTranslations)
            {
                string tmpPreTrans = currentTranslator.GetTranslation(transCode);
                if (tmpPreTrans == transCode)
                {
                    if (string.IsNullOrWhiteSpace(defaultValue))
                    {
                        tmpTrans = tmpPreTrans;
                    }
                    else
                    {
                        tmpTrans = defaultValue;
                    }
                }
                else
                {
                    tmpTrans = tmpPreTrans;
                }
            }
            else
            {
                if (string.IsNullOrWhiteSpace(defaultValue))
                {
                    tmpTrans = transCode;
                }
                else
                {
                    tmpTrans = defaultValue;
                }
            }

            //Reemplaza el caracter '&' por un carriage return
            if (tmpTrans.Contains("&")) tmpTrans = tmpTrans.Replace("&", Environment.NewLine);

            return tmpTrans;
        }

        //Devuelve la cadena generada a partir del ID del procesador
        public static string GetHardwareKey()
        {
            string ret = string.Empty;

            Management.ManagementClass mc = new Management.ManagementClass("win32_processor");
            Management.ManagementObjectCollection moc = mc.GetInstances();
            // Only the first processor's ID is used; the loop breaks after it. The result is an
            // empty string when WMI returns no instances.
            foreach (Management.ManagementObject mo in moc.Cast<Management.ManagementObject>())
            {
                if (ret == "")
                {
                    ret = mo.Properties["processorID"].Value.ToString();
                    break;
                }
            }

            return ret;
        }

        //Verifica que solamente se permitan números
        public static bool OnlyNumbers(string c, bool AllowDecimals, ref string cad)
        {
            // The return value means "swallow this key": true rejects or replaces it, and false
            // lets a digit or control key through.
            string s;
            //1. Obtiene la configuración del sistema para decimales
            s = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

            //2. Verifica que la tecla final digitada sea estándar para separar decimales en sistema americano
            if ((c == ".") || (c == ","))
            {
                //Primero reemplaza el separador decimal por el del sistema operativo
                c = s;

                //Si se trata de permitir el separador de decimales
                if (AllowDecimals)
                {
                    //Si ya se había encontrado un separador verifica que no se repita
                    if (cad.IndexOf(s) > -1)
                    {
                        return true;
                    }
                    else
                    {
                        //Agrega el separador de decimales a la cadena y termina apendizaje
                        cad = cad + c;
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
            else if (!(char.IsControl(Convert.ToChar(c)) || (char.IsDigit(Convert.ToChar(c)))))
            {
                //Aquí entra si no se permite nada que no sea dígitos
                return true;
            }

            return false;
        }

        //Convierte la fecha a formato ANSI
        public static string AnsiDate(DateTime d, string FFH)
        {
            // "F" gives date only, "FH" gives date and time. Any other value shows a message and
            // returns "".
            if ((FFH != "F") && (FFH != "FH"))
            {
                //Wrong FFH parameter
                System.Windows.Forms.MessageBox.Show(AppModule.Translate("FFH_ERROR", "The FFH parameter was not specified correctly"), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return "";
            }

            string tmp = "";
            try
            {
                //Convierte y compila la fecha a formato ANSI
                string sAño = d.Year.ToString();
                string sMes = d.Month.ToString();
                string sDia = d.Day.ToString();

                string sHora = d.Hour.ToString();
                string sMin = d.Minute.ToString();
                string sSeg = d.Second.ToString();

                //Verifica que no falte el 0 en el valor de los meses
                if (sMes.Length == 1) sMes = "0" + sMes;

                //Verifica que no falte el 0 en el valor de los días
                if (sDia.Length == 1) sDia = "0" + sDia;

                //Verifica que no falte el 0 en el valor de las horas
                if (sHora.Length == 1) sHora = "0" + sHora;

                //Verifica que no falte el 0 en el valor de los minutos
                if (sMin.Length == 1) sMin = "0" + sMin;

                //Verifica que no falte el 0 en el valor de los segundos
                if (sSeg.Length == 1) sSeg = "0" + sSeg;

                //Arma la fecha en formato ANSI
                string tmpF = sAño + sMes + sDia;
                string tmpFH = sAño + sMes + sDia + " " + sHora + ":" + sMin + ":" + sSeg;

                if (FFH == "F")
                {
                    tmp = tmpF;
                }
                else
                {
                    if (FFH == "FH")
                    {
                        tmp = tmpFH;
                    }
                }

                return tmp;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Error compilando fecha", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return "";
            }
        }

        /// <summary>
        /// Inverse of AnsiDate. The first eight characters must be yyyyMMdd. An optional time after
        /// a single space needs exactly three colon-separated parts. Malformed input throws.
        /// </summary>
        public static DateTime AnsiDateToDate(string aDate)
        {
            string[] F1 = aDate.Split(' ');
            int _Year = Convert.ToInt32(F1[0].Substring(0, 4));
            int _Month = Convert.ToInt32(F1[0].Substring(4, 2));
            int _Day = Convert.ToInt32(F1[0].Substring(6, 2));

            int _hour = 0;
            int _minute = 0;
            int _second = 0;
            if(F1.Length == 2)
            {
                string[] F2 = F1[1].Split(':');
                _hour = Convert.ToInt32(F2[0]);
                _minute = Convert.ToInt32(F2[1]);
                _second = Convert.ToInt32(F2[2]);
            }

            return new DateTime(_Year, _Month, _Day,_hour, _minute, _second);
        }

        #endregion

        //Crear la paleta de la geometría base
        public static void CreatePaletteOriginalGeometry()
        {
            try
            {
                // Built once. Later calls reuse the same palette, and the single CtrOriginalGeom
                // instance is added only then.
                if (PltOriginalGeom == null)
                {
                    PaletteSet tmpPlt = new PaletteSet("Base");
                    {
                        tmpPlt.Text = "Base";
                        tmpPlt.DockEnabled = DockSides.Left | DockSides.Right;
                        tmpPlt.Dock = DockSides.Left;
                        tmpPlt.TitleBarLocation = PaletteSetTitleBarLocation.Left;
                        tmpPlt.Style = PaletteSetStyles.ShowPropertiesMenu | PaletteSetStyles.ShowCloseButton | PaletteSetStyles.Snappable;
                        tmpPlt.Opacity = 90;
                        // A minimum size equal to the start size keeps the palette from shrinking
                        // below 415 x 500.
                        tmpPlt.MinimumSize = new System.Drawing.Size(415, 500);
                        tmpPlt.Size = new System.Drawing.Size(415, 500);
                    }

                    PltOriginalGeom = tmpPlt;

                    PltOriginalGeom.Add("Base", CtrOriginalGeom);
                }
            }
            catch (Exception ex)
            {
                AcFunctions.PrompMsg(ex.Message, true, true);
            }
        }

        public static void ShowPaletteOriginalGeometry()
        {
            try
            {
                // Creates the palette on first show. If creation failed, the Visible access throws
                // and is reported by the catch.
                if (PltOriginalGeom == null)
                {
                    CreatePaletteOriginalGeometry();
                }

                if (!PltOriginalGeom.Visible)
                {
                    PltOriginalGeom.Visible = true;
                }
            }
            catch (Exception ex)
            {
                AcFunctions.PrompMsg(ex.Message, true, true);
            }
        }

        public static void HidePaletteOriginalGeometry()
        {
            // Does nothing if the palette was never created.
            if (PltOriginalGeom != null)
            {
                if (PltOriginalGeom.Visible)
                {
                    PltOriginalGeom.Visible = false;
                }
            }
        }

        //Crear la paleta de temas
        public static void CreatePaletteThemes()
        {
            try
            {
                // Same lazy, one-time construction as the base palette, but docked on the right.
                if (PltThemes == null)
                {
                    PaletteSet tmpPlt = new PaletteSet("Themes");
                    {
                        tmpPlt.Text = "Themes";
                        tmpPlt.DockEnabled = DockSides.Left | DockSides.Right;
                        tmpPlt.Dock = DockSides.Right;
                        tmpPlt.TitleBarLocation = PaletteSetTitleBarLocation.Left;
                        tmpPlt.Style = PaletteSetStyles.ShowPropertiesMenu | PaletteSetStyles.ShowCloseButton | PaletteSetStyles.Snappable;
                        tmpPlt.Opacity = 90;
                        tmpPlt.MinimumSize = new System.Drawing.Size(415, 500);
                        tmpPlt.Size = new System.Drawing.Size(415, 500);
                    }

                    PltThemes = tmpPlt;

                    PltThemes.Add("Themes", CtThemes);
                }
            }
            catch (Exception ex)
            {
                AcFunctions.PrompMsg(ex.Message, true, true);
            }
        }

        public static void ShowPaletteThemes()
        {
            try
            {
                if (PltThemes == null)
                {
                    CreatePaletteThemes();
                }

                if (!PltThemes.Visible)
                {
                    PltThemes.Visible = true;
                }
            }
            catch (Exception ex)
            {
                AcFunctions.PrompMsg(ex.Message, true, true);
            }
        }

        public static void HidePaletteThemes()
        {
            if (PltThemes != null)
            {
                if (PltThemes.Visible)
                {
                    PltThemes.Visible = false;
                }
            }
        }

        #region CONTROLS VARIABLES

        //Controles
        public static System.Windows.Forms.UserControl CtrOriginalGeom = new controls.CtrlOriginalGeometry();
        /// <summary>
        /// Created when AppModule is first touched, so each palette always hosts the same control
        /// instance.
        /// </summary>
        public static System.Windows.Forms.UserControl CtThemes = new controls.CtrlThemes();

        #endregion CONTROLS VARIABLES

        #region PALETTE VARIABLES

        //Paletas
        public static PaletteSet PltOriginalGeom = null;
        public static PaletteSet PltThemes = null;

        #endregion PALETTE VARIABLES

    }
}
