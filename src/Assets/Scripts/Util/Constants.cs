/*
 * Holds game-wide values as public static fields. None is const or readonly, so any script can
 * reassign one at runtime, and every later reader sees the new value.
 */
using UnityEngine;

//Class with constants shared by the game.
public class Constants
{
	public static string secretKey = "YOUR_SECRET_KEY";
	public static string host = "http://gameserver.example/hdomino/";
	public static int ticketNumber = 46;
	public static int doubleStuntNumber = 47;
	public static int BlockBusterNumber = 48;
	public static int tilesfor12playersNumber = 7;
	public static int tilesfor35playersNumber = 5;
	public static int highestTileNumber = 8;
	public static int MaxNumberOfPlayers = 5;
	public static int[] doubleList = new int[]{45, 43, 40, 36, 31, 25, 18, 10, 1};
	/// <summary>
	/// A slash-separated hierarchy path, in the same form as the paths other scripts pass to
	/// GameObject.Find.
	/// </summary>
	public static string TABLERO = "UI Board/Camera/Anchor/ContenedorTablero/Tablero";
	public static string GCM_send_id = "YOUR_GCM_SENDER_ID";
	public static string urbair_key_id = "YOUR_URBAN_AIRSHIP_KEY";
	public static string urbair_sec_id = "YOUR_URBAN_AIRSHIP_SECRET";
	/// <summary>
	/// The members have explicit values, so casting pass to int gives 5 and bbpass gives 6, not 0
	/// and 1.
	/// </summary>
	public enum SkipType { pass = 5, bbpass = 6 };
}
