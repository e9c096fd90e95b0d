/*
 * Holds one match's state: id, round counters, move and double counts, turn, two flags, eight
 * fixed player slots numbered 1 to 8, and an array of display entries. Every slot lookup goes
 * through a switch, and the id scans reuse getPlayer. The turn holds a player id rather than a
 * slot number, so GetPrevTurn converts the id to a slot and back. DespawnAllTiles returns tagged
 * objects to their pools as a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//Contiene datos de la partida: lista de jugadores, turno, etc.
public class Game : MonoBehaviour {

	/// <summary>
	/// idPartida is what OnChatLoad sends to the server as "game".
	/// </summary>
	int idPartida;

	private string title;
	private int turn;
	private string name;
	private int maxround;
	private int round;
	/// <summary>
	/// Each slot starts as a Player with an empty name and id 0. GetNumOfPlayers treats id 0 as an
	/// empty slot.
	/// </summary>
	private Player user1 = new Player();
	private Player user2 = new Player();
	private Player user3 = new Player();
	private Player user4 = new Player();
	private Player user5 = new Player();
	private Player user6 = new Player();
	private Player user7 = new Player();
	private Player user8 = new Player();
	private bool blockBusterOpen;
	private bool drawed;
	private int doubleCount;
	private int movNum;

	/// <summary>
	/// display lists the entries for the whole match, and roundFirstDisplay is the index where the
	/// current round's entries begin.
	/// </summary>
	private string[] display;

	private int roundFirstDisplay;

	public int getRoundFirstDisplay(){
		return this.roundFirstDisplay;
	}

	public void setRoundFirstDisplay(int num){
		this.roundFirstDisplay = num;
	}

	public string[] GetWholeDisplay(){
		return this.display;
	}

	/// <summary>
	/// Copies the entries from roundFirstDisplay to the end. With Length 10 and roundFirstDisplay 7
	/// it returns entries 7, 8 and 9, and it returns an empty array when the start is at or past
	/// Length.
	/// </summary>
	public string[] GetDisplayForRound(){
		ArrayList a = new ArrayList();
		for(int i = roundFirstDisplay; i < display.Length; i++){
			a.Add(display[i]);
		}

		return a.ToArray(typeof(string)) as string[];
	}

	/// <summary>
	/// Throws on an empty array.
	/// </summary>
	public string GetLastDisplay(){
		return this.display[display.Length -1];
	}

	public string GetDisplayByNum(int index){
		return this.display[index];
	}


	/// <summary>
	/// Stores the caller's array reference, so later changes to that array show through here.
	/// </summary>
	public void SetWholeDisplay(string[] newDisp){
		this.display = newDisp;
	}

	public bool isBlockBusterOpen(){
		return this.blockBusterOpen;
	}

	public void setBlockBusterOpen(bool tmp){
		this.blockBusterOpen = tmp;
	}

	public bool isDrawed(){
		return this.drawed;
	}

	public void setDrawed(bool tmp){
		this.drawed = tmp;
	}

	public void SetId(int id){
		this.idPartida = id;
	}

	public int GetId(){
		return this.idPartida;
	}

	public void SetDoubleCount(int count){
		this.doubleCount = count;
	}
	
	public void AddDoubleCount(){
		this.doubleCount++;
	}
	
	public int GetDoubleCount(){
		return this.doubleCount;
	}

	public void SetMoveNum(int num){
		this.movNum = num;
	}

	public void AddMoveNum(){
		this.movNum++;
	}

	public int GetMoveNum(){
		return this.movNum;
	}

	public void SetMaxRound(int maxRound){
	this.maxround = maxRound;
	}

	public int GetMaxRound(){
		return this.maxround;
	}

	public void SetRound(int round){
		this.round = round;
	}

	public int GetRound(){
		return this.round;
	}

	public void SetName(string name){
		this.name = name;
	}

	public string GetName(){
		return this.name;
	}

	/// <summary>
	/// A slot number outside 1 to 8 is ignored.
	/// </summary>
	public void setPlayer(int num, string name, int id){
		switch(num) {
		case 1:
			user1.SetName(name);
			user1.SetId(id);
			break;
		case 2:
			user2.SetName(name);
			user2.SetId(id);
			break;
		case 3:
			user3.SetName(name);
			user3.SetId(id);
			break;
		case 4:
			user4.SetName(name);
			user4.SetId(id);
			break;
		case 5:
			user5.SetName(name);
			user5.SetId(id);
			break;
		case 6:
			user6.SetName(name);
			user6.SetId(id);
			break;
		case 7:
			user7.SetName(name);
			user7.SetId(id);
			break;
		case 8:
			user8.SetName(name);
			user8.SetId(id);
			break;
		default:
			break;
		}
	}

	public void setPlayerId(int num, int id){
		switch(num) {
		case 1:
			user1.SetId(id);
			break;
		case 2:
			user2.SetId(id);
			break;
		case 3:
			user3.SetId(id);
			break;
		case 4:
			user4.SetId(id);
			break;
		case 5:
			user5.SetId(id);
			break;
		case 6:
			user6.SetId(id);
			break;
		case 7:
			user7.SetId(id);
			break;
		case 8:
			user8.SetId(id);
			break;
		default:
			break;
		}
	}

	public void setPlayerName(int num, string name){
		switch(num) {
		case 1:
			user1.SetName(name);
			break;
		case 2:
			user2.SetName(name);
			break;
		case 3:
			user3.SetName(name);
			break;
		case 4:
			user4.SetName(name);
			break;
		case 5:
			user5.SetName(name);
			break;
		case 6:
			user6.SetName(name);
			break;
		case 7:
			user7.SetName(name);
			break;
		case 8:
			user8.SetName(name);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Returns null for any number outside 1 to 8.
	/// </summary>
	public Player getPlayer(int num){
		switch(num) {
		case 1:
			return user1;
		case 2:
			return user2;
		case 3:
			return user3;
		case 4:
			return user4;
		case 5:
			return user5;
		case 6:
			return user6;
		case 7:
			return user7;
		case 8:
			return user8;
		default:
			return null;
		}
	}

	/// <summary>
	/// Scans slots 1 to 8 and returns the first slot with a matching id, or null. Passing 0 matches
	/// the first empty slot.
	/// </summary>
	public Player getPlayerById(int id){
		for (int i = 1; i < 9; i++) {
			if(id == this.getPlayer(i).GetId()){
				return  this.getPlayer(i);
			}
		}

		return null;
	}

	/// <summary>
	/// Returns 0 for id 0 up front, so empty slots are never matched; 0 also means no slot has that
	/// id.
	/// </summary>
	public int getPlayerNumById(int id){
		if (id == 0) 
			return 0;

		for (int i = 1; i < 9; i++) {
			if(id == this.getPlayer(i).GetId()){
				return  i;
			}
		}
		
		return 0;
	}

	/// <summary>
	/// Returns 0 for an unknown slot, the same value an empty slot holds.
	/// </summary>
	public int getPlayerId(int num){
		switch(num) {
		case 1:
			return user1.GetId();
		case 2:
			return user2.GetId();
		case 3:
			return user3.GetId();
		case 4:
			return user4.GetId();
		case 5:
			return user5.GetId();
		case 6:
			return user6.GetId();
		case 7:
			return user7.GetId();
		case 8:
			return user8.GetId();
		default:
			return 0;
		}
	}

	public string getPlayerName(int num){
		switch(num) {
		case 1:
			return user1.GetName();
		case 2:
			return user2.GetName();
		case 3:
			return user3.GetName();
		case 4:
			return user4.GetName();
		case 5:
			return user5.GetName();
		case 6:
			return user6.GetName();
		case 7:
			return user7.GetName();
		case 8:
			return user8.GetName();
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// The turn is stored as a player id, not a slot number.
	/// </summary>
	public void SetTurn(int id){
	this.turn = id;
	}

	public int GetTurn(){
		return this.turn;
	}

	/// <summary>
	/// Objects tagged despawnable go back to FichasMano, despawnableTablero to FichasTablero, and
	/// MainCamera to FichasTransp. All despawns happen before the single yield.
	/// </summary>
	public IEnumerator DespawnAllTiles()
	{

		foreach (GameObject ob in GameObject.FindGameObjectsWithTag("despawnable"))
			PoolManager.Pools["FichasMano"].Despawn(ob.transform);
		foreach (GameObject ob in GameObject.FindGameObjectsWithTag("despawnableTablero"))
			PoolManager.Pools["FichasTablero"].Despawn(ob.transform);
		foreach (GameObject ob in GameObject.FindGameObjectsWithTag("MainCamera"))
			PoolManager.Pools["FichasTransp"].Despawn(ob.transform);
		
		yield return true;
	}

	/// <summary>
	/// Finds the first empty slot among 3, 4 and 5: slot 3 empty gives 2, slot 4 empty gives 3, and
	/// so on. The result caps at 5 and assumes slots are filled in order.
	/// </summary>
	public int GetNumOfPlayers(){
		if (this.getPlayerId(3) == 0) {
			return 2;
		} else if (this.getPlayerId (4) == 0) {
			return 3;
		} else if (this.getPlayerId (5) == 0) {
			return 4;
		} else {
			return 5;
		}
	}
	
	/// <summary>
	/// Wraps around, so slot 1's previous player is the last counted slot. With 4 players, turn at
	/// slot 1 gives slot 4's id and turn at slot 3 gives slot 2's. If the turn id is not found, i
	/// is 0 and getPlayerId(-1) returns 0.
	/// </summary>
	public int GetPrevTurn(){
		int i = this.getPlayerNumById(this.turn);
		if (i == 1) {
			return this.getPlayerId(this.GetNumOfPlayers());
		} else {
			return this.getPlayerId(i-1);
		}

	}
}
