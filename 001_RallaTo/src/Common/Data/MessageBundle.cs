/*
 * Looks up localized strings in XML whose root holds lang elements, each with an id attribute and
 * m elements keyed by their own id attribute. The language ids are read once, in document order.
 * The messages of the current language are loaded into a dictionary, first for index 0 and again
 * on every change of langNum or langId. Lookups are served only from that dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using RallaTo.Common.Logging;
using RallaTo.Common.Utils;

namespace RallaTo.Common.Data
{
    public class MessageBundle
    {
        private static readonly Logger _logger = Logger.create<MessageBundle>();

        private readonly XDocument _xml;
        private readonly string[] _availableLangs;

        private Dictionary<string, string> _messages;

        private int _langNum;

        public MessageBundle(XDocument data)
        {
            _xml = data;
            _availableLangs = _xml.Root.Elements("lang").Select(it => it.Attribute("id").Value).ToArray();
            _messages = readMessages();
        }

        private Dictionary<string, string> readMessages()
        {
            var dictionary = new Dictionary<string, string>();
            var group = getGroup(langId);
            foreach (var message in group.Descendants("m"))
            {
                var id = message.Attribute("id").Value;
                var text = message.Value;
                // Duplicate ids within one language keep the last text found.
                dictionary[id] = text;
            }

            return dictionary;
        }

        private XElement getGroup(string id)
        {
            var array = _xml.Root.Elements("lang")
                    .Where(it => (string) it.Attribute("id") == id)
                    .ToArray();
            return array.Length > 0 ? array[0] : null;
        }

        public bool hasMessage(string id)
        {
            return _messages.ContainsKey(id);
        }

        public string getMessage(string id)
        {
            if (_messages.TryGetValue(id, out var value))
            {
                return value;
            }

            _logger.error($"Message with id={id} does not exist");
            // A missing id is logged and returned in brackets, so id "title" yields "[title]".
            return "[" + id + "]";
        }

        public void setNextLang()
        {
            // Cycles through the languages: with three, index 0 goes to 1, then 2, then back to 0.
            langNum = _langNum >= _availableLangs.Length - 1 ? 0 : _langNum + 1;
        }

        public string this[string id] => getMessage(id);

        public string langId
        {
            get => _availableLangs[_langNum];
            // An id not in the list gives -1 from Array.IndexOf, which is then passed to the
            // langNum setter.
            set => langNum = Array.IndexOf(_availableLangs, value);
        }

        public int langNum
        {
            get => _langNum;
            set
            {
                _langNum = MathUtil.claimInt(value, 0, availableLangs.Length - 1);
                _messages = readMessages();
            }
        }

        public string[] availableLangs => _availableLangs;
    }
}
