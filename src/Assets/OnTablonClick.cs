using UnityEngine;
using System.Collections;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;


public class OnTablonClick : MonoBehaviour {

    private GameObject menu;
    private string text;
    private GameObject playerContainer;
    private GameObject friend;
    private bool isListShowwing;
    private bool areNamesLoaded;
    private string[] names;
    private int[] ids;

	// Use this for initialization
	void Start () {
        isListShowwing = false;
        areNamesLoaded = false;
        menu = Resources.Load("Nuevo Rodaje2") as GameObject;
        playerContainer = transform.FindChild("Jugadores").gameObject;
        friend = Resources.Load("FriendButton2") as GameObject;
        text = string.Empty;
	}

    //Mostramos la lista con los amigos del jugador
    void OnClick()
    {
        if (!isListShowwing && playerContainer.transform.childCount < Constants.MaxNumberOfPlayers-1)
        {
            isListShowwing = true;
            //Se muestra el menú de surgimiento
            GameObject clone = NGUITools.AddChild(gameObject, menu);
            //Eliminamos la parte decimal
            int row = playerContainer.transform.childCount / 2;
            //quitamos lo entero
            int column = playerContainer.transform.childCount % 2;
            //Cambiamos su sitio
            clone.transform.localPosition = new Vector3(-260 + column * 480, 100 - row * 120, 0);
            //Cogemos la lista de amigos
            ISFSObject sfsObj = new SFSObject();
            // Requests the friends list for the id stored under playId in PlayerPrefs.
            sfsObj.PutInt("usuario", PlayerPrefs.GetInt("playId"));
            GameObject.Find("SFSConnection").GetComponent<SmartFoxConnection>().getSmartFox().Send(new ExtensionRequest("friendlist", sfsObj));
        }        
    }

    //Rellenamos la lista con los amigos del jugador
    public void FillFriends(int[] ids, string[] names)
    {
        //Para almacenar el sitio clonado
        GameObject clone;
        //Donde se colocarán los clones
        GameObject container = GameObject.Find("UI UserMenu/Camera/Anchor/Panel/FiltroNombre/Posicionador/Amigos/Nuevo Rodaje2(Clone)/Friends");
        int i = 0;
        for (int j = 0; j < ids.Length; j++)
        {
            //Solo se mostrarán cuatro amigos, ya que son los que en teoría se van a usar y no se pueden usar
            //mas de cuatro
            string name = names[j];
            // Uses the same 11-character cut as the placed labels, so PlayerNotPlacedYet compares
            // like with like.
            int size = 11;
            if(name.Length < 11)
            {
                size = name.Length;
            }
            //Se comprueba que el jugador no haya sido colocado ya
            if (PlayerNotPlacedYet(name.Substring(0, size)) && ids[j]!=PlayerPrefs.GetInt("playId"))
            {
                clone = NGUITools.AddChild(container, friend);
                //Se añaden el nombre del amigo
                clone.transform.FindChild("Label").GetComponent<UILabel>().text = name.Substring(0, size);
                //Se cambia su sitio según su número en la lista
                clone.transform.localPosition = new Vector3(0, -66 * (i + 1), 0);
                //Se añaden los datos de los amigos
                clone.AddComponent<Player>();
                clone.GetComponent<Player>().SetId(ids[j]);
                // The full name is stored, not the cut label text.
                clone.GetComponent<Player>().SetName(names[j]);
                i++;
            }
        }
    }

    //Se comprueba para los amigos clicados si el jugador ya ha sido añadido para no repetirlos
    private bool PlayerNotPlacedYet(string name)
    {
        for(int i = 0; i < playerContainer.transform.childCount; i++)
        {
            if (playerContainer.transform.GetChild(i).FindChild("Label").GetComponent<UILabel>().text.Equals(name))
            {
                return false;
            }
        }
        return true;
    }

    public void SetNameListLoaded(bool stat)
    {
        areNamesLoaded = stat;
    }

    public void SetIsShowing(bool stat)
    {
        isListShowwing = stat;
    }

    //Guardamos los amigos del jugador
    public void SetNamesAndIds(int[] id, string[] nam)
    {
        names = nam;
        ids = id;
    }

    //Actualizamos la lista cuando se escriba algo encima de ella
    void Update()
    {
        // Rebuilds only when the input text differs from the last one seen and the names are
        // marked loaded. Until then, names and ids may be unset.
        if (isListShowwing && areNamesLoaded && text != transform.FindChild("Nuevo Rodaje2(Clone)/Input").GetComponent<UIInput>().text)
        {
            //Bucle donde eliminamos la lista actual para crear una nueva con los datos actualizados
            GameObject container = GameObject.Find("UI UserMenu/Camera/Anchor/Panel/FiltroNombre/Posicionador/Amigos/Nuevo Rodaje2(Clone)/Friends");
            for (int j = 0; j < container.transform.GetChildCount(); j++)
            {
                // Destroy is deferred to the end of the frame, so the children stay in place and
                // indexing by j reaches all of them.
                Destroy(container.transform.GetChild(j).gameObject);
            }

            //Cogemos el texto introducido para comparar su similitud con las entradas de las partidas
            text = transform.FindChild("Nuevo Rodaje2(Clone)/Input").GetComponent<UIInput>().text;
            // Empty input leaves the list cleared.
            if (text != string.Empty)
            {
                // Both selectors must use the same matching and the same cap, so the ids and names
                // they return stay aligned.
                int[] aId = SelectPlayerIds(ids, names);
                string[] aName = SelectPlayerNames(ids, names);
                FillFriends(aId, aName);
            }
        }
    }

    //Selección de los ids a mostrar en la lista de amigos
    private int[] SelectPlayerIds(int[] id, string[] nam)
    {
        ArrayList aId = new ArrayList();
        //Lo pondremos en una arraylist facilitar el guardado de los datos
        int j = 0;      //para hacer un contador
	    for (int i=0;i< id.Length;i++)
	    {
            //si el texto esta dentro de la id del jugador añadirla al arrayList
		    if(nam[i].ToLower().Contains(text.ToLower()))
		    {
			    aId.Add(id[i]);
                j++;
		    }

            //En el tablón de mostramos como máximo cuatro juegos en búsqueda
            if(j == 4)
            {
                return aId.ToArray(typeof(int)) as int[];
            }
	    }

        //Se pasa el arraylist a vector
	    return aId.ToArray(typeof(int)) as int[];
    }

    //Mismo funcionamiento que el anterior, pero con los nombres
    private string[] SelectPlayerNames(int[] id, string[] nam)
    {
        //Se tiene que crear una arraylist porque no se sabe que tamaño que tendrá,
        //si se crea en base al id.length del principio
        //tendría todos los valores inicializados a null
        ArrayList aName = new ArrayList();
        int j = 0;
	    for (int i=0;i< id.Length;i++)
	    {
		    if(nam[i].ToLower().Contains(text.ToLower()))
		    {
			    aName.Add(nam[i]);
                j++;
		    }
            if (j == 4)
            {
                return aName.ToArray(typeof(string)) as string[];
            }
	    }
        //Se hace con el vector pequeño, ya que no sabiamos su tamaño
	    return aName.ToArray(typeof(string)) as string[];
    }
}
