/*
 * Runs the about and help commands on the UI thread after the plug-in's load steps. The about box
 * is read while it is open: its product label must show the application name, and its licence box
 * must show the no-licence text. Help is run first with the shipped language, where the PDF is
 * found and handed to the shell. It is then run with an unknown language, where the missing file
 * is reported on the command line.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Parcels.classes;
using Xunit;

namespace Parcels.Tests
{
    // PRC_ABOUT and PRC_HELP through AppEntry.
    public class AboutHelpCommandTests
    {
        [Fact]
        public void About_ShowsTheAboutBox()
        {
            Ui.Run(() =>
            {
                Plugin.Ready();
                Plugin.NewDrawing();
                // With no licence set, the licence box must show the no-licence text.
                AppModule.CurrentLicense = null;
                string product = null, licence = null;
                Ui.Answer(f =>
                {
                    product = Ui.Find<Label>(f, "LblProduct").Text;
                    licence = Ui.Find<TextBox>(f, "TxtLicense").Text;
                    f.DialogResult = DialogResult.OK;
                });
                // The call blocks while the modal box is open; the queued answer reads both
                // controls before closing it.
                new AppEntry().PRCAbour();
                Assert.Empty(Ui.Unanswered);
                Assert.Equal(AppModule.AppName, product);
                Assert.Equal(AppModule.Translate("NO_LICENSE_LOADED", "No licence loaded"), licence);
            });
        }

        [Fact]
        public void Help_OpensTheLanguagesHelpFileOrReportsItMissing()
        {
            Ui.Run(() =>
            {
                Plugin.Ready();
                Plugin.NewDrawing();
                var output = Plugin.Output();
                // help\help_parcels_es.pdf is there and goes to Process.Start. Mono has no shell
                // association: it tries to run the PDF itself and is refused, so nothing opens.
                Assert.IsType<Win32Exception>(Record.Exception(() => new AppEntry().PRCHelp()));
                Assert.DoesNotContain(AppModule.Translate("FILE_NOT_FOUND"), output.ToString());

                // The help file name comes from the language file name, lower-cased:
                // Parcels_XX.trn gives help_parcels_xx.pdf.
                AppModule.AppSettings.FileLanguage = "Parcels_XX.trn";
                new AppEntry().PRCHelp();
                Assert.Contains("help_parcels_xx.pdf " + AppModule.Translate("FILE_NOT_FOUND"), output.ToString());
                Assert.Empty(Ui.Unanswered);
            });
        }
    }
}
