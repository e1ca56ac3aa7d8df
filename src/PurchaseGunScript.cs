/*
 * The gun panel HUDScript opens during a level (PurchasePanel). setGunData fills it each time it
 * opens: the player's gold, each gun's price (Constant.GunsPrice) and, for each gun, its buy
 * button only while the gun is not bought (PreferenceManager). The arrays are indexed by
 * (int)Constant.Guns, as GunsPrice is.
 */
using UnityEngine;

public class PurchaseGunScript : MonoBehaviour {

	public TextMesh totalCashText;

	public TextMesh[] gunPrices;

	public GameObject[] gunButtons;

	public void setGunData () {
		totalCashText.text = PreferenceManager.GetGameGold().ToString();
		for (int i = 0; i < gunPrices.Length; i++) {
			Constant.Guns gun = (Constant.Guns)i;
			gunPrices[i].text = Constant.GunsPrice[i].ToString();
			gunButtons[i].SetActive(!PreferenceManager.getPurchasedGunItem(gun).Equals(gun.ToString()));
		}
	}
}
