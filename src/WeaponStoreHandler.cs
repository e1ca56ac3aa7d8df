/*
 * Handles two store buttons. Done stops all iTween animations and loads the gameplay scene.
 * Pick-up hides the store, every active object tagged CustomPanels and the car1 object, then opens
 * the pick-up panel.
 */
using UnityEngine;

public class WeaponStoreHandler : MonoBehaviour {
	public GameObject pickUpPanel;
	public GameObject WeaponsStorePanel;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void doneButtonPressed()
	{
		iTween.Stop();
		Application.LoadLevel(Constant.SceneNames.GamePlayScene);
	}

	private void PickUpButtonPressed()
	{
		WeaponsStorePanel.gameObject.SetActive(false);
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("CustomPanels"))
		    go.SetActive(false);
		if(GameObject.FindGameObjectWithTag("car1") != null)
			GameObject.FindGameObjectWithTag("car1").gameObject.SetActive(false);
		pickUpPanel.GetComponent<PickUpHandler>().showPickUpHandler();
		 
	}
}
