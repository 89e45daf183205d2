/*
 * Exercises the project commands of AppEntry against .prc SQLite files in the temp folder and
 * reads their PARAMETERS table directly to see what was stored. New, load and edit each have a
 * passing case, which checks the stored values and AppModule.CurrentPlgProject. Each also has a
 * refused case, where one invalid field leaves the file or the project unchanged. The inputs for
 * each command's dialogs are given to Ui.Answer before the command is called. The last test calls
 * six commands with no current project and counts the message in the output.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using Parcels.classes;
using Xunit;

namespace Parcels.Tests
{
    // PRC_NEW_PROJECT, PRC_LOAD_PROJECT, PRC_EDIT_CURRENT_PROJECT through AppEntry, and the
    // commands that need a current project.
    public class ProjectCommandTests
    {
        /// <summary>
        /// The Guid is formatted as "N" (32 hex digits, no dashes), which keeps each test's file
        /// name distinct.
        /// </summary>
        private static string TempPrc() => Path.Combine(Path.GetTempPath(), "prc_" + Guid.NewGuid().ToString("N") + ".prc");

        /// <summary>
        /// Opens its own connection to the file, separate from AppModule's, and maps PARAM_NAME to
        /// PARAM_VALUE. If a name repeats, the last row read wins. Convert.ToString turns a NULL
        /// value into an empty string, so every value is compared as text.
        /// </summary>
        private static Dictionary<string, string> Params(string file)
        {
            var values = new Dictionary<string, string>();
            using (var conn = new SQLiteConnection("Data Source=" + file))
            {
                conn.Open();
                using (var rd = new SQLiteCommand("SELECT PARAM_NAME, PARAM_VALUE FROM PARAMETERS", conn).ExecuteReader())
                    while (rd.Read()) values[rd.GetString(0)] = Convert.ToString(rd[1]);
            }
            return values;
        }

        /// <summary>
        /// Only UPDATEs: a name with no existing PARAMETERS row changes nothing, so each name set
        /// here must already be in the template.
        /// </summary>
        private static void SetParams(string file, params (string name, string value)[] values)
        {
            using (var conn = new SQLiteConnection("Data Source=" + file))
            {
                conn.Open();
                foreach (var (name, value) in values)
                {
                    // A new command for each pair, so the @v and @n parameters never pile up
                    // across iterations.
                    var cmd = new SQLiteCommand("UPDATE PARAMETERS SET PARAM_VALUE = @v WHERE PARAM_NAME = @n", conn);
                    cmd.Parameters.AddWithValue("@v", value);
                    cmd.Parameters.AddWithValue("@n", name);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        [Fact]
        public void NewProject_WritesTheParametersGivenAndBecomesCurrent()
        {
            Ui.Run(() =>
            {
                Plugin.Ready();
                Plugin.NewDrawing();
                Plugin.NewProject();
                string file = TempPrc();
                var output = Plugin.Output();
                // The first answer fills and confirms the project dialog, and the second,
                // Ui.FilePath(file), is the path that Params(file) reads below. CmbProjectType
                // index 1 shows up as TERRITORY at the PROJECT_TYPE check.
                Ui.Answer(Ui.FillAndOk(("CmbProjectType", 1), ("TxtProjectName", "North"), ("TxtAuthor", "Ana"), ("TxtCity", "Lima"),
                    ("TxtDescription", "Rural"), ("TxtOriginalGeometry", "PARCELS"), ("TxtOriginalLabels", "PARCEL_LBL"), ("UpDnHeightLabels", 3.5)),
                    Ui.FilePath(file));
                new AppEntry().PRCNewProject();
                Assert.Empty(Ui.Unanswered);
                var p = Params(file);
                Assert.Equal("TERRITORY", p["PROJECT_TYPE"]);
                Assert.Equal("North", p["PROJECT_NAME"]);
                Assert.Equal("Ana", p["PROJECT_AUTHOR"]);
                Assert.Equal("Lima", p["CITY"]);
                Assert.Equal("Rural", p["PROJECT_DESCRIPTION"]);
                Assert.Equal("PARCELS", p["ORIGINAL_GEOMETRY_LAYER"]);
                Assert.Equal("PARCEL_LBL", p["ORIGINAL_GEOMETRY_LABEL_LAYER"]);
                // The 3.5 entered in UpDnHeightLabels is stored as the text "3.5", while
                // GEOM_SCALE, never filled, is stored as "1".
                Assert.Equal("3.5", p["HEIGHT_LABELS"]);
                Assert.Equal("1", p["GEOM_SCALE"]);
                // Only the yyyyMMdd prefix is compared, so whatever the stored value carries after
                // the date does not matter.
                Assert.StartsWith(DateTime.Now.ToString("yyyyMMdd"), p["DATE_CREATED"]);
                Assert.Contains(AppModule.Translate("PARAMETERS_UPDATED"), output.ToString());
                // The shared connection now reads the new file: so does the current project.
                Assert.Equal(file, AppModule.CurrentPlgProjectPath);
                Assert.Equal("North", AppModule.CurrentPlgProject.ProjectName);
            });
        }

        [Fact]
        public void NewProject_EmptyName_KeepsTheDialogOpenAndWritesNoFile()
        {
            Ui.Run(() =>
            {
                Plugin.Ready();
                Plugin.NewDrawing();
                string file = TempPrc();
                // A name of one space is refused like an empty one.
                Ui.Answer(Ui.FillAndOk(("CmbProjectType", 1), ("TxtProjectName", " "), ("TxtAuthor", "Ana")), Ui.FilePath(file));
                new AppEntry().PRCNewProject();
                // The refused dialog was closed by the harness with its message; no file dialog came.
                Assert.Single(Ui.Unanswered);
                Assert.Contains(AppModule.Translate("PROJECT_NAME_REQUIRED"), Ui.Unanswered[0]);
                // Together with the single entry above, this shows the refusal stopped the command
                // before any file was written.
                Assert.False(File.Exists(file));
            });
        }

        [Fact]
        public void LoadProject_MakesTheChosenProjectCurrent()
        {
            Ui.Run(() =>
            {
                Plugin.Ready();
                Plugin.NewDrawing();
                string file = TempPrc();
                // The template supplies the tables and the PARAMETERS rows that SetParams can
                // update; four of them are then overwritten.
                File.Copy(Path.Combine(AppModule.AppPath(), "template", "ParcelsTemplate.prc"), file);
                // Stored as text and read back typed: "2.5" becomes ScaleFactor 2.5 and "3"
                // becomes the int colour 3.
                SetParams(file, ("PROJECT_NAME", "South"), ("GEOM_SCALE", "2.5"), ("ORIGINAL_GEOMETRY_LAYER", "PARCELS"), ("ACI_ORIGINAL_GEOMETRY_COLOR", "3"));
                AppModule.CurrentPlgProject = null;
                var output = Plugin.Output();
                Ui.Answer(Ui.FilePath(file));
                new AppEntry().PRCLoadProject();
                Assert.Empty(Ui.Unanswered);
                PlgProject prj = AppModule.CurrentPlgProject;
                Assert.NotNull(prj);
                Assert.Equal(file, AppModule.CurrentPlgProjectPath);
                Assert.Equal("South", prj.ProjectName);
                Assert.Equal(2.5, prj.ScaleFactor);
                Assert.Equal("PARCELS", prj.LayerOriginalGeometry);
                Assert.Equal(3, prj.LayerOriginalGeometryACIColor);
                // PROJECT_TYPE was not set above, so TERRITORY is the template's own value.
                Assert.Equal("TERRITORY", prj.ProjectType);
                // The confirmation is the translated text, then ": ", then the project name, here
                // "...: South".
                Assert.Contains(AppModule.Translate("CURRENT_PROJECT_ESTABLISHED") + ": South", output.ToString());
            });
        }

        [Fact]
        public void LoadProject_FileWithoutParameters_IsRefused()
        {
            Ui.Run(() =>
            {
                Plugin.Ready();
                Plugin.NewDrawing();
                string file = TempPrc();
                File.Copy(Path.Combine(AppModule.AppPath(), "template", "ParcelsTemplate.prc"), file);
                using (var conn = new SQLiteConnection("Data Source=" + file))
                {
                    conn.Open();
                    // An empty PARAMETERS table is the only difference from the template in this
                    // test.
                    new SQLiteCommand("DELETE FROM PARAMETERS", conn).ExecuteNonQuery();
                }
                AppModule.CurrentPlgProject = null;
                var output = Plugin.Output();
                Ui.Answer(Ui.FilePath(file));
                new AppEntry().PRCLoadProject();
                // It was set to null before the command, so it staying null means the load did not
                // set any project.
                Assert.Null(AppModule.CurrentPlgProject);
                Assert.Contains(AppModule.Translate("NO_PARAMS_LOADED"), output.ToString());
            });
        }

        [Fact]
        public void EditCurrentProject_StoresTheChangesWithADecimalScale()
        {
            Ui.Run(() =>
            {
                Plugin.Ready();
                Plugin.NewDrawing();
                // Plugin.NewProject returns the path of the file it made, which Params reads after
                // the edit.
                string file = Plugin.NewProject();
                var output = Plugin.Output();
                // The scale is typed with the current culture's decimal separator, e.g. "2,5"
                // under a comma culture, and must still come out as "2.5" in the file.
                Ui.Answer(Ui.FillAndOk(("TxtProjectName", "Edited"), ("TxtAuthor", "Eva"), ("TxtScaleFactor", 2.5.ToString(CultureInfo.CurrentCulture))));
                new AppEntry().PRCEditCurrentProject();
                Assert.Empty(Ui.Unanswered);
                var p = Params(file);
                Assert.Equal("Edited", p["PROJECT_NAME"]);
                Assert.Equal("Eva", p["PROJECT_AUTHOR"]);
                Assert.Equal("2.5", p["GEOM_SCALE"]);
                // ORIGINAL_GEOMETRY_LAYER was not filled, so it keeps the project's existing
                // value, BASE_GEOMETRY.
                Assert.Equal("BASE_GEOMETRY", p["ORIGINAL_GEOMETRY_LAYER"]);
                Assert.Equal(2.5, AppModule.CurrentPlgProject.ScaleFactor);
                Assert.Equal("Edited", AppModule.CurrentPlgProject.ProjectName);
                Assert.Contains(AppModule.Translate("PARAMETERS_UPDATED"), output.ToString());
            });
        }

        [Fact]
        public void EditCurrentProject_EmptyScale_KeepsTheDialogOpenAndTheProjectUnchanged()
        {
            Ui.Run(() =>
            {
                Plugin.Ready();
                Plugin.NewDrawing();
                string file = Plugin.NewProject();
                Ui.Answer(Ui.FillAndOk(("TxtProjectName", "Edited"), ("TxtAuthor", "Eva"), ("TxtScaleFactor", "")));
                new AppEntry().PRCEditCurrentProject();
                // The refused dialog was closed by the harness with its message; nothing was stored.
                Assert.Single(Ui.Unanswered);
                Assert.Contains(AppModule.Translate("GEOM_SCALE_REQUIRED", "The scale factor must be a number"), Ui.Unanswered[0]);
                // NotEqual rather than Equal to an old value: whatever the author was, the typed
                // "Eva" must not reach either the object or the file.
                Assert.NotEqual("Eva", AppModule.CurrentPlgProject.Author);
                Assert.NotEqual("Eva", Params(file)["PROJECT_AUTHOR"]);
            });
        }

        [Fact]
        public void CommandsNeedingAProject_WithoutOne_OnlyReportIt()
        {
            Ui.Run(() =>
            {
                Plugin.Ready();
                Plugin.NewDrawing();
                // Clears the current project and hides both palettes, so each command below starts
                // with no project and no visible palette.
                AppModule.CurrentPlgProject = null;
                AppModule.HidePaletteOriginalGeometry();
                AppModule.HidePaletteThemes();
                var output = Plugin.Output();
                var app = new AppEntry();
                app.PRCEditCurrentProject();
                app.PRCBaseGeometry();
                app.PRCThemesGeometry();
                app.PRCCreateTheme();
                app.PRCEditTheme();
                app.PRCListThemes();
                // No dialog opened, no palette shown, each command said why.
                Assert.Empty(Ui.Unanswered);
                // ?. with ?? false counts a palette that was never created as not visible.
                Assert.False(AppModule.PltOriginalGeom?.Visible ?? false);
                Assert.False(AppModule.PltThemes?.Visible ?? false);
                string msg = AppModule.Translate("NO_CURRENT_PROJECT_ESTABLISHED");
                // Splitting on the message gives one more piece than it has occurrences: six
                // commands, six messages, seven pieces.
                Assert.Equal(6, output.ToString().Split(new[] { msg }, StringSplitOptions.None).Length - 1);
            });
        }
    }
}
