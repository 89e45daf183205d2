/*
 * Runs the config command against the real settings file next to the plug-in. Each test saves that
 * file's text first and restores it in finally, then reloads the in-memory settings with
 * Plugin.Ready. One test adds a project type and fills the three layer boxes. It expects the file
 * and AppModule.AppSettings to hold the new values. The other gives a blank layer name and expects
 * the dialog to refuse it and nothing to be written.
 */
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json;
using Parcels.classes;
using Xunit;

namespace Parcels.Tests
{
    // PRC_CONFIG through AppEntry: Parcels.cfg rewritten with what FrmConfig holds.
    public class ConfigCommandTests
    {
        /// <summary>
        /// This is the plug-in's own settings file, not a temp copy, which is why every test
        /// restores it.
        /// </summary>
        private static readonly string cfg = Path.Combine(AppModule.AppPath(), AppModule.cfgFile);

        [Fact]
        public void Config_RewritesTheSettingsFile()
        {
            // A null snapshot means no file existed, so finally deletes whatever the test made.
            string saved = File.Exists(cfg) ? File.ReadAllText(cfg) : null;
            try
            {
                Ui.Run(() =>
                {
                    Plugin.Ready();
                    Plugin.NewDrawing();
                    Ui.Answer(f =>
                    {
                        // The type is added before OK so it is saved with the rest; Ready already
                        // added TERRITORY, giving the order TERRITORY, URBAN.
                        Ui.Find<TextBox>(f, "txtProjectTypes").Text = "URBAN";
                        Ui.Find<Button>(f, "BtAddProjectType").PerformClick();
                        // FillAndOk builds an answer, and that answer is run at once on the same
                        // form, so one modal form receives both steps.
                        Ui.FillAndOk(("TxtRemarkLayer", "MY_REMARKS"), ("txtInterferencesLayer", "MY_CLASHES"), ("TxtTempLayer", "MY_TEMP"))(f);
                    });
                    new AppEntry().PRCConfig();
                    Assert.Empty(Ui.Unanswered);
                    var written = JsonConvert.DeserializeObject<Settings>(File.ReadAllText(cfg));
                    Assert.Equal("MY_REMARKS", written.RemarkLayer);
                    Assert.Equal("MY_CLASHES", written.InterferencesLayer);
                    Assert.Equal("MY_TEMP", written.TempLayer);
                    // The language was not touched in the dialog, so the value set at load is
                    // written back unchanged.
                    Assert.Equal("Parcels_ES.trn", written.FileLanguage);
                    Assert.Equal(new[] { "TERRITORY", "URBAN" }, written.ProjectTypes);
                    // The running settings change too, not only the file.
                    Assert.Equal("MY_REMARKS", AppModule.AppSettings.RemarkLayer);
                });
            }
            finally
            {
                if (saved != null) File.WriteAllText(cfg, saved); else File.Delete(cfg);
                Ui.Run(Plugin.Ready);
            }
        }

        [Fact]
        public void Config_EmptyLayerName_KeepsTheDialogOpenAndWritesNothing()
        {
            string saved = File.Exists(cfg) ? File.ReadAllText(cfg) : null;
            try
            {
                Ui.Run(() =>
                {
                    Plugin.Ready();
                    Plugin.NewDrawing();
                    // With the file gone, its absence afterwards proves nothing was written.
                    File.Delete(cfg);
                    // A single space counts as no name; the refused OK leaves Ui to close the form
                    // itself and record it.
                    Ui.Answer(Ui.FillAndOk(("TxtRemarkLayer", " ")));
                    new AppEntry().PRCConfig();
                    // Exactly one form was closed without an answer, and its recorded text carries
                    // the required-layer message.
                    Assert.Single(Ui.Unanswered);
                    Assert.Contains(AppModule.Translate("REMARK_LAYER_REQUIRED"), Ui.Unanswered[0]);
                    Assert.False(File.Exists(cfg));
                    // The running settings keep the default value from load.
                    Assert.Equal("PRC_REMARKS", AppModule.AppSettings.RemarkLayer);
                });
            }
            finally
            {
                // The file is not deleted here, since the test asserted it was never created.
                if (saved != null) File.WriteAllText(cfg, saved);
                Ui.Run(Plugin.Ready);
            }
        }
    }
}
