using System;
using System.IO;
using Bricscad.ApplicationServices;
using Newtonsoft.Json;
using Parcels.classes;
using Xunit;

namespace Parcels.Tests
{
    /// <summary>
    /// The plug-in as the host joins it, behind the licence check: the settings and translations
    /// that Initialize loads from the shipped files, the active drawing, a current project made from
    /// the shipped template, and the command line (prompt answers in, messages out).
    /// </summary>
    public static class Plugin
    {
        /// <summary>What GetSettings and GetTranslations set up at load (no licence is made).</summary>
        public static void Ready()
        {
            var settings = new Settings();
            settings.AddProjectType("TERRITORY");
            AppModule.AppSettings = settings;
            AppModule.currentTranslator = JsonConvert.DeserializeObject<Translator>(File.ReadAllText(Path.Combine(AppModule.AppPath(), "languages", settings.FileLanguage)));
            AppModule.HaveTranslations = true;
            AppModule.AppIsReady = true;
        }

        /// <summary>A new empty drawing, made the active document.</summary>
        public static Document NewDrawing() => Application.DocumentManager.Add("");

        /// <summary>A copy of the shipped template, made the current project.</summary>
        public static string NewProject()
        {
            string path = Path.Combine(Path.GetTempPath(), "prc_" + Guid.NewGuid().ToString("N") + ".prc");
            File.Copy(Path.Combine(AppModule.AppPath(), "template", "ParcelsTemplate.prc"), path);
            Assert.True(AppCommands.SetCurrentProject(path));
            return path;
        }

        /// <summary>The prompt answers, one a line, read by the editor's prompts.</summary>
        public static void Input(params string[] lines)
        {
            Console.SetIn(new StringReader(string.Join(Environment.NewLine, lines) + Environment.NewLine));
        }

        /// <summary>Captures what the plug-in writes on the command line from now on.</summary>
        public static StringWriter Output()
        {
            var writer = new StringWriter();
            Console.SetOut(writer);
            return writer;
        }
    }
}
