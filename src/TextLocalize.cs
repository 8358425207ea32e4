/*
 * Writes StringLocalize.GetText into the Text component on the same GameObject, both on enable and
 * again at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextLocalize : MonoBehaviour {
	public StringLocalize text;
	
	void Awake () {
	}

	void OnEnable () {
        Text objectText = gameObject.GetComponent<Text>();
		objectText.text = text.GetText();
	}

	void Start () {
        Text objectText = gameObject.GetComponent<Text>();
        objectText.text = text.GetText();
	}
}
