using System;
using System.Collections.Generic;
using System.Linq;

namespace Parcels.classes
{
    /// <summary>
    /// In-memory table that maps interface codes to texts in the current language. Each entry
    /// carries a numeric id.
    /// </summary>
    public class Translator
    {
        private readonly List<Translation> _translations = new List<Translation>();

        public Translator()
        {
        }

        /// <summary>   Gets the translations. </summary>
        ///
        /// <value> The translations. </value>
        public List<Translation> Translations
        {
            get { return _translations; }
        }

        /// <summary>   Adds a translation. </summary>
        ///
        /// <param name="code">     The code. </param>
        /// <param name="value">    The value. </param>
        ///
        /// <returns>   An int : 'id' </returns>
        public int AddTranslation(string code, string value)
        {
            // Returns -1 when code or value is null or whitespace, or when the code already exists
            // and nothing is added. Otherwise returns one more than the highest id in use, so after a
            // removal a new entry never shares its id with a remaining one.
            var id = -1;

            if (!string.IsNullOrWhiteSpace(code))
                if (!string.IsNullOrWhiteSpace(value))
                {
                    id = _translations.Count == 0 ? 1 : _translations.Max(x => x.id) + 1;
                    var newTrans = new Translation(code, value, id);
                    // Codes are compared exactly and case-sensitively.
                    var exist = _translations.Any(x => x.code == newTrans.code);

                    if (!exist)
                        _translations.Add(newTrans);
                    else
                        id = -1;
                }

            return id;
        }

        /// <summary>   Updates the translation described by id. </summary>
        ///
        /// <param name="id">       The id. </param>
        /// <param name="code">     The code. </param>
        /// <param name="value">    The value. </param>
        public void UpdTranslation(int id, string code, string value)
        {
            // Translation is a struct, so a list element cannot be changed in place; the whole
            // entry is replaced and keeps its id. An unknown id does nothing.
            for (var i = 0; i < _translations.Count; i++)
                if (_translations[i].id == id)
                {
                    _translations[i] = new Translation(code, value, id);
                    return;
                }
        }

        /// <summary>   Removes the translation described by id. </summary>
        ///
        /// <param name="id">  The identifier. </param>
        public void RemoveTranslation(int id)
        {
            // An unknown id does nothing. Only the first entry with that id is removed.
            var exist = _translations.Any(x => x.id == id);

            if (exist)
            {
                var delete = _translations.FirstOrDefault(k => k.id == id);
                _translations.Remove(delete);
            }
        }

        /// <summary>   Gets a translation. </summary>
        ///
        /// <param name="code"> The code. </param>
        ///
        /// <returns>   The translation. </returns>
        public string GetTranslation(string code)
        {
            // Braces are stripped before the lookup, so "{SAVE}" and "SAVE" find the same entry.
            // When nothing matches, the original string comes back with its braces. A null code
            // throws.
            var cd = code.Replace("{", "");
            cd = cd.Replace("}", "");
            var exist = _translations.Any(x => x.code == cd);

            if (exist)
                return _translations.FirstOrDefault(x => x.code == cd).value;

            // Devuelve "CODE"
            return code;
        }

        /// <summary>   Query if 'code' exist. </summary>
        ///
        /// <param name="code"> The code. </param>
        ///
        /// <returns>   True if exist, false if not. </returns>
        public bool ExistCode(string code)
        {
            // Unlike GetTranslation, this does not strip braces.
            return _translations.Any(x => x.code == code);
        }

        /// <summary>   Reordena los ids. </summary>
        public void ResumeIds()
        {
            // Renumbers the entries 0, 1, 2… in list order. After this, ids start at 0, while
            // AddTranslation numbers from the highest id + 1.
            for(var i=0; i< _translations.Count; i++)
            {
                _translations[i] = new Translation(_translations[i].code, _translations[i].value, i);
            }
        }

        /// <summary>   Structure trans. </summary>
        public struct Translation
        {
            public int id;
            public string code;
            public string value;

            /// <summary>   Query if this Translation object is null. </summary>
            ///
            /// <returns>   True if null, false if not. </returns>
            public bool IsNull()
            {
                // An entry counts as null when its code is null, empty or whitespace, as in the
                // struct's default value.
                if (string.IsNullOrWhiteSpace(this.code))
                    return true;
                else return false;
            }

            /// <summary>   Constructor. </summary>
            ///
            /// <param name="_code">    The key. </param>
            /// <param name="_value">   The value for the key. </param>
            /// <param name="_id">      The id. </param>
            public Translation(string _code, string _value, int _id)
            {
                id = _id;
                code = _code;
                value = _value;
            }

            /// <summary>   Convert this Translation object to a string representation. </summary>
            ///
            /// <returns>   A string that represents this Translation object. </returns>
            public override string ToString()
            {
                return this.code + ": " + this.value;
            }
        }
    }
}
