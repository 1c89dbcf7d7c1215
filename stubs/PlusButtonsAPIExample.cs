// Stand-in for the plug-in's native +1 buttons (not rebuilt): hiding them prints that they are hidden.
using UnityEngine;

public class PlusButtonsAPIExample : MonoBehaviour {
	public static PlusButtonsAPIExample mee;
	void Awake() { mee = this; }
	public void HideButtons() { Debug.Log("+1 buttons hidden"); }
}
