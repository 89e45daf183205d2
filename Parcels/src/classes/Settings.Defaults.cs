/*
 * Gives the settings their defaults: layer names with colour numbers for remarks, interferences
 * and temporary items, a language file name, a MailLic value and a list of project types.
 * AddProjectType and RemoveProjectType change that list.
 */
using System.Collections.Generic;

namespace Parcels.classes
{
    public partial class Settings
    {
        public Settings() { }
        public string RemarkLayer { get; set; } = "PRC_REMARKS";
        public short ACIRemarkColor { get; set; } = 253;
        public string InterferencesLayer { get; set; } = "PRC_INTERFERENCES";
        public short ACIInterferencesColor { get; set; } = 253;
        public string TempLayer { get; set; } = "PRC_TEMP";
        public short ACITempLayerColor { get; set; } = 7;
        private string _FileLanguage = "Parcels_ES.trn";
        public string FileLanguage
        {
            get { return _FileLanguage; }
            set { _FileLanguage = value; }
        }
        private string _MailLic = "license@cadtools.example";
        public string MailLic
        {
            get { return _MailLic; }
            set { _MailLic = value; }
        }
        private List<string> _ProjectTypes = new List<string>();
        public List<string> ProjectTypes
        {
            get { return _ProjectTypes; }
            set { _ProjectTypes = value; }
        }
        /// <summary>
        /// Contains is an ordinal, case-sensitive check, so "Urban" and "URBAN" are both kept,
        /// while an exact repeat is ignored.
        /// </summary>
        public void AddProjectType(string PrjType)
        {
            if (!this.ProjectTypes.Contains(PrjType))
                _ProjectTypes.Add(PrjType);
        }
        public void RemoveProjectType(string PrjType)
        {
            // Remove drops only the first match, so a list with repeats given through the setter
            // keeps the others.
            if (this.ProjectTypes.Contains(PrjType))
                this.ProjectTypes.Remove(PrjType);
        }
    }
}
