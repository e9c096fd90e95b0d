using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

//Textos del juego. Cada idioma es un fichero Languages/<codigo>.txt con lineas CLAVE=texto.
public class Language
{
	private static string folder = "src/Assets/Scripts/Util/Languages";
	private static Dictionary<string, string> texts;

	//Texto de la clave en el idioma actual (la propia clave si no existe)
	public static string Get(string key)
	{
		if(texts == null)
			SwitchLanguage(PlayerPrefs.HasKey("language") ? PlayerPrefs.GetString("language") : "EN");

		string text;
		if(texts.TryGetValue(key, out text))
			return text;
		return key;
	}

	//Carga el idioma (EN, ES, FR, EU); si no existe, ingles
	public static void SwitchLanguage(string code)
	{
		string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder);
		string file = Path.Combine(dir, code + ".txt");
		if(string.IsNullOrEmpty(code) || !File.Exists(file))
			file = Path.Combine(dir, "EN.txt");

		texts = new Dictionary<string, string>();
		if(!File.Exists(file))
			return;
		foreach(string line in File.ReadAllLines(file))
		{
			int equal = line.IndexOf('=');
			if(equal > 0)
				texts[line.Substring(0, equal).Trim()] = line.Substring(equal + 1).Trim();
		}
	}
}
