/*
 * Wraps an XML element as a store of named child values, with read and write helpers for strings,
 * bools, ints, floats, longs, dates, dictionaries and collections. Reads find the first child with
 * a given name and return a default, or leave a ref argument alone, when that child is absent.
 * Writes append new children and never replace existing ones. Floats and longs are written with
 * invariant culture and dates as tick counts. Dictionaries and collections become a container
 * element holding one child per item, and each reader parses the layout its writer produces.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

namespace Lightomania.Data {
	public class XmlWrapper {
		
		XElement _xml;

		public XmlWrapper(XDocument xml) {
			_xml = xml.Root ?? new XElement( "empty" );
		}

		/// <summary>
		/// Wraps the given element itself, so writes add children to it and the caller sees them.
		/// </summary>
		public XmlWrapper(XElement xml) {
			_xml = xml;
		}
		
		public XmlWrapper(string rootName = "data") {
			_xml = new XElement( rootName );
		}
		
		public string readString(string name, string defaultValue = "")
		{
			var e = _xml.Element( name );
			return e == null ? defaultValue : e.Value;
		}

		public void writeString(string name, string value) {
			_xml.Add(new XElement(name, value));
		}
		
		
		public bool readBool(string name, bool defaultValue = false) {
			var e = _xml.Element( name );
			return e == null ? defaultValue : Convert.ToBoolean( e.Value );
		}
		
		public void readBool(string name, ref bool value) {
			var e = _xml.Element( name );
			if ( e != null ) value = Convert.ToBoolean( e.Value );
		}
		
		public void writeBool(string name, bool value) {
			_xml.Add( new XElement( name, value ) );
		}
		

		public int readInt(string name, int defaultValue = 0) {
			var e = _xml.Element( name );
			return e == null ? defaultValue : xmlToInt( e );
		}

		public void readInt(string name, ref int value) {
			var e = _xml.Element( name );
			if (e != null) value = xmlToInt(e);
		}

		public void writeInt(string name, int value) {
			_xml.Add( new XElement( name, value ) );
		}

		private static int xmlToInt(XElement element) {
			return Convert.ToInt32( element.Value );
		}

		public float readFloat(string name, float defaultValue) {
			var e = _xml.Element( name );
			return e == null ? defaultValue : xmlToFloat( e );
		}

		public void readFloat(string name, ref float value) {
			var e = _xml.Element( name );
			if (e != null) value = xmlToFloat(e);
		}

		public void writeFloat(string name, float value) {
			var s = value.ToString( CultureInfo.InvariantCulture );
			_xml.Add( new XElement( name, s ) );
		}

		private static float xmlToFloat(XElement element) {
			return Convert.ToSingle( element.Value, CultureInfo.InvariantCulture );
		}

		
		/// <summary>
		/// Any parse failure, such as text that is not a number or that overflows long, returns
		/// defaultValue instead of throwing.
		/// </summary>
		public long readLong(string name, long defaultValue) {
			var e = _xml.Element(name);
			try { return e == null ? defaultValue : long.Parse( e.Value ); }
			catch ( Exception ) { return defaultValue; }
		}
		public void writeLong(string name, long value) {
			var s = value.ToString(CultureInfo.InvariantCulture);
			_xml.Add( new XElement( name, s ) );
		}
		
		
		
		/// <summary>
		/// Only a missing element yields defaultValue. An element whose text fails to parse falls
		/// through readLong's default of 0, which yields new DateTime(0), that is,
		/// DateTime.MinValue. Kind is not stored, so the result has Kind Unspecified.
		/// </summary>
		public DateTime readDate(string name, DateTime defaultValue) {
			var e = _xml.Element(name);
			if ( e == null ) return defaultValue;
			
			var ticks = readLong( name, 0 );
			var date = new DateTime( ticks );
			return date;
		}
		
		public void writeDate(string name, DateTime date) {
			var e = new XElement( name, date.Ticks );
			_xml.Add( e );
		}

		/// <summary>
		/// Uses the same layout and seeding rule as XmlConfig.readDictionary. A value whose
		/// conversion throws is stored as default(V), for example 0 for int.
		/// </summary>
		public void readDictionary<K, V>(string name, Dictionary<K, V> dict, Func<string, K> keyFunc, Func<string, V> valueFunc) where K : class {
			var xmlDict = _xml.Element( name );
			if ( xmlDict == null ) return;
			
			foreach ( var xmlEntry in xmlDict.Elements() ) {
				var xmlKey = xmlEntry.Element( "key" ).Value;
				K key;
				try { key = keyFunc( xmlKey ); }
				catch ( KeyNotFoundException ) { continue; }

				V value;
				try { value = valueFunc( xmlEntry.Element( "value" ).Value ); }
				catch { value = default(V); }
				
				if ( dict.ContainsKey( key ) ) {
					dict[key] = value;
				}
			}
		}
		
		/// <summary>
		/// Builds a new dictionary from every entry, with no seeding and no exception handling.
		/// When a key repeats, the last value read is kept.
		/// </summary>
		public Dictionary<K, V> readDictionary<K, V>(string name, Func<string, K> keyFunc, Func<string, V> valueFunc) where K : class {
			var dict = new Dictionary<K, V>();
			var xmlDict = _xml.Element( name );
			if ( xmlDict == null ) return dict;
			
			foreach ( var xmlEntry in xmlDict.Elements() ) {
				var xmlKey = xmlEntry.Element( "key" ).Value;
				var xmlValue = xmlEntry.Element( "value" ).Value;
				var value = valueFunc( xmlValue );
				var key = keyFunc( xmlKey );
				
				dict[key] = value;
			}
			
			return dict;
		}
		
		
		public void writeDictionary<K>(string name, Dictionary<K, int> dict, Func<K, string> keyFunc = null, Func<int, string> valueFunc = null) {
			// Both converters default to ToString, so an int key 5 with value 2 is written as
			// <entry><key>5</key><value>2</value></entry>.
			if ( keyFunc == null ) keyFunc = k => k.ToString();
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

		public void writeDictionary<K>(string name, Dictionary<K, bool> dict, Func<K, string> keyFunc, Func<bool, string> valueFunc = null) {
			// bool.ToString writes "True" or "False"; Convert.ToBoolean accepts either case when
			// reading.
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
		
		public void writeCollection<T>(string name, IEnumerable<T> collection, Func<T, XElement> converter) {
			var xmlCol = new XElement( name );
			
			foreach ( var item in collection ) {
				xmlCol.Add( converter( item ) );
			}
			
			_xml.Add( xmlCol );
		}

		/// <summary>
		/// Appends to collection without clearing it, so a non-empty collection keeps its earlier
		/// items. Each child of the container is passed to converter in document order.
		/// </summary>
		public void readCollection<T>(string name, ICollection<T> collection, Func<XElement , T> converter) {
			var xmlCol = _xml.Element( name );
			if ( xmlCol == null ) return;
			
			foreach ( var xml in xmlCol.Elements() ) {
				var item = converter( xml );
				collection.Add( item );
			}
		}

		
		/// <summary>
		/// Returns the live element rather than a copy, so changes made through it show up in later
		/// reads and writes.
		/// </summary>
		public XElement xml {
			get { return _xml; }
		}
	}

}
