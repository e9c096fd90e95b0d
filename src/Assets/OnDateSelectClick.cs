/*
 * Filters the game list by how many days ago each game's date falls, driven by a slider rather
 * than a click. Start subscribes OnValueChange to the slider's change event. Each change pulls
 * eleven parallel arrays from PositionBoard and keeps the indexes whose DaysHavePassed result fits
 * the band picked by the slider value. It then hides the shown entries and passes the filtered
 * arrays to LoadUsersGames.CreateGameInScreen.
 */
using UnityEngine;
using System.Collections;

public class OnDateSelectClick : MonoBehaviour {

    /// <summary>
    /// Parallel arrays: index i in each describes the same game, and all are refilled from
    /// PositionBoard on every slider change.
    /// </summary>
    string[] names;
    int[] ids;
    int[] rounds;
    int[] remTiles;
    string[] date;
    int[] turns;
    int[] types;
    int[] numPla;
    int[] levels;
    GameObject pos;
    Transform filters;
    int[] roundmax;
    int[] states;

	// Use this for initialization
	void Start () {
        pos = GameObject.Find("UI UserMenu/Camera/Anchor/Panel/YourTurn/Posicionador");
        // Opc2 under FiltroOtros must contain a child named Slider with a UISlider, or the
        // subscription below throws.
        filters = GameObject.Find("UI UserMenu/Camera/Anchor/Panel/FiltroOtros").transform.FindChild("Posicionador/Opc2");
        //Nos suscribimos a los cambios del slider
        filters.FindChild("Slider").GetComponent<UISlider>().onValueChange += new UISlider.OnValueChange(OnValueChange);
	}

    //Al mover el slider, se filtran los juegos según los días que han pasado
    void OnValueChange(float val)
    {
        //Cogemos la información de la lista de dentro de la caja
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

        // Bounded by ids.Length, so the other ten arrays must be at least as long.
        for (int i = 0; i < ids.Length; i++)
        {
            // Value 0 keeps every game. A value inside (0.33, 0.34) keeps games under 7 days old,
            // inside (0.66, 0.67) under 3 days, and exactly 1 under 1 day; any other value keeps
            // none. For example a game 5 days old survives at about 0.333 but not at about 0.667.
            if (val == 0f || (val > 0.33f && val < 0.34f && DaysHavePassed(date[i]) < 7) ||
                (val > 0.66f && val < 0.67f && DaysHavePassed(date[i]) < 3) || (val == 1f && DaysHavePassed(date[i]) < 1))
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

        //Los paso otra vez a vector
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

        //Se eliminan los objetos que estaban en la lista anteriormente
        for (int j = 0; j < pos.transform.childCount; j++)
        {
            // Entries are found by name, "YourTurnGames(Clone)00" plus the 1-based index, so j = 0
            // looks up "...001"; their Claquetas children and Label are hidden with
            // SetActive(false), not destroyed.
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

    //Calculamos los días que han pasado desde la fecha dada
    public int DaysHavePassed(string date)
    {
        // Reads the year from characters 0–3, month from 5–6, day from 8–9 and hour from 11–12 of
        // the string, then counts whole calendar days from that date to today by the local clock.
        int days = 0;
        int day = System.Int32.Parse(date.Substring(8, 2));
        int hour = System.Int32.Parse(date.Substring(11, 2));
        days = (System.DateTime.Now.Date - new System.DateTime(System.Int32.Parse(date.Substring(0, 4)), System.Int32.Parse(date.Substring(5, 2)), day)).Days;
        // A negative difference, meaning a date after today, gets 30 added.
        if (days < 0)
        {
            days += 30;
        }
        // One day is taken off when the current hour is before the stored hour, so a game dated 3
        // days ago at hour 18, checked at hour 10, returns 2.
        if (System.DateTime.Now.Hour < hour)
        {
            days--;
        }
        return days;
    }
}
