/*
 * Loads the plug-in into the CAD host and exposes its PRC_ commands. On load, Initialize reads or
 * creates the JSON settings file beside the assembly, then reads the translations file those
 * settings name, then checks the licence file. Each step stores its result in static fields of
 * AppModule: AppSettings, currentTranslator, HaveTranslations, the subproduct flags and
 * CurrentLicense. A failed step clears AppModule.AppIsReady, which starts out true. Every command
 * method tests that flag and either forwards to the matching AppCommands method or prints the
 * not-ready message; PRC_ABOUT also reruns the licence check, and PRC_HELP opens a PDF itself.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json;
using Teigha.Runtime;
using DraneVik;
using Parcels.classes;
using Parcels.forms;

[assembly: CommandClass(typeof(Parcels.classes.AppEntry))]

namespace Parcels.classes
{
    /// <summary>
    /// The assembly-level CommandClass attribute points the host at this class for its
    /// CommandMethod entries; as an IExtensionApplication it receives Initialize when the assembly
    /// loads and Terminate when it unloads.
    /// </summary>
    public class AppEntry : IExtensionApplication
    {
        /// <summary>
        /// The order matters: settings first, because the translations path comes from
        /// AppSettings.FileLanguage. Translations come before the licence check, because its
        /// messages go through Translate. If settings or translations fail, nothing further runs
        /// and AppIsReady is cleared.
        /// </summary>
        public void Initialize()
        {
            //Recupera los parámetros de configuración
            if (GetSettings())
            {
                // GetTranslations builds its path from AppSettings.FileLanguage, so it can only
                // run after GetSettings has filled AppSettings.
                if (GetTranslations())
                {
                    if (!VerifyLicense())
                    {
                        // The licence form is modal, so Initialize waits here until the user
                        // closes it.
                        FrmSetLicense objForm = new FrmSetLicense();
                        objForm.ShowDialog();
                        objForm.Dispose();

                        // This runs after the form closes, whatever was entered in it, so a
                        // licence set through the form does not make commands available in this
                        // session.
                        AppModule.AppIsReady = false;

                        AcFunctions.PrompMsg(AppModule.Translate("ERROR_VERIFYING_LICENSE", "Error verifying the license"), true, false);
                    }
                    else
                    {
                        // The splash receives a count of 5 and a timer interval of 1000 ms;
                        // ShowDialog blocks until the splash closes.
                        FrmSplash objSplash = new FrmSplash
                        {
                            NSecs = 5,
                            Timer_interval = 1000,
                            Timer_enabled = true
                        };
                        objSplash.ShowDialog();
                        objSplash.Dispose();

                        // AppIsReady is left at its starting value of true on this path, which is
                        // what opens the commands.
                        AcFunctions.PrompMsg(AppModule.Translate("PARCELS_READY", "Parcels loaded successfully."), true, false);
                    }
                }
                else AppModule.AppIsReady = false;
            }
            else AppModule.AppIsReady = false;
        }

        /// <summary>
        /// Nothing is released on unload; the static state in AppModule stays as it is.
        /// </summary>
        public void Terminate()
        {
        }

        #region PRIVATE METHODS

        //Cargar la configuración de la aplicación
        private static bool GetSettings()
        {
            // AppPath(true) already ends with a backslash, so the file name is appended directly.
            string cfgPath = AppModule.AppPath(true) + AppModule.cfgFile;
            // A missing file is not an error: defaults with one project type, TERRITORY, are
            // written to disk and used, and the method returns true.
            if (!File.Exists(cfgPath))
            {
                Settings sett = new Settings();
                sett.AddProjectType("TERRITORY");

                //En caso de que el archivo no exista lo crearé con la configuración predeterminada
                string jsonString = JsonConvert.SerializeObject(sett, Formatting.Indented);
                // A failure to write here, for example in a read-only folder, throws out of
                // Initialize instead of returning false.
                File.WriteAllText(cfgPath, jsonString);
                //Guarda la configuración en la variable pública: AppSettings
                AppModule.AppSettings = sett;
            }
            else
            {
                //Lee el contenido del archivo de configuración
                string json = File.ReadAllText(cfgPath);

                //Convierte la cadena json a objeto
                Settings tmpSetts = null;
                // Only JsonException is swallowed; any other exception from deserialising still
                // propagates.
                try { tmpSetts = JsonConvert.DeserializeObject<Settings>(json); }
                catch (JsonException) { }

                // Empty or "null" JSON gives null, and so does JSON that does not parse. Both are
                // reported here, and they stop loading.
                if (tmpSetts != null)
                {
                    //Guarda la configuración en la variable pública: appSettings
                    AppModule.AppSettings = tmpSetts;
                }
                else
                {
                    // This message is plain English because translations are not loaded yet at
                    // this point.
                    MessageBox.Show("Error reading settings file.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
            }

            return true;
        }

        //Cargar el archivo de traducciones
        private static bool GetTranslations()
        {
            //Abrirá el archivo de traducciones
            string tmpLang = AppModule.AppPath(true) + "languages\\" + AppModule.AppSettings.FileLanguage;
            // The translations file is looked up in the languages subfolder of the assembly
            // folder, under the file name taken from the settings.
            if (!File.Exists(tmpLang))
            {
                MessageBox.Show(tmpLang + " not found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            //Lee el contenido de todo el archivo
            string json = File.ReadAllText(tmpLang);

            //Convierte la cadena json a objeto; JSON that does not parse gives null too
            Translator tmpTrans = null;
            // As with settings, only JsonException is swallowed here.
            try { tmpTrans = JsonConvert.DeserializeObject<Translator>(json); }
            catch (JsonException) { }

            if (tmpTrans != null)
            {
                AppModule.currentTranslator = tmpTrans;
            }
            else
            {
                MessageBox.Show("Error loading translations file.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            // Translate checks this flag before using currentTranslator; until it is set,
            // Translate returns the default text, or the code itself when no default is given.
            AppModule.HaveTranslations = true;

            return true;
        }

        //Verifica que exista un archivo de licencia válido
        private static bool VerifyLicense()
        {
            bool tmp = true;
            // The licence file name comes from AppModule.LicenseFile and sits in the assembly
            // folder.
            string licPath = AppModule.AppPath(true) + AppModule.LicenseFile;
            string resultado = "";

            if (!File.Exists(licPath))
            {
                MessageBox.Show(AppModule.Translate("LIC_NOT_FOUND", "License file not found"), "PARCELS", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            DraneVik.DraneVik objLic = new DraneVik.DraneVik();
            objLic.FromFile(licPath);
            // The reason text from IsValid is passed to Translate as both code and default, so a
            // reason with no translation is shown as it is.
            if (!objLic.IsValid(out resultado))
            {
                MessageBox.Show(AppModule.Translate("INVALID_FILE_LIC", "Invalid license file") + Environment.NewLine + AppModule.Translate(resultado, resultado), "PARCELS", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            //Se asegura que la licencia pertenezca a los productos de PARCELS
            if (objLic.ProductCode != AppModule.ProductCode)
            {
                MessageBox.Show(AppModule.Translate("INVALID_PRODUCT_CODE", "The license does not apply to this product."), "PARCELS", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            // A non-empty entry equal to SubproductBasic sets the basic flag. This method only
            // sets the flag and never clears it, so a value from an earlier call persists.
            foreach (string tmpSubProduct in objLic.SubProducts)
            {
                if (!string.IsNullOrEmpty(tmpSubProduct))
                {
                    if (tmpSubProduct == AppModule.SubproductBasic)
                    {
                        AppModule.SubproductBasicReady = true;
                    }
                }
            }

            // The basic subproduct is required; without it no extension flag is examined and the
            // licence is rejected.
            if (!AppModule.SubproductBasicReady)
            {
                MessageBox.Show(AppModule.Translate("INVALID_PRODUCT_CODE", "The license does not apply to this product."), "PARCELS", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            // Each entry other than basic that matches an extension constant sets that extension's
            // flag; names that match none fall through the switch unchanged. Example: entries
            // "PARCELS. BASIC" and "PARCELS. EXTENSSION 2" leave only the basic and Extens2 flags
            // true.
            foreach (string tmpSubProduct in objLic.SubProducts)
            {
                if (!string.IsNullOrEmpty(tmpSubProduct))
                {
                    if (tmpSubProduct != AppModule.SubproductBasic)
                    {
                        if (AppModule.SubproductBasicReady)
                        {
                            switch (tmpSubProduct)
                            {
                                case AppModule.SubproductExtens1:
                                    AppModule.SubproductExtens1Ready = true;
                                    break;

                                case AppModule.SubproductExtens2:
                                    AppModule.SubproductExtens2Ready = true;
                                    break;

                                case AppModule.SubproductExtens3:
                                    AppModule.SubproductExtens3Ready = true;
                                    break;
                            }
                        }
                    }
                }
            }

            // The licence object is kept only once every check has passed.
            AppModule.CurrentLicense = objLic;

            return tmp;
        }

        #endregion

        #region COMMANDS

        /// <summary>
        /// Each command is registered with the host under this name and runs only when Initialize
        /// left AppIsReady true; the commands below follow the same pattern.
        /// </summary>
        [CommandMethod("PRC_NEW_PROJECT")]
        public void PRCNewProject()
        {
            if (AppModule.AppIsReady)
            {
                AppCommands.CreateProject();
            }
            else
            {
                AcFunctions.PrompMsg(AppModule.Translate("APP_NOT_READY", "The application did not load correctly."), true, true);
            }
        }

        [CommandMethod("PRC_LOAD_PROJECT")]
        public void PRCLoadProject()
        {
            if (AppModule.AppIsReady)
            {
                AppCommands.LoadProject();
            }
            else
            {
                AcFunctions.PrompMsg(AppModule.Translate("APP_NOT_READY", "The application did not load correctly."), true, true);
            }
        }

        [CommandMethod("PRC_EDIT_CURRENT_PROJECT")]
        public void PRCEditCurrentProject()
        {
            if (AppModule.AppIsReady)
            {
                AppCommands.EditCurrentProject();
            }
            else
            {
                AcFunctions.PrompMsg(AppModule.Translate("APP_NOT_READY", "The application did not load correctly."), true, true);
            }
        }

        [CommandMethod("PRC_BASE_GEOMETRY")]
        public void PRCBaseGeometry()
        {
            if (AppModule.AppIsReady)
            {
                AppCommands.BaseGeometry();
            }
            else
            {
                AcFunctions.PrompMsg(AppModule.Translate("APP_NOT_READY", "The application did not load correctly."), true, true);
            }
        }

        [CommandMethod("PRC_THEMES_GEOMETRY")]
        public void PRCThemesGeometry()
        {
            if (AppModule.AppIsReady)
            {
                AppCommands.ThemesGeometry();
            }
            else
            {
                AcFunctions.PrompMsg(AppModule.Translate("APP_NOT_READY", "The application did not load correctly."), true, true);
            }
        }

        [CommandMethod("PRC_CREATE_THEME")]
        public void PRCCreateTheme()
        {
            if (AppModule.AppIsReady)
            {
                AppCommands.CreateTheme();
            }
            else
            {
                AcFunctions.PrompMsg(AppModule.Translate("APP_NOT_READY", "The application did not load correctly."), true, true);
            }
        }

        [CommandMethod("PRC_EDIT_THEME")]
        public void PRCEditTheme()
        {
            if (AppModule.AppIsReady)
            {
                AppCommands.EditTheme();
            }
            else
            {
                AcFunctions.PrompMsg(AppModule.Translate("APP_NOT_READY", "The application did not load correctly."), true, true);
            }
        }

        [CommandMethod("PRC_LIST_THEMES")]
        public void PRCListThemes()
        {
            if (AppModule.AppIsReady)
            {
                AppCommands.GetListThemes();
            }
            else
            {
                AcFunctions.PrompMsg(AppModule.Translate("APP_NOT_READY", "The application did not load correctly."), true, true);
            }
        }

        [CommandMethod("PRC_BUFFER")]
        public void PRCBuffer()
        {
            if (AppModule.AppIsReady)
            {
                AppCommands.SetBuffer();
            }
            else
            {
                AcFunctions.PrompMsg(AppModule.Translate("APP_NOT_READY", "The application did not load correctly."), true, true);
            }
        }

        [CommandMethod("PRC_UNION")]
        public void PRCUnion()
        {
            if (AppModule.AppIsReady)
            {
                AppCommands.UnionPolygons();
            }
            else
            {
                AcFunctions.PrompMsg(AppModule.Translate("APP_NOT_READY", "The application did not load correctly."), true, true);
            }
        }

        [CommandMethod("PRC_REGION2PLINE")]
        public void PRCRegion2Pline()
        {
            if (AppModule.AppIsReady)
            {
                AppCommands.Region2Pline();
            }
            else
            {
                AcFunctions.PrompMsg(AppModule.Translate("APP_NOT_READY", "The application did not load correctly."), true, true);
            }
        }

        [CommandMethod("PRC_CONFIG")]
        public void PRCConfig()
        {
            if (AppModule.AppIsReady)
            {
                AppCommands.SetConfig();
            }
            else
            {
                AcFunctions.PrompMsg(AppModule.Translate("APP_NOT_READY", "The application did not load correctly."), true, true);
            }
        }

        [CommandMethod("PRC_ABOUT")]
        public void PRCAbour()
        {
            if (AppModule.AppIsReady)
            {
                //Muestra el formulario About
                AppCommands.ShowAbout();
            }
            else
            {
                // When loading failed, this reruns the licence check even if settings or
                // translations were what failed; Translate then falls back to the English
                // defaults. AppIsReady is never set back to true here, so the not-ready message
                // below is printed in every case.
                if (!VerifyLicense())
                {
                    FrmSetLicense objForm = new FrmSetLicense();
                    objForm.ShowDialog();
                    objForm.Dispose();

                    AppModule.AppIsReady = false;
                    AcFunctions.PrompMsg(AppModule.Translate("ERROR_VERIFYING_LICENSE", "Error verifying the license"), true, false);
                }

                AcFunctions.PrompMsg(AppModule.Translate("APP_NOT_READY", "The application did not load correctly."), true, true);
            }
        }

        [CommandMethod("PRC_HELP")]
        public void PRCHelp()
        {
            if (AppModule.AppIsReady)
            {
                //Abrir el archivo de ayuda
                string helpFile = "help_" + Path.GetFileNameWithoutExtension(AppModule.AppSettings.FileLanguage.ToLower()) + ".pdf";
                string helpPath = AppModule.AppPath(true) + "\\help\\" + helpFile;
                if (File.Exists(helpPath))
                {
                    // Starting a process with a document path opens it in the application
                    // associated with .pdf.
                    System.Diagnostics.Process.Start(helpPath);
                }
                else
                {
                    // Only the bare file name is reported, not the folder that was searched.
                    AcFunctions.PrompMsg(helpFile + " " + AppModule.Translate("FILE_NOT_FOUND", "File not found"), false, false);
                }
            }
            else
            {
                AcFunctions.PrompMsg(AppModule.Translate("APP_NOT_READY", "The application did not load correctly."), true, true);
            }
        }

        #endregion
    }
}
