/*
 * Holds session values shared across scenes in a single lazily created instance.
 */
using UnityEngine;

public class DataStore
{

	private static DataStore ds = null;

	public bool showPromotion = true;

	public static  DataStore GetInstance()
	{
		// The first call creates the instance. Later calls return the same one.
		if (ds == null)
		{
			ds = new DataStore();
			ds.lastGameIndex = 0;
		}

		return ds;
	}

	public int lastGameIndex { get; set; }

	public patientScript.GameType GameType { get; set; }

	public MiniGameAnimal AnimalType { get; set; }

	public int lastPatientId { get; set; }
}
