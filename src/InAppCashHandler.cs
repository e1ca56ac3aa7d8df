/*
 * Fills six coin-pack labels with prices and coin amounts from Constants, and sends a chosen
 * pack's product id to InAppHandler. Start reads both arrays by index, so index 0 feeds item1 and
 * index 5 feeds item6. Each offerCashNSelected handler passes one fixed id to purchasItem.
 */
using UnityEngine;

public class InAppCashHandler : MonoBehaviour {

	public TextMesh item1Price;
	public TextMesh item2Price;
	public TextMesh item3Price;
	public TextMesh item4Price;
	public TextMesh item5Price;
	public TextMesh item6Price;
	private double[] InAppCashItems;
	public TextMesh item1Description;
	public TextMesh item2Description;
	public TextMesh item3Description;
	public TextMesh item4Description;
	public TextMesh item5Description;
	public TextMesh item6Description;
	private InAppHandler inapp;
	private int[] InAppCashItemsDescription;
	void Start () {
		// Needs a scene object named "InAppHandler" with that component; if the name is not found,
		// Find returns null and this line throws.
		inapp = GameObject.Find("InAppHandler").GetComponent<InAppHandler>();
		// Both Constants arrays must hold at least six entries. The double's default ToString is
		// shown, so 0.99 reads "$ 0.99" and 5.0 reads "$ 5".
		InAppCashItems = Constants.InAppPriceForCash;
		
		item1Price.text = "$ "+InAppCashItems[0].ToString();
		item2Price.text = "$ "+InAppCashItems[1].ToString();
		item3Price.text ="$ "+ InAppCashItems[2].ToString(); 
		item4Price.text ="$ "+ InAppCashItems[3].ToString();
		item5Price.text = "$ "+InAppCashItems[4].ToString();
		item6Price.text = "$ "+InAppCashItems[5].ToString();
		
		InAppCashItemsDescription = Constants.InAppItemsForCash;
		
		item1Description.text = InAppCashItemsDescription[0].ToString()+" COINS";
		item2Description.text = InAppCashItemsDescription[1].ToString()+" COINS";
		item3Description.text = InAppCashItemsDescription[2].ToString()+" COINS"; 
		item4Description.text = InAppCashItemsDescription[3].ToString()+" COINS";
		item5Description.text = InAppCashItemsDescription[4].ToString()+" COINS";
		item6Description.text = InAppCashItemsDescription[5].ToString()+" COINS";
	}

	/// <summary>
	/// Slot N's id must stay paired with the price and amount at index N-1 that Start shows; the
	/// ids are not in step with slot numbers, e.g. slot 4 sends cce0012.
	/// </summary>
	void offerCash1Selected(){
		inapp.purchasItem("cce0008");
	}
	void offerCash2Selected(){
		inapp.purchasItem("cce0009");
	}
	void offerCash3Selected(){		
		inapp.purchasItem("cce0010");
	}	
	void offerCash4Selected(){
		inapp.purchasItem("cce0012");
	}
	void offerCash5Selected(){
		inapp.purchasItem("cce0013");
	}	
	
	void offerCash6Selected(){		
		inapp.purchasItem("cce0014");
	}	
}
