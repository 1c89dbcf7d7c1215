// Stand-in for the publisher's per-page actions service (not rebuilt): it prints the actions asked for.
using UnityEngine;

public class gameConfigs : MonoBehaviour {
	public static gameConfigs mee;
	public const string MENU_page = "MENU_page";
	public static int test = 1;
	public string gameName, description;
	void Awake() { mee = this; }
	public void runActions(string page, int n) { Debug.Log("runActions " + page + " " + n); }
}
