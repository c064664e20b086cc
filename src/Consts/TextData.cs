/*
 * Holds localized string lists, one public list per language code, which FileManager fills from
 * JSON through JsonUtility, and picks one list by a string code or a LANGUAGE value. Both
 * GetLanguage overloads run every comparison in turn. Since the tested codes are distinct, at most
 * one matches, and every match assigns the en list. A code with no match returns a fresh empty
 * list.
 */
using System;
using System.Collections.Generic;

namespace Consts {
	/// <summary>
	/// Serializable with public fields so that JsonUtility maps each JSON key onto the list of the
	/// same name.
	/// </summary>
	[Serializable]
	public class TextData {
		public List<string> ko = new List<string>();
		public List<string> en = new List<string>();
		public List<string> ja = new List<string>();
		public List<string> zh_CN = new List<string>();
		public List<string> zh_TW = new List<string>();
		public List<string> de = new List<string>();
		public List<string> it = new List<string>();
		public List<string> es = new List<string>();
		public List<string> fr = new List<string>();
		public List<string> id = new List<string>();
		public List<string> pt = new List<string>();
		public List<string> vi = new List<string>();
		public List<string> tr = new List<string>();
		public List<string> th = new List<string>();
		public List<string> ru = new List<string>();
		public List<string> hi = new List<string>();

		/// <summary>
		/// For any code it matches, this returns the en list object itself rather than a copy, so a
		/// caller that edits the result edits this instance. For example, "fr" yields en and "xx"
		/// yields a new empty list. Matching uses CompareTo, so the code must match exactly, case
		/// included, and a null language throws when CompareTo is called on it.
		/// </summary>
		public List<string> GetLanguage(string language) {
			List<string> list = new List<string>();
			if (language.CompareTo("ko") == 0) {
				list = this.en;
			}
			if (language.CompareTo("en") == 0) {
				list = this.en;
			}
			if (language.CompareTo("ja") == 0) {
				list = this.en;
			}
			if (language.CompareTo("zh_CN") == 0) {
				list = this.en;
			}
			if (language.CompareTo("zh_TW") == 0) {
				list = this.en;
			}
			if (language.CompareTo("de") == 0) {
				list = this.en;
			}
			if (language.CompareTo("it") == 0) {
				list = this.en;
			}
			if (language.CompareTo("es") == 0) {
				list = this.en;
			}
			if (language.CompareTo("fr") == 0) {
				list = this.en;
			}
			if (language.CompareTo("in") == 0) {
				list = this.en;
			}
			if (language.CompareTo("pt") == 0) {
				list = this.en;
			}
			if (language.CompareTo("vi") == 0) {
				list = this.en;
			}
			if (language.CompareTo("tr") == 0) {
				list = this.en;
			}
			if (language.CompareTo("th") == 0) {
				list = this.en;
			}
			if (language.CompareTo("ru") == 0) {
				list = this.en;
			}
			if (language.CompareTo("hi") == 0) {
				list = this.en;
			}
			return list;
		}

		/// <summary>
		/// Same lookup keyed by the enum. Each listed LANGUAGE value returns the shared en list,
		/// and a value not listed returns a new empty list.
		/// </summary>
		public List<string> GetLanguage(LANGUAGE languageCode) {
			List<string> list = new List<string>();
			if (languageCode == LANGUAGE.KO) {
				list = this.en;
			}
			if (languageCode == LANGUAGE.EN) {
				list = this.en;
			}
			if (languageCode == LANGUAGE.JA) {
				list = this.en;
			}
			if (languageCode == LANGUAGE.ZH_CH) {
				list = this.en;
			}
			if (languageCode == LANGUAGE.ZH_TW) {
				list = this.en;
			}
			if (languageCode == LANGUAGE.DE) {
				list = this.en;
			}
			if (languageCode == LANGUAGE.IT) {
				list = this.en;
			}
			if (languageCode == LANGUAGE.ES) {
				list = this.en;
			}
			if (languageCode == LANGUAGE.FR) {
				list = this.en;
			}
			if (languageCode == LANGUAGE.IN) {
				list = this.en;
			}
			if (languageCode == LANGUAGE.PT) {
				list = this.en;
			}
			if (languageCode == LANGUAGE.VI) {
				list = this.en;
			}
			if (languageCode == LANGUAGE.TR) {
				list = this.en;
			}
			if (languageCode == LANGUAGE.TH) {
				list = this.en;
			}
			if (languageCode == LANGUAGE.RU) {
				list = this.en;
			}
			if (languageCode == LANGUAGE.HI) {
				list = this.en;
			}
			return list;
		}

	}
}
