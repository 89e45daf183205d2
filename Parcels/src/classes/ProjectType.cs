/*
 * Wraps a translation code and shows it through AppModule.Translate, passing the code as both
 * arguments.
 */
namespace Parcels.classes
{
    public class ProjectType
    {
        public string TransCode { get; set; }

        public string Translated => AppModule.Translate(this.TransCode, this.TransCode);

        public override string ToString()
        {
            return this.Translated;
        }
    }
}
