/*
 * Reads and writes named settings as child elements of one XML root element, converting ints,
 * bools, floats and int-valued dictionaries to and from element text. Read methods look up the
 * first child with the given name. When that child is missing, they return a default or leave a
 * ref value unchanged. Write methods only append, so writing a name twice leaves two elements and
 * reads see the first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

namespace Lightomania.Data {
	public class XmlConfig {
		
		XElement _xml;

		public XmlConfig(XDocument xml) {
			// A document without a root gets an empty placeholder element, so every read returns
			// its default.
			_xml = xml.Root ?? new XElement("empty");
		}

		public XmlConfig(string rootName) {
			_xml = new XElement(rootName);
		}
		
		public bool readBool(string name, bool defaultValue) {
			var e = _xml.Element(name);
			return e == null ? defaultValue : Convert.ToBoolean( e.Value );
		}
		
		public int readInt(string name, int defaultValue) {
			var e = _xml.Element( name );
			return e == null ? defaultValue : xmlToInt(e);
		}

		public void readInt(string name, ref int value) {
			var e = _xml.Element( name );
			if (e != null) value = xmlToInt(e);
		}

		private static int xmlToInt(XElement element) {
			return Convert.ToInt32( element.Value );
		}
		
		public float readFloat(string name, float defaultValue) {
			var e = _xml.Element(name);
			return e == null ? defaultValue : xmlToFloat(e);
		}
		
		public void readFloat(string name, ref float value) {
			var e = _xml.Element(name);
			if (e != null) value = xmlToFloat(e);
		}

		private static float xmlToFloat(XElement element) {
			// Invariant culture matches writeFloat, so 1.5f is stored as "1.5" and read back the
			// same under any device culture.
			return Convert.ToSingle( element.Value, CultureInfo.InvariantCulture );
		}

		public void writeBool(string name, bool value) {
			var e = new XElement(name, value );
			_xml.Add( e );
		}

		public void writeInt(string name, int value) {
			var e = new XElement(name, value);
			_xml.Add( e );
		}

		public void writeFloat(string name, float value) {
			var s = value.ToString( CultureInfo.InvariantCulture );
			var e = new XElement(name, s);
			_xml.Add(e);
		}


		/// <summary>
		/// Expects the layout that writeDictionary produces. Only keys already in dict are updated,
		/// so dict must be seeded with every expected key. A key that keyFunc rejects with
		/// KeyNotFoundException is skipped.
		/// </summary>
		public void readDictionary<K, V>(string name, Dictionary<K, V> dict, Func<string, K> keyFunc, Func<string, V> valueFunc) where K : class {
			var xmlDict = _xml.Element( name );
			if ( xmlDict == null ) return;
			
			foreach ( var xmlEntry in xmlDict.Elements() ) {
				var xmlKey = xmlEntry.Element( "key" ).Value;
				K key;
				try { key = keyFunc( xmlKey ); }
				catch ( KeyNotFoundException ) { continue; }
				var xmlValue = xmlEntry.Element( "value" ).Value;
				var value = valueFunc( xmlValue );
				
				if ( dict.ContainsKey( key ) ) {
					dict[key] = value;
				}
			}
		}
		
		public void writeDictionary<K>(string name, Dictionary<K, int> dict, Func<K, string> keyFunc, Func<int, string> valueFunc = null) {
			// With keyFunc returning "a" for a key whose value is 3, this writes
			// <name><entry><key>a</key><value>3</value></entry></name>.
			if ( valueFunc == null ) valueFunc = v => v.ToString();
			var xmlDict = new XElement( name );
			
			foreach ( var item in dict ) {
				var xmlEntry = new XElement( "entry",
				   new XElement( "key", keyFunc( item.Key ) ),
				   new XElement( "value", valueFunc( item.Value ) )
				);
				xmlDict.Add( xmlEntry );
			}
			
			_xml.Add( xmlDict );
		}

		
		public XDocument xml {
			get { return new XDocument(_xml); }
		}
	}

}
