/*
 * Shows a map marker for each unlocked level from 2 to 20. Start hides all markers, then every
 * frame Update reads the PlayerPrefs key game_N for each level and activates marker N when that
 * key holds 1. Level scripts such as SingleAimLevel (game_4) and TripleAimLevel (game_10) set
 * these keys on a win, so a marker can appear while the scene is open. Update only ever activates
 * markers, so a shown marker stays visible until the scene reloads.
 */
using UnityEngine;

public class LevelMap : MonoBehaviour {

	public static int gamenumber;

	/// <summary>
	/// Each marker must be assigned in the Inspector; an unassigned one makes Start throw and
	/// leaves the later markers in whatever state the scene saved.
	/// </summary>
	public GameObject Level2Marker;
	public GameObject Level3Marker;
	public GameObject Level4Marker;
	public GameObject Level5Marker;
	public GameObject Level6Marker;
	public GameObject Level7Marker;
	public GameObject Level8Marker;
	public GameObject Level9Marker;
	public GameObject Level10Marker;
	public GameObject Level11Marker;
	public GameObject Level12Marker;
	public GameObject Level13Marker;
	public GameObject Level14Marker;
	public GameObject Level15Marker;
	public GameObject Level16Marker;
	public GameObject Level17Marker;
	public GameObject Level18Marker;
	public GameObject Level19Marker;
	public GameObject Level20Marker;

	void Start () 
	{
		
		// Markers are hidden first so that only those whose key reads 1 in Update end up visible.
		Level2Marker.gameObject.SetActive(false);
		Level3Marker.gameObject.SetActive(false);
		Level4Marker.gameObject.SetActive(false);
		Level5Marker.gameObject.SetActive(false);
		Level6Marker.gameObject.SetActive(false);
		Level7Marker.gameObject.SetActive(false);
		Level8Marker.gameObject.SetActive(false);
		Level9Marker.gameObject.SetActive(false);
		Level10Marker.gameObject.SetActive(false);
		Level11Marker.gameObject.SetActive(false);
		Level12Marker.gameObject.SetActive(false);
		Level13Marker.gameObject.SetActive(false);
		Level14Marker.gameObject.SetActive(false);
		Level15Marker.gameObject.SetActive(false);
		Level16Marker.gameObject.SetActive(false);
		Level17Marker.gameObject.SetActive(false);
		Level18Marker.gameObject.SetActive(false);
		Level19Marker.gameObject.SetActive(false);
		Level20Marker.gameObject.SetActive(false);
		
	}
	public void Awake()
	{

	}

	// Update is called once per frame
	private void Update () 
	{
		// GetInt returns 0 for a key that was never saved, so a level never won reads 0 and its
		// marker stays hidden. Keys are re-read every frame, which picks up wins saved elsewhere.
		int game_2 = PlayerPrefs.GetInt("game_2");
		int game_3 = PlayerPrefs.GetInt("game_3");
		int game_4 = PlayerPrefs.GetInt("game_4");
		int game_5 = PlayerPrefs.GetInt("game_5");
		int game_6 = PlayerPrefs.GetInt("game_6");
		int game_7 = PlayerPrefs.GetInt("game_7");
		int game_8 = PlayerPrefs.GetInt("game_8");
		int game_9 = PlayerPrefs.GetInt("game_9");
		int game_10 = PlayerPrefs.GetInt("game_10");
		int game_11 = PlayerPrefs.GetInt("game_11");
		int game_12 = PlayerPrefs.GetInt("game_12");
		int game_13 = PlayerPrefs.GetInt("game_13");
		int game_14 = PlayerPrefs.GetInt("game_14");
		int game_15 = PlayerPrefs.GetInt("game_15");
		int game_16 = PlayerPrefs.GetInt("game_16");
		int game_17 = PlayerPrefs.GetInt("game_17");
		int game_18 = PlayerPrefs.GetInt("game_18");
		int game_19 = PlayerPrefs.GetInt("game_19");
		int game_20 = PlayerPrefs.GetInt("game_20");
		// Only the exact value 1 unlocks; any other value leaves the marker as it was.
		if (game_2 == 1)
		{
			Level2Marker.gameObject.SetActive(true);
		}
		if (game_3 == 1)
		{
			Level3Marker.gameObject.SetActive(true);
		}
		if (game_4 == 1)
		{
			Level4Marker.gameObject.SetActive(true);
		}
		if (game_5 == 1)
		{
			Level5Marker.gameObject.SetActive(true);
		}
		if (game_6 == 1)
		{
			Level6Marker.gameObject.SetActive(true);
		}
		if (game_7 == 1)
		{
			Level7Marker.gameObject.SetActive(true);
		}
		if (game_8 == 1)
		{
			Level8Marker.gameObject.SetActive(true);
		}
		if (game_9 == 1)
		{
			Level9Marker.gameObject.SetActive(true);
		}
		if (game_10 == 1)
		{
			Level10Marker.gameObject.SetActive(true);
		}
		if (game_11 == 1)
		{
			Level11Marker.gameObject.SetActive(true);
		}
		if (game_12 == 1)
		{
			Level12Marker.gameObject.SetActive(true);
		}
		if (game_13 == 1)
		{
			Level13Marker.gameObject.SetActive(true);
		}
		if (game_14 == 1)
		{
			Level14Marker.gameObject.SetActive(true);
		}
		if (game_15 == 1)
		{
			Level15Marker.gameObject.SetActive(true);
		}
		if (game_16 == 1)
		{
			Level16Marker.gameObject.SetActive(true);
		}
		if (game_17 == 1)
		{
			Level17Marker.gameObject.SetActive(true);
		}
		if (game_18 == 1)
		{
			Level18Marker.gameObject.SetActive(true);
		}
		if (game_19 == 1)
		{
			Level19Marker.gameObject.SetActive(true);
		}
		// Marker 20 follows the same rule; there is no marker or key for level 1 here.
		if (game_20 == 1)
		{
			Level20Marker.gameObject.SetActive(true);
		}
	}
	void Cont(){

	}
}
