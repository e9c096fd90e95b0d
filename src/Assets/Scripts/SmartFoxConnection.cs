/*
 * Keeps one persistent SmartFox client connection for the domino game. It routes every server
 * extension reply to the scene objects that show it. Start chooses between connecting straight to
 * the fixed server and first downloading and caching an XML config file; in that second case
 * OnConfigLoad makes the connection. A successful connection sends a login, and a successful login
 * sends a "reassign" request. Lost or failed connections start timed retry coroutines, and a
 * repeating check also restarts the retry loop. OnExtensionResponse switches on the command name
 * and, for most commands, also on the loaded scene; it reads and writes the shared Game components
 * on the "Main" and "Player" objects and the player id stored in PlayerPrefs. Push-notification
 * callbacks store the registration id and send it to the server.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Prime31;

using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;
using Sfs2X.Util;

using System;
using System.IO;


/// <summary>
/// Functions to connect with SmartFox
/// </summary>
public class SmartFoxConnection : MonoBehaviour
{
	// The init script to know when all objects are in their first position
	public InitializeGame init;
	
	// SmartFox object to manage connection
	private SmartFox sfs;
	
	// Object to instantiate
	private GameObject roundinfo;
	
    /// <summary>
    /// Name of the config file, used both as the download path under Constants.host and as the
    /// cached file name under persistentDataPath.
    /// </summary>
    private String FILE_NAME = "sfs-config.xml";
	/// <summary>
	/// Start overwrites this from IAMINQUADETRA, so this initial value never takes effect.
	/// </summary>
	private bool useConfigFile = true;
    // Allows you to specify whether SmartFox should try to reconnect
    // when a lost connection is detected.
    private const bool useReconnection = true;
	
	// Specifies the server port.
	private int serverPort = 9933;
	
    // A string representing the SmartFox zone name, as defined in
    // the config.xml file, ie. "BasicExamples"
    private string zoneName = "HollywoodDomino";

    // The username with which to login to the SmartFox server
    private string username = string.Empty;
	
	// You can change the server name
	private static string serverName = "domino-server.example";
	/// <summary>
	/// When true, Start connects directly to serverName and serverPort and skips the config
	/// download; when false, the config file supplies the host, port and zone.
	/// </summary>
	private bool IAMINQUADETRA = true;
	
	#region Unity Functions
	// Use this for initialization
	void Start ()
	{
		// Marks the game as not ready until OnConnection reports success and sets the flag back to
		// true.
		init.gameIsReady = false;
		//Getting objects to instantiate
		roundinfo = (GameObject)Resources.Load("PrevRound");
		
		// The two branches make useConfigFile the opposite of IAMINQUADETRA.
		if(IAMINQUADETRA){
			useConfigFile = false;
		}
		else{
			useConfigFile = true;
		}
		//Instantiating the smartFox object
		sfs = new SmartFox(useReconnection);
		// With thread-safe mode on, network events are queued and only dispatched when Update
		// calls ProcessEvents, so every listener below runs on Unity's main thread.
		sfs.ThreadSafeMode = true;
		// Keeps the game loop, and so ProcessEvents and the retry coroutines, running while the
		// application is in the background.
		Application.runInBackground = true;
		//Adding listeners to its functions;
		sfs.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
		// OnConnection and OnConnectionLost drive the reconnect logic; OnLogin and OnLoginError
		// handle the reply to the LoginRequest that OnConnection sends.
		sfs.AddEventListener(SFSEvent.CONNECTION, OnConnection);
        sfs.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
		sfs.AddEventListener(SFSEvent.LOGIN, OnLogin);
		sfs.AddEventListener(SFSEvent.LOGIN_ERROR, OnLoginError);
		
        // These two listeners matter only in config-file mode: OnConfigLoad performs the actual
        // Connect once LoadConfig succeeds.
        sfs.AddEventListener(SFSEvent.CONFIG_LOAD_FAILURE, OnConfigFail);
        sfs.AddEventListener(SFSEvent.CONFIG_LOAD_SUCCESS, OnConfigLoad);
		
		//Connecting to the server
		if(useConfigFile){
			// Download, cache, load the config, then connect via OnConfigLoad.
			StartCoroutine(CheckConfigFile());
		}
		else{
			// Direct mode: the zone stays at its field default, because OnConnection reads
			// sfs.Config only when useConfigFile is set.
			sfs.Connect(serverName, serverPort);
		}

		// The push-notification callbacks are subscribed once here; because the object survives
		// scene loads, they stay attached for the whole session.
		GoogleCloudMessagingManager.registrationSucceededEvent += registrationSucceededEvent;
		
		GoogleCloudMessagingManager.unregistrationFailedEvent += unregistrationFailedEvent;
		
		GoogleCloudMessagingManager.registrationFailedEvent += registrationFailedEvent;
		
		GoogleCloudMessagingManager.unregistrationSucceededEvent += unregistrationSucceededEvent;
		
		GoogleCloudMessagingManager.notificationReceivedEvent += notificationReceivedEvent;
	}
	
	/// <summary>
	/// Awake runs before Start, so sfs does not exist yet at this point.
	/// </summary>
	void Awake(){
		//Don't destroy this object
		DontDestroyOnLoad(this.transform.gameObject);
		// The first status check runs 60 seconds after Awake and then every 20 seconds. The delay
		// means Start has already created sfs before CheckConnectionStatus reads it.
		InvokeRepeating("CheckConnectionStatus", 60, 20);
	}
	
	/// <summary>
	/// Periodic safety net: if the client is not connected, it restarts the retry loop even if no
	/// CONNECTION_LOST event arrived.
	/// </summary>
	void CheckConnectionStatus(){
		if(!sfs.IsConnected){
			// StopCoroutine with a string only stops coroutines started with that same string.
			// Stopping first and then restarting keeps at most one ReconectUntilSuccess loop
			// alive.
			StopCoroutine("ReconectUntilSuccess");
			StartCoroutine("ReconectUntilSuccess");
		}
	}
	
	/// <summary>
	/// Public entry point for other scripts to reconnect. If init is unset (for example after a
	/// scene change), it finds the InitializeGame component on the "Cortina_dcha" object; that
	/// object must exist in the current scene.
	/// </summary>
	public void ReconnectToSmartFox(){
		if(init == null){
			init = GameObject.Find("Cortina_dcha").GetComponent<InitializeGame>();
		}
		// Sets the ready flag before connecting. A failed attempt lowers it again in OnConnection.
		init.gameIsReady = true;
		sfs.Connect(serverName, serverPort);
	}
	
	/// <summary>
	/// Fetches the remote config and compares its SmartFoxConfig/version value with the cached copy
	/// in persistentDataPath. It overwrites the cache only when the remote number is higher, or
	/// when no cache exists, and then loads the cached file. Example: remote 1.3 and local 1.2
	/// gives an overwrite; remote 1.2 and local 1.2 keeps the local file.
	/// </summary>
	IEnumerator CheckConfigFile(){
		string fileName = Application.persistentDataPath + "/" + FILE_NAME;
		WWW www = new WWW(Constants.host+FILE_NAME);
        
		yield return www;
		
		if(File.Exists(fileName)){
			//Check versions number and if server version is bigger update files
			XMLParser parser = new XMLParser();
			Hashtable xmlNode = (parser.Parse(www.text) as Hashtable);
			// Walks the parsed hashtable: first SmartFoxConfig node, then its first version node,
			// then that node's text value.
			object online_version = ((((xmlNode["SmartFoxConfig"] as XMLNodeList)[0] as XMLNode)["version"] as XMLNodeList)[0] as XMLNode)["_text"];
			
			
			// The version is compared as a float, so "1.10" parses as 1.1 and counts as lower than
			// "1.2".
			float f_on_v = float.Parse((string)online_version);
			
			string offline_fileContents = File.ReadAllText(fileName);
			Debug.Log("algo lee: "+offline_fileContents);
			XMLParser parser2 = new XMLParser();
			Hashtable xmlNode2 = (parser2.Parse(offline_fileContents) as Hashtable);
			// Same lookup as for the online file, applied to the cached file's contents.
			object offline_version = ((((xmlNode2["SmartFoxConfig"] as XMLNodeList)[0] as XMLNode)["version"] as XMLNodeList)[0] as XMLNode)["_text"];
			
			float f_off_v = float.Parse((string)offline_version);
			
			Debug.Log(f_on_v + " --- " + f_off_v);
			if( f_on_v > f_off_v ){
				 // Writes the raw downloaded bytes rather than the parsed text, so the cached file
				 // is an exact copy of the remote one.
				 File.WriteAllBytes(fileName, www.bytes);
			}
		}else{
			File.WriteAllBytes(fileName, www.bytes);
		}
			
		// Loads the cached file whether it was just rewritten or not; success fires
		// CONFIG_LOAD_SUCCESS, which leads to OnConfigLoad.
		sfs.LoadConfig(fileName, false);
		yield return true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// As we are using threadSafeMode we need to call ProcessEvents every frame
		// to process all network events that come from the socket. When ProcessEvents
		// is called events are dispatched using Unity's main thread and so it provides seamless
		// thread safety. Needs to be called in the Update.
		sfs.ProcessEvents();
	}
	
	/// <summary>
	/// Handles the result of every Connect call. Success sends the login; failure schedules one
	/// more attempt after 5 seconds through WaitAndReconnect.
	/// </summary>
	void OnConnection(BaseEvent e)
	{
		// A debug statement showing that the server is connected
		if((bool)e.Params["success"]){
			// Output a trace to the debug window
			Debug.Log("Successfully Connected");
			// init can be null after a scene change, because it is a scene object reference held
			// by a persistent component.
			if(init != null){
				init.gameIsReady = true;
			}
			// Once we are connected, read the zone name from the XML file.
			if(useConfigFile){
				// In config mode the zone comes from the loaded config and replaces the field
				// default.
				zoneName = sfs.Config.Zone;
			}
			// We make our login request. We shouldn't use blank string but something like null if the user didn't specified a username.
			sfs.Send( new LoginRequest(username, string.Empty, zoneName));
			
			// Reloading userMenu when it is already the current scene refreshes its data after a
			// reconnect.
			if(Application.loadedLevelName.Equals("userMenu"))
				Application.LoadLevel("userMenu");
		}
		else{
			if(init != null){
				init.gameIsReady = false;
			}
			// A single delayed retry; if that attempt also fails, this same branch schedules
			// another.
			StartCoroutine("WaitAndReconnect");
		}
	}
	
	/// <summary>
	/// Also fires when the application exits and disconnects. It restarts the retry loop the same
	/// way CheckConnectionStatus does.
	/// </summary>
	void OnConnectionLost(BaseEvent e)
	{
		// A debug statement showing that the connection was lost. This may as well be called as a result
        // of application exiting because it internally handles disconnection.
        Debug.Log("********************************************************************************************************* *******Connection Lost");
		// Stop-then-start keeps a single retry loop, even when this event and the periodic check
		// both trigger.
		StopCoroutine("ReconectUntilSuccess");
		StartCoroutine("ReconectUntilSuccess");
	}
	
	/// <summary>
	/// Calls Connect every 5 seconds until IsConnected becomes true; each attempt that connects
	/// also goes through OnConnection, which logs in again.
	/// </summary>
	IEnumerator ReconectUntilSuccess(){
		Debug.Log("*******************************************************************************************************************Entro");
		while(!sfs.IsConnected){
			Debug.Log("*******************************************************************************************************************Intento de reconectar");
			sfs.Connect(serverName, serverPort);
			yield return new WaitForSeconds(5f);
		}
	}
	
	/// <summary>
	/// Disconnects explicitly on quit, but only when a connection is open.
	/// </summary>
	void OnApplicationQuit()
	{
		if (sfs.IsConnected)
			sfs.Disconnect();
	}
	
	/// <summary>
	/// Runs after each successful login, including logins after a reconnect.
	/// </summary>
	void OnLogin(BaseEvent e)
	{
        // We can also retrieve more details of this login if we want to known the account details.
        // The data structures involved here are ISFSObject and SFSArray. They are used as data containers
        // in our code and the API is also provided with overloads that take these structures rather than C# arrays.
		Debug.Log("Logged in");
		// Only a device that has already signed in (playId saved by the checkpass handler)
		// re-sends its user id and saved push data, so the server links this new session to that
		// user.
		if(PlayerPrefs.HasKey("playId")){			
			//Alguna poosible perdida de inicializar con el id
			ISFSObject avanzarDatos = new SFSObject();
			// PlayerPrefs.GetInt and GetString return defaults when a key is absent, so pushnot
			// and pushdev may be empty or zero if push registration never succeeded.
			avanzarDatos.PutInt("idUsuario", PlayerPrefs.GetInt("playId"));
			avanzarDatos.PutUtfString("pushnot", PlayerPrefs.GetString("pushId"));
			avanzarDatos.PutInt("pushdev", PlayerPrefs.GetInt("pushDev"));
			//Enviar a servidor nuevo device para todo
			GameObject.Find("SFSConnection").GetComponent<SmartFoxConnection>().getSmartFox().Send(new ExtensionRequest("reassign",avanzarDatos));
		}
	}
	
	/// <summary>
	/// Only logs; no retry or scene change follows a rejected login.
	/// </summary>
	void OnLoginError(BaseEvent e)
	{
        // Logs the error code and message sent by the server.
		Debug.Log("Login error (" + e.Params["errorCode"] + "): " + e.Params["errorMessage"]);
	}
	
	/// <summary>
	/// After a config failure no Connect is made from this path, so only the periodic
	/// CheckConnectionStatus retry, using serverName and serverPort, can still connect.
	/// </summary>
	void OnConfigFail(BaseEvent e)
	{
		Debug.Log("Failure to load config");
	}
	
	void OnConfigLoad(BaseEvent e)
	{
		Debug.Log("Success to load config");
		// Uses the host and port from the loaded config file instead of the serverName and
		// serverPort fields.
		sfs.Connect(sfs.Config.Host, sfs.Config.Port);
	}
	
	//Listener where SmartFox receives all the data from the server
	void OnExtensionResponse(BaseEvent e)
	{
		//Coger el mensaje y los parametros
		string cmd = (string)e.Params["cmd"];
		// Every extension reply is dispatched from here by its "cmd" string through a single
		// if/else chain; at most one branch runs per message. Most branches first check
		// Application.loadedLevelName, because the GameObject.Find paths they use exist only in
		// that scene.
		ISFSObject dataObj = (SFSObject)e.Params["params"];
		//Executar cada mensaje de una manera diferente
		
		//Tienen que estar organizados por el lado que vienen en codigo (setEmailExist...)
		//Misc
		if(cmd.Equals("loadnew")){
			// Sent for a player with no saved game: go to the user menu.
			Application.LoadLevel("userMenu");	
		}
		//MenuPrincipal
		else if(cmd.Equals("loadold")){
			// Rebuilds a saved game on the board. The server sends parallel per-player and
			// per-line arrays, and each line's tiles come under its own key.
			int fichaCentral = dataObj.GetInt("fichaCentral");
			string[] playerNames = dataObj.GetUtfStringArray("playerNames");
			string[] messageDisplay = dataObj.GetUtfStringArray("messageDisplay");
			int[] plaTiles = dataObj.GetIntArray("plaTiles");
			float[] lineAng = dataObj.GetFloatArray("lineAng");
			int[] lineCont = dataObj.GetIntArray("lineCont");
			int[] lineLast = dataObj.GetIntArray("lineLast");
			int[] lineOwners = dataObj.GetIntArray("lineOwners");
			bool[] lineStat = dataObj.GetBoolArray("lineStat");
			ArrayList lineTiles = new ArrayList();
			// One tile array per board line, keyed by line index. Example: 4 entries in lineAng
			// means the keys lineTiles0 to lineTiles3 are read, in that order.
			for(int i = 0;i < lineAng.Length; i++){
				lineTiles.Add(dataObj.GetIntArray("lineTiles"+i));
			}
			int[] lastTile = dataObj.GetIntArray("lastTile");
			int[] icon = dataObj.GetIntArray("icon");
			int[] tilecont = dataObj.GetIntArray("tileCont");
			bool[] turn = dataObj.GetBoolArray("turn");
			bool[] open = dataObj.GetBoolArray("open");
			bool[] mandatory = dataObj.GetBoolArray("mandatory");
			int[] pointsPla = dataObj.GetIntArray("playerPoints");
			int movNum = dataObj.GetInt("movNum");
			int firstDisplay = dataObj.GetInt("displayFirstMess");
			
			// The move counter is restored first, so later reload messages compare their movNum
			// against the same count as the server.
			GameObject.Find("Main").GetComponent<Game>().SetMoveNum(movNum);
			
			GameObject.Find("UI GameMenu/Camera/Anchor/PrefabMenuInformacion").GetComponent<ShowGameInfo>().EnableUserInformation(lastTile, turn, icon, tilecont, open, playerNames, mandatory, true);
			TilesDrawer tiledraw = GameObject.Find("Main").GetComponent<TilesDrawer>();
			
			UpdateHistorial(messageDisplay);
			GameObject.Find("Main").GetComponent<Game>().setRoundFirstDisplay(firstDisplay);
			// Board drawing runs as a coroutine on the TilesDrawer component, so it continues
			// across frames after this handler returns.
			tiledraw.StartCoroutine(tiledraw.LoadGame(fichaCentral, plaTiles, lineAng, lineCont, lineLast, lineTiles, lineOwners, lineStat));
		}
		else if(cmd.Equals("loadgames")){
			// Parallel arrays where index i describes the same game in each array; the panel
			// receives them together to build the list.
			int[] idp = dataObj.GetIntArray("idspartidas");
			string[] names = dataObj.GetUtfStringArray("namespartidas");
			int[] rondas = dataObj.GetIntArray("roundspartidas");
			int[] fichas = dataObj.GetIntArray("remtilespartidas");
			string[] dates = dataObj.GetUtfStringArray("datespartidas");
			int[] turnos = dataObj.GetIntArray("turnspartidas");
			//Coger la nueva lista de valores y quitar los campos anteriores de cada uno de ellos
			int[] tipos = dataObj.GetIntArray("typespartidas");
			int[] maxPla = dataObj.GetIntArray("numplayers");
			int[] states = dataObj.GetIntArray("statespartidas");
			int[] levels = dataObj.GetIntArray("levels");
			int[] maxrounds = dataObj.GetIntArray("roundmaxpartidas");
			
			GameObject.Find("UI UserMenu/Camera/Anchor/Panel").GetComponent<LoadUsersGames>().CreateGameInScreen(names, idp, rondas, fichas, dates, turnos, tipos, maxPla, levels, maxrounds, states);
		}
		//MenuJuego
		else if(cmd.Equals("savemov")){
			// A move confirmation is ignored outside the game scene. In that case the local move
			// counter is not advanced either.
			if(Application.loadedLevelName.Equals("game")){
				// Each confirmed move advances the local counter, which reload type 1 later
				// compares with the server's movNum.
				GameObject.Find("Main").GetComponent<Game>().AddMoveNum();
				int turn = dataObj.GetInt("turn");
				// Both Game components, on "Player" and on "Main", hold a turn value and are kept
				// equal.
				GameObject.Find("Player").GetComponent<Game>().SetTurn(turn);
				GameObject.Find("Main").GetComponent<Game>().SetTurn(turn);
				int[] lastTile = dataObj.GetIntArray("lastTile");
				int[] icon = dataObj.GetIntArray("icon");
				int[] tileCont = dataObj.GetIntArray("tileCont");
				bool[] turns = dataObj.GetBoolArray("turns");
				bool[] open = dataObj.GetBoolArray("open");
				bool[] mandatory = dataObj.GetBoolArray("mandatory");
				string[] playerNames = dataObj.GetUtfStringArray("playerNames");
				string[] messageDisplay = dataObj.GetUtfStringArray("messageDisplay");
				UpdateHistorial(messageDisplay);
				//Si la partida no ha terminado, comprobar si estoy yo y resaltar a los demas
				if(!isGameOver(tileCont)){
					if(turn != PlayerPrefs.GetInt("playId")){
						GameObject.Find("UI GameMenu/Camera/Anchor").transform.FindChild("PrefabMenuInformacion").GetComponent<ShowGameInfo>().EnableUserInformation(lastTile, turns, icon, tileCont, open, playerNames, mandatory, false);
					}
					else{
						GameObject.Find("UI GameMenu/Camera/Anchor").transform.FindChild("PrefabMenuInformacion").GetComponent<ShowGameInfo>().EnableUserInformation(lastTile, turns, icon, tileCont, open, playerNames, mandatory, false);
					}
				}
			}
		}
		else if(cmd.Equals("gettile")){
			// A tile id of 0 means no tile was drawn, so nothing is added and no history is
			// updated.
			int tileId = dataObj.GetInt("ficha");
			bool forced = dataObj.GetBool("forced");
			if(tileId != 0){
				//Meterla
				GameObject.Find("Main").GetComponent<TilesDrawer>().AddTileToPlayerHand(tileId);
				string[] messageDisplay = dataObj.GetUtfStringArray("messageDisplay");
				UpdateHistorial(messageDisplay);
			}
			// When forced is set, the client answers at once with a pass move for the current game
			// (tile 0, row 0) through the same "savemov" command.
			if(forced){
				//Mandarlo
				ISFSObject objvolver = new SFSObject();
				objvolver.PutInt("partida", GameObject.Find("Main").GetComponent<Game>().GetId());
				objvolver.PutInt("usuario", PlayerPrefs.GetInt("playId"));
				objvolver.PutInt("tipo", (int)Constants.SkipType.pass);
				objvolver.PutInt("ficha", 0);
				objvolver.PutInt("fila", 0);
				GameObject.Find("SFSConnection").GetComponent<SmartFoxConnection>().getSmartFox().Send(new ExtensionRequest("savemov", objvolver));
			}
		}
		else if(cmd.Equals("loadplayers")){
			// The server replies with whether every player is ready; this picks the game scene or
			// the waiting room.
			bool ready = dataObj.GetBool("ready");
			bool drawed = dataObj.GetBool("drawed");
			bool blockbuster = dataObj.GetBool("blockbuster");
			//Si todos ready abrir la partida
			if(ready){
				int[] idsPlayers = dataObj.GetIntArray("idsjugadores");
				// Always fills 8 player slots, numbered from 1. Example: 3 ids fill slots 1 to 3,
				// and slots 4 to 8 get 0.
				for(int i = 0; i < 8; i++){
					if((i+1) <= idsPlayers.Length){
						GameObject.Find("Player").GetComponent<Game>().setPlayerId(i+1, idsPlayers[i]);
					}
					else{
						GameObject.Find("Player").GetComponent<Game>().setPlayerId(i+1, 0);
					}
				}
				GameObject.Find("Player").GetComponent<Game>().setDrawed(drawed);
				GameObject.Find("Player").GetComponent<Game>().setBlockBusterOpen(blockbuster);
				// The drawed and blockbuster flags are stored on "Player" before the scene load,
				// because that object carries them into the game scene.
				Application.LoadLevel("game");
				//Sino abrir la sala de espera y iniciar el intervalo de comprobacion
			}
			else{
				Application.LoadLevel("waitingroom");
			}
		}
		//GameSettings
		else if(cmd.Equals("friendlist")){
			//Recoger la lista de amigos y añadirla al widget para poderlos buscar
			if(Application.loadedLevelName == "GameSettings"){
				// The same friend data goes to a different widget depending on whether the
				// settings screen or the user menu is showing.
				string[] names = dataObj.GetUtfStringArray("friendsnames");
				int[] ids = dataObj.GetIntArray("friendsids");
				GameObject.Find("UI GameSettings/Camera/Anchor/Panel/Fondo/Nuevo Estudio/Mas Rodajes").GetComponent<OnMasRodajesClick>().SetNamesAndIds(ids, names);
				GameObject.Find("UI GameSettings/Camera/Anchor/Panel/Fondo/Nuevo Estudio/Mas Rodajes").GetComponent<OnMasRodajesClick>().SetNameListLoaded(true);
			}
			else if(Application.loadedLevelName == "userMenu"){
				string[] names = dataObj.GetUtfStringArray("friendsnames");
				int[] ids = dataObj.GetIntArray("friendsids");
				GameObject.Find("UI UserMenu/Camera/Anchor/Panel/FiltroNombre/Posicionador/Amigos").GetComponent<OnTablonClick>().SetNamesAndIds(ids, names);
				GameObject.Find("UI UserMenu/Camera/Anchor/Panel/FiltroNombre/Posicionador/Amigos").GetComponent<OnTablonClick>().SetNameListLoaded(true);
			}
		}
		//Java send notification
		else if(cmd.Equals("notificacion")){
			string message = dataObj.GetUtfString("message");
		}
		else if(cmd.Equals("sendmail")){
			// resp == 1 shows the mail-sent text; any other value shows the mail error text.
			// Either popup appears only on the signin screen.
			int resp = dataObj.GetInt("resp");
			if(resp == 1){
				if(Application.loadedLevelName == "signin"){
					// Removes an existing popup under the notification holder before adding a new
					// one, so only one message shows there.
					if (GameObject.Find("UI Intro/Camera/Anchor/Panel/PrefabVentanaNotificacion").transform.childCount > 0){
						GameObject.Destroy(GameObject.Find("UI Intro/Camera/Anchor/Panel/PrefabVentanaNotificacion").transform.GetChild(0).gameObject);
					}
					
					GameObject msg = NGUITools.AddChild(GameObject.Find("UI Intro/Camera/Anchor/Panel/PrefabVentanaNotificacion"),(GameObject) Resources.Load("PopUpMessage"));
					msg.GetComponent<PopUpConfiguration>().ShowPopUp(0,Language.Get("HD_WARN_MAIL"),string.Empty);
				}
			}
			else{
				if(Application.loadedLevelName == "signin"){
					if (GameObject.Find("UI Intro/Camera/Anchor/Panel/PrefabVentanaNotificacion").transform.childCount > 0){
						GameObject.Destroy(GameObject.Find("UI Intro/Camera/Anchor/Panel/PrefabVentanaNotificacion").transform.GetChild(0).gameObject);
					}
					
					GameObject msg = NGUITools.AddChild(GameObject.Find("UI Intro/Camera/Anchor/Panel/PrefabVentanaNotificacion"),(GameObject) Resources.Load("PopUpMessage"));
					msg.GetComponent<PopUpConfiguration>().ShowPopUp(0,Language.Get("HD_WARN_MAIL_ERR"),string.Empty);
				}
			}
		}
		else if(cmd.Equals("forgetpass")){
			// Result of a password reminder request; only logged.
			int resp = dataObj.GetInt("resp");
			if(resp == 1){
				Debug.Log("El mail ha sido correctamente enviado");
			}
			else{
				Debug.Log("El mail ha fallado");
			}
		}
		else if(cmd.Equals("checkpass")){
			// Reply to a sign-in attempt: resp 1 means the credentials were accepted.
			int resp = dataObj.GetInt("resp");
			int id = dataObj.GetInt("id");
			string name = dataObj.GetUtfString("name");
			// The five notification and sound settings get default values only the first time,
			// when none have been saved.
			if(!PlayerPrefs.HasKey("cnfgNotifi")){
				PlayerPrefs.SetInt("cnfgNotifi",1);
				PlayerPrefs.SetInt("cnfgNotifiSon",1);
				PlayerPrefs.SetInt("cnfgNotifiVib",1);
				PlayerPrefs.SetInt("cnfgNotifiLum", 1);
				PlayerPrefs.SetInt("cnfgSonido",1);
			}
			
			if(resp == 1){
				PlayerPrefs.SetInt("playId", id);
				// The device identifier is an MD5 hash of the player id, the device's unique
				// identifier and a fixed suffix, joined as one string.
				PlayerPrefs.SetString("deviceIdentifier",MD5Test.Md5Sum(PlayerPrefs.GetInt("playId") + SystemInfo.deviceUniqueIdentifier + "DEVICE_ID_SALT_PLACEHOLDER"));
				PlayerPrefs.SetString("playName", name);
				// Starts push registration. On success, registrationSucceededEvent saves pushId
				// and sends it with "registerpush".
				GoogleCloudMessaging.register(Constants.GCM_send_id);
				ISFSObject avanzarDatos = new SFSObject();
				avanzarDatos.PutInt("idUsuario", PlayerPrefs.GetInt("playId"));
				// Tells the server this user is now on this device, the same "reassign" request
				// OnLogin sends after reconnecting.
				GameObject.Find("SFSConnection").GetComponent<SmartFoxConnection>().getSmartFox().Send(new ExtensionRequest("reassign",avanzarDatos));
				Application.LoadLevel("userMenu");
			}
			else{
				if(Application.loadedLevelName == "signin"){
					if (GameObject.Find("UI Intro/Camera/Anchor/Panel/PrefabVentanaNotificacion").transform.childCount > 0){
						GameObject.Destroy(GameObject.Find("UI Intro/Camera/Anchor/Panel/PrefabVentanaNotificacion").transform.GetChild(0).gameObject);
					}
					
					GameObject msg = NGUITools.AddChild(GameObject.Find("UI Intro/Camera/Anchor/Panel/PrefabVentanaNotificacion"),(GameObject) Resources.Load("PopUpMessage"));
					msg.GetComponent<PopUpConfiguration>().ShowPopUp(1,Language.Get("HD_WARN_PASS"),string.Empty);
				}
			}
		}
		else if(cmd.Equals("roundend")){
			// "end" selects the panel mode in LoadRoundInformation (1 marks the game as over), and
			// 0 here also triggers the pass-round request.
			int roundEnd = dataObj.GetInt("end");
			int idPartida = dataObj.GetInt("idgame");
			int[] endPoints = dataObj.GetIntArray("puntos");
			int winner = dataObj.GetInt("winnerid");
			
			// The round is read from "Main", incremented, and copied to "Player", so the two stay
			// equal.
			GameObject.Find("Main").GetComponent<Game>().SetRound(GameObject.Find("Main").GetComponent<Game>().GetRound() + 1);
			GameObject.Find("Player").GetComponent<Game>().SetRound(GameObject.Find("Main").GetComponent<Game>().GetRound());
			GameObject.Find("Display").transform.FindChild("Small").gameObject.SetActive(false);
			
			// Removes any open notification window so it does not cover the round result panel.
			Destroy(GameObject.Find("PrefabVentanaNotificacion"));
			//Mostrar la informacion de la rocola
			LoadRoundInformation(roundEnd);
			// Only when the game continues: the round winner gets the turn, and the client sends
			// "passround" with the final points.
			if(roundEnd == 0){
				//Establecer como ganador de la ronda
				GameObject.Find("Player").GetComponent<Game>().SetTurn(winner);
				ISFSObject passroundobject = new SFSObject();
				passroundobject.PutInt("partida", idPartida);
				passroundobject.PutIntArray("points", endPoints);
				GameObject.Find("SFSConnection").GetComponent<SmartFoxConnection>().getSmartFox().Send(new ExtensionRequest("passround",passroundobject));
			}
		}
		else if(cmd.Equals("passround")){
			// Reply to "passround": hides both history displays and the info menu.
			GameObject.Find("Display").transform.FindChild("Large").gameObject.SetActive(false);
			GameObject.Find("Display").transform.FindChild("Small").gameObject.SetActive(false);
		
			GameObject.Find("UI GameMenu/Camera/Anchor").transform.FindChild("PrefabMenuInformacion").gameObject.SetActive(false);
		}
		//Wainting room needed
		else if(cmd.Equals("loadwaitingroom")){
			// Fills the waiting room panel; playerlist, playerstatus and iconList are passed as
			// parallel per-player arrays.
			string gameName = dataObj.GetUtfString("gamename");
			string playerName = dataObj.GetUtfString("playername");
			int userIcon = dataObj.GetInt("usericon");
			int[] iconList = dataObj.GetIntArray("icons");
			bool status = dataObj.GetBool("status");
			string[] playerlist = dataObj.GetUtfStringArray("playerlist");
			bool[] playerstatus = dataObj.GetBoolArray("playerstatus");
			int rounds = dataObj.GetInt("rounds");
			//Cargar la info y iniciar la espera de la sala
			GameObject.Find("UI Waiting/Camera/Anchor/Panel").GetComponent<OnLoadInfo>().setInformation(gameName, playerName, status, userIcon, playerlist, playerstatus, iconList, rounds);
		}
		//Waiting Room and invitations needed
		else if(cmd.Equals("answerwaitingroom")){
			// Same handling as "giveup": success returns to the user menu, failure is only logged.
			int resp = dataObj.GetInt("resp");
			if(resp == 1){
				Debug.Log("La respuesta ha sido correctamente enviado");
				Application.LoadLevel("userMenu");
			}
			else{
				Debug.Log("La respuesta ha fallado");
			}
		}
		//Giveup not needed
		else if(cmd.Equals("giveup")){
			int resp = dataObj.GetInt("resp");
			if(resp == 1){
				Debug.Log("La respuesta ha sido correctamente enviado");
				Application.LoadLevel("userMenu");
			}
			else{
				Debug.Log("La respuesta ha fallado");
			}
		}
		//Reload game in case of turn change of unknown of events
		else if(cmd.Equals("reload")){		
			// 1 - Partida (reload only in game)
			// 2 - Waitingroom (reload only in waiting room)
			// 0 - Usermenu (reload only user menu)
			// 3 - Giveup partida (Usermenu partidas ahora)
			// 4 - Fin partida, hay que ir al pasar ronda y recargar las partidas
			// 5 - Write mensaje in first message type and send to player in second message type
			int type = dataObj.GetInt("type");
			//Id de la parida a la que corresponde
			int idpartida = dataObj.GetInt("partida");
			//Reload game
			if(type == 1){
				// Incremental game update: applies the move only when the local and server move
				// counts match, and otherwise resyncs the whole board.
				if(Application.loadedLevelName == "game"){
					//Mirar si se carga en esta mesa
					if(idpartida == GameObject.Find("Main").GetComponent<Game>().GetId()){
						// The local counter is advanced before the comparison. Example: local 7
						// becomes 8; a server movNum of 8 applies the move, while 9 (a missed
						// message) triggers the resync branch.
						GameObject.Find("Main").GetComponent<Game>().AddMoveNum();
						int movNum = dataObj.GetInt("movNum");
						if(movNum == GameObject.Find("Main").GetComponent<Game>().GetMoveNum()){
							//Sonar campana
							int serverturn = dataObj.GetInt("turn");
							// Read from "Main" before its turn is overwritten below, so otherturn
							// is the player who just moved.
							int otherturn = GameObject.Find("Main").GetComponent<Game>().GetTurn();
							bool playnotif = true;
							// If "Player" already shows the server's turn, nothing changed; this
							// suppresses re-highlighting the info panel.
							if(GameObject.Find("Player").GetComponent<Game>().GetTurn() == serverturn){
								playnotif = false;
							}
							GameObject.Find("Player").GetComponent<Game>().SetTurn(serverturn);
							GameObject.Find("Main").GetComponent<Game>().SetTurn(serverturn);
							int[] lastTile = dataObj.GetIntArray("lastTile");
							int[] icon = dataObj.GetIntArray("icon");
							int[] tilecont = dataObj.GetIntArray("tileCont");
							bool[] turnsCont = dataObj.GetBoolArray("turns");
							bool[] open = dataObj.GetBoolArray("open");
							bool[] mandatory = dataObj.GetBoolArray("mandatory");
							
							string[] playerNames = dataObj.GetUtfStringArray("playerNames");
							
							
							// The move type decides how row openness changes: 2 places a tile on a
							// row, and a pass can reopen rows.
							int typeMov = dataObj.GetInt("tipo");
							int ficha = dataObj.GetInt("ficha");
							
							TilesDrawer tileDraw = GameObject.Find("Main").GetComponent<TilesDrawer>();

							
							string[] messageDisplay = dataObj.GetUtfStringArray("messageDisplay");
							UpdateHistorial(messageDisplay);
							//Segun el tipo de movimiento realizar un peloton de acciones que modifiquen la lista de fichas disponibles
							if(typeMov == 2){
								//Añadir la ficha a la fila indicada
								Fila row = GameObject.Find("UI Board/Camera/Anchor/ContenedorTablero/Tablero/ContainerFilas/Fila"+dataObj.GetInt("fila")).GetComponent<Fila>();
								// The tile is animated onto row "Fila" plus the server's row
								// number. Afterwards, the rows owned by the player who moved are
								// closed if the tile went onto their own row.
								tileDraw.StartCoroutine(tileDraw.AddTileToLine(ficha, row, "Tablero", false, false));
								if(row.owner == otherturn){
									CloseOwnedLines(otherturn);
								}
								// Rows tagged "locura" are cleared after any tile placement: their
								// open and mandatory flags are reset and the tag removed, so they
								// no longer match this search.
								GameObject[] forcedEvents = GameObject.FindGameObjectsWithTag("locura");

								foreach(GameObject go in forcedEvents){
									go.GetComponent<Fila>().open = false;
									go.GetComponent<Fila>().mandatory = false;
									go.tag = "Untagged";
								}
							}
							else if(typeMov == (int)Constants.SkipType.pass){
								int doubcont = dataObj.GetInt("doubCont");
								bool setdoubleopen = dataObj.GetBool("setdoubleopen");
								// After a pass, the passing player's rows reopen when the server
								// reports no pending doubles (doubCont 0) or explicitly asks for
								// it.
								if(doubcont == 0 || setdoubleopen){
									OpenOwnedLines(otherturn);
								}
							}
							//Redibujar las casillas
							tileDraw.RedrawDisponibility();
							//Mostrar los datos de la pestaña segun si es mi turno o no
							if(!isGameOver(tilecont)){
								// Only a real turn change to this device's player hides the old
								// panel and shows it in the highlighted mode (last argument true).
								if(playnotif && PlayerPrefs.GetInt("playId") == serverturn){
									GameObject.Find("UI GameMenu/Camera/Anchor").transform.FindChild("PrefabMenuInformacion").GetComponent<ShowGameInfo>().HideAllInformation();
									GameObject.Find("UI GameMenu/Camera/Anchor").transform.FindChild("PrefabMenuInformacion").GetComponent<ShowGameInfo>().EnableUserInformation(lastTile, turnsCont, icon, tilecont, open, playerNames, mandatory, true);
								}
								else{
									GameObject.Find("UI GameMenu/Camera/Anchor").transform.FindChild("PrefabMenuInformacion").GetComponent<ShowGameInfo>().EnableUserInformation(lastTile, turnsCont, icon, tilecont, open, playerNames, mandatory, false);
								}
							}
							//Comprobar si el turno es mio y activar el boton de pasar por si acaso
							if(serverturn == PlayerPrefs.GetInt("playId")){
								// Switches the lower tab's first button to mode 2 whenever the
								// server gives this player the turn.
								GameObject.Find("UI GameMenu/Camera/Anchor/Pestagnas/Pestagna_inferior/1stButton").GetComponent<ButtonManager>().ChangeButton(2);
							}
						}
						else{
							//Coger el turno y devolver las fichas
							int otherturn = dataObj.GetInt("turn");
							// Only the "Player" turn is set here; DevolverLasFichas then clears
							// the tiles and asks the server for the full game state again.
							GameObject.Find("Player").GetComponent<Game>().SetTurn(otherturn);
							StartCoroutine("DevolverLasFichas", idpartida);
						}
					}
				}
				else if(Application.loadedLevelName == "userMenu"){
					// In the user menu, any game change reloads the scene to refresh the game
					// list.
					Application.LoadLevel("userMenu");
				}
			}
			//Reload user menu
			else if(type == 0){
				if(Application.loadedLevelName == "userMenu"){
					Application.LoadLevel("userMenu");
				}
			}
			else if(type == 2){
				if(Application.loadedLevelName == "userMenu"){
					Application.LoadLevel("userMenu");
				}
				else if(Application.loadedLevelName == "waitingroom" && GameObject.Find("Player").GetComponent<Game>().GetId() == idpartida){
					ISFSObject obj = new SFSObject();
					obj.PutInt("partida", idpartida);
					GameObject.Find("SFSConnection").GetComponent<SmartFoxConnection>().getSmartFox().Send(new ExtensionRequest("loadplayers", obj));
				}
			}
			else if(type == 3){
				if(Application.loadedLevelName == "userMenu" || Application.loadedLevelName == "chat"){
					Application.LoadLevel("userMenu");
				}
				else if(Application.loadedLevelName == "game" && idpartida == GameObject.Find("Main").GetComponent<Game>().GetId()){
					// Someone gave up in the open game: the tiles are removed, then the user menu
					// loads.
					StartCoroutine("DevolverLasFichasTrasGiveUp");
				}
			}
			//Reload game because of end round
			else if(type == 4){
				int idgame = dataObj.GetInt("partida");
				int newround = dataObj.GetInt("round");
				int roundEnd = dataObj.GetInt("end");
				int maxround = dataObj.GetInt("maxround");
				int winner = dataObj.GetInt("winnerid");
				if(Application.loadedLevelName == "game" && idgame == GameObject.Find("Player").GetComponent<Game>().GetId()){
					// The server's round number plus one becomes the current round on both Game
					// components.
					GameObject.Find("Main").GetComponent<Game>().SetRound(newround+1);
					GameObject.Find("Player").GetComponent<Game>().SetRound(newround+1);
					LoadRoundInformation(roundEnd);
					GameObject.Find("Player").GetComponent<Game>().SetTurn(winner);
					GameObject.Find("Display").transform.FindChild("Large").gameObject.SetActive(false);
					GameObject.Find("Display").transform.FindChild("Small").gameObject.SetActive(false);
					
					// Clears the notification popup and info menu so only the round panel from
					// LoadRoundInformation shows.
					Destroy(GameObject.Find("PrefabVentanaNotificacion"));
					GameObject.Find("UI GameMenu/Camera/Anchor").transform.FindChild("PrefabMenuInformacion").gameObject.SetActive(false);
				}
			}
			else if(type == 5){
				// A chat message is shown directly when the chat of the same game is open.
				if(Application.loadedLevelName == "chat"){
					if(idpartida == GameObject.Find("Player").GetComponent<Game>().GetId()){
						string message = dataObj.GetUtfString("message");
						string username = dataObj.GetUtfString("usrname");
						GameObject.Find("UI Chat/Camera/Anchor/Panel/Chat/Posicionador/Input").GetComponent<OnChatLoad>().AddMessageFromOthers(message, username);
					}
				}
				else if(Application.loadedLevelName == "game" && idpartida == GameObject.Find("Main").GetComponent<Game>().GetId()){
					if(!GameObject.Find("ButtonChat").transform.FindChild("Notifications").gameObject.activeSelf){
						GameObject.Find("ButtonChat").transform.FindChild("Notifications").gameObject.SetActive(true);
					}
					// Increments the unread badge by parsing its label text. Example: "2" becomes
					// "3". The label must already hold a number for int.Parse to succeed.
					GameObject.Find("ButtonChat").transform.FindChild("Notifications").GetComponent<UILabel>().text = "" + (int.Parse(GameObject.Find("ButtonChat").transform.FindChild("Notifications").GetComponent<UILabel>().text) + 1);
				}
			}
			else if(type == 6){
				if(Application.loadedLevelName == "game" && idpartida == GameObject.Find("Main").GetComponent<Game>().GetId()){
					string message = dataObj.GetUtfString("message");
					// While the turn intro animation exists, the popup is deferred to
					// WaitUntilFinish, so the two do not overlap.
					if(GameObject.Find("IntroTurno(Clone)") != null){
						// IntroTurno
						StartCoroutine("WaitUntilFinish", message);
					}
					else{
						if (GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabVentanaNotificacion").transform.childCount > 0){
							GameObject.Destroy(GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabVentanaNotificacion").transform.GetChild(0).gameObject);
						}
						// The message is split at its first dash: the text before it is a
						// localization key, and the text after it replaces a fixed token in the
						// translated string. Example: "abc-xy" looks up "abc" and inserts "xy".
						string mod_msg = Language.Get(message.Substring(0, message.IndexOf("-"))).Replace("Kardo", message.Substring(message.IndexOf("-")+1, message.Length-message.IndexOf("-")-1));
						GameObject go = NGUITools.AddChild(GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabVentanaNotificacion"),(GameObject) Resources.Load("PopUpMessage"));
						go.GetComponent<PopUpConfiguration>().ShowPopUp(1,mod_msg, string.Empty);
					}
				}
			}
			else if(type == 7){
				if(Application.loadedLevelName == "game" && idpartida == GameObject.Find("Main").GetComponent<Game>().GetId()){
					// Same full-state request as the resync path: asks the server for the current
					// players of this game.
					ISFSObject obj = new SFSObject();
					obj.PutInt("partida", idpartida);
					GameObject.Find("SFSConnection").GetComponent<SmartFoxConnection>().getSmartFox().Send(new ExtensionRequest("loadplayers", obj));
				}
			}
		}
		else if(cmd.Equals("loadroundinfo")){
			int[] puntos = dataObj.GetIntArray("puntos");
			int length = dataObj.GetInt("length");
			string name = dataObj.GetUtfString("name");
			string[] names = dataObj.GetUtfStringArray("allNames");
			int[] alpuntos = dataObj.GetIntArray("allPuntos");
			if(Application.loadedLevelName.Equals("game")){
				// If a "Ronda" panel is open under the info center, it receives this round's data;
				// otherwise the "General" panel gets all names and points.
				if(GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabMenuInformacion/PosicionadorCentro/Centro").transform.FindChild("Ronda") != null){
					GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabMenuInformacion/PosicionadorCentro/Centro").transform.FindChild("Ronda").GetComponent<OnRoundInfoLoad>().IntroducirDatosRounds(puntos, length, name);
				}
				else{
					GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabMenuInformacion/PosicionadorCentro/Centro").transform.FindChild("General").GetComponent<OnGeneralInfoLoad>().SetPlayersInfo(names, alpuntos);
				}
			}
		}
		else if(cmd.Equals("loadprevroundinfo")){
			int[] points = dataObj.GetIntArray("puntos");
			int ticket = dataObj.GetInt("ticket");
			string winner = dataObj.GetUtfString("roundwinner");
			string[] playerNames = dataObj.GetUtfStringArray("playerNames");
			// Targets the panel named "EndRonda", which LoadRoundInformation creates and names.
			GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabMenuInformacion/PosicionadorCentro/Centro").transform.FindChild("EndRonda").GetComponent<OnPrevRoundInfoLoad>().LoadPreviousRoundInfo(playerNames, points, ticket, winner);
		}
		//Master jugador
		else if(cmd.Equals("playerinfo")){
			// Profile data is applied only on the "perfil" scene, to a component under the
			// GameSettings UI path.
			if(Application.loadedLevelName == "perfil"){
				int points = dataObj.GetInt("puntos");
				int first = dataObj.GetInt("primero");
				int last = dataObj.GetInt("ultimo");
				int plays = dataObj.GetInt("jugadas");
				string name = dataObj.GetUtfString("name");
				GameObject.Find("UI GameSettings/Camera/Anchor/Panel/Perfil").GetComponent<OnPerfLoad>().LoadInfo(points, first, last, plays, name);
			}
		}
		else if(cmd.Equals("gameend")){
			Application.LoadLevel("userMenu");			
		}
		else if(cmd.Equals("stealtile")){
			// Outside the game scene the message is ignored; in game it asks the server for the
			// whole game state again.
			if(Application.loadedLevelName == "game"){
				//Pedir tablero de nuevo
				ISFSObject gameObj = new SFSObject();
				gameObj.PutInt("partida", GameObject.Find("Main").GetComponent<Game>().GetId());
				GameObject.Find("SFSConnection").GetComponent<SmartFoxConnection>().getSmartFox().Send(new ExtensionRequest("loadplayers",gameObj));
			}
		}
		else if(cmd.Equals("loadmessages")){
			if(Application.loadedLevelName == "chat"){
				string[] messages = dataObj.GetUtfStringArray("messages");
				string[] names = dataObj.GetUtfStringArray("usrsNames");
				int[] ids = dataObj.GetIntArray("ids");
				GameObject.Find("UI Chat/Camera/Anchor/Panel/Chat/Posicionador/Input").GetComponent<OnChatLoad>().FillMessages(messages, ids, names);
			}
		}
	}
	
	//Returns the Smartfox object
	public SmartFox getSmartFox(){
		// Other scripts, and the handlers in this class, reach the connection through the
		// "SFSConnection" object and this getter.
		return sfs;
	}
	
	/// <summary>
	/// Sets the lower button to mode 3, shows the general results for 5 seconds, then returns to
	/// the user menu; it is started from DevolverLasFichasTrasFinRonda.
	/// </summary>
	IEnumerator ShowResultTemp(){
		yield return new WaitForSeconds(1f);
		GameObject.Find("UI GameMenu/Camera/Anchor/Pestagnas/Pestagna_inferior/1stButton").GetComponent<ButtonManager>().ChangeButton(3);
        
		GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabMenuInformacion/PosicionadorCentro/Centro").transform.FindChild("General").gameObject.SetActive(true);
		//Wait and give result
		yield return new WaitForSeconds(5f);
		GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabMenuInformacion/PosicionadorCentro/Centro").transform.FindChild("General").gameObject.SetActive(false);
		Application.LoadLevel("userMenu");
	}
	
	/// <summary>
	/// Resync after a missed move. It waits for the board to finish loading, polling every 0.5
	/// seconds and giving up after 11 polls (about 5.5 seconds). Then it pauses 1 second, despawns
	/// all tiles, and requests "loadplayers" for the given game id.
	/// </summary>
	IEnumerator DevolverLasFichas(int temporalId){
		TilesDrawer td = GameObject.Find("Main").GetComponent<TilesDrawer>();
		int cont = 0;
		while(!td.isLoaded){
			yield return new WaitForSeconds(0.5f);
			cont ++;
			if(cont > 10){
				break;
			}
		}

		yield return new WaitForSeconds(1f);
		// Yielding on the started coroutine waits until DespawnAllTiles on "Player" has finished
		// before the request is sent.
		yield return GameObject.Find("Player").GetComponent<Game>().StartCoroutine("DespawnAllTiles");
		ISFSObject obj = new SFSObject();
		obj.PutInt("partida", temporalId);
		GameObject.Find("SFSConnection").GetComponent<SmartFoxConnection>().getSmartFox().Send(new ExtensionRequest("loadplayers",obj));
	}
	
	/// <summary>
	/// Waits for the tile despawn to finish before leaving the game scene, so the tiles are not
	/// torn down mid-animation.
	/// </summary>
	IEnumerator DevolverLasFichasTrasGiveUp(){
		yield return GameObject.Find("Player").GetComponent<Game>().StartCoroutine("DespawnAllTiles");
		Application.LoadLevel("userMenu");
	}
	
	/// <summary>
	/// Same clear-and-reload as DevolverLasFichas but without waiting for the board, then shows the
	/// round result via ShowResultTemp.
	/// </summary>
	IEnumerator DevolverLasFichasTrasFinRonda(int temporalId){
		yield return GameObject.Find("Player").GetComponent<Game>().StartCoroutine("DespawnAllTiles");
		ISFSObject obj = new SFSObject();
		obj.PutInt("partida", temporalId);
		GameObject.Find("SFSConnection").GetComponent<SmartFoxConnection>().getSmartFox().Send(new ExtensionRequest("loadplayers",obj));
		StartCoroutine("ShowResultTemp");
	}
	
	/// <summary>
	/// When the app is paused and the player component is not in a loading state, preferences are
	/// saved and the application quits, so it does not stay suspended in the background.
	/// </summary>
	void OnApplicationPause(bool paused){
		if(paused && CheckIfShouldExit()){
			PlayerPrefs.Save();
			Application.Quit();
		}
	}
	
	private bool CheckIfShouldExit(){
		// Requires an object named "Player" with a PlayerInfo component in the current scene.
		return !GameObject.Find("Player").GetComponent<PlayerInfo>().GetIsLoading();
	}

	/// <summary>
	/// Sets open on every board row whose owner equals the given player id; other rows keep their
	/// state.
	/// </summary>
	void OpenOwnedLines(int own){
		Transform lineas = GameObject.Find("UI Board/Camera/Anchor/ContenedorTablero/Tablero/ContainerFilas").transform;
		for(int i = 0; i < lineas.childCount; i++){
			if(lineas.GetChild(i).GetComponent<Fila>().owner == own){
				lineas.GetChild(i).GetComponent<Fila>().open = true;
			}
		}
	}
	
	/// <summary>
	/// Mirror of OpenOwnedLines: clears open on every row owned by the given player id.
	/// </summary>
	void CloseOwnedLines(int own){
		Transform lineas = GameObject.Find("UI Board/Camera/Anchor/ContenedorTablero/Tablero/ContainerFilas").transform;
		for(int i = 0; i < lineas.childCount; i++){
			if(lineas.GetChild(i).GetComponent<Fila>().owner == own){
				lineas.GetChild(i).GetComponent<Fila>().open = false;
			}
		}
	}
	
	/// <summary>
	/// One delayed attempt, used after a failed connection; unlike ReconectUntilSuccess it does not
	/// loop.
	/// </summary>
	private IEnumerator WaitAndReconnect()
	{
		yield return new WaitForSeconds(5);
		sfs.Connect(serverName, serverPort);
	}
	
	private void UpdateHistorial(string[] messD){
		// The full message history is stored on the Main Game component first, so the history
		// arrow's animation shows the new messages.
		GameObject.Find("Main").GetComponent<Game>().SetWholeDisplay(messD);
		GameObject.Find("Display").transform.FindChild("Small/flecha").GetComponent<OnHistorialClick>().LoadInfoAndAnimate();
	}
	
	/// <summary>
	/// Only in the game scene: it adds the cached PrevRound prefab under the info center, names it
	/// "EndRonda" for later lookup, starts it 1300 units to the right and slides it to x 0 over 1
	/// second.
	/// </summary>
	private void LoadRoundInformation(int isOver){
		if(Application.loadedLevelName.Equals("game")){
			GameObject obj = GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabMenuInformacion/PosicionadorCentro/Centro");
			GameObject round = NGUITools.AddChild(obj, roundinfo);
			round.name = "EndRonda";
			// rondaNum -1 is the value this method gives every panel it creates, marking the round
			// that just ended rather than a numbered earlier one.
			round.GetComponent<OnPrevRoundInfoLoad>().rondaNum = -1;
			round.transform.localPosition = new Vector3(1300f, 0f, 0f);
			round.GetComponent<OnPrevRoundInfoLoad>().enabled = true;
			round.transform.FindChild("Fondo/Base").GetComponent<OnRoundInfoClose>().isEnd = true;
			// end == 1 marks the panel as game over; any other value marks it as the end of a
			// round only.
			if(isOver == 1){
				round.transform.FindChild("Fondo/Base").GetComponent<OnRoundInfoClose>().isGameOver = true;
			}
			else{
				round.transform.FindChild("Fondo/Base").GetComponent<OnRoundInfoClose>().isGameOver = false;
			}
		
			// NGUI panels with static widgets skip position updates, so this is turned off so the
			// slide animation is drawn.
			NGUITools.FindInParents<UIPanel>(round).widgetsAreStatic = false;
			iTween.MoveTo(round, iTween.Hash("x", 0,"time",1f, "islocal", true));
		}
	}
	
	/// <summary>
	/// The game counts as over as soon as any player has no tiles left. Example: {3, 0, 5} returns
	/// true at index 1; an empty array returns false.
	/// </summary>
	private bool isGameOver(int[] fich){
		for(int i = 0; i < fich.Length; i++){
			if(fich[i] == 0){
				return true;
			}
		}
		return false;
	}
	
	IEnumerator WaitUntilFinish(string msg){
		// Polls once per second until the turn intro object is gone, then shows the popup the same
		// way as the direct path in reload type 6.
		while(GameObject.Find("IntroTurno(Clone)") != null){
			yield return new WaitForSeconds(1f);
		}
		if (GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabVentanaNotificacion").transform.childCount > 0){
			GameObject.Destroy(GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabVentanaNotificacion").transform.GetChild(0).gameObject);
		}
		string mod_msg = Language.Get(msg.Substring(0, msg.IndexOf("-"))).Replace("Kardo", msg.Substring(msg.IndexOf("-")+1, msg.Length-msg.IndexOf("-")-1));
		GameObject go = NGUITools.AddChild(GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabVentanaNotificacion"),(GameObject) Resources.Load("PopUpMessage"));
		go.GetComponent<PopUpConfiguration>().ShowPopUp(1,mod_msg, string.Empty);
	}
	
	// This function is called when the registration has succeeded. You should send the registrationId string up to your server here
	private void registrationSucceededEvent( string registrationId )
	{
		// Called by the push plugin once registration with the push service has finished.
		Debug.Log("***************************************************************************************************++++++++++++++++++++++**************************registrationSucceededEvent: " + registrationId);
		// Saved so OnLogin can resend it with "reassign" after later reconnections.
		PlayerPrefs.SetString("pushId", registrationId);
		ISFSObject sfsObject = new SFSObject();
	    
		// Sends the registration id together with the saved player id, so the server can route
		// pushes to this user.
		sfsObject.PutInt("usid", PlayerPrefs.GetInt("playId"));
		sfsObject.PutUtfString("regid", registrationId);

		GameObject.Find("SFSConnection").GetComponent<SmartFoxConnection>().getSmartFox().Send(new ExtensionRequest("registerpush",sfsObject));
	}
	
	
	// This function is called when the unregistration fails. Bummers!
	private void unregistrationFailedEvent( string error )
	{
		// Only logged; no retry is made.
		Debug.Log("unregistrationFailedEvent: " + error);
	}
	
	
	// This function is called when the registration fails. Check the value of error for more information. The value
	// will be the error code from Google.
	private void registrationFailedEvent( string error )
	{
		// Only logged; pushId stays unchanged, so any earlier value is still sent on login.
		Debug.Log("********************************************************************************************registrationFailedEvent: " + error);
	}
	
	
	// Called when the Google Cloud Messaging service successfully unregisters
	private void unregistrationSucceededEvent()
	{
		// Only logged; the saved pushId is not cleared.
		Debug.Log("UnregistrationSucceededEvent");
	}
	
	
	// Called when a notification arrives.
	private void notificationReceivedEvent( Dictionary<string,object> dict )
	{
		// Only logs a marker; the notification contents are not read.
		Debug.Log("dict ************************************************ ");
	}
	#endregion
}
