/*
 * Drives AppEntry.Initialize from a reset static state and checks how far start-up gets in three
 * failing setups: no licence file, a language file that does not exist, and settings or
 * translations with broken JSON. Each test saves the settings file text first and restores or
 * deletes it in finally, then runs Plugin.Ready. After each failed start a further command is
 * tried and must print the not-ready text. The count of Ui.Unanswered entries shows which boxes
 * and dialogs start-up reached.
 */
using System.IO;
using Parcels.classes;
using Xunit;

namespace Parcels.Tests
{
    // AppEntry.Initialize as the host calls it on load: settings, translations, licence check.
    public class PluginStartupTests
    {
        /// <summary>
        /// Settings file path under AppModule.AppPath(); static readonly, so it is built once, when
        /// the class is first used.
        /// </summary>
        private static readonly string cfg = Path.Combine(AppModule.AppPath(), AppModule.cfgFile);

        // A fresh load: nothing read yet, AppIsReady as the static starts.
        private static void FreshLoad()
        {
            AppModule.AppSettings = null;
            AppModule.currentTranslator = null;
            AppModule.HaveTranslations = false;
            // Starting true means that a false read afterwards can only come from Initialize
            // clearing it.
            AppModule.AppIsReady = true;
        }

        [Fact]
        public void Initialize_WithoutLicence_WritesSettingsLoadsTranslationsAndRefuses()
        {
            // Null when there was no settings file, so finally can tell whether to write the old
            // text back or delete what the test left.
            string saved = File.Exists(cfg) ? File.ReadAllText(cfg) : null;
            try
            {
                Ui.Run(() =>
                {
                    // The refusal path needs no licence file present; if one exists the test fails
                    // here rather than passing for the wrong reason.
                    Assert.False(File.Exists(Path.Combine(AppModule.AppPath(), AppModule.LicenseFile)));
                    // With the settings file removed, Initialize has to write a new one, which the
                    // TERRITORY check below reads back.
                    File.Delete(cfg);
                    Plugin.NewDrawing();
                    FreshLoad();
                    // Taken before Initialize, because the ERROR_VERIFYING_LICENSE text checked
                    // below is printed during it.
                    var output = Plugin.Output();
                    new AppEntry().Initialize();

                    Assert.Contains("TERRITORY", File.ReadAllText(cfg));
                    Assert.True(AppModule.HaveTranslations);
                    Assert.Equal("Parcels_ES.trn", AppModule.AppSettings.FileLanguage);
                    // The licence box, then the licence dialog, both closed by the harness.
                    Assert.Equal(2, Ui.Unanswered.Count);
                    // The indexes fix the order: the not-found box comes first, then the licence
                    // dialog.
                    Assert.Contains(AppModule.Translate("LIC_NOT_FOUND"), Ui.Unanswered[0]);
                    Assert.Contains(AppModule.Translate("SET_LICENSE", "Licence"), Ui.Unanswered[1]);
                    Assert.False(AppModule.AppIsReady);
                    Assert.Contains(AppModule.Translate("ERROR_VERIFYING_LICENSE"), output.ToString());

                    // A command after the refusal only prints APP_NOT_READY, which is why the
                    // count below stays at 2.
                    new AppEntry().PRCNewProject();
                    Assert.Contains(AppModule.Translate("APP_NOT_READY"), output.ToString());
                    Assert.Equal(2, Ui.Unanswered.Count);
                    // PRC_ABOUT runs the licence check again: refused again, still not ready.
                    new AppEntry().PRCAbour();
                    // Two more entries, 2 + 2 = 4, with the not-found box again at index 2.
                    Assert.Equal(4, Ui.Unanswered.Count);
                    Assert.Contains(AppModule.Translate("LIC_NOT_FOUND"), Ui.Unanswered[2]);
                    Assert.False(AppModule.AppIsReady);
                });
            }
            finally
            {
                // Puts the settings file back as it was before the test and then runs
                // Plugin.Ready, which every other test also calls first.
                if (saved != null) File.WriteAllText(cfg, saved); else File.Delete(cfg);
                Ui.Run(Plugin.Ready);
            }
        }

        [Fact]
        public void Initialize_MissingLanguageFile_StopsAndCommandsAreRefused()
        {
            string saved = File.Exists(cfg) ? File.ReadAllText(cfg) : null;
            try
            {
                Ui.Run(() =>
                {
                    // Valid JSON naming a language file that is not there: settings load, and
                    // start-up stops at translations, before the licence check.
                    File.WriteAllText(cfg, "{ \"FileLanguage\": \"Missing.trn\", \"ProjectTypes\": [ \"TERRITORY\" ] }");
                    Plugin.NewDrawing();
                    FreshLoad();
                    var output = Plugin.Output();
                    new AppEntry().Initialize();

                    // Only the "not found" box: no licence check, no licence dialog.
                    Assert.Single(Ui.Unanswered);
                    Assert.Contains("Missing.trn not found", Ui.Unanswered[0]);
                    Assert.False(AppModule.HaveTranslations);
                    Assert.False(AppModule.AppIsReady);

                    // Ui.Unanswered still holds one entry after this call, so PRCConfig opened
                    // nothing while not ready.
                    new AppEntry().PRCConfig();
                    Assert.Single(Ui.Unanswered);
                    Assert.Contains(AppModule.Translate("APP_NOT_READY", "The application did not load correctly."), output.ToString());
                });
            }
            finally
            {
                if (saved != null) File.WriteAllText(cfg, saved); else File.Delete(cfg);
                Ui.Run(Plugin.Ready);
            }
        }

        [Fact]
        public void Initialize_SettingsOrTranslationsWithASyntaxError_ReportItAndCommandsAreRefused()
        {
            string saved = File.Exists(cfg) ? File.ReadAllText(cfg) : null;
            // Written under the languages folder by the second pass and deleted in finally whether
            // or not the test passed.
            string trn = Path.Combine(AppModule.AppPath(), "languages", "Broken.trn");
            try
            {
                Ui.Run(() =>
                {
                    // The object is never closed, so reading the settings fails before any
                    // language file is looked at.
                    File.WriteAllText(cfg, "{ \"FileLanguage\": \"Parcels_ES.trn\", ");
                    Plugin.NewDrawing();
                    FreshLoad();
                    var output = Plugin.Output();
                    new AppEntry().Initialize();

                    // Only the settings box: no translations, no licence check.
                    Assert.Single(Ui.Unanswered);
                    Assert.Contains("Error reading settings file.", Ui.Unanswered[0]);
                    Assert.False(AppModule.AppIsReady);

                    // PRC_HELP would read the missing settings: it is refused instead.
                    new AppEntry().PRCHelp();
                    // Matched as literal text because no translations were loaded in this pass.
                    Assert.Contains("The application did not load correctly.", output.ToString());
                });
                // Second pass: the settings are valid but the translations array is unclosed, so
                // start-up fails one step later.
                Ui.Run(() =>
                {
                    File.WriteAllText(cfg, "{ \"FileLanguage\": \"Broken.trn\", \"ProjectTypes\": [ \"TERRITORY\" ] }");
                    File.WriteAllText(trn, "{ \"Translations\": [ ");
                    FreshLoad();
                    new AppEntry().Initialize();

                    Assert.Single(Ui.Unanswered);
                    Assert.Contains("Error loading translations file.", Ui.Unanswered[0]);
                    Assert.False(AppModule.HaveTranslations);
                    Assert.False(AppModule.AppIsReady);
                });
            }
            finally
            {
                File.Delete(trn);
                if (saved != null) File.WriteAllText(cfg, saved); else File.Delete(cfg);
                Ui.Run(Plugin.Ready);
            }
        }
    }
}
