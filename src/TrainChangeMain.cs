using UnityEngine;

/// <summary>
/// Swaps the active train when anything enters this trigger.
/// </summary>
public class TrainChangeMain : MonoBehaviour {
public GameObject train1,train2;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}
	/// <summary>
	/// Fires for any collider, and again on every entry.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
		train1.SetActive(false);
		train2.SetActive(true);


	}
}
