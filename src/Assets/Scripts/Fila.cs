/*
 * Holds the state of one row in public fields, set in bulk by two initializers and adjusted by a
 * pair of counters.
 */
using UnityEngine;

public class Fila : MonoBehaviour {

	//Atributos de la clase
	public int id;//1-8
	public int owner;//0-4
	public bool open;//true False
	public bool mandatory;//true false
	public int lastNum;//0-12
	public int tileCount;//1-12
	public float angle;//0-360
	public bool temp;
	public int ultficha = 0;
	
	// Use this for initialization
	public void Awake () {
	
	}

	/// <summary>
	/// Resets the row to id 1, owner 0, open, with zero counts and angle; mandatory and temp keep
	/// whatever values they had.
	/// </summary>
	public void InitializeEmptyFila(){
		this.id = 1;
		this.owner = 0;
		this.open = true;
		this.lastNum = 0;
		this.tileCount = 0;
		this.angle = 0.0f;
		this.ultficha = 0;
	}

	public void InitializeFila(int i, int own, bool sta, int last, int count, float ang, bool mand, int ultfi){
		this.id = i;
		this.owner = own;
		this.open = sta;
		this.lastNum = last;
		this.tileCount = count;
		this.angle = ang;
		this.mandatory = mand;
		this.ultficha = ultfi;
	}

	/// <summary>
	/// Raises tileCount by one. The caller keeps the count in range.
	/// </summary>
	public void AddCont(){
		tileCount = tileCount + 1;
	}

	/// <summary>
	/// Lowers tileCount by one. The caller keeps the count in range.
	/// </summary>
	public void RemoveCont(){
		tileCount = tileCount - 1;
	}
}
