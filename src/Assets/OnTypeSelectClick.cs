/*
 * Filters the game list by game type using three checkboxes. A click reads the boxes and pulls
 * eleven parallel arrays from PositionBoard, keeping the indexes whose type matches a ticked box.
 * It then hides the entries currently shown and hands the filtered arrays to
 * LoadUsersGames.CreateGameInScreen; the level and date filters are not consulted.
 */
using UnityEngine;
using System.Collections;

public class OnTypeSelectClick : MonoBehaviour {

    /// <summary>
    /// Defaults of true from Start are replaced on each click before use.
    /// </summary>
    bool priv;
    bool publ;
    bool vip;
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
    GameObject pos;
    Transform filters;

	// Use this for initialization
	void Start () {
        priv = true;
        publ = true;
        vip = true;
        pos = GameObject.Find("UI UserMenu/Camera/Anchor/Panel/YourTurn/Posicionador");
        // Opc1 under FiltroOtros holds the three type checkboxes; the path is absolute, so
        // renaming any object on it makes Start throw.
        filters = GameObject.Find("UI UserMenu/Camera/Anchor/Panel/FiltroOtros").transform.FindChild("Posicionador/Opc1");
	}
	
    //Al hacer click, se filtran los juegos que hay, dependiendo de los que estan clicados
    void OnClick()
    {
        // Checkbox1, 2 and 3 under Opc1 gate types 1, 2 and 3 respectively.
        priv = filters.FindChild("Checkbox1").GetComponent<UICheckbox>().isChecked;
        publ = filters.FindChild("Checkbox2").GetComponent<UICheckbox>().isChecked;
        vip = filters.FindChild("Checkbox3").GetComponent<UICheckbox>().isChecked;

        //Cogemos la información de la lista de dentro de la caja
        names = pos.GetComponent<PositionBoard>().getNames();
        // Arrays are fetched afresh per click from PositionBoard rather than from this component's
        // earlier output.
        ids = pos.GetComponent<PositionBoard>().getIds();
        rounds = pos.GetComponent<PositionBoard>().getRounds();
        remTiles = pos.GetComponent<PositionBoard>().getRemTiles();
        date = pos.GetComponent<PositionBoard>().getDates();
        turns = pos.GetComponent<PositionBoard>().getTurns();
        types = pos.GetComponent<PositionBoard>().getTypes();
        numPla = pos.GetComponent<PositionBoard>().getNumPla();
        levels = pos.GetComponent<PositionBoard>().getLevels();
        roundmax = pos.GetComponent<PositionBoard>().getRoundMax();
        states = pos.GetComponent<PositionBoard>().getStates();
        //La pongo en un arraylist para facilitar el filtrado
        ArrayList aName = new ArrayList();
        ArrayList aId = new ArrayList();
        ArrayList aRound = new ArrayList();
        ArrayList aRemTile = new ArrayList();
        ArrayList aDate = new ArrayList();
        ArrayList aTurn = new ArrayList();
        ArrayList aType = new ArrayList();
        ArrayList aNumPla = new ArrayList();
        ArrayList aLevels = new ArrayList();
        ArrayList aRoundmax = new ArrayList();
        ArrayList aStates = new ArrayList();
	
        // Loop bound is ids.Length, and all eleven arrays share index i, so none may be shorter.
        for (int i = 0; i < ids.Length; i++)
        {
		    // A type other than 1, 2 or 3 is never kept. With only Checkbox2 ticked and types
		    // [1,2,3,2], indexes 1 and 3 survive, so four games become two.
		    if((priv && types[i]==1) || (publ && types[i]==2) || (vip && types[i]==3))
            {
		        aName.Add(names[i]);
                aId.Add(ids[i]);
                aRound.Add(rounds[i]);
                aRemTile.Add(remTiles[i]);
                aDate.Add(date[i]);
                aTurn.Add(turns[i]);
                aType.Add(types[i]);
                aNumPla.Add(numPla[i]);
                aLevels.Add(levels[i]);
                aRoundmax.Add(roundmax[i]);
                aStates.Add(states[i]);
            }
        }

        //Se pasan a vector otra vez
        string[] mNames = aName.ToArray(typeof(string)) as string[];
        // An empty list converts to a zero-length array, so unticking every box sends empty arrays
        // to CreateGameInScreen.
        int[] mIds = aId.ToArray(typeof(int)) as int[];
        int[] mRounds = aRound.ToArray(typeof(int)) as int[];
        int[] mRemTiles = aRemTile.ToArray(typeof(int)) as int[];
        string[] mDates = aDate.ToArray(typeof(string)) as string[];
        int[] mTurns = aTurn.ToArray(typeof(int)) as int[];
        int[] mTypes = aType.ToArray(typeof(int)) as int[];
        int[] mNumPla = aNumPla.ToArray(typeof(int)) as int[];
        int[] mLevels = aLevels.ToArray(typeof(int)) as int[];
        int[] mRoundmax = aRoundmax.ToArray(typeof(int)) as int[];
        int[] mStates = aStates.ToArray(typeof(int)) as int[];

        //Se eliminan los objetos que estaban en la lista anteriormente
        for (int j = 0; j < pos.transform.childCount; j++)
        {
        
            // Each child is looked up by "YourTurnGames(Clone)00" plus its 1-based position; its
            // Claquetas children and its Label are deactivated, not destroyed, before the list is
            // rebuilt.
            Transform roundCops = pos.transform.FindChild("YourTurnGames(Clone)00"+(j+1)+"/Claquetas");

            for (int i = 0; i < roundCops.childCount; i++)
            {
                roundCops.GetChild(i).gameObject.SetActive(false);
            }
            roundCops.parent.FindChild("Label").gameObject.SetActive(false);
        }

        //Se vuelven a rellenar los objetos delante del filtro
        GameObject.Find("UI UserMenu/Camera/Anchor/Panel").GetComponent<LoadUsersGames>().CreateGameInScreen(mNames,mIds,mRounds,mRemTiles, mDates, mTurns, mTypes, mNumPla, mLevels, mRoundmax, mStates);
    
    }
}
