/*
 * Singleton that shows or hides its child "Window"; the last Awake takes the instance slot.
 */
using UnityEngine;

public class LoadingPanel : MonoBehaviour {
	public static LoadingPanel instance;

	private GameObject window;

	// Use this for initialization
	void Awake () {
		instance = this;
		window = transform.Find("Window").gameObject;
	}
	
	public void showPanel(bool bShow){
		window.SetActive(bShow);
	}
}
