/*
 * Keeps a static reference to the last started panel and clears every entry from its child grid
 * when asked.
 */
using UnityEngine;

public class LocalLeaderBoardPanel : MonoBehaviour {

	static LocalLeaderBoardPanel _instance;
	
	public GameObject itemPrefab;
	
	UIGrid grid;
	
	
	
	// Use this for initialization
	void Start () {
		_instance = this;
		
		grid = transform.Find("grid").GetComponent(typeof(UIGrid)) as UIGrid;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Returns null until Start has run on a panel.
	/// </summary>
	public static LocalLeaderBoardPanel GetInstance(){
		return _instance;
	}
	
	
	public void ConstructLeaderBoard(){
		
		// The count is read before the loop, and Destroy takes effect only at the end of the
		// frame, so each index stays valid during the loop.
		int childCount = grid.transform.childCount;
		for(int i=0; i<childCount; ++i){
			Destroy(grid.transform.GetChild(i).gameObject);
		}
		
		// Detaching empties the grid at once, so Reposition lays out no children that are about to
		// be destroyed.
		grid.transform.DetachChildren();
		grid.Reposition();
	}
}
