using UnityEngine;

/// <summary>
/// Holds the games list as parallel arrays and lays out the child panels that scroll horizontally,
/// one panel width (1080) apart.
/// </summary>
public class PositionBoard : MonoBehaviour {
	string[] names;
	int[] ids;
	int[] rounds;
	int[] remTiles;
	string[] date;
	int[] turns;
	int[] types;
	int[] numPla;
	int[] levels;
	int[] roundmax;
	int[] states;
	
	/// <summary>
	/// The arrays are kept as references, not copied, so the getters hand back the caller's own
	/// arrays.
	/// </summary>
	public void setPlayerInfo(string[] nam, int[] id, int[] rnd, int[] rmTls, string[] dat, int[] trn, int[] typ, int[] npla,int[] lvl,int[] rndmax, int[] sta){
		names = nam;
		ids = id;
		rounds = rnd;
		remTiles = rmTls;
		date = dat;
		turns = trn;
		types = typ;
		numPla = npla;
		levels = lvl;
		roundmax = rndmax;
		states = sta;
	}
	
	public string[] getNames(){
		return names;
	}
	
	public int[] getIds(){
		return ids;
	}
	
	public int[] getRounds(){
		return rounds;
	}
	
	public int[] getRoundMax(){
		return roundmax;
	}
	
	public int[] getRemTiles(){
		return remTiles;
	}
	
	public string[] getDates(){
		return date;
	}
	
	public int[] getTurns(){
		return turns;
	}
	
	public int[] getTypes(){
		return types;
	}
	
	public int[] getNumPla(){
		return numPla;
	}
	
	public int[] getLevels(){
		return levels;
	}
	
	public int[] getStates(){
		return states;
	}
	
	void Start () {
		// Starts empty so that getNames returns an empty array, not null, before setPlayerInfo
		// runs.
		names = new string[0];
		//We calculate the key positions depending on the number of panels we have
		for(int i=0; i<transform.childCount; i++){
			// Child i goes to x = (i-2)*1080; with five children that is -2160, -1080, 0, 1080,
			// 2160, so child 2 sits at the centre.
			transform.GetChild(i).localPosition = new Vector3((i-2)*1080,0,0);
			transform.GetChild(i).GetComponent<FillGames>().setPos(i-2);
		}
	}
	
	
	//WE search for the furthest panel at the right
	public GameObject getPanelAtTheRight(){
		// Needs at least one child, since GetChild(0) throws otherwise; on equal x the earlier
		// child wins because the comparison is strict.
		GameObject rightmost = transform.GetChild(0).gameObject;
		for(int i=1; i<transform.childCount; i++){
			if(rightmost.transform.localPosition.x<transform.GetChild(i).localPosition.x){
				rightmost = transform.GetChild(i).gameObject;
			}
		}
		return rightmost;
	}
	//WE search for the furthest panel at the left
	public GameObject getPanelAtTheLeft(){
		GameObject leftmost = transform.GetChild(0).gameObject;
		for(int i=1; i<transform.childCount; i++){
			if(leftmost.transform.localPosition.x>transform.GetChild(i).localPosition.x){
				leftmost = transform.GetChild(i).gameObject;
			}
		}
		return leftmost;
	}
	
	//WE search for the position of the furthest panel at the right
	public float gelPosOfPanelRight(){
		float rightmostX = transform.GetChild(0).localPosition.x;
		for(int i=1; i<transform.childCount; i++){
			if(rightmostX<transform.GetChild(i).localPosition.x){
				rightmostX = transform.GetChild(i).localPosition.x;
			}
		}
		return rightmostX;
	}
	//WE search for the position of the furthest panel at the left
	public float gelPosOfPanelLeft(){
		float leftmostX = transform.GetChild(0).localPosition.x;
		for(int i=1; i<transform.childCount; i++){
			if(leftmostX>transform.GetChild(i).localPosition.x){
				leftmostX = transform.GetChild(i).localPosition.x;
			}
		}
		return leftmostX;
	}
}
