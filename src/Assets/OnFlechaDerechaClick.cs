using UnityEngine;
using System.Collections;

public class OnFlechaDerechaClick : MonoBehaviour{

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
        //Nos guardamos el contenedor del número de players y la tabla de la partida
        container = transform.parent.FindChild("Marcador/Label").gameObject;
        pos = GameObject.Find("UI UserMenu/Camera/Anchor/Panel/YourTurn/Posicionador");
    }

    //Aumentamos en uno el número de jugadores mostrados
    void OnClick()
    {
        // The label must hold an integer, or Parse throws. The value never goes above 8.
        int aum = System.Int32.Parse(container.GetComponent<UILabel>().text);
        if(aum < 8)
        {
            aum = aum + 1;
            container.GetComponent<UILabel>().text = aum + "";
        }

        //Cogemos todo lo que se guardó en board para poder filtrar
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


        //Los almacenamos en un arraylist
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
	
        // The loop runs over ids.Length, so every other array must be at least that long and in
        // the same game order.
        for (int i = 0; i < ids.Length; i++)
        {
            //Aquí se filtra la información, nos quedaremos con los valores que tienen una cantidad de jugadores
            //igual o superior a la que nosotros estamos pidiendo
            if(aum>=numPla[i])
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

        //Lo pasamos a vector, ya terminado el filtrado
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

        //Eliminamos lo que había anteriormente en la lista
        for (int j = 0; j < pos.transform.childCount; j++)
        {
        
            // Rows are found by name, so the child at position j must be named
            // YourTurnGames(Clone)00 followed by j+1. A missing row makes FindChild return null
            // and the next line throws.
            Transform roundCops = pos.transform.FindChild("YourTurnGames(Clone)00"+(j+1)+"/Claquetas");

            for (int i = 0; i < roundCops.childCount; i++)
            {
                // Deactivating rather than destroying leaves the children in place, so this count
                // stays the same on the next click.
                roundCops.GetChild(i).gameObject.SetActive(false);
            }
            roundCops.parent.FindChild("Label").gameObject.SetActive(false);
        }

        //Mostramos la lista de juegos con el filtro aplicado
        GameObject.Find("UI UserMenu/Camera/Anchor/Panel").GetComponent<LoadUsersGames>().CreateGameInScreen(mNames,mIds,mRounds,mRemTiles, mDates, mTurns, mTypes, mNumPla, mLevels, mRoundmax, mStates);

    }
}
