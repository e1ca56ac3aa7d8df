/*
 * Shows Facebook leaderboard entries in a tk2d scrollable list, or a no-items message when the
 * list is null or empty, and always re-enables the leaderboard button's collider. A non-empty Show
 * clears the existing rows, stops any coroutine still adding rows, and starts adding one row per
 * entry again, 0.2 s apart.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Facebook;

public class LeaderBoardHandler : MonoBehaviour {

	public tk2dUIScrollableArea autoScrollableArea;

	[SerializeField] public LeaderBoardUIHandler prefabForLeaderBoard;

	[SerializeField] public GameObject noItemsMessage;

	tk2dUILayout[] layoutArr;

	private List<LeaderboardEntry> fbItems;
	//fuction to display the scrollable list according to items inside it
	IEnumerator AddSomeItemsAuto(List<LeaderboardEntry> fbItems) {
		int numToAdd = fbItems.Count;
		for (int i = 0; i < numToAdd; ++i) {
			tk2dUILayout layout = GameObject.Instantiate( prefabForLeaderBoard.GetComponent<tk2dUILayout>() ) as tk2dUILayout;				
			yield return new WaitForFixedUpdate();
			autoScrollableArea.ContentLayoutContainer.AddLayoutAtIndex(layout, tk2dUILayoutItem.FixedSizeLayoutItem(), autoScrollableArea.ContentLayoutContainer.ItemCount - 1);
			layout.gameObject.SetActive(true);
			layout.transform.localPosition = new Vector3(0.0f,layout.transform.localPosition.y,-0.01f);
			layout.GetComponent<LeaderBoardUIHandler>().loadData(fbItems[i]);
			yield return new WaitForSeconds(0.2f);
		}	
	}
	
	public void Show(List<LeaderboardEntry> fbItems,GameObject btnLeaderboard) {
		// Stored so that clearScrollabltContents can hand it to the coroutine.
		this.fbItems = fbItems;
		if(fbItems != null) {
			if(fbItems.Count > 0) {
				autoScrollableArea.gameObject.SetActive(true);
				noItemsMessage.SetActive(false);
				clearScrollabltContents();
			}else {
				autoScrollableArea.gameObject.SetActive(false);
				noItemsMessage.SetActive(true);
			}
		}else {
			autoScrollableArea.gameObject.SetActive(false);
			noItemsMessage.SetActive(true);
		}
		btnLeaderboard.collider.enabled = true;
	}
	//clear the scollabe conents to update it again
	private void clearScrollabltContents()
	{
		tk2dUILayout[] layoutArr  = autoScrollableArea.ContentLayoutContainer.GetComponentsInChildren<tk2dUILayout>();

		// Starts at 1, leaving the first layout returned by GetComponentsInChildren in place;
		// every later one is removed from the container and destroyed.
		for(int i =1; i < layoutArr.Length; i++) {
			tk2dUILayout layout1 = layoutArr[i];

			autoScrollableArea.ContentLayoutContainer.RemoveLayout(layout1);
			Destroy(layout1.gameObject);
		}
		// Stopping first keeps an earlier, unfinished fill from adding rows into the cleared list.
		StopAllCoroutines();
		StartCoroutine(AddSomeItemsAuto(fbItems));

	}


}
