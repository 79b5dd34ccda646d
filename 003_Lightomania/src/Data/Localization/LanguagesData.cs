/*
 * Registers the supported interface languages as static instances keyed by id, each paired with
 * the sprite shown on the main-menu language button. The constructor adds each instance to a
 * shared dictionary, and the static accessors read from that dictionary.
 */
using System;
using System.Collections.Generic;
using RallaTo.Engine.Resources;
using Lightomania.Bundles;

namespace Lightomania.Data.Localization
{
    class LanguagesData
    {
        /// <summary>
        /// Declared before the language instances so it exists when their constructors run, since
        /// static fields initialize in text order.
        /// </summary>
        static readonly Dictionary<string, LanguagesData> _entries =
            new Dictionary<string, LanguagesData>();

        /// <summary>
        /// Throws KeyNotFoundException for an id that was never registered.
        /// </summary>
        public static readonly Func<string, LanguagesData> getEntry =
            id => _entries[id];
        public static readonly Func<LanguagesData, string> getName =
            entry => entry.id;

        /// <summary>
        /// A live view of the dictionary's values rather than a copy; Dictionary does not guarantee
        /// the enumeration order.
        /// </summary>
        public static ICollection<LanguagesData> entries
        {
            get { return _entries.Values; }
        }

        public static readonly LanguagesData ENGLISH =
            new LanguagesData("en")
            {
                mainMenuButtonResource = CommonBundle.button_language_gbr
            };

        public static readonly LanguagesData RUSSIAN =
            new LanguagesData("ru")
            {
                mainMenuButtonResource = CommonBundle.button_language_rus
            };

        public static readonly LanguagesData SPANISH =
            new LanguagesData("es")
            {
                mainMenuButtonResource = CommonBundle.button_language_esp
            };

        public static readonly LanguagesData GERMAN =
            new LanguagesData("de")
            {
                mainMenuButtonResource = CommonBundle.button_language_deu
            };

        public static readonly LanguagesData FRENCHE =
            new LanguagesData("fr")
            {
                mainMenuButtonResource = CommonBundle.button_language_fra
            };

        public static readonly LanguagesData portuguese =
            new LanguagesData("pt")
            {
                mainMenuButtonResource = CommonBundle.button_language_bra
            };

        public static readonly LanguagesData UKRAINIAN =
            new LanguagesData("ua")
            {
                mainMenuButtonResource = CommonBundle.button_language_ukr
            };

        public string id;
        public SpriteResource mainMenuButtonResource;

        /// <summary>
        /// Registering a second instance under the same id keeps only the later one.
        /// </summary>
        public LanguagesData(string id)
        {
            _entries[this.id = id] = this;
        }
    }
}
