/*
 * Fills six gem-pack labels with prices and gem counts from Constants, then forwards a chosen
 * pack's fixed product id to InAppHandler.purchasItem. Start reads array indices 0 to 5 into item1
 * to item6, and each offerGoldNSelected handler maps one slot to one id.
 */
using UnityEngine;

public class InAppGoldHandler : MonoBehaviour {

	public TextMesh item1Price;
	public TextMesh item2Price;
	public TextMesh item3Price;
	public TextMesh item4Price;
	public TextMesh item5Price;
	public TextMesh item6Price;
	private double[] InAppGoldItems;
	public TextMesh item1Description;
	public TextMesh item2Description;
	public TextMesh item3Description;
	public TextMesh item4Description;
	public TextMesh item5Description;
	public TextMesh item6Description;
	private int[] InAppGoldItemsDescription;
	private InAppHandler inapp;
	
	void Start () {
		// Throws if no object named "InAppHandler" exists, because Find then returns null.
		inapp = GameObject.Find("InAppHandler").GetComponent<InAppHandler>();
		// The price and gem arrays need six or more entries, or Start stops with an index error
		// partway through filling the labels.
		InAppGoldItems = Constants.InAppPriceForGold;
		
		// The default double formatting drops trailing zeros, e.g. 2.50 displays as "$ 2.5".
		item1Price.text = "$ "+InAppGoldItems[0].ToString();
		item2Price.text = "$ "+InAppGoldItems[1].ToString();
		item3Price.text ="$ "+ InAppGoldItems[2].ToString(); 
		item4Price.text ="$ "+ InAppGoldItems[3].ToString();
		item5Price.text = "$ "+InAppGoldItems[4].ToString();
		item6Price.text = "$ "+InAppGoldItems[5].ToString();
		
		InAppGoldItemsDescription = Constants.InAppItemsForGold;
		
		item1Description.text = InAppGoldItemsDescription[0].ToString()+" GEMS";
		item2Description.text = InAppGoldItemsDescription[1].ToString()+" GEMS";
		item3Description.text = InAppGoldItemsDescription[2].ToString()+" GEMS"; 
		item4Description.text = InAppGoldItemsDescription[3].ToString()+" GEMS";
		item5Description.text = InAppGoldItemsDescription[4].ToString()+" GEMS";
		item6Description.text = InAppGoldItemsDescription[5].ToString()+" GEMS";
	}
	
	/// <summary>
	/// Each id must match the price at the same slot; slot 4 sends cce0005, so the ids do not
	/// follow slot numbers one-to-one.
	/// </summary>
	void offerGold1Selected(){
		inapp.purchasItem("cce0001");
	}

	void offerGold2Selected(){
		
		// Only this handler logs before purchasing.
		Debug.Log("offerGold2Selected");
		inapp.purchasItem("cce0002");
	}

	void offerGold3Selected(){
		
		inapp.purchasItem("cce0003");
	}
	
	void offerGold4Selected(){
		
		inapp.purchasItem("cce0005");
	}
	void offerGold5Selected(){
		
		inapp.purchasItem("cce0006");
	}
	
	void offerGold6Selected(){
		
		inapp.purchasItem("cce0007");
	}
}
