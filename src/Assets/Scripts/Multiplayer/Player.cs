/*
 * Stores one seat's data: name, id, points, icon, last tile, remaining tiles and a lastCalled
 * flag, each with a getter and setter.
 */
using UnityEngine;

public class Player : MonoBehaviour {

	//Atributos de la clase
	private string name;
	private int id;
	private bool lastCalled;
	private int points;
	private int icon = 1; //1-8
	/// <summary>
	/// The defaults come from Constants: lastTile starts one below ticketNumber and remTiles at
	/// tilesfor12playersNumber.
	/// </summary>
	private int lastTile = Constants.ticketNumber - 1;
	private int remTiles = Constants.tilesfor12playersNumber; // Numero de fichas del jugador
	
	/// <summary>
	/// Gives an empty name and id 0, which Game reads as an empty slot.
	/// </summary>
	public Player()
	{
		this.name = string.Empty;
		this.id = 0;
	}
	
	public Player(string nam, int i)
	{
		this.name = nam;
		this.id =  i;
	}

	public void SetId(int i)
	{
		this.id = i;
	}

	public int GetId()
	{
		return id;
	}

	public void SetIcon(int i)
	{
		this.icon = i;
	}
	
	public int GetIcon()
	{
		return icon;
	}

	public void SetLastTile(int i)
	{
		this.lastTile = i;
	}

	public int GetLastTile()
	{
		return lastTile;
	}

	public void SetRemTiles(int i)
	{
		this.remTiles = i;
	}

	public int GetRemTiles()
	{
		return remTiles;
	}

	public void SetPoints(int i)
	{
		this.points = i;
	}

	public int GetPoints()
	{
		return points;
	}

	public void SetName(string nam)
	{
		this.name = nam;
	}

	public string GetName()
	{
		return this.name;
	}

	public void setLastCalled(bool tmp){
		this.lastCalled = tmp;
	}

	public bool isLastCalled(){
		return this.lastCalled;
	}
}
