/*
 * Instantiates one of three hurdle prefabs from Resources at the local position of a given object,
 * choosing among them uniformly at random.
 */
using UnityEngine;

public class HardlesSpawner : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	private Vector3 pos;
	public void showHardle(GameObject Obj)
	{
		pos = Obj.transform.localPosition;
		// The int Range maximum is exclusive, so the index is 0, 1 or 2, each matching one prefab;
		// any other value passed to onHardleSelection creates nothing.
		int i = Random.Range(0,3);
		onHardleSelection(i);
	}

	public void onHardleSelection(int hurdleNum)
	{
		if(hurdleNum == 0 ) {	

			GameObject Hurdle = ((GameObject)Instantiate(Resources.Load("1_Hurdle")));
			Hurdle.transform.localPosition = pos;
		}
		else if(hurdleNum == 1 ) {	
			
			GameObject Hurdle = ((GameObject)Instantiate(Resources.Load("2_Hurdle")));
			Hurdle.transform.localPosition = pos;
		}
		else if(hurdleNum == 2 ) {	
			
			GameObject Hurdle = ((GameObject)Instantiate(Resources.Load("3_Hurdle")));
			Hurdle.transform.localPosition = pos;
		}
	}

}
