/*
 * Downloads a JSON list of games from the database asset's URL, picks one game other than the
 * current one, fetches its image and fills in a promotion panel. Start keeps the object across
 * scene loads and starts Load_CrossPromotion. That coroutine parses the list, stores the chosen
 * game's store ids, picks an image by orientation and starts DisplayCrossPromotion. The static
 * showCrossPromotionPanel flag decides whether the panel becomes visible when display setup ends,
 * so callers set it before loading finishes. CrossPromotion_Finished turns true on a load or parse
 * failure and on closing, while crossPromotionLoaded marks a filled panel that showCrossPromotion
 * can reopen without downloading.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Globalization;

/// <summary>
/// Mirrors one image entry of the JSON; portrait is compared with the database's portrait value
/// when picking an image.
/// </summary>
[System.Serializable]
public class CrossPromotion_Image {

	public string url;
	public string frameColor;

	public int portrait;
}

[System.Serializable]
public class CrossPromotion_Game {

	public int id;
	public string name;

	public string playStoreID;
	public string appStoreID;

	public string price;

	public CrossPromotion_Image[] images;
}

/// <summary>
/// Root object for JsonUtility, which cannot read a bare top-level array, so the JSON must hold a
/// top-level games array.
/// </summary>
[System.Serializable]
public class CrossPromotion_Games {

	public CrossPromotion_Game[] games;
}


public class CrossPromotion : MonoBehaviour {

	public static bool showCrossPromotionPanel = false;

	[Header("")]
	[Header("Do not change:")]
	[Header("Frame")]
	public CrossPromotion_Database crossPromotion_Database;
	public GameObject Panel_CrossPromotion;
	public Image Image_Background;

	public Text Text_Corner;
	public Image Image_Tag;

	public Image Image_Frame;

	private string global_playStoreID = string.Empty;
	private string global_appStoreID = string.Empty;

	/// <summary>
	/// Set by the pick in ParseJSON_ToGame and read by DisplayCrossPromotion to show NEW instead of
	/// the price.
	/// </summary>
	private bool isNewGame;

	public bool CrossPromotion_Finished;

	private bool crossPromotionLoaded = false;

	// Init
	void Start () {

		DontDestroyOnLoad (this.gameObject);

		StartCoroutine (Load_CrossPromotion ());

	}

	public IEnumerator Load_CrossPromotion () {
		
		Debug.Log ("Initilize Cross Promotion...");

		WWW wwwJSON = new WWW (crossPromotion_Database.jsonRawURL);

		yield return wwwJSON;

		if (wwwJSON.error != null) {
			Debug.LogWarning ("Load json file error: " + wwwJSON.error);

			// Marks the promotion as done even though nothing was shown, so callers waiting on
			// this flag can move on.
			CrossPromotion_Finished = true;
		} else {

			string jsonRES = wwwJSON.text;
			CrossPromotion_Game game = ParseJSON_ToGame (jsonRES);

			if (game != null) {
				Debug.Log ("Game chosen : " + game.id);
			}

			if (game == null) {
				Debug.LogWarning ("JSON Parsing returned null");

				CrossPromotion_Finished = true;

			} else {

				Debug.Log ("Parsed game id: " + game.id);

				global_appStoreID = game.appStoreID;
				global_playStoreID = game.playStoreID;

				CrossPromotion_Image image = GetImage (game.images);

				StartCoroutine (DisplayCrossPromotion (game, image));

			}


		}

		wwwJSON.Dispose ();

	}

	CrossPromotion_Game ParseJSON_ToGame (string json) {
		
		CrossPromotion_Games data = JsonUtility.FromJson<CrossPromotion_Games> (json);

		// JsonUtility throws or leaves games null for bad JSON.
		if (data.games != null) {

			// An empty list, or one that holds only this game, has no other game to pick.
			if (!System.Array.Exists (data.games, game => game.id != crossPromotion_Database.gameID)) {
				return null;
			}

			CrossPromotion_Game newGame = new CrossPromotion_Game ();

			// Repeats until the pick differs from this game's id. With percentage 50, a roll of 0
			// to 49 takes the last entry as the newest game, and 50 to 99 takes a random earlier
			// one.
			do {

				int percentage = Random.Range (0, 100); 

				Debug.Log (crossPromotion_Database.percentage + "% = " + percentage + "%");

				if (percentage < crossPromotion_Database.percentage) {
					Debug.Log ("Random % equals set % get newest game");
					isNewGame = true;
					newGame = data.games [data.games.Length - 1];
				} else {
					Debug.Log ("Random % is not equal set % get random older game");
					isNewGame = false;
					// The upper bound of the int Random.Range is exclusive, so the last (newest)
					// entry is never chosen here; with 4 games the index is 0, 1 or 2.
					int newGameID = Random.Range (0, data.games.Length - 1);
					newGame = data.games [newGameID];
				}

			} while(crossPromotion_Database.gameID == newGame.id);

	
			return newGame;

		} else {

			Debug.LogWarning ("Cannot serialize json to object");
			return null;
		}


	}

	/// <summary>
	/// Returns the first image whose portrait matches the database value, falling back to the first
	/// image; the array must hold at least one entry.
	/// </summary>
	CrossPromotion_Image GetImage (CrossPromotion_Image[] images) {

		CrossPromotion_Image image = images [0];

		for (int i = 0; i < images.Length; i++) {
			if (images [i].portrait == crossPromotion_Database.portrait) {
				image = images [i];
				break;
			}
		}


		return image;

	}

	IEnumerator DisplayCrossPromotion (CrossPromotion_Game game, CrossPromotion_Image image) {

		string image_url = image.url;
		string frameColor = image.frameColor;

		string price = game.price;

		Debug.Log ("Image : " + image_url);

		WWW imageRequest = new WWW (image_url);

		yield return imageRequest;

		// On failure the background keeps its previous sprite, but the corner text, the colors and
		// the panel visibility are still set below.
		if (imageRequest.error != null) {
			Debug.LogWarning ("Cannot load image: " + imageRequest.error);
		} else {
			Texture2D tempTex = imageRequest.texture;

			// Pivot (0,0) is the sprite's bottom-left corner.
			Image_Background.sprite = Sprite.Create (tempTex, new Rect (0, 0, tempTex.width, tempTex.height), new Vector2 (0, 0));
		}

		imageRequest.Dispose ();

		if (isNewGame == true) {
			Text_Corner.text = "NEW";
		} else {
			Text_Corner.text = price;
		}

		Image_Tag.color = HexColor_Parser (frameColor);
		Image_Frame.color = HexColor_Parser (frameColor);

		crossPromotionLoaded = true;

		// Visibility is read only here, at the end of loading; later changes to the flag take
		// effect only through showCrossPromotion.
		if (showCrossPromotionPanel == false) {
			Panel_CrossPromotion.SetActive (false);
		} else {
			Panel_CrossPromotion.SetActive (true);
		}
	}

	public void showCrossPromotionAfterLoading () {
		showCrossPromotionPanel = true;
	}

	public void hideCrossPromotionAfterLoading () {
		showCrossPromotionPanel = false;
	}

	/// <summary>
	/// Reopens an already filled panel, or otherwise sets the show flag and downloads and picks a
	/// game again.
	/// </summary>
	public void showCrossPromotion () {

		if (crossPromotionLoaded) {
			Panel_CrossPromotion.SetActive (true);
		} else {
			showCrossPromotionNow ();
		}

	}

	public void showCrossPromotionNow () {

		showCrossPromotionPanel = true;

		StartCoroutine (Load_CrossPromotion ());

	}

	public void OpenPlatformStore ()
	{
		//open the store page of the game that is shown fully (must be available on all stores)
		Application.OpenURL ("market://details?id=" + global_playStoreID);

	}

	public void CloseCrossPromotion ()
	{
		CrossPromotion_Finished = true;
		// Clearing this makes the next showCrossPromotion download and pick a new game.
		crossPromotionLoaded = false;
		Panel_CrossPromotion.SetActive (false);
	}

	/// <summary>
	/// Drops the first character, then reads three two-digit hex pairs; "#FF8000" gives r 255, g
	/// 128, b 0 with full alpha. Strings shorter than seven characters throw.
	/// </summary>
	public Color HexColor_Parser (string hex)
	{

		hex = hex.Substring (1);

		byte r = byte.Parse (hex.Substring (0, 2), NumberStyles.HexNumber);
		byte g = byte.Parse (hex.Substring (2, 2), NumberStyles.HexNumber);
		byte b = byte.Parse (hex.Substring (4, 2), NumberStyles.HexNumber);

		return new Color32 (r, g, b, 255);
	}

}
