using UnityEngine;
using System.Collections;

public class OnFlechaIzquierdaClick : MonoBehaviour{

    GameObject container;
    GameObject pos;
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

    // Use this for initialization
    void Start ()
    {
        container = transform.parent.FindChild("Marcador/Label").gameObject;
        pos = GameObject.Find("UI UserMenu/Camera/Anchor/Panel/YourTurn/Posicionador");
    }

    //Disminuimos en uno la cantidad de players con la que filtramos
    void OnClick()
    {
        // The label must hold an integer, or Parse throws. The value never drops below 2.
        int min = System.Int32.Parse(container.GetComponent<UILabel>().text);
        if(min > 2)
        {
            min = min - 1;
            container.GetComponent<UILabel>().text = min + "";
        }

        //Cogemos la información de board para poder filtrarla
        names = pos.GetComponent<PositionBoard>().getNames();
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


        //Pasamos la información de los vectores a arrayList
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
	
        // The bound is names.Length, while the other filters use ids.Length. All eleven arrays
        // must be the same length for either bound to work.
        for (int i = 0; i < names.Length; i++)
        {
            //Según el nº de jugadores que hay actualmente y los que se piden, se muestra o no la partida
            //en lista
            if(min >= numPla[i])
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

        //Pasamos lo que habíamos metido en el arraylist a vector para devolver los vectores filtrados
        string[] mNames = aName.ToArray(typeof(string)) as string[];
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

        //Eliminamos lo que habia en la lista anteriormente
        for (int j = 0; j < pos.transform.childCount; j++)
        {
        
            // Each row must be named YourTurnGames(Clone)00 followed by its 1-based position under
            // pos. Otherwise FindChild returns null and the loop throws.
            Transform roundCops = pos.transform.FindChild("YourTurnGames(Clone)00"+(j+1)+"/Claquetas");

            for (int i = 0; i < roundCops.childCount; i++)
            {
                roundCops.GetChild(i).gameObject.SetActive(false);
            }
            roundCops.parent.FindChild("Label").gameObject.SetActive(false);
        }

        //Mostramos la lista con los filtros aplicados
        GameObject.Find("UI UserMenu/Camera/Anchor/Panel").GetComponent<LoadUsersGames>().CreateGameInScreen(mNames,mIds,mRounds,mRemTiles, mDates, mTurns, mTypes, mNumPla, mLevels, mRoundmax, mStates);
    }
}
