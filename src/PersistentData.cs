/*
 * Lazily loaded singleton that mirrors five PlayerPrefs entries: three flags and two strings. Get
 * loads them on first use. Changes stay in memory until Save writes and flushes them.
 */
using System;
using UnityEngine;

public class PersistentData {
	
	private static PersistentData instance;

	public bool soundEnabled = true;
	public bool musicEnabled = true;
	public bool showPromotion = true;

	public string collectionData = string.Empty;
	public string airportMinigamesData = string.Empty;

	private PersistentData() {
		
	}
	
	public static PersistentData Get() {
		if (instance == null) {
			Load();
		}
		return instance;
	}
	
	private static void Load(){
		try{
			instance = new PersistentData();
			// Flags are stored as 1 or 0 and default to 1, so a fresh install starts with all
			// three enabled.
			instance.soundEnabled = PlayerPrefs.GetInt("soundenabled",1)==1;
			instance.musicEnabled = PlayerPrefs.GetInt("musicenabled", 1)==1;
			instance.showPromotion = PlayerPrefs.GetInt("showpromotion", 1)==1;
			instance.collectionData = PlayerPrefs.GetString("collectiondata", string.Empty);
			instance.airportMinigamesData = PlayerPrefs.GetString("airportminigamesdata", string.Empty);
			
		}catch(Exception e){
			Debug.Log("Exception while loading persistent data: " + e.Message);
			// Erases every PlayerPrefs key, not only these five, and retries, so the retry reads
			// defaults.
			PlayerPrefs.DeleteAll();
			Load();
		}
	}
	
	public void Save(){
		try{
			PlayerPrefs.SetInt("soundenabled", soundEnabled?1:0);
			PlayerPrefs.SetInt("musicenabled", musicEnabled?1:0);
			PlayerPrefs.SetInt("showpromotion", showPromotion?1:0);
			
			PlayerPrefs.SetString("collectiondata", collectionData);
			PlayerPrefs.SetString("airportminigamesdata", airportMinigamesData);
			
			PlayerPrefs.Save();
		}catch(Exception e){
			Debug.Log("Exception while saving persistent data: " + e.Message);
			// A failed save also erases all stored preferences.
			PlayerPrefs.DeleteAll();
		}
	}
}
