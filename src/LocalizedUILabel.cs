using UnityEngine;

/// <summary>
/// A label whose text is a key, localized when it starts.
/// </summary>
public class LocalizedUILabel : UILabel {
	void Start () {
		text = Localizator.Localize(text);
	}
}
