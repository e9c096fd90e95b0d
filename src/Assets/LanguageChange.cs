/*
 * Cycles a title label through Language, Idioma, Langue and Hizkuntza by fading out, swapping the
 * text and fading back in. The coroutine sets readyToChange after a 1-second pause, and Update
 * then starts the next cycle, so every round after the first is launched from Update.
 */
using UnityEngine;
using System.Collections;

public class LanguageChange : MonoBehaviour {
	
	public UILabel titulo;
	private bool readyToChange;
	
	private void Start()
	{
		readyToChange = false;
		StartCoroutine("ChangeIdioma");
	}
	
	private void Update()
	{
		if(readyToChange)
		{
			readyToChange = false;
			StartCoroutine("ChangeIdioma");
		}
			
	}
	
	private IEnumerator ChangeIdioma()
	{
		yield return StartCoroutine("FadeOut");
		// Any text outside the four known values resets to Language.
		if(titulo.text.Equals("Language")){
			titulo.text = "Idioma";
		}
		else if(titulo.text.Equals("Idioma"))
		{
			titulo.text = "Langue";
		}
		else if(titulo.text.Equals("Langue"))
		{
			titulo.text = "Hizkuntza";
		}
		else{
			titulo.text = "Language";
		}
		yield return StartCoroutine("FadeIn");
		yield return new WaitForSeconds(1);
		readyToChange = true;
	}
	
	private IEnumerator FadeOut()
	{
		while(titulo.alpha > 0)
		{
			titulo.alpha -= 0.1f;
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	private IEnumerator FadeIn()
	{
		while(titulo.alpha < 1)
		{
			titulo.alpha += 0.1f;
			yield return new WaitForSeconds(0.1f);
		}
	}
}
