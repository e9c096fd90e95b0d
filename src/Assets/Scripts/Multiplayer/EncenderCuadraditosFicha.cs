using UnityEngine;

/* Clase que anima un widget del tipo UI Atlas, encendiendo y apagando la luz del widget
 * 
 * El widget debe de estar asociado a un componente UISprite y a UIWidgetContainer, y además debe de tener asociado el componente EncenderCuadraditosFicha
 * 
 * Para encender el widget, se llama al metodo Encender()
 * Para apagar el widget, se llama al metodo Apagar()
 * Para cambiar las caracteristicas del efecto se cambia el valor del las siguientes propiedades:
 *    MIN_COLOR --> Es el color minimo al que se llega (minimo 0 máximo 255), por defecto 64
 *    FRAME_RATE --> Son la cantidad de frames por segundo con los que se realiza la animación, por defecto 100
 */

[RequireComponent(typeof(UISprite))]
public class EncenderCuadraditosFicha : MonoBehaviour {

	public enum EstadoCuadraditos {Apagado, Encendido};

	private UIWidget mWidget;
	private EstadoCuadraditos estado;
	private float currentFrame;
	
	private int MIN_COLOR = 64; // Valor = [0,255] Valor del color minimo al que llegara el efecto de brillo
	private int FRAME_RATE = 100; // Frames por segundo en la animación

	/* Metodo que se llama en el comienzo para asociar el widget a la propiedad mWidget
	 */
	void Awake()
	{
		// The required UISprite is the UIWidget found here.
		this.mWidget = gameObject.GetComponent<UIWidget>();
	}
	
	/* Metodo que muestra la animación del efecto de luz
	 */
	public void Encender()
	{
		this.estado = EstadoCuadraditos.Encendido;
		this.currentFrame = 0.0f;
	}

	/* Metodo que para la animación y devuelve al widget su color original (Opaco)
	 */
	public void Apagar()
	{
		this.estado = EstadoCuadraditos.Apagado;
		this.mWidget.color = Color.white;
		this.currentFrame = 0.0f;
	}

	/* Metodo que ejecuta la animación del efecto de luz
	 */
	void FixedUpdate ()
	{

		if(this.estado == EstadoCuadraditos.Encendido)
		{
			// The frame advances FRAME_RATE units per second and wraps at 100. With FRAME_RATE
			// 100, one full dim-and-brighten cycle lasts one second.
			this.currentFrame = (this.currentFrame + this.FRAME_RATE * Time.deltaTime) % 100;

			// Triangle wave over the cycle. From frame 0 to 50 it falls from 1 to 0, and from 50
			// to 100 it rises back to 1. For example, frame 25 and frame 75 both give 0.5.
			float currentColor =   (this.currentFrame < this.FRAME_RATE/2)  ?
				((this.FRAME_RATE/2f - this.currentFrame) / (this.FRAME_RATE/2f)) : (this.currentFrame % (this.FRAME_RATE/2)) / (this.FRAME_RATE/2f);
			// Maps 0..1 onto MIN_COLOR/256..1. With MIN_COLOR 64, a value of 0 gives 1 - 192/256 =
			// 0.25, and a value of 1 gives full white.
			float scaledCurrentColor = 1 - (((256f - this.MIN_COLOR)  / 256) * (1-currentColor));
			this.mWidget.color = new Color(scaledCurrentColor,scaledCurrentColor,scaledCurrentColor, 0.9f);
		}
		else
		{
			// Assigns only when the color differs, so an idle widget is not rewritten on every
			// fixed step.
			if(this.mWidget.color != Color.white)
				this.mWidget.color = Color.white;
		}
	}

}
