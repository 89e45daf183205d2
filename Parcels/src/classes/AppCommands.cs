/*
 * Static command handlers that run the project, theme and geometry workflows. They share state
 * held in AppModule: the SQLite wrapper `db`, `CurrentPlgProject`, `CurrentPlgProjectPath` and
 * `AppIsReady`. A project becomes current through `CreateProject` or `LoadProject`. Both end in
 * `SetCurrentProject`, which points `db` at the chosen file, reads its PARAMETERS table into a
 * `PlgProject` and publishes it. The theme and palette commands refuse to run until that has
 * happened. `UpdateDbProject` and the theme commands write back through the same shared
 * connection, while the geometry commands hand the drawing work to AcFunctions. Most failures are
 * reported with `PrompMsg` and the method returns, rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;
using Teigha.DatabaseServices;
using Parcels.classes;
using Parcels.forms;

namespace Parcels.classes
{
    /// <summary>
    /// Clase estática que contiene los comandos y funciones disponibles en la aplicación
    /// </summary>
    public static class AppCommands
    {
        /// <summary>
        /// Muestra el diálogo 'Acerca de...' de la aplicación
        /// </summary>
        public static void ShowAbout()
        {
            // Shown modally, and disposed afterwards because a form shown with ShowDialog is not
            // disposed when it closes.
            FrmAbout frm = new FrmAbout();
            frm.ShowDialog();
            frm.Dispose();
        }

        /// <summary>
        /// Comando para configurar los parámetros de la aplicación
        /// </summary>
        public static void SetConfig()
        {
            // Same modal pattern as the About dialog: show, then dispose explicitly once it
            // closes.
            FrmConfig frm = new FrmConfig();
            frm.ShowDialog();
            frm.Dispose();
        }


        /// <summary>
        /// Comando para crear un nuevo proyecto
        /// </summary>
        public static void CreateProject()
        {
            // Verifica que exista la plantilla modelo
            string template = AppModule.AppPath(true) + @"template\ParcelsTemplate.prc";
            // The template is checked before any dialog opens, so the user never fills in project
            // data that could not be saved.
            if (!File.Exists(template))
            {
                // This one error uses a WinForms message box instead of `PrompMsg`, and the
                // command ends without creating anything.
                MessageBox.Show(AppModule.Translate("FILE_NOT_FOUND", "File not found") + " " + template, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // Muestra el diálogo de creación del proyecto
            FrmProject frm = new FrmProject
            {
                AProject = null
            };

            // With `AProject` set to null the form starts without an existing project. After OK,
            // whatever `frm.AProject` holds is what `UpdateDbProject` later writes into the new
            // file.
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // Guarda el archivo con el nombre selccionado
                SaveFileDialog saveFile1 = new SaveFileDialog
                {
                    AddExtension = true,
                    Filter = AppModule.Translate("PROJECT_FILE_TYPE_FILTER", "Parcel files (*.prc)|*.prc"),
                    DefaultExt = "*.prc",
                    InitialDirectory = AppModule.AppPath(true) + "projects",
                    FileName = "",
                    Title = AppModule.Translate("CREATE_NEW_PROJECT_FILE", "Create new project file") // "Crear archivo de proyecto nuevo"
                };

                // The save dialog opens in the application's projects folder and offers only
                // `.prc` files. Cancelling it ends the command with nothing copied.
                if (saveFile1.ShowDialog() == DialogResult.OK)
                {
                    // Guards against an empty file name before `File.Copy` is attempted.
                    if (string.IsNullOrWhiteSpace(saveFile1.FileName))
                    {
                        AcFunctions.PrompMsg(AppModule.Translate("NEW_PROJECT_NOT_ESTABLISHED", "The new project was not established"), false, false); // "No fue establecido el proyecto nuevo"
                        return;
                    }
                    // Copia la plantilla modelo al archivo escogido
                    File.Copy(template, saveFile1.FileName, true);

                    // Actualiza los datos del proyecto en la tabla de parámetros. The shared
                    // connection now points at the new file, so it becomes the current project.
                    if (UpdateDbProject(saveFile1.FileName, frm.AProject)) SetCurrentProject(saveFile1.FileName);
                }
            }
            // The project form is disposed here, after both dialogs have finished.
            frm.Dispose();
        }

        /// <summary>
        /// Makes `dbFile` the current project. It connects to the file, reads every PARAMETERS row
        /// in `ORDER_NUM` order into a new `PlgProject`, connects again, and then stores the
        /// project and its path in AppModule. `CurrentPlgProject` is cleared first, so it is left
        /// null after any failure. That covers a failed connection, an SQL error, an empty table, a
        /// bad value or any other exception, and each of these returns false.
        /// </summary>
        public static bool SetCurrentProject(string dbFile)
        {
            // Conversion errors raised in the read loop (`Convert.ToInt16`, `double.Parse`) end up
            // in this catch, so one malformed parameter makes the whole load fail.
            try
            {
                // The shared SQLite wrapper is created the first time a project is set. Later
                // calls reuse it and only change its connection string.
                if (AppModule.db == null) AppModule.db = new ClsSQLiteDB.SQLite();

                // Borra la referencia al último proyecto
                AppModule.CurrentPlgProject = null;

                // La cadena de conexión a las tablas de AC
                string conn_string = "Data Source= " + dbFile + ";Version=3";
                // Every method here builds the same `Data Source=<path>;Version=3` string, and the
                // most recent assignment decides which file all later queries hit.
                AppModule.db.ConnectionString = conn_string;

                // Establece conexión con la base de datos
                if (AppModule.db.Connect())
                {
                    // Lee los parámetros del proyecto
                    int qy = 0;
                    // Receives the error text from `GetReader` when the query fails.
                    string err = "";
                    // `ORDER_NUM` fixes the read order. If a `PARAM_NAME` occurs twice, the later
                    // row overwrites the earlier value, because each case simply assigns.
                    string sql = "SELECT PARAM_NAME, CAPTION, PARAM_TYPE, PARAM_VALUE FROM PARAMETERS ORDER BY ORDER_NUM";
                    // `GetReader` reports its outcome through `qy`: -1 for an SQL error and 0 when
                    // no rows came back. Any other value means there are rows to read.
                    SQLiteDataReader tb = AppModule.db.GetReader(sql, ref qy, ref err);
                    // On an SQL error the load stops and the error text from `err` is shown.
                    if (qy == -1) // error de sintaxis sql
                    {
                        // `PrompMsg` reports the driver's error text before the method returns
                        // false.
                        AcFunctions.PrompMsg("SQL Error: " + err, true, true);
                        return false;
                    }
                    // A project file whose PARAMETERS table is empty is rejected.
                    if (qy == 0) // no hay registros
                    {
                        // The reader is closed before returning, because the `using` block further
                        // down is never reached on this path.
                        tb.Close();
                        // The message tells the user the file holds no parameters; the caller
                        // receives false.
                        AcFunctions.PrompMsg(AppModule.Translate("NO_PARAMS_LOADED", "No parameters were obtained in the project"), true, true); // "No se obtuvieron parámetros en el proyecto
                        return false;
                    }

                    // Only the path is set here. Parameters missing from the table keep whatever
                    // values a new `PlgProject` starts with.
                    PlgProject prj = new PlgProject
                    {
                        PathProject = dbFile
                    };

                    // Recoge los valores uno a uno y los asigna a la variable 'prj'
                    string xs = "";
                    // Numbers are stored with a dot as the decimal mark. Swapping in the current
                    // culture's separator lets them parse under cultures that use a comma.
                    System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
                    // Decimal separator of the current culture, used for the dot replacement in
                    // the GEOM_SCALE and HEIGHT_LABELS cases.
                    string sepr = culture.NumberFormat.NumberDecimalSeparator;
                    // Scratch strings reused by the numeric cases below.
                    string xv = string.Empty;
                    // Scratch value for parsed numbers, reused by each numeric case.
                    double x = 0;

                    // The reader is closed when the loop ends or throws.
                    using (tb)
                    while (tb.Read())
                    {
                        // `as string` yields null for a non-text name, and null matches no case.
                        // Such rows, and rows with unknown names, are skipped.
                        switch (tb["PARAM_NAME"] as string)
                        {
                            case "CITY":
                                // `Convert.ToString` turns a database NULL into an empty string
                                // rather than null.
                                prj.City = Convert.ToString(tb["PARAM_VALUE"]);
                                break;

                            // The creation date is stored as text and converted by
                            // `AppModule.AnsiDateToDate`.
                            case "DATE_CREATED":
                                // NULL becomes an empty string here, which the check below leaves
                                // unparsed.
                                xs = Convert.ToString(tb["PARAM_VALUE"]);
                                // An empty date keeps the project's default value instead of being
                                // parsed.
                                if (!string.IsNullOrEmpty(xs))
                                {
                                    // Converts the stored text form back into a DateTime.
                                    prj.DateCreated = AppModule.AnsiDateToDate(xs);
                                }
                                break;

                            // Handled the same way as DATE_CREATED. `UpdateDbProject` writes this
                            // value from the clock on every save.
                            case "DATE_UPDATED":
                                xs = Convert.ToString(tb["PARAM_VALUE"]);
                                if (!string.IsNullOrEmpty(xs))
                                {
                                    // Converts the stored text form back into a DateTime.
                                    prj.DateUpdated = AppModule.AnsiDateToDate(xs);
                                }
                                break;

                            // Whole-number parameter: a NULL or non-numeric value throws here,
                            // which fails the load.
                            case "DECIMAL_PRECISION":
                                // `Convert.ToInt16` accepts only -32768..32767. NULL, text or an
                                // out-of-range value throws and fails the load.
                                prj.DecimalPrecision = Convert.ToInt16(tb["PARAM_VALUE"]);
                                break;

                            // Plain text parameters are copied as they are, with NULL read as an
                            // empty string.
                            case "PROJECT_AUTHOR":
                                // Text is copied as it is; NULL becomes an empty string.
                                prj.Author = Convert.ToString(tb["PARAM_VALUE"]);
                                break;

                            // Text is copied as it is; NULL becomes an empty string.
                            case "PROJECT_DESCRIPTION":
                                // Text is copied as it is; NULL becomes an empty string.
                                prj.Description = Convert.ToString(tb["PARAM_VALUE"]);
                                break;

                            // Text is copied as it is; NULL becomes an empty string.
                            case "PROJECT_NAME":
                                // This is the name shown in the confirmation message at the end of
                                // a successful load.
                                prj.ProjectName = Convert.ToString(tb["PARAM_VALUE"]);
                                break;

                            // Text is copied as it is; NULL becomes an empty string.
                            case "PROJECT_TYPE":
                                // Text is copied as it is; NULL becomes an empty string.
                                prj.ProjectType = Convert.ToString(tb["PARAM_VALUE"]);
                                break;

                            // The scale factor is stored as text with a dot as the decimal mark.
                            case ("GEOM_SCALE"):
                                // NULL becomes an empty string here, which triggers the fallback
                                // below.
                                xv = Convert.ToString(tb["PARAM_VALUE"]);
                                // A NULL or empty value falls back to scale 1.
                                if (string.IsNullOrEmpty(xv)) xv = "1";
                                // Example: the stored value "0.5" under a culture whose separator
                                // is "," becomes "0,5", which parses to 0.5. Under a dot culture
                                // the text is unchanged.
                                xv = xv.Replace(".", sepr);
                                // Parsed with the same culture whose separator was substituted.
                                // Non-numeric text throws and fails the load.
                                x = double.Parse(xv, culture);
                                // Stores the parsed factor on the project.
                                prj.ScaleFactor = x;
                                break;

                            // Layer name, copied as text.
                            case ("ORIGINAL_GEOMETRY_LAYER"):
                                // NULL becomes an empty string.
                                prj.LayerOriginalGeometry = Convert.ToString(tb["PARAM_VALUE"]);
                                break;

                            // Colour index, converted with `Convert.ToInt16`. NULL or non-numeric
                            // text throws.
                            case ("ACI_ORIGINAL_GEOMETRY_COLOR"):
                                // Stored as a 16-bit integer on the project.
                                prj.LayerOriginalGeometryACIColor = Convert.ToInt16(tb["PARAM_VALUE"]);
                                break;

                            // Layer name, copied as text.
                            case ("ORIGINAL_GEOMETRY_LABEL_LAYER"):
                                // NULL becomes an empty string.
                                prj.LayerOriginalLabels = Convert.ToString(tb["PARAM_VALUE"]);
                                break;

                            // Colour index, converted with `Convert.ToInt16`. NULL or non-numeric
                            // text throws.
                            case ("ACI_ORIGINAL_LABELS_COLOR"):
                                // Stored as a 16-bit integer on the project.
                                prj.LayerOriginalLabelsACIColor = Convert.ToInt16(tb["PARAM_VALUE"]);
                                break;

                            // Label text height, handled like GEOM_SCALE but with its own default.
                            case ("HEIGHT_LABELS"):
                                // NULL becomes an empty string here, which triggers the 2.5
                                // fallback below.
                                xv = Convert.ToString(tb["PARAM_VALUE"]);
                                // A NULL or empty value falls back to a text height of 2.5.
                                if (string.IsNullOrEmpty(xv)) xv = "2.5";
                                // Example: "2.5" becomes "2,5" under a comma culture and parses to
                                // 2.5.
                                xv = xv.Replace(".", sepr);
                                // Parsed with the same culture whose separator was substituted.
                                // Non-numeric text throws and fails the load.
                                x = double.Parse(xv, culture);
                                // Stores the parsed height on the project.
                                prj.HeightTextsLabels = x;
                                break;
                        }
                    }

                    // Configura la conexión
                    string conn_string2 = "Data Source= " + dbFile + ";Version=3";
                    // The connection string is set and opened again for the same file before
                    // anything is published.
                    AppModule.db.ConnectionString = conn_string2;
                    // If this second connect fails, no project is published.
                    if (!AppModule.db.Connect())
                    {
                        // `AppIsReady` is cleared and `CurrentPlgProject` stays null from the
                        // reset at the top.
                        AppModule.AppIsReady = false;
                        // The message names the file that could not be opened.
                        AcFunctions.PrompMsg(AppModule.Translate("NO_CONNECTION_ESTABLISHED", "Could not establish connection") + ": " + dbFile, true, true); // "No ha sido posible establecer una conexión"
                        // The method returns false, with no project published.
                        return false;
                    }
                    // The project and its path are published only after every step above has
                    // succeeded. The theme and palette commands check `CurrentPlgProject`.
                    AppModule.CurrentPlgProject = prj;
                    // `EditCurrentProject` writes back to this path.
                    AppModule.CurrentPlgProjectPath = dbFile;
                    // Confirms the load using the name read from PROJECT_NAME.
                    AcFunctions.PrompMsg(AppModule.Translate("CURRENT_PROJECT_ESTABLISHED", "Project established") + ": " + prj.ProjectName, true, true);
                    // Success: the project and its path are now current.
                    return true;
                }
                // The first `Connect` failed. No message is shown here, and `CurrentPlgProject`
                // remains null.
                return false;
            }
            catch (Exception ex)
            {
                // Any exception from the steps above lands here, is reported, and the method
                // returns false.
                AcFunctions.PrompMsg("Error: " + ex.Message, true, true);
                return false;
            }
        }

        /// <summary>
        /// Comando que carga los parámetros de un proyecto específico
        /// </summary>
        public static bool LoadProject()
        {
            // The try also covers exceptions thrown while the file dialog is open.
            try
            {
                // Unlike `CreateProject`, no initial directory is set, so the dialog opens
                // wherever the system places it.
                OpenFileDialog openFile1 = new OpenFileDialog
                {
                    AddExtension = true,
                    Filter = AppModule.Translate("PROJECT_FILE_TYPE_FILTER", "Parcel files (*.prc)|*.prc"), // "Archivos de parcelas (*.prc)|*.prc",
                    DefaultExt = "*.prc",
                    FileName = "",
                    Title = AppModule.Translate("OPEN_FILE_PROJECT", "Open file project Plg") // "Abrir archivo de proyecto Plg"
                };

                // Cancelling the dialog returns false without touching the current project.
                if (openFile1.ShowDialog() == DialogResult.OK)
                {
                    // All the loading, and all its failure reporting, happens in
                    // `SetCurrentProject`.
                    return SetCurrentProject(openFile1.FileName);
                }
                // The dialog was cancelled, so nothing is loaded.
                return false;
            }
            catch (Exception ex)
            {
                // Only exceptions raised around the dialog reach this catch; `SetCurrentProject`
                // catches its own.
                AcFunctions.PrompMsg("Error: " + ex.Message, true, true);
                return false;
            }
        }

        /// <summary>
        /// Actualiza la base de datos del proyecto en la tabla de parámetros
        /// <param name="ProjectPath">Ruta del archivo de base de datos.</param>
        /// <param name="prj">Proyecto a actualizar.</param>
        /// </summary>
        public static bool UpdateDbProject(string ProjectPath, PlgProject prj)
        {
            // Establece la conexión a la base de datos
            if (!File.Exists(ProjectPath))
            {
                // A missing file stops the update before the shared connection is changed.
                AcFunctions.PrompMsg(AppModule.Translate("FILE_NOT_FOUND", "File not found") + ": " + ProjectPath, true, true); // "Archivo no encontrado"
                // Returns false with the connection left as it was.
                return false;
            }

            // Re-points the shared connection at `ProjectPath`. Queries run later by any command
            // go to this file too. `AppModule.db` must already exist, because it is created only
            // in `SetCurrentProject`.
            string conn_string = "Data Source= " + ProjectPath + ";Version=3";
            // From here on, every query through `AppModule.db` targets `ProjectPath`.
            AppModule.db.ConnectionString = conn_string;
            // A failed connect clears `AppIsReady` and returns false.
            if (!AppModule.db.Connect())
            {
                // Marks the application as not ready after the failed connect.
                AppModule.AppIsReady = false;
                // The message names the file that could not be opened.
                AcFunctions.PrompMsg(AppModule.Translate("NO_CONNECTION_ESTABLISHED", "Could not establish connection") + ": " + ProjectPath, true, true);
                return false;
            }

            // Progress message shown before the update statements run.
            AcFunctions.PrompMsg(AppModule.Translate("UPDATING_PARAMETERS", "Updating parameters") + "... ", true, true); // "Actualizando parámetros"
                                                                                                                          // Genera el arreglo de consulta ejecutable

            string err = "";
            // One UPDATE per stored parameter, 14 in all, with names matching the cases
            // `SetCurrentProject` reads. Text values have single quotes doubled so they stay valid
            // SQL literals; for example, "it's" is written as 'it''s'. Every string property must
            // be non-null because `Replace` is called on it. Decimals are formatted in the current
            // culture and commas turned into dots, so 0.5 is stored as "0.5" under any culture.
            // DATE_UPDATED is always taken from the current clock, not from `prj`.
            string[] exSql = new string[]
            {
                "UPDATE PARAMETERS SET PARAM_VALUE = '" + prj.Author.Replace("'", "''") + "' WHERE PARAM_NAME = 'PROJECT_AUTHOR'",
                "UPDATE PARAMETERS SET PARAM_VALUE = '" + prj.City.Replace("'", "''") + "' WHERE PARAM_NAME = 'CITY'",
                "UPDATE PARAMETERS SET PARAM_VALUE = '" + AppModule.AnsiDate(prj.DateCreated, "FH") + "' WHERE PARAM_NAME = 'DATE_CREATED'",
                "UPDATE PARAMETERS SET PARAM_VALUE = '" + AppModule.AnsiDate(DateTime.Now, "FH") + "' WHERE PARAM_NAME = 'DATE_UPDATED'", 
                "UPDATE PARAMETERS SET PARAM_VALUE = '" + prj.DecimalPrecision.ToString() + "' WHERE PARAM_NAME = 'DECIMAL_PRECISION'",
                "UPDATE PARAMETERS SET PARAM_VALUE = '" + prj.Description.Replace("'", "''") + "' WHERE PARAM_NAME = 'PROJECT_DESCRIPTION'",
                "UPDATE PARAMETERS SET PARAM_VALUE = '" + prj.ProjectName.Replace("'", "''") + "' WHERE PARAM_NAME = 'PROJECT_NAME'",
                "UPDATE PARAMETERS SET PARAM_VALUE = '" + prj.ProjectType.Replace("'", "''") + "' WHERE PARAM_NAME = 'PROJECT_TYPE'",
                "UPDATE PARAMETERS SET PARAM_VALUE = '" + prj.ScaleFactor.ToString().Replace(",", ".") + "' WHERE PARAM_NAME = 'GEOM_SCALE'",

                "UPDATE PARAMETERS SET PARAM_VALUE = '" + prj.LayerOriginalGeometry.Replace("'", "''") + "' WHERE PARAM_NAME = 'ORIGINAL_GEOMETRY_LAYER'",
                "UPDATE PARAMETERS SET PARAM_VALUE = '" + prj.LayerOriginalGeometryACIColor.ToString() + "' WHERE PARAM_NAME = 'ACI_ORIGINAL_GEOMETRY_COLOR'",
                "UPDATE PARAMETERS SET PARAM_VALUE = '" + prj.LayerOriginalLabels.Replace("'", "''") + "' WHERE PARAM_NAME = 'ORIGINAL_GEOMETRY_LABEL_LAYER'",
                "UPDATE PARAMETERS SET PARAM_VALUE = '" + prj.LayerOriginalLabelsACIColor.ToString() + "' WHERE PARAM_NAME = 'ACI_ORIGINAL_LABELS_COLOR'",
                "UPDATE PARAMETERS SET PARAM_VALUE = '" + prj.HeightTextsLabels.ToString().Replace(",", ".") + "' WHERE PARAM_NAME = 'HEIGHT_LABELS'"
            };

            // The whole array goes to `ExecuteSQL` in one call. `err` receives the error text when
            // it reports failure.
            if (AppModule.db.ExecuteSQL(exSql, ref err))
            {
                // Success message naming the updated file.
                AcFunctions.PrompMsg(AppModule.Translate("PARAMETERS_UPDATED", "Parameters updated successfully") + ": " + ProjectPath, true, true);// "Actualización de parámetros ha sido realizada exitosamente"
                // Returns true once all parameter updates have run.
                return true;
            }
            else
            {
                // The error text from `ExecuteSQL` is shown, and the method returns false.
                AcFunctions.PrompMsg(AppModule.Translate("ERROR_UPDATING_PARAMETERS", "Errors occurred while storing parameters") + ": " + err, true, true); // "Ocurrieron errores al almacenar los parámetros"
                // Returns false after the failure message.
                return false;
            }
        }

        /// <summary>
        /// Comando para editar los datos del proyecto actual
        /// </summary>
        public static void EditCurrentProject()
        {
            // Exceptions from the form or from the update are reported instead of propagating.
            try
            {
                // Verifica que exista un proyecto seleccionado
                if (AppModule.CurrentPlgProject == null)
                {
                    // Editing requires a project loaded earlier through `CreateProject` or
                    // `LoadProject`.
                    AcFunctions.PrompMsg("Error: " + AppModule.Translate("NO_CURRENT_PROJECT_ESTABLISHED", "No current project set"), true, true); // "No hay un proyecto actual"
                    // Stops without opening the form.
                    return;
                }

                // Instancia el formulario de los parámetros del proyecto
                FrmProject frm = new FrmProject
                {
                    AProject = AppModule.CurrentPlgProject
                };

                // The form is preloaded with the current project. On OK its result replaces the
                // current project in memory and is written to the path stored by
                // `SetCurrentProject`.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // The project from the form becomes the current one.
                    AppModule.CurrentPlgProject = frm.AProject;
                    // The in-memory update date is set here. The database value is written
                    // separately from the clock inside `UpdateDbProject`.
                    AppModule.CurrentPlgProject.DateUpdated = DateTime.Now;
                    // Actualiza los datos del proyecto en la tabla de parámetros
                    UpdateDbProject(AppModule.CurrentPlgProjectPath, frm.AProject);
                }
                // The form is disposed whether or not OK was pressed.
                frm.Dispose();
            }
            catch (Exception ex)
            {
                // Reports any exception raised while editing or saving.
                AcFunctions.PrompMsg("Error: " + ex.Message, true, true);
            }
        }


        /// <summary>
        /// Muestra la paleta de la geometría original
        /// </summary>
        public static void BaseGeometry()
        {
            // Each palette command needs a current project and stops with the same message when
            // there is none.
            if (AppModule.CurrentPlgProject == null)
            {
                // Error shown when no project is current.
                AcFunctions.PrompMsg("Error: " + AppModule.Translate("NO_CURRENT_PROJECT_ESTABLISHED", "No current project set"), true, true);
                // Stops without touching the palette.
                return;
            }
            try
            {
                // The palette itself is managed in AppModule. Exceptions it throws are only
                // reported.
                AppModule.ShowPaletteOriginalGeometry();
            }
            catch (Exception ex)
            {
                // Reports the exception message.
                AcFunctions.PrompMsg("Error: " + ex.Message, true, true);
            }
        }


        /// <summary>
        /// Muestra la paleta de la geometría por temas
        /// </summary>
        public static void ThemesGeometry()
        {
            // Requires a current project, like the other palette commands.
            if (AppModule.CurrentPlgProject == null)
            {
                // Error shown when no project is current.
                AcFunctions.PrompMsg("Error: " + AppModule.Translate("NO_CURRENT_PROJECT_ESTABLISHED", "No current project set"), true, true);
                // Stops without touching the palette.
                return;
            }
            try
            {
                // The palette is shown through AppModule. Exceptions it throws are only reported.
                AppModule.ShowPaletteThemes();
            }
            catch (Exception ex)
            {
                // Reports the exception message.
                AcFunctions.PrompMsg("Error: " + ex.Message, true, true);
            }
        }


        /// <summary>
        /// Comando para cerrar la paleta de geometría original
        /// </summary>
        public static void CloseOriginalGeometry()
        {
            // Hiding also requires a current project, even though nothing from the project is read
            // here.
            if (AppModule.CurrentPlgProject == null)
            {
                // Error shown when no project is current.
                AcFunctions.PrompMsg("Error: " + AppModule.Translate("NO_CURRENT_PROJECT_ESTABLISHED", "No current project set"), true, true);
                // Stops without touching the palette.
                return;
            }
            try
            {
                // The palette is hidden through AppModule.
                AppModule.HidePaletteOriginalGeometry();
            }
            catch (Exception ex)
            {
                // Reports the exception message.
                AcFunctions.PrompMsg("Error: " + ex.Message, true, true);
            }
        }


        /// <summary>
        /// Comando para cerrar la paleta de temas de geometría
        /// </summary>
        public static void CloseThemes()
        {
            // Same guard as the other palette commands.
            if (AppModule.CurrentPlgProject == null)
            {
                // Error shown when no project is current.
                AcFunctions.PrompMsg("Error: " + AppModule.Translate("NO_CURRENT_PROJECT_ESTABLISHED", "No current project set"), true, true);
                // Stops without touching the palette.
                return;
            }
            try
            {
                // The palette is hidden through AppModule.
                AppModule.HidePaletteThemes();
            }
            catch (Exception ex)
            {
                // Reports the exception message.
                AcFunctions.PrompMsg("Error: " + ex.Message, true, true);
            }
        }


        /// <summary>
        /// Comando para crear un tema nuevo de geometría
        /// </summary>
        public static void CreateTheme()
        {
            // Verifica que exista un proyecto seleccionado
            if (AppModule.CurrentPlgProject == null)
            {
                // Themes are stored in the current project's database, so one must be loaded.
                AcFunctions.PrompMsg("Error: " + AppModule.Translate("NO_CURRENT_PROJECT_ESTABLISHED", "No current project set"), true, true);
                // Stops without opening the theme form.
                return;
            }

            // The theme form supplies `frm.MyTheme`, the values used in the INSERT below.
            FrmTheme frm = new FrmTheme();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // Concatena la cadena SQL
                string err = "";
                // The returned number is used directly as the new `THEME_ID`. `err` collects any
                // error text from the lookup.
                int NxId = AppModule.db.GetMaxFromTable("THEMES", "THEME_ID", true, ref err);
                // A result of zero or less skips the insert, and no message is shown.
                if (NxId > 0)
                {
                    // Twelve columns, with values given in the same order. Text values are quoted
                    // with single quotes doubled; `GeomType` and the colour numbers are inserted
                    // unquoted through `ToString`. Each text property must be non-null because
                    // `Replace` is called on it.
                    string sql = "INSERT INTO THEMES (THEME_ID, THEME_NAME, DESCRIPTION, GEOM_TYPE, LAYER_GEOMETRY_NAME, LAYER_GEOMETRY_COLOR, LAYER_LABELS_NAME, LAYER_LABELS_COLOR, LAYER_RESULTS_NAME, LAYER_RESULTS_COLOR, LAYER_RESULTS_LABELS_NAME, LAYER_RESULTS_LABELS_COLOR) VALUES (" +
                        NxId.ToString() + ", '" + frm.MyTheme.Name.Replace("'", "''") + "', '" + 
                        frm.MyTheme.Description.Replace("'", "''") + "', " + 
                        frm.MyTheme.GeomType.ToString() + ", '" + 
                        frm.MyTheme.GeomLayer.Replace("'", "''") + "', " +
                        frm.MyTheme.GeomLayerColor.ToString() + ", '" +
                        frm.MyTheme.GeomLayerLabel.Replace("'", "''") + "', " +
                        frm.MyTheme.GeomLayerLabelColor.ToString() + ", '" +
                        frm.MyTheme.ResultsLayer.Replace("'", "''") + "', " +
                        frm.MyTheme.ResultsLayerColor.ToString() + ", '" +
                        frm.MyTheme.ResultsLayerLabel.Replace("'", "''") + "', " +
                        frm.MyTheme.ResultsLayerLabelColor.ToString() + ") ";

                    // Guarda el registro en la base de datos
                    if (AppModule.db.ExecuteSQL(sql, ref err))
                    {
                        // The confirmation names the new theme.
                        AcFunctions.PrompMsg(AppModule.Translate("THEME_CREATED", "Theme created successfully") + ": " + frm.MyTheme.Name, true, true); // "Tema creado con éxito"
                    }
                    else
                    {
                        // `err` holds the failure text from `ExecuteSQL`.
                        AcFunctions.PrompMsg("Error: " + err, true, true);
                    }
                }
            }
            // The theme form is disposed whether or not a theme was saved.
            frm.Dispose();
        }


        /// <summary>
        /// Permite editar un tema existente
        /// </summary>
        public static void EditTheme()
        {
            // Verifica que exista un proyecto seleccionado
            if (AppModule.CurrentPlgProject == null)
            {
                // Theme editing requires a current project.
                AcFunctions.PrompMsg("Error: " + AppModule.Translate("NO_CURRENT_PROJECT_ESTABLISHED", "No current project set"), true, true);
                // Stops without showing the theme list.
                return;
            }

            // Preguntar datos del tema a editar
            FrmListThemes frm1 = new FrmListThemes();
            // The first dialog picks the theme; only on OK is the edit form opened.
            if (frm1.ShowDialog() == DialogResult.OK)
            {
                // The edit form starts from the chosen theme. The UPDATE below targets that
                // theme's `ThemeId`, which this SQL never changes.
                FrmTheme frm2 = new FrmTheme
                {
                    MyTheme = frm1.SelectedTheme
                };
                // Cancelling the edit form leaves the database unchanged.
                if (frm2.ShowDialog() == DialogResult.OK)
                {
                    // Guarda los cambios del tema
                    string err = string.Empty;
                    // The SET list mirrors the INSERT in `CreateTheme`: text columns quoted with
                    // single quotes doubled, numbers unquoted. The WHERE clause matches on
                    // `THEME_ID`.
                    string sql = "UPDATE THEMES SET THEME_NAME = '" + frm2.MyTheme.Name.Replace("'", "''") + "'" +
                        ", DESCRIPTION = '" + frm2.MyTheme.Description.Replace("'", "''") + "'" +
                        ", GEOM_TYPE = " + frm2.MyTheme.GeomType.ToString() +
                        ", LAYER_GEOMETRY_NAME = '" + frm2.MyTheme.GeomLayer.Replace("'", "''") + "'" +
                        ", LAYER_GEOMETRY_COLOR = " + frm2.MyTheme.GeomLayerColor.ToString() +
                        ", LAYER_LABELS_NAME = '" + frm2.MyTheme.GeomLayerLabel.Replace("'", "''") + "'" +
                        ", LAYER_LABELS_COLOR = " + frm2.MyTheme.GeomLayerLabelColor.ToString() +
                        ", LAYER_RESULTS_NAME = '" + frm2.MyTheme.ResultsLayer.Replace("'", "''") + "'" +
                        ", LAYER_RESULTS_COLOR = " + frm2.MyTheme.ResultsLayerColor.ToString() +
                        ", LAYER_RESULTS_LABELS_NAME = '" + frm2.MyTheme.ResultsLayerLabel.Replace("'", "''") + "'" +
                        ", LAYER_RESULTS_LABELS_COLOR = " + frm2.MyTheme.ResultsLayerLabelColor.ToString() +
                        " WHERE THEME_ID = " + frm2.MyTheme.ThemeId.ToString();

                    // Ejecuta la cadena SQL
                    if (AppModule.db.ExecuteSQL(sql, ref err))
                    {
                        // The confirmation names the edited theme.
                        AcFunctions.PrompMsg(AppModule.Translate("THEME_UPDATED", "Theme updated successfully") + ": " + frm2.MyTheme.Name, true, true);// "Tema actualizado correctamente"
                    }
                    else
                    {
                        // `err` holds the failure text from `ExecuteSQL`.
                        AcFunctions.PrompMsg("Error: " + err, true, true);
                    }
                }
                // The edit form is disposed inside the branch that created it.
                frm2.Dispose();
            }
            // The list form is disposed whether or not a theme was chosen.
            frm1.Dispose();
        }

        /// <summary>
        /// Devuelve la lista de temas establecidos para este proyecto
        /// </summary>
        public static void GetListThemes()
        {
            // Verifica que exista un proyecto seleccionado
            if (AppModule.CurrentPlgProject == null)
            {
                // Listing themes requires a current project.
                AcFunctions.PrompMsg("Error: " + AppModule.Translate("NO_CURRENT_PROJECT_ESTABLISHED", "No current project set"), true, true);
                // Stops without querying.
                return;
            }

            // Status from `GetReader`: -1 for an SQL error, 0 when no rows came back.
            int qy = 0;
            // Receives the error text from `GetReader`.
            string err = string.Empty;
            // Only the id and name are needed. Rows come back in `THEME_ID` order.
            string sql = "SELECT THEME_ID, THEME_NAME FROM THEMES ORDER BY THEME_ID";
            // Reader over the theme rows.
            SQLiteDataReader tb = AppModule.db.GetReader(sql, ref qy, ref err);
            // On an SQL error the message shows `err` and the method returns.
            if (qy == -1) // error de sintaxis sql
            {
                // Reports the SQL error text.
                AcFunctions.PrompMsg("Error: " + err, true, true);
                // Stops with nothing shown.
                return;
            }

            // With no themes, the user is told so and no list form is shown.
            if (qy == 0) // no hay registros
            {
                // The reader is closed before the early return.
                tb.Close();
                // Tells the user the project has no themes.
                AcFunctions.PrompMsg(AppModule.Translate("NO_THEMES_IN_PROJECT", "No themes for this project"), true, true); // "No hay temas para este proyecto"
                // Stops with no list form shown.
                return;
            }

            // Accumulates one line per theme.
            string displ = string.Empty;
            // Reads every theme row in order.
            while (tb.Read())
            {
                // Each row becomes a line such as "3. Roads" followed by a newline.
                displ += tb["THEME_ID"].ToString() + ". " + tb["THEME_NAME"].ToString() + Environment.NewLine;
            }
            // The reader is closed before the list form opens.
            tb.Close();
            // The list form is shown only when at least one line was built.
            if (!string.IsNullOrWhiteSpace(displ))
            {
                // `FrmMgs` displays the accumulated text under a translated caption and intro.
                FrmMgs frm = new FrmMgs
                {
                    Caption = AppModule.Translate("THEMES_FROM_PROJECT", "Themes from project"), // "Temas del proyecto"
                    Intro = AppModule.Translate("LIST_THEMES_FROM_PROJECT", "List themes from current project"), // "Listado de temas que pertenecen al proyecto actual:"
                    Message = displ
                };
                // Shown modally.
                frm.ShowDialog(); 
                // Disposed after the dialog closes.
                frm.Dispose();
            }
        }


        /// <summary>
        /// Une y limpia los polígonos desde una seleccion de polylíneas
        /// </summary>
        public static void UnionPolygons()
        {
            // The finally block prints "Process ended" even when the selection is cancelled or an
            // error occurs.
            try
            {
                // Selecciona la referencia de entrada
                ObjectIdCollection ids_sel = AcFunctions.GetInScreen(AppModule.Translate("SELECT_CLOSED_PLINES", "Select closed polylines"), false, true, true, false);
                // A null selection ends the command with nothing changed.
                if (ids_sel == null) return;
                // Will hold every selected polygon after the first.
                ObjectIdCollection dissolveIds = new ObjectIdCollection();

                // Will hold the first selected polygon, which becomes the base of the union.
                ObjectId uniteId = ObjectId.Null;
                // Only entities whose `EntityName` is "POLYGON" count. Example: a line, then
                // polygons A, B and C, gives base A and `dissolveIds` {B, C}, and the line is
                // ignored.
                foreach (ObjectId id in ids_sel)
                {
                    // Entities that come back null are skipped.
                    AcEntity ent = AcFunctions.GetEntityFromObjectId(id);
                    // Skips entries for which no entity was obtained.
                    if (ent != null)
                    {
                        // Anything other than a polygon is ignored.
                        if (ent.EntityName == "POLYGON")
                        {
                            // The first polygon found becomes the base.
                            if (uniteId == ObjectId.Null)
                            {
                                // Records the base polygon.
                                uniteId = id;
                            }
                            else
                            {
                                // Every later polygon is queued to be merged into the base.
                                dissolveIds.Add(id);
                            }
                        }
                    }
                }
                // At least two polygons are needed; with fewer, nothing in the drawing changes.
                if (uniteId != ObjectId.Null && dissolveIds.Count > 0)
                {
                    AcEntity ent = AcFunctions.GetEntityFromObjectId(uniteId);
                    // Each polygon is turned into a region so the regions can be added together.
                    // Each merged region is deleted right after the union. Only the polygons
                    // whose region joined the union are deleted later.
                    ObjectId regionMain = AcFunctions.PolylineToRegion(uniteId);
                    // Collects the polygons whose regions actually joined the base region.
                    ObjectIdCollection unitedIds = new ObjectIdCollection();
                    // If the base polygon cannot become a region, nothing is merged.
                    if (regionMain != ObjectId.Null)
                    {
                        // Each queued polygon is converted and added to the base region in turn.
                        foreach (ObjectId otherId in dissolveIds)
                        {
                            // A polygon that cannot become a region is skipped and left in the
                            // drawing.
                            ObjectId regionOther = AcFunctions.PolylineToRegion(otherId);
                            // Only a converted region is added and then deleted.
                            if (regionOther != ObjectId.Null)
                            {
                                // The polygon is recorded for deletion only when `RegionUnion`
                                // returns a non-null id.
                                if (AcFunctions.RegionUnion(regionMain, regionOther) != ObjectId.Null) unitedIds.Add(otherId);
                                // The temporary region is deleted whether or not the union
                                // succeeded.
                                AcFunctions.RemoveEntity(regionOther);
                            }
                        }
                    }

                    // La polylínea una es reconstruida a partir de la region o
                    // las regiones unidas
                    ObjectIdCollection ids = regionMain != ObjectId.Null ? AcFunctions.GetPlinesFromRegion(regionMain) : null;
                    // Hay que eliminar las regiones originales y las polylíneas; without a rebuilt
                    // polyline every original polygon is kept
                    if (ids != null && ids.Count > 0)
                    {
                        // The base polygon is deleted together with the merged ones, once the
                        // rebuilt outline exists.
                        unitedIds.Add(uniteId);
                        // Deletes the base polygon and every polygon that joined the union.
                        AcFunctions.RemoveEntities(unitedIds);
                    }
                    // The base region is removed at the end.
                    AcFunctions.RemoveEntity(regionMain);
                }
            }
            catch (Exception ex)
            {
                // Reports the exception message.
                AcFunctions.PrompMsg("Error: " + ex.Message, true, true);
            }
            finally
            {
                // Printed on every exit path from this command.
                AcFunctions.PrompMsg(AppModule.Translate("PROCESS_ENDED", "Process ended"), true, true); // "Proceso finalizado"
            }
        }

        /// <summary>
        /// Converts a picked region into polylines. The region is deleted only when at least one
        /// polyline was produced.
        /// </summary>
        public static void Region2Pline()
        {
            // Exceptions are reported instead of propagating.
            try
            {
                // `GetEntity` is limited to `Region` objects and shows the given message for any
                // other pick. A null id skips the conversion.
                ObjectId reg = AcFunctions.GetEntity(AppModule.Translate("SELECT_REGION_TO_PLINE", "Select region to convert in polyline"), AppModule.Translate("INVALID_REGION", "The received entity is not a region"), typeof(Teigha.DatabaseServices.Region), false); // "Seleccione la región" // "La entidad no es una región"
                // A null id means no region was picked, so nothing happens.
                if (reg != ObjectId.Null)
                {
                    // Extrae los polígonos de la región
                    ObjectIdCollection ids = AcFunctions.GetPlinesFromRegion(reg);
                    // If no polyline came back, the region is kept.
                    if (ids.Count > 0) AcFunctions.RemoveEntity(reg);
                }
            }
            catch (Exception ex)
                {
                // Reports the exception message.
                AcFunctions.PrompMsg("Error: " + ex.Message, true, true);
            }
        }

        /// <summary>
        /// Reads the offset settings once from `FrmBuffer`, then keeps asking for open polylines
        /// and offsets each one with those settings. The loop ends when a pick returns a null id.
        /// </summary>
        public static void SetBuffer()
        {
            // Exceptions are reported, and the finally block prints "Process ended".
            try
            {
                // `FrmBuffer` supplies width, end extension, layer, closed and two-sided options.
                FrmBuffer frm = new FrmBuffer();
                // Cancelling the form ends the command without any prompt for polylines.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // Receives the error text from `AddOffsetPolyline`.
                    string err = string.Empty;
                    // Offset distance from the form.
                    double Width = frm.OffsetWidth;
                    // End extension distance passed to `AddOffsetPolyline`.
                    double extendDist = frm.OffsetEndsPline;
                    // Layer chosen on the form for the offsets.
                    string layer = frm.LayerForOffsets;
                    // Passed to `AddOffsetPolyline` as its closed flag.
                    bool closed = frm.BufferClossed;
                    // Passed to `AddOffsetPolyline` as its two-sided flag.
                    bool bilateral = frm.DoubleSide;

                    // Selecciona la referencia de entrada
                    while (true)
                    {
                        // The pick is limited to `Polyline` objects. A null id ends the loop.
                        ObjectId id = AcFunctions.GetEntity(AppModule.Translate("SELECT_PLINE_TO_BUFFER", "Select polyline to generate the buffer"), AppModule.Translate("OBJECT_NOT_IS_PLINE", "The selected object is not a polyline"), typeof(Teigha.DatabaseServices.Polyline), false);
                        // Any non-null id is processed; a null id breaks out of the loop.
                        if (id != ObjectId.Null)
                        {

                            // Closed polylines are rejected with a message, and `continue` asks
                            // for another polyline.
                            if (AcFunctions.PlineIsClosed(id))
                            {
                                // Explains that an open polyline is required.
                                AcFunctions.PrompMsg("Error: " + AppModule.Translate("OPENED_PLINE_IS_REQUIRED", "An open polyline is required, which does not form a polygon"), true, true); // "Se requiere polilínea abierta, no debe formar un polígono"
                                // Goes back to the pick prompt without offsetting.
                                continue;
                            }

                            // Generar el buffer o linea paralela
                            ObjectIdCollection ids = AcFunctions.AddOffsetPolyline(id, Width, bilateral, out err, closed, extendDist);
                            // A null result means the offset failed. `err` is shown, and the loop
                            // goes on to the next pick.
                            if (ids == null) AcFunctions.PrompMsg("Error: " + err, true, true);
                        }
                        else break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Reports the exception message.
                AcFunctions.PrompMsg("Error: " + ex.Message, true, true);
            }
            finally
            {
                // Printed on every exit path from this command.
                AcFunctions.PrompMsg(AppModule.Translate("PROCESS_ENDED", "Process ended"), true, true); // "Proceso finalizado"
            }
        }
    }
}
