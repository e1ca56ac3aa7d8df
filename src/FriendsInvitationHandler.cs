/*
 * Fills a tk2d scrollable list with one InviteAbleFriend row per Facebook profile passed to Show,
 * or shows a no-items message when the list is null or empty. A coroutine adds the rows one at a
 * time, 0.2 s apart.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Facebook;

public class FriendsInvitationHandler : MonoBehaviour {

	[SerializeField] public tk2dUIScrollableArea autoScrollableArea;

	[SerializeField] public InviteAbleFriend prefabForFriends;

	[SerializeField] public GameObject noItemsMessage;

	//fuction to display the scrollable list according to items inside it
	IEnumerator AddSomeItemsAuto(List<Profile> fbItems) {
		int numToAdd = fbItems.Count;

		for (int i = 0; i < numToAdd; ++i) {

			tk2dUILayout layout = GameObject.Instantiate( prefabForFriends.GetComponent<tk2dUILayout>() ) as tk2dUILayout;				

			yield return new WaitForFixedUpdate();

			// Each row goes in before the container's last item, so whatever item sits last stays
			// at the end of the list.
			autoScrollableArea.ContentLayoutContainer.AddLayoutAtIndex(layout, tk2dUILayoutItem.FixedSizeLayoutItem(), autoScrollableArea.ContentLayoutContainer.ItemCount - 1);
			layout.gameObject.SetActive(true);
			layout.transform.localPosition = new Vector3(0.0f,layout.transform.localPosition.y,-0.01f);
			layout.GetComponent<InviteAbleFriend>().loadData(fbItems[i]);
			yield return new WaitForSeconds(0.2f);
		}	
	}

	public void Show(List<Profile> fbItems) {
		if(fbItems != null) {
			if(fbItems.Count > 0) {
				autoScrollableArea.gameObject.SetActive(true);
				noItemsMessage.SetActive(false);
				StartCoroutine(AddSomeItemsAuto(fbItems));
			}else {
				autoScrollableArea.gameObject.SetActive(false);
				noItemsMessage.SetActive(true);
			}
		}else {
			autoScrollableArea.gameObject.SetActive(false);
			noItemsMessage.SetActive(true);
		}
	}
}
