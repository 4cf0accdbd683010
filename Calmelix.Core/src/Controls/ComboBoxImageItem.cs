/*
 * Holds one combo box entry: display text, an optional identifier, an image index and an alternate
 * string. ToString returns only the text, so anything that formats the item that way shows just
 * that text.
 */
namespace Calmelix.Core.Controls {
	public class ComboBoxImageItem {
		string _text;
		object _itemID;
		int _ImageIndex;
		string _AltValue;

		public string Text {
			get {
				return _text;
			}
			set {
				_text = value;
			}
		}

		public object ItemID {
			get {
				return _itemID;
			}
			set {
				_itemID = value;
			}
		}

		public string AltValue {
			get {
				return _AltValue;
			}
			set {
				_AltValue = value;
			}
		}

		public int ImageIndex {
			get {
				return _ImageIndex;
			}
			set {
				_ImageIndex = value;
			}
		}

		/// <summary>
		/// Text starts empty rather than null here, while the other constructors store text as
		/// given; ImageIndex stays 0 when not passed.
		/// </summary>
		public ComboBoxImageItem() {
			_text = string.Empty;
		}

		public ComboBoxImageItem(string text) {
			_text = text;
		}

		public ComboBoxImageItem(string text, int imageIndex, string AltValue) {
			_text = text;
			_ImageIndex = imageIndex;
			_AltValue = AltValue;
		}

		public ComboBoxImageItem(object itemID, string text, int imageIndex, string AltValue) {
			_itemID = itemID;
			_text = text;
			_ImageIndex = imageIndex;
			_AltValue = AltValue;
		}

		/// <summary>
		/// 이 인스턴스의 문자열을 나타냅니다.
		/// </summary>
		/// <returns>이 인스턴스의 문자열 표현입니다.</returns>
		public override string ToString() {
			return _text;
		}
	}
}
