/*
 * Builds a chat log from prefab message bubbles stacked downward under a position container. Start
 * loads the two bubble prefabs, sets the input label's wrap width, asks the server for this game's
 * messages with a "loadmessages" extension request and subscribes to drag gestures. FillMessages
 * draws a batch of messages, OnSubmit adds and sends the local player's message, and
 * AddMessageFromOthers appends one incoming message. All three share accumulatePos, the running
 * vertical offset, so bubbles stack in the order these calls arrive. Drag moves shift the panel
 * found in Start, and OnDestroy removes the drag handler.
 */
using UnityEngine;

public class OnChatLoad : MonoBehaviour {

	//GameComponents
	private GameObject convD;
	/// <summary>
	/// convD is the prefab for the local player's bubbles and convI the prefab for other players'
	/// bubbles, as FillMessages chooses between them.
	/// </summary>
	private GameObject convI;
	private Transform panel;
	/// <summary>
	/// cont counts the bubbles added since Start.
	/// </summary>
	private int cont;
	/// <summary>
	/// accumulatePos is the height used so far. Each bubble is placed at y = 865 - accumulatePos
	/// and then adds its height plus 70, so a first bubble 40 tall sits at 865 and the next at 755.
	/// </summary>
	private float accumulatePos;

	// Use this for initialization
	void Start () {
		// Load convSubentry from Resource
		convD = (GameObject) Resources.Load("FraseDerecha");
		convI = (GameObject) Resources.Load("FraseIzquierda");

		//Load the sumentUI slist of conversation to add the new subentry under Slist/Chat/Position
		panel = GameObject.Find("UI Chat/Camera/Anchor/Panel/Chat/Posicionador/Texts/Position").transform;

		// Both start at zero, so the first bubble sits at y 865.
		cont = 0;
		accumulatePos = 0;

		//Get the limit in x position of a long text
		this.transform.FindChild("Label").GetComponent<UILabel>().lineWidth = (int)(0.84615386f * this.transform.parent.FindChild("Cuadro Rayas/Sprite (cuadrado_blanco)").localScale.x);

		// The request carries only the current game's id, under the key "game".
		Game game = (Game)GameObject.Find("Player").GetComponent("Game");
		SmartFoxConnection connection = (SmartFoxConnection) GameObject.Find("SFSConnection").GetComponent("SmartFoxConnection");
		Sfs2X.Entities.Data.ISFSObject inObj = new Sfs2X.Entities.Data.SFSObject ();
		inObj.PutInt("game", game.GetId());
		connection.getSmartFox ().Send (new Sfs2X.Requests.ExtensionRequest ("loadmessages", inObj));
		// FingerGestures.OnDragMove is a static event, so the handler stays subscribed after this
		// object is gone unless OnDestroy removes it.
		FingerGestures.OnDragMove += MyOnDragMove;
	
	}

	/* This will be called with the UIInput says that its value has changed */
	void OnSubmit()
	{
		// Empty input is ignored: no bubble is made and no request is sent.
		if(GetComponent<UIInput>().text != string.Empty)
		{
			GameObject go;

			// The bubble becomes a child of Texts/Position and is then anchored to the lined-box
			// sprite.
			go = NGUITools.AddChild(this.transform.parent.FindChild("Texts/Position").gameObject, convD);

			go.GetComponent<UIAnchor>().widgetContainer = this.transform.parent.FindChild("Cuadro Rayas/Sprite (cuadrado_blanco)").GetComponent<UIWidget>();

			go.transform.FindChild("Offset/Posicionador/Texto/Label").GetComponent<UILabel>().text = GetComponent<UIInput>().text;

			// Own bubbles use x -20, while other players' bubbles use x +20.
			go.transform.FindChild("Offset").localPosition = new Vector3(-20, 865 - accumulatePos, 0);

			// The text is measured first. If its width reaches the input label's wrap width, the
			// bubble label gets that width so it wraps, and it is measured again to get the taller
			// size.
			Vector3 size = NGUIMath.CalculateRelativeWidgetBounds(go.transform.FindChild("Offset/Posicionador")).size;
			if (size.x >= this.transform.FindChild("Label").GetComponent<UILabel>().lineWidth)
			{
				go.transform.FindChild("Offset/Posicionador/Texto/Label").GetComponent<UILabel>().lineWidth = this.transform.FindChild("Label").GetComponent<UILabel>().lineWidth;
				size = NGUIMath.CalculateRelativeWidgetBounds(go.transform.FindChild("Offset/Posicionador")).size;
			}

			// The background is padded by 50 units in each direction around the measured text.
			go.transform.FindChild("Offset/Back").localScale = new Vector3(size.x + 50, size.y + 50, 1);

			// For example, text 40 units tall moves the next bubble down by 110.
			accumulatePos += size.y + 70;



			//Reset UIInput
			transform.GetComponent<UIInput>().text = string.Empty;
			cont++;

			Game game = (Game)GameObject.Find("Player").GetComponent("Game");
			SmartFoxConnection connection = (SmartFoxConnection)GameObject.Find("SFSConnection").GetComponent("SmartFoxConnection");
			Sfs2X.Entities.Data.ISFSObject inObj = new Sfs2X.Entities.Data.SFSObject();
			// The sender id comes from the "playId" PlayerPrefs key, and the text is read back
			// from the bubble label.
			inObj.PutInt("player", PlayerPrefs.GetInt("playId"));
			inObj.PutInt("game", game.GetId());
			inObj.PutUtfString("text", go.transform.FindChild("Offset/Posicionador/Texto/Label").GetComponent<UILabel>().text);
			connection.getSmartFox().Send(new Sfs2X.Requests.ExtensionRequest("savemessage", inObj));
		}
	}

	/// <summary>
	/// The three arrays are parallel and walked over messages.Length, so ids and names must be at
	/// least that long. A message whose id equals playId is drawn as the local player's bubble
	/// without a name; any other message is prefixed with "name:\n".
	/// </summary>
	public void FillMessages(string[] messages, int[] ids, string[] names){
		for (int i = 0; i < messages.Length; i++) {
			GameObject go;
			if(ids[i] == PlayerPrefs.GetInt("playId")){
				go = NGUITools.AddChild(this.transform.parent.FindChild("Texts/Position").gameObject, convD);
				go.transform.FindChild("Offset").localPosition = new Vector3(-20, 865 - accumulatePos, 0);
				go.transform.FindChild("Offset/Posicionador/Texto/Label").GetComponent<UILabel>().text = messages[i];
			}else{
				go = NGUITools.AddChild(this.transform.parent.FindChild("Texts/Position").gameObject, convI);
				go.transform.FindChild("Offset").localPosition = new Vector3(20, 865 - accumulatePos, 0);
				go.transform.FindChild("Offset/Posicionador/Texto/Label").GetComponent<UILabel>().text = names[i] + ":\n" + messages[i];
			}


            go.GetComponent<UIAnchor>().widgetContainer = this.transform.parent.FindChild("Cuadro Rayas/Sprite (cuadrado_blanco)").GetComponent<UIWidget>();

			Vector3 size = NGUIMath.CalculateRelativeWidgetBounds(go.transform.FindChild("Offset/Posicionador")).size;
			if(size.x >= this.transform.FindChild("Label").GetComponent<UILabel>().lineWidth){
				go.transform.FindChild("Offset/Posicionador/Texto/Label").GetComponent<UILabel>().lineWidth = this.transform.FindChild("Label").GetComponent<UILabel>().lineWidth;
				size = NGUIMath.CalculateRelativeWidgetBounds(go.transform.FindChild("Offset/Posicionador")).size;
			}

			go.transform.FindChild("Offset/Back").localScale = new Vector3(size.x + 50, size.y + 50, 1);

			accumulatePos += size.y + 70;



			//Reset UIInput
			transform.GetComponent<UIInput>().text = string.Empty;
			cont++;
		}
	}
	/// <summary>
	/// Moves the panel by twice the vertical drag delta, but only while this object's local y plus
	/// twice the delta stays below zero. Each call also logs the delta.
	/// </summary>
	void MyOnDragMove(Vector2 startPos, Vector2 delta){
		Debug.Log(delta);
		if(transform.localPosition.y + 2*delta.y< 0){


			panel.localPosition = new Vector3(panel.localPosition.x , panel.localPosition.y + (delta.y * 2), panel.localPosition.z);
		}
	} 
	void OnDestroy()
	{
		FingerGestures.OnDragMove -= MyOnDragMove;
	}

	/// <summary>
	/// Uses the same layout as the other-player branch of FillMessages, for a single message. It
	/// leaves the input field untouched.
	/// </summary>
	public void AddMessageFromOthers(string mess, string name){
		GameObject go = NGUITools.AddChild(this.transform.parent.FindChild("Texts/Position").gameObject, convI);
		go.GetComponent<UIAnchor>().widgetContainer = this.transform.parent.FindChild("Cuadro Rayas/Sprite (cuadrado_blanco)").GetComponent<UIWidget>();
		go.transform.FindChild("Offset/Posicionador/Texto/Label").GetComponent<UILabel>().text = name + ":\n" + mess;
		
		go.transform.FindChild("Offset").localPosition = new Vector3(20, 865 - accumulatePos, 0);

		Vector3 size = NGUIMath.CalculateRelativeWidgetBounds(go.transform.FindChild("Offset/Posicionador")).size;
		if(size.x >= this.transform.FindChild("Label").GetComponent<UILabel>().lineWidth){
			go.transform.FindChild("Offset/Posicionador/Texto/Label").GetComponent<UILabel>().lineWidth = this.transform.FindChild("Label").GetComponent<UILabel>().lineWidth;
			size = NGUIMath.CalculateRelativeWidgetBounds(go.transform.FindChild("Offset/Posicionador")).size;
		}
		
		go.transform.FindChild("Offset/Back").localScale = new Vector3(size.x + 50, size.y + 50, 1);
		
		accumulatePos += size.y + 70;
		cont++;
	}
}
