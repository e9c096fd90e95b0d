/*
 * Shows a paged list of games on two clapperboard children, two games per page. DrawYourClaquetas
 * stores the game arrays in the parent PositionBoard the first time it gets them. It then wraps
 * the page index and fills each clapperboard's labels, sprites and Game component from the entries
 * at 2*page and 2*page+1. LoadGamesForPanel shifts pos and redraws from the arrays held in
 * PositionBoard, so DrawYourClaquetas must have been called with data first. The arrays are read
 * in parallel and must be at least as long as ids.
 */
using UnityEngine;

public class FillGames : MonoBehaviour {

	/// <summary>
	/// Index of the page on screen; page p holds the games at indexes 2*p and 2*p+1.
	/// </summary>
	public int pos = 0;


	public int getPos(){return pos;}
	public void setPos(int p){pos = p;}
	
	/// <summary>
	/// Fills the two clapperboards of the current page with the given games.
	/// </summary>
	public void DrawYourClaquetas(string[] names, int[] ids, int[] rounds, int[] remTiles, string[] date, int[] turns, int[] types, int[] numPla, int[] levels, int[] roundmax, int[] states)
	{
		// Stores the arrays in PositionBoard only while it holds no names, so later calls keep the
		// first data set; LoadGamesForPanel reads it back from there.
		if(transform.parent.GetComponent<PositionBoard>().getNames().Length == 0)
			transform.parent.GetComponent<PositionBoard>().setPlayerInfo(names, ids, rounds, remTiles, date, turns, types, numPla, levels, roundmax, states);
		
		int AuxPos = pos;
		// Page count, rounded up when the number of games is odd: 5 ids give 5/2+5%2 = 3 pages.
		int length = ids.Length/2+ids.Length%2;

		// Wraps once without changing pos: with 3 pages, pos -1 shows page 2 and pos 3 shows page
		// 0; only one page count is ever added or subtracted.
		if(AuxPos<0)
		{
			AuxPos+=length;
		}

		if(AuxPos>=length)
		{
			AuxPos-=length;
		}
		
		GameObject claquetas = this.transform.FindChild("Claquetas").gameObject;
		if(ids.Length>0){
			claquetas.transform.GetChild (0).gameObject.SetActive (true);
			claquetas.transform.GetChild(0).transform.FindChild("Posicionador/Titulo/Title").GetComponent<UILabel>().text = names[2*AuxPos];
			// Shows the first ten characters of the date string, which must therefore be at least
			// that long.
			claquetas.transform.GetChild(0).transform.FindChild("Posicionador/Date").GetComponent<UILabel>().text = date[2*AuxPos].Substring(0,10);
			claquetas.transform.GetChild(0).transform.FindChild("Posicionador/Rounds").GetComponent<UILabel>().text ="ROUND " + rounds[2*AuxPos] + "/"+ roundmax[2*AuxPos];
			claquetas.transform.GetChild(0).transform.FindChild("Posicionador/RemTiles").GetComponent<UILabel>().text = "" + remTiles[2*AuxPos];
			
			// The Game component is added on the first draw and reused afterwards; its id, turn,
			// max round and round are overwritten with the game now shown.
			if(claquetas.transform.GetChild(0).gameObject.GetComponent<Game>()==null)
				claquetas.transform.GetChild(0).gameObject.AddComponent<Game>();
			claquetas.transform.GetChild(0).gameObject.GetComponent<Game>().SetId(ids[2*AuxPos]);
			claquetas.transform.GetChild(0).gameObject.GetComponent<Game>().SetTurn(turns[2*AuxPos]);
			claquetas.transform.GetChild(0).gameObject.GetComponent<Game>().SetMaxRound(roundmax[2*AuxPos]);
			claquetas.transform.GetChild(0).gameObject.GetComponent<Game>().SetRound(rounds[2*AuxPos]);
			
			// Reactivated on every draw because an earlier draw may have hidden the star. State 0
			// shows GoldenTicket at native size, and state 2 shows esponjin at a fixed scale. Any
			// other state shows estrella_selector, but only when the game's turn equals the playId
			// stored in PlayerPrefs.
			claquetas.transform.GetChild(0).transform.FindChild("Posicionador/Estrella").gameObject.SetActive(true);
			if(states[2*AuxPos]==0){
				claquetas.transform.GetChild(0).transform.FindChild("Posicionador/Estrella").GetComponent<UISprite>().spriteName = "GoldenTicket";
				claquetas.transform.GetChild(0).transform.FindChild("Posicionador/Estrella").GetComponent<UISprite>().MakePixelPerfect();
			}
			else if(states[2*AuxPos]==2){
				claquetas.transform.GetChild(0).transform.FindChild("Posicionador/Estrella").GetComponent<UISprite>().spriteName = "esponjin";
				claquetas.transform.GetChild(0).transform.FindChild("Posicionador/Estrella").localScale = new Vector3(93,150,1);
			
			}
			else{
				claquetas.transform.GetChild(0).transform.FindChild("Posicionador/Estrella").GetComponent<UISprite>().spriteName = "estrella_selector";
				claquetas.transform.GetChild(0).transform.FindChild("Posicionador/Estrella").GetComponent<UISprite>().MakePixelPerfect();
				if(turns[2*AuxPos]!=PlayerPrefs.GetInt("playId"))
					claquetas.transform.GetChild(0).transform.FindChild("Posicionador/Estrella").gameObject.SetActive(false);
			}
			
			
			// Type values other than 1, 2 or 3 leave whatever wheel sprite an earlier draw set.
			if(types[2*AuxPos]==1){
				claquetas.transform.GetChild(0).transform.FindChild("Posicionador/Rueda").GetComponent<UISprite>().spriteName = "claqueta_part_priv";
			}
			else if(types[2*AuxPos]==2){
				claquetas.transform.GetChild(0).transform.FindChild("Posicionador/Rueda").GetComponent<UISprite>().spriteName = "claqueta_part_pub";
			}
			else if(types[2*AuxPos]==3){
				claquetas.transform.GetChild(0).transform.FindChild("Posicionador/Rueda").GetComponent<UISprite>().spriteName = "claqueta_part_vip";
			}
			
			if(claquetas.transform.GetChild(0).gameObject.GetComponent<OnOldGameClick>()==null)
				claquetas.transform.GetChild(0).gameObject.AddComponent<OnOldGameClick>();
			
		}
		
		// The second slot is filled only when the page has a second game. With 5 games, page 2
		// holds only index 4, because 5 is not below 5, so this clapperboard is deactivated.
		if((2*AuxPos+1)<ids.Length)
		{


			claquetas.transform.GetChild(1).gameObject.SetActive(true);
			
			claquetas.transform.GetChild(1).transform.FindChild("Posicionador/Titulo/Title").GetComponent<UILabel>().text = names[2*AuxPos+1];

			claquetas.transform.GetChild(1).transform.FindChild("Posicionador/Date").GetComponent<UILabel>().text = date[2*AuxPos+1].Substring(0,10);
			claquetas.transform.GetChild(1).transform.FindChild("Posicionador/Rounds").GetComponent<UILabel>().text ="ROUND " + rounds[2*AuxPos+1] + "/"+ roundmax[2*AuxPos+1];
			claquetas.transform.GetChild(1).transform.FindChild("Posicionador/RemTiles").GetComponent<UILabel>().text = "" + remTiles[2*AuxPos+1];
			
			if(claquetas.transform.GetChild(1).gameObject.GetComponent<Game>()==null)
				claquetas.transform.GetChild(1).gameObject.AddComponent<Game>();
			claquetas.transform.GetChild(1).gameObject.GetComponent<Game>().SetId(ids[2*AuxPos+1]);
			claquetas.transform.GetChild(1).gameObject.GetComponent<Game>().SetTurn(turns[2*AuxPos+1]);
			claquetas.transform.GetChild(1).gameObject.GetComponent<Game>().SetMaxRound(roundmax[2*AuxPos+1]);
			claquetas.transform.GetChild(1).gameObject.GetComponent<Game>().SetRound(rounds[2*AuxPos+1]);
			
			claquetas.transform.GetChild(1).transform.FindChild("Posicionador/Estrella").gameObject.SetActive(true);
			if(states[2*AuxPos+1]==0){
				claquetas.transform.GetChild(1).transform.FindChild("Posicionador/Estrella").GetComponent<UISprite>().spriteName = "GoldenTicket";
				claquetas.transform.GetChild(1).transform.FindChild("Posicionador/Estrella").GetComponent<UISprite>().MakePixelPerfect();
			}
			else if(states[2*AuxPos+1]==2){
				claquetas.transform.GetChild(1).transform.FindChild("Posicionador/Estrella").GetComponent<UISprite>().spriteName = "esponjin";
				claquetas.transform.GetChild(1).transform.FindChild("Posicionador/Estrella").localScale = new Vector3(93,150,1);

			}
			else{
				claquetas.transform.GetChild(1).transform.FindChild("Posicionador/Estrella").GetComponent<UISprite>().spriteName = "estrella_selector";
				claquetas.transform.GetChild(1).transform.FindChild("Posicionador/Estrella").GetComponent<UISprite>().MakePixelPerfect();
				if(turns[2*AuxPos+1]!=PlayerPrefs.GetInt("playId"))
					claquetas.transform.GetChild(1).transform.FindChild("Posicionador/Estrella").gameObject.SetActive(false);
			}
			
			
			if(types[2*AuxPos+1]==1){
				claquetas.transform.GetChild(1).transform.FindChild("Posicionador/Rueda").GetComponent<UISprite>().spriteName = "claqueta_part_priv";
			}
			else if(types[2*AuxPos+1]==2){
				claquetas.transform.GetChild(1).transform.FindChild("Posicionador/Rueda").GetComponent<UISprite>().spriteName = "claqueta_part_pub";
			}
			else if(types[2*AuxPos+1]==3){
				claquetas.transform.GetChild(1).transform.FindChild("Posicionador/Rueda").GetComponent<UISprite>().spriteName = "claqueta_part_vip";
			}
			
			if(claquetas.transform.GetChild(1).gameObject.GetComponent<OnOldGameClick>()==null)
				claquetas.transform.GetChild(1).gameObject.AddComponent<OnOldGameClick>();
		}
		else
		{
			claquetas.transform.GetChild(1).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Moves the page of games and redraws the clapperboards.
	/// </summary>
	/// <param name='isToTheRight'>
	/// Is to the right.
	/// </param>
	public void LoadGamesForPanel(bool isToTheRight)
	{
		// Moves five pages at a time, backward when isToTheRight is true. It then brings pos back
		// into range using the page count of the ids stored in PositionBoard.
		PositionBoard pos_board = transform.parent.GetComponent<PositionBoard>();

		if(isToTheRight)
		{
			pos = pos -5;
		}
		else
		{
			pos = pos + 5;
		}
			// C# % keeps the sign of the dividend, so the next step adds the page count. With 3
			// pages, 0-5 = -5, -5 % 3 = -2, and -2 + 3 gives page 1; moving left gives 5 % 3 = 2.
			// With no stored ids the page count is 0 and the modulo throws DivideByZeroException.
			pos = pos % (pos_board.getIds().Length/2 + pos_board.getIds().Length%2);
		if(pos<0){
			pos = pos + (pos_board.getIds().Length/2 + pos_board.getIds().Length%2);
		}
		
		DrawYourClaquetas(pos_board.getNames(), pos_board.getIds(), pos_board.getRounds(), pos_board.getRemTiles(), pos_board.getDates(), pos_board.getTurns(), pos_board.getTypes(), pos_board.getNumPla(), pos_board.getLevels(), pos_board.getRoundMax(), pos_board.getStates());

	}
}
