/*
 * Settings asset that CrossPromotion reads for choosing and downloading games.
 */
using UnityEngine;

public class CrossPromotion_Database : ScriptableObject {

	public int gameID;
	public int portrait;

	public string jsonRawURL = string.Empty;

	public int percentage = 50;

}
