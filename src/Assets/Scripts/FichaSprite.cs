using UnityEngine;
using System;

/// <summary>
/// This runs in edit mode too, so changing numFicha or depthOffset in the inspector redraws the
/// tile through Update without entering play mode.
/// </summary>
[ExecuteInEditMode]
public class FichaSprite : MonoBehaviour {
    const float DELAY = 0.1f;

    /*********************************************************
     * CONSTRUCTOR
     ********************************************************/

	public FichaSprite(){
    }

    /*********************************************************
     * ATRIBUTOS
     ********************************************************/

    private GameObject		cuadritos;
    private GameObject		color_arriba;
    private GameObject		color_abajo;
    private UILabel			num_ab;
    private UILabel			num_ar;
    private GameObject      especiales;
	
    public int				depthOffset; // Indica el valor base para el depth sorting de los widgets. ATENCIÓN: Debe indicarse antes del Start().
    private int				lastNumFicha_ab=-1; // Indica el número de la última ficha asignada que se está mostrando en la parte de abajo.
    private int				lastNumFicha_arr=-1; // Indica el número de la última ficha asignada que se está mostrando en la parte de arriba.
    
    /// <summary>
    /// Starts at int.MinValue so the first Update applies the depths. Because it is serialized, a
    /// saved value equal to depthOffset skips that first pass.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    private int				mDepthOffset = int.MinValue;

    public int				numFicha; // Indica el número de la ficha que debe representar. El valor será actualizado al valor correspondiente en el Update.
    private int				lastNumFicha = -1; // Indica el número de la última ficha asignada.
	private float MARGEN_ERROR_ANGULO = 0.001f;

	/*********************************************************
	* DEPTH SORTING
	********************************************************/

	private void UpdateDepths () {
		/* Componemos los diferentes UIWidgets que constituyen las fichas */
		
		/* Componemos los elementos de la ficha */
		transform.FindChild("Pieza/Capa_00/fondo").GetComponent<UIWidget>().depth = 0 + depthOffset;
		transform.FindChild("Pieza/Capa_00/Cuadritos/Sprite (cuadritos)").GetComponent<UIWidget>().depth = 1 + depthOffset;
        for (int i=0;i<especiales.transform.childCount;i++){
            especiales.transform.GetChild(i).GetComponent<UIWidget>().depth = 1 + depthOffset;
        }
        for (int i=0;i<color_abajo.transform.childCount;i++){
            color_abajo.transform.GetChild(i).GetComponent<UIWidget>().depth = 2 + depthOffset;
        }
        for (int i=0;i<color_arriba.transform.childCount;i++){
            color_arriba.transform.GetChild(i).GetComponent<UIWidget>().depth = 2 + depthOffset;
        }
        num_ab.depth = 3 + depthOffset;
        num_ar.depth = 3 + depthOffset;
	}

    /*********************************************************
     * INICIO
     ********************************************************/
	
	void Start () {
        // Localizamos los elementos gráficos.
        cuadritos  =   transform.FindChild("Pieza/Capa_00/Cuadritos").gameObject;
        color_abajo=transform.FindChild("Pieza/Abajo/color").gameObject;
        color_arriba = transform.FindChild("Pieza/Arriba/color").gameObject;
        num_ab = transform.FindChild("Labels/abajo/numero").GetComponent<UILabel>();
        num_ar = transform.FindChild("Labels/arriba/numero").GetComponent<UILabel>();
        especiales = transform.FindChild("Pieza/Especiales").gameObject;

        // Dibujamos la ficha
        CalculaFicha();
    }
	
    /*********************************************************
     * UPDATE: cada frame se debe actualizar los números de la ficha
     ********************************************************/

	void Update() {
        // lastNumFicha is updated only after CalculaFicha, because CalculaFicha reads it to tell
        // whether the previous tile was special or never drawn.
        if (lastNumFicha!=numFicha) {
            CalculaFicha();
            lastNumFicha = numFicha;
        }

		if (depthOffset != mDepthOffset) {
			UpdateDepths();
			mDepthOffset = depthOffset;
		}
    }

    /*********************************************************
     * CalculaFicha (método para el cálculo de la ficha a partir de su número)
     * Propósito:	Visualizar correctamente la ficha en función de su número.
     ********************************************************/
	
    private void CalculaFicha() {
        //Controlar si el número de la ficha es menor que la máxima o es una extra
        if (numFicha > 0 && numFicha<Constants.ticketNumber) {
            // A value of -1 means the first draw, so any special children left active in the
            // prefab are hidden as well.
            if (lastNumFicha >= Constants.ticketNumber || lastNumFicha == -1) { //Si venimos de una ficha especial, tenemos que reconvertir la ficha a lo normal
                HideEspeciales();
            }
            
            /*Cálculo lógico del número de la ficha, en funcion del numero de fichas total, letra abajo, letra arriba, sprite de arriba y sprite de abajo*/
            int letra = numFicha;
            // Tiles are numbered in triangular order. Top value r holds highestTileNumber+1-r
            // tiles, with the bottom value running from r upward. With highestTileNumber at 12: 1
            // gives 0/0, 13 gives 0/12, 14 gives 1/1 and 26 gives 2/2.
            int rows = Constants.highestTileNumber + 1;
            while (letra > rows) {
                letra = letra - rows;
                rows--;
            }
            int spriteArr = (Constants.highestTileNumber+1) - rows;
            // A half is redrawn only when its value changes. DrawEspecial resets both caches to -1
            // to force the next redraw.
            if (lastNumFicha_arr != spriteArr) {
                lastNumFicha_arr = spriteArr;
                // The draw method is looked up by name, so a DrawFicha_arr_N must exist for every
                // value it can reach, from 0 to highestTileNumber. The same holds for
                // DrawFicha_ab_N.
                Invoke("DrawFicha_arr_" + spriteArr, 0f);
            }
           
            int spriteAb = letra + spriteArr - 1;
            if (lastNumFicha_ab != spriteAb) {
                lastNumFicha_ab = spriteAb;
                Invoke("DrawFicha_ab_" + spriteAb, 0f);
            }
        }
        else if (numFicha == Constants.ticketNumber) { //Ticket
            DrawEspecial(0);
        }
        else if (numFicha ==  Constants.doubleStuntNumber) { //DobleLance
            DrawEspecial(1);
        }
        else if (numFicha ==  Constants.BlockBusterNumber) { //BlockBuster
            DrawEspecial(2);
        } 
    }

    private void HideEspeciales() {
        //Desactivamos todas las fichas especiales
        for (int i=0;i<especiales.transform.childCount;i++){
            especiales.transform.GetChild(i).gameObject.SetActive(false);
        }
        cuadritos.SetActive(true);

        num_ab.gameObject.SetActive(true);
        num_ar.gameObject.SetActive(true);

        color_abajo.SetActive(true);
        color_arriba.SetActive(true);
    }


    /// <summary>
    /// numEspecial is a child index under Especiales. The callers use 0 for ticket, 1 for double
    /// stunt and 2 for block buster.
    /// </summary>
    private void DrawEspecial(int numEspecial) {
        //Activamos solo la ficha especial indicada
        for (int i=0;i<especiales.transform.childCount;i++){
            especiales.transform.GetChild(i).gameObject.SetActive(i==numEspecial?true:false);
        }

        cuadritos.SetActive(false);

        num_ab.gameObject.SetActive(false);
        num_ar.gameObject.SetActive(false);

        color_abajo.SetActive(false);
        color_arriba.SetActive(false);

        // Both halves are forced to redraw when the next regular number arrives, even if it equals
        // the last one shown.
        lastNumFicha_arr=lastNumFicha_ab = -1;
    }


    /// <summary>
    /// Zero is the only value drawn with black text. All other values use white.
    /// </summary>
    private void DrawFicha_ab_0() { DrawNumber_ab("0", Color.black); }
    private void DrawFicha_ab_1() { DrawNumber_ab("1"); }
    private void DrawFicha_ab_2() { DrawNumber_ab("2"); }
    private void DrawFicha_ab_3() { DrawNumber_ab("3"); }
    private void DrawFicha_ab_4() { DrawNumber_ab("4"); }
    private void DrawFicha_ab_5() { DrawNumber_ab("5"); }
    private void DrawFicha_ab_6() { DrawNumber_ab("6"); }
    private void DrawFicha_ab_7() { DrawNumber_ab("7"); }
    private void DrawFicha_ab_8() { DrawNumber_ab("8"); }
    private void DrawFicha_ab_9() { DrawNumber_ab("9"); }
    private void DrawFicha_ab_10() { DrawNumber_ab("10"); }
    private void DrawFicha_ab_11() { DrawNumber_ab("11"); }
    private void DrawFicha_ab_12() { DrawNumber_ab("12"); }


    private void DrawFicha_arr_0() { DrawNumber_arr("0", Color.black); }
    private void DrawFicha_arr_1() { DrawNumber_arr("1"); }
    private void DrawFicha_arr_2() { DrawNumber_arr("2"); }
    private void DrawFicha_arr_3() { DrawNumber_arr("3"); }
    private void DrawFicha_arr_4() { DrawNumber_arr("4"); }
    private void DrawFicha_arr_5() { DrawNumber_arr("5"); }
    private void DrawFicha_arr_6() { DrawNumber_arr("6"); }
    private void DrawFicha_arr_7() { DrawNumber_arr("7"); }
    private void DrawFicha_arr_8() { DrawNumber_arr("8"); }
    private void DrawFicha_arr_9() { DrawNumber_arr("9"); }
    private void DrawFicha_arr_10() { DrawNumber_arr("10"); }
    private void DrawFicha_arr_11() { DrawNumber_arr("11"); }
    private void DrawFicha_arr_12() { DrawNumber_arr("12"); }

    private void DrawNumber_arr(string num, Color numcol) {
        // At most one colour child stays active: the one whose name equals the number string.
        // Children must therefore be named "0", "1" and so on, and none shows if no name matches.
        for (int i = 0; i < color_arriba.transform.childCount; i++) {
            GameObject child=color_arriba.transform.GetChild(i).gameObject;
            child.gameObject.SetActive(child.name==num);
        }
        // Mostamos el número en la parte de arriba de la ficha
        num_ar.text = num;
        num_ar.color = numcol;
        num_ar.effectColor = numcol;
    }
    private void DrawNumber_arr(string num) {
        DrawNumber_arr(num, Color.white);
    }

    private void DrawNumber_ab(string num, Color numcol) {
        //Activamos el gameobject correspondiente al número
        for (int i = 0; i < color_abajo.transform.childCount; i++) {
            GameObject child = color_abajo.transform.GetChild(i).gameObject;
            child.gameObject.SetActive(child.name == num);
        }
        // Mostamos el número en la parte de abajo de la ficha
        num_ab.text = num;
        num_ab.color = numcol;
        num_ab.effectColor = numcol;
    }

    private void DrawNumber_ab(string num) {
        DrawNumber_ab(num, Color.white);
    }

    /*********************************************************
    * publicos
    ********************************************************/

    public void SetNumFicha (int newNumFicha) {
      numFicha= newNumFicha;
      // Calls Start to locate the children and draw at once instead of waiting for Update.
      // Update's later CalculaFicha call finds the half caches unchanged and redraws nothing.
      Start();
    }

    public int GetNumFicha (){
      return numFicha;
    }

	/// <summary>
	/// Returns -1 before the first regular draw and after a special tile has been drawn.
	/// </summary>
	public int GetNumFichaArriba(){
		return lastNumFicha_arr;
	}

	public int GetNumFichaAbajo(){
		return lastNumFicha_ab;
	}

	public void ColocaFichaConRotacionEnGrados(float newGrados){
		Transform visual_ficha = this.transform.FindChild("Pieza");				
		visual_ficha.rotation=Quaternion.Euler(new Vector3(0f, 0f, newGrados));	
		// Extra is counter-rotated by 180 degrees only while its turn sprite is ICO_RotarPieza.
		if(this.transform.FindChild("Extra") != null && this.transform.FindChild("Extra/turn").GetComponent<UISprite>().spriteName.Equals("ICO_RotarPieza") ){
			this.transform.FindChild("Extra").rotation = Quaternion.Euler(new Vector3(0f, 0f, newGrados-180.0f));
		}	
	}


    public void RotaFichaEnGrados(float incGrados){
		Transform visual_ficha = this.transform.FindChild("Pieza");				
		// The rotation is relative to the current z angle, so repeated calls accumulate.
		float oldEuler=visual_ficha.rotation.eulerAngles.z;
		visual_ficha.rotation=Quaternion.Euler(new Vector3(0f, 0f, oldEuler+incGrados));		
    }
    
    public void TurnExtra(float ang){
		if(this.transform.FindChild("Extra") != null){
			// Sets an absolute angle of 180-ang, which is the negation of the newGrados-180
			// applied in ColocaFichaConRotacionEnGrados.
			this.transform.FindChild("Extra").rotation = Quaternion.Euler(new Vector3(0f, 0f, 180.0f-ang));
		}
	}

    public float Encender() {
        return 0;
    }

    public void Apagar() {
    }

    private float EncenderArribaAbajo() {
        return 0;
    }

    private float EncenderAbajoArriba() {
        return 0;
    }

    /*********************************************************
     * AUXILIARES
     ********************************************************/
	
	public static int GetNumArriba(int numFich){
		// Returns the top value of tile numFich by counting the rows fully passed, using the same
		// numbering as CalculaFicha. With highestTileNumber at 12, 13 gives 0 and 14 gives 1. Zero
		// or less gives 0.
		int numArr=0;
		int actual=0;
		int rows = Constants.highestTileNumber + 1;
		while (actual<numFich){
			actual+=rows;
			rows--;
			if(actual<numFich){
				numArr++;
			}
		}
		return numArr;
	}
	
	public static int GetNumAbajo(int numFich){
		// Returns the bottom value. With highestTileNumber at 12, 14 stops with actual 13 and
		// numArr 1, giving 14+0-13=1. An input of 1 gives 1-1-0=0.
		int numArr=0;
		int actual=0;
		int rows = Constants.highestTileNumber + 1;
		while (actual+rows<numFich){
			actual+=rows;
			rows--;
			if(actual<numFich){
				numArr++;
			}
		}
		int numAbj=numFich+(numArr-1)-actual;
		return numAbj;
	}

}
