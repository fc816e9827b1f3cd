/*
 * Maps hospital floors to ward ids, with two wards per floor, and finds or cheers the patients on
 * those wards.
 */
using UnityEngine;
using System.Collections.Generic;
/**
 * Utility class for finding animal by hospital ward.
 * Highlight the patients if needed
 * 
 */
public class FindAnimalOnBedScript {

	private static bool useCount=true; 
	private static Dictionary<int,patientScript> lastAnimatedLookup;
	private static Dictionary<int,int> animatedAmountsLookup;

	/// <summary>
	/// Floor 0 returns an empty list. Otherwise floor n covers wards 2(n-1) and 2(n-1)+1, so floor
	/// 3 gives wards 4 and 5.
	/// </summary>
	public static List<patientScript> findPatientsOnFloor(int floor){
		if (floor == 0) return new List<patientScript> ();
		floor--;
		
		floor *= 2; //two wards per floor;
		
		List<patientScript> ret=new List<patientScript>();
		addAnimalByWard (floor, ref ret);
		addAnimalByWard (floor+1, ref ret);
		return ret;

	}

	/// <summary>
	/// Every call scans all patientScript objects in the scene.
	/// </summary>
	public static void showSatisfiedOnWard(int wardId){
		patientScript[] allPatients = (patientScript[]) GameObject.FindObjectsOfType (typeof(patientScript));
		foreach (patientScript p in allPatients) {
			if (p.wardId==wardId) p.showSatisfiedMood();
		}
	}

	private static void addAnimalByWard(int ward,ref List<patientScript> ret) {
		patientScript[] allPatients = (patientScript[]) GameObject.FindObjectsOfType (typeof(patientScript));
		foreach (patientScript p in allPatients)
			if(p.wardId==ward) ret.Add(p);
	}

}
