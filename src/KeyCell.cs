/*
 * Sends the text of this key's "Num" label to the shared Keyboard when the key is clicked.
 */
using UnityEngine;

public class KeyCell : MonoBehaviour {
	private UILabel keyLabel;
	// Use this for initialization
	void Awake () {
		keyLabel = transform.Find("Num").GetComponent<UILabel>();
	}
	
	void Start () {
		UIEventListener.Get(gameObject).onClick = (GameObject go)=>{
			Keyboard.instance.onKeyDown(keyLabel);
		};
	}
}
