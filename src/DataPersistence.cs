/*
 * Saves and restores the main game state in an XML file, gameData.xml, under
 * Application.persistentDataPath, and keeps one PlayerPrefs flag. SaveData writes the whole file
 * from the live scene, and LoadData rebuilds the scene from it. MiniGameUpdate and saveStickers
 * each load the existing file, change one section and save it again. Sections are read by position
 * under the root, so every reader depends on the child order SaveData writes: UserStatistics,
 * Stickers, onFloor, onWard, lastFloorIndex, trash.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System;

public class DataPersistence : MonoBehaviour {

	/// <summary>
	/// Set by SaveData and LoadData with a scene lookup on each call, so it is current only for the
	/// scene that made that call.
	/// </summary>
	private static MainGameScript gameScript;

	const string gameDataStr = "GameData";
	const string userStatisticsStr = "UserStatistics";

	const string stickerStr = "Stickers";
	const string onFloorStr = "onFloor";
	const string onWardStr = "onWard";
	const string lastFloorStr = "lastFloorIndex";
	const string trashStr = "trash";


	/// <summary>
	/// Deletes a patient's ward entry from the saved file only when gameFinished is true, and does
	/// nothing if no file exists. The file is saved again even when nothing was removed.
	/// </summary>
	public static void MiniGameUpdate(int patientId,bool gameFinished)
	{
		if(!File.Exists(Path.Combine(Application.persistentDataPath, "gameData.xml")))
		{
			return;
		}
		XmlDocument doc = new XmlDocument();
		doc.Load(Path.Combine(Application.persistentDataPath, "gameData.xml"));
		// Index 3 is the onWard section in the order SaveData appends the sections.
		XmlNode onWardDoc = doc.FirstChild.ChildNodes[3];
		foreach(XmlElement item in onWardDoc.ChildNodes)
		{
			if(int.Parse(item.Attributes["patientId"].Value) == patientId)
			{
				if(gameFinished)
				{
					onWardDoc.RemoveChild(item);
				}
				// Leaving the loop right after a removal means enumeration does not go on over a
				// ChildNodes list that has just changed.
				break;
			}
		}
		doc.Save(Path.Combine(Application.persistentDataPath, "gameData.xml"));
	}

	public static void SaveData () {
		// Looked up again on every save, so calling this needs a MainGameScript in the loaded
		// scene.
		gameScript = (MainGameScript) FindObjectOfType (typeof(MainGameScript));

		Debug.Log("creating doc");
		XmlDocument doc = new XmlDocument ();
		XmlElement GameData = doc.CreateElement (gameDataStr);
		XmlElement UserStatistics = doc.CreateElement (userStatisticsStr);
		
		XmlElement StickerDoc = doc.CreateElement(stickerStr);
		XmlElement onFloorDoc = doc.CreateElement (onFloorStr);
		XmlElement onWardDoc = doc.CreateElement (onWardStr);
		XmlElement lastFloor = doc.CreateElement (lastFloorStr);
		XmlElement trash = doc.CreateElement (trashStr);

		Debug.Log("appending children");

		GameData.AppendChild (UserStatistics);
		GameData.AppendChild (StickerDoc);
		GameData.AppendChild (onFloorDoc);
		GameData.AppendChild (onWardDoc);
		GameData.AppendChild (lastFloor);
		GameData.AppendChild (trash);
		
		UserStatistics.SetAttribute ("what_what", "no_no");

		Debug.Log("saving animals");
		int count = 0;
		// Animals with a negative wardId go to onFloor and all others go to onWard. The counter
		// runs across both lists, so three animals with wardIds -1, 2, -1 are saved as Animal0 and
		// Animal2 under onFloor and Animal1 under onWard.
		foreach (GameObject go in gameScript.allAnimals) {
			patientScript ps = go.GetComponent<patientScript> ();

			XmlElement ele = doc.CreateElement("Animal" + (count++).ToString());
			if (ps.wardId < 0) {
				
				ele.SetAttribute ("type", Enum.GetName(typeof(MiniGameAnimal),ps.animalType));
				ele.SetAttribute ("patientId", ps.patientId.ToString());
				ele.SetAttribute ("gameType", Enum.GetName(typeof(patientScript.GameType),ps.gameType));
				ele.SetAttribute ("sitId", ps.sitId.ToString ());
				onFloorDoc.AppendChild(ele);
			} else {
				
				ele.SetAttribute ("type", Enum.GetName(typeof(MiniGameAnimal),ps.animalType));
				ele.SetAttribute ("wardId", ps.wardId.ToString());
				ele.SetAttribute ("patientId", ps.patientId.ToString());
				ele.SetAttribute ("sitId", ps.sitId.ToString());
				ele.SetAttribute ("gameType", Enum.GetName(typeof(patientScript.GameType),ps.gameType));
				onWardDoc.AppendChild(ele);
			}
		}

		count = 0;
		Debug.Log("saving stickers");
		// A null sticker list writes an empty Stickers section, which LoadData reads back as no
		// stickers.
		if (BookScript.stickers != null) {
			foreach (StickerData data in BookScript.stickers) {
				XmlElement ele = doc.CreateElement("sticker" + (count++).ToString()); 
				ele.SetAttribute ("frame", data.frame.ToString());
				ele.SetAttribute ("x", data.x.ToString());
				ele.SetAttribute ("y", data.y.ToString());
				ele.SetAttribute ("z", data.z.ToString());
				StickerDoc.AppendChild (ele);
			}
		}

		Debug.Log("saving floor");
		// Floor is the building scroller's current story, which LoadData passes back to GoToStair.
		lastFloor.SetAttribute("floor", gameScript.bsb.story.ToString());

		// The root is attached last, after all sections are filled, so it becomes the document's
		// first child for the index-based readers.
		doc.AppendChild (GameData);
		string path=Path.Combine(Application.persistentDataPath,"gameData.xml");
		Debug.Log("saving to "+path);
		doc.Save(path);

	}


	/// <summary>
	/// Replaces only the Stickers section (index 1) of an existing file and leaves the animals and
	/// floor as they were saved. If the file does not exist, nothing is written.
	/// </summary>
	public static void saveStickers ()
	{
		if(!File.Exists(Path.Combine(Application.persistentDataPath, "gameData.xml")))
		{
			return;
		}
		XmlDocument doc = new XmlDocument();
		doc.Load(Path.Combine(Application.persistentDataPath, "gameData.xml"));
		XmlNode StickerDoc = doc.FirstChild.ChildNodes[1];
		StickerDoc.RemoveAll();
		int count = 0;
		foreach (StickerData data in BookScript.stickers) {
			XmlElement ele = doc.CreateElement("sticker" + (count++).ToString()); 
			ele.SetAttribute("frame", data.frame.ToString());
			ele.SetAttribute("x", data.x.ToString());
			ele.SetAttribute("y", data.y.ToString());
			ele.SetAttribute("z", data.z.ToString());
			StickerDoc.AppendChild (ele);
		}
		doc.Save(Path.Combine(Application.persistentDataPath, "gameData.xml"));
	}

	/// <summary>
	/// Destroys every current animal and empties allAnimals before reading, and resets the sticker
	/// list first. With no file, the scene is left with no animals and no stickers.
	/// </summary>
	public static void LoadData(){
		gameScript = (MainGameScript) FindObjectOfType (typeof(MainGameScript));
		foreach (GameObject go in gameScript.allAnimals) {
			Destroy(go);
		}
		gameScript.allAnimals.RemoveRange (0, gameScript.allAnimals.Count);
		wardScript[] wsArray=(wardScript[])FindObjectsOfType(typeof(wardScript));
		sitScript[] ssArray=(sitScript[])FindObjectsOfType(typeof(sitScript));

		BookScript.stickers = new List<StickerData>();
		if (!File.Exists (Path.Combine (Application.persistentDataPath, "gameData.xml"))) {
			return;
		} else {
			XmlDocument doc = new XmlDocument ();
			doc.Load (Path.Combine (Application.persistentDataPath, "gameData.xml"));
			XmlNode StickerDoc = doc.FirstChild.ChildNodes [1];
			foreach (XmlElement item in StickerDoc.ChildNodes) {
				StickerData data = new StickerData();
				data.x = float.Parse(item.Attributes ["x"].Value);
				data.y = float.Parse(item.Attributes ["y"].Value);
				data.z = float.Parse(item.Attributes ["z"].Value);
				data.frame = int.Parse(item.Attributes ["frame"].Value);
				BookScript.stickers.Add(data);
			}
			
			XmlNode onFloorDoc = doc.FirstChild.ChildNodes [2];
			foreach (XmlElement item in onFloorDoc.ChildNodes) {
				Debug.Log("restoring animal on couch"+item.Attributes ["type"].Value);
				// The prefab path is built from the saved type name, so a type with no matching
				// prefab in Resources has nothing to instantiate.
				GameObject animal =(GameObject)Resources.Load ("main/animals/Main"+item.Attributes ["type"].Value+"Prefab");
				animal = (GameObject)Instantiate (animal);
				animal.transform.parent=gameScript.transform.root;
				animal.GetComponent<patientScript>().patientId=int.Parse(item.Attributes ["patientId"].Value);
				animal.GetComponent<patientScript>().sitId=int.Parse(item.Attributes ["sitId"].Value);
				// A negative sitId puts the animal in the elevator. Otherwise it moves to the seat
				// with that sitId and marks the seat occupied. If no seat matches, it keeps the
				// prefab's position.
				if(int.Parse(item.Attributes ["sitId"].Value)<0){
					gameScript.addAnimalToElevator(animal);
				}else{
					foreach(sitScript ss in ssArray){
						if(ss.sitId==int.Parse(item.Attributes ["sitId"].Value)){
							animal.transform.position=ss.gameObject.transform.position;
							ss.hasAnimalOn=true;
							break;
						}
					}
				}
				animal.GetComponent<patientScript>().animalType=(MiniGameAnimal)Enum.Parse(typeof(MiniGameAnimal),item.Attributes ["type"].Value);
				animal.GetComponent<patientScript>().gameType=(patientScript.GameType)Enum.Parse(typeof(patientScript.GameType),item.Attributes ["gameType"].Value);
				gameScript.allAnimals.Add(animal);
			}
			
			XmlNode onWardDoc = doc.FirstChild.ChildNodes [3];
			foreach (XmlElement item in onWardDoc.ChildNodes) {

				GameObject animal = ( GameObject ) Resources.Load( "MainBuildingWardAnimal/Ward" + item.Attributes ["type"].Value);
				Debug.Log("restoring animal in bed"+item.Attributes ["type"].Value);
				animal = (GameObject)Instantiate (animal);
				animal.transform.parent=gameScript.transform.root;
				animal.GetComponent<patientScript>().sitId=int.Parse(item.Attributes ["sitId"].Value);
				animal.GetComponent<patientScript>().patientId=int.Parse(item.Attributes ["patientId"].Value);
				// Only a matching ward moves the animal, sets its wardId and reparents it under
				// that ward, replacing the root parent set above.
				foreach(wardScript ws in wsArray){
					if(ws.wardId==int.Parse(item.Attributes ["wardId"].Value)){
						animal.transform.position=MainGameScript.getWardPosition(ws.transform,animal.transform);
						animal.GetComponent<patientScript>().wardId=ws.wardId;
						animal.transform.parent=ws.transform;
						ws.hasAnimal=true;
						break;
					}
				}
				animal.GetComponent<patientScript>().gameType=(patientScript.GameType)Enum.Parse(typeof(patientScript.GameType),item.Attributes ["gameType"].Value);
				animal.GetComponent<patientScript>().animalType=(MiniGameAnimal)Enum.Parse(typeof(MiniGameAnimal),item.Attributes ["type"].Value);

				gameScript.allAnimals.Add(animal);
				
			}
			// The main game object is added as a listener on every restored animal's input
			// detector, so each prefab needs a UnityInputDetectorBehaviour.
			foreach (GameObject go in gameScript.allAnimals ){
				go.GetComponent<UnityInputDetectorBehaviour>().addExternalListener(gameScript.gameObject);
			}


			XmlNode lastFloor = doc.FirstChild.ChildNodes [4];
			// Index 4 is lastFloorIndex. Its floor attribute must be present and hold an integer.
			gameScript.bsb.GoToStair(int.Parse(lastFloor.Attributes ["floor"].Value));
		}
	}

	/// <summary>
	/// Stored as the string form of a bool and read back with bool.Parse. It returns true until a
	/// value has been set.
	/// </summary>
	public static bool showPromotion{
		get{
			if (PlayerPrefs.HasKey("showpromotion"))
			{
				return bool.Parse(PlayerPrefs.GetString("showpromotion"));
			}
			return true;
		}
		set{
			PlayerPrefs.SetString("showpromotion", value.ToString());
		}
	}
}
