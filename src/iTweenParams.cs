/*
 * Holds tween settings as fields and turns them into the Hashtable form that iTween calls take.
 */
using System.Collections;
using UnityEngine;

public class iTweenParams {
	public bool isLocal;
	public iTween.EaseType easeType = iTween.EaseType.linear;
	public string onComplete;
	public GameObject onCompleteTarget;
	public string onUpdate;
	public GameObject onUpdateTarget;
	public float time = 1.0f;
	public float delay;
	public Vector3 amount;
	public Vector3 position;
	public Vector3 scale;
	public Vector3 rotation;
	public object from;
	public object to;
	public string name;
	
	public iTweenParams() {}
	
	public Hashtable ToHash(){
		
		Hashtable result = new Hashtable();
		
		// delay, time and easetype are always present, using the field defaults when unset.
		result.Add("delay", delay);
		result.Add("time", time);
		result.Add("easetype", easeType);
		
		// Callbacks and name are added only when set, and from/to only when both are set.
		if(onUpdate != null){
			result.Add("onUpdate", onUpdate);
			result.Add("onUpdateTarget", onUpdateTarget);
		}
		if(onComplete != null){
			result.Add("onComplete", onComplete);
			result.Add("onCompleteTarget", onCompleteTarget);
		}
		if(from != null && to != null){
			result.Add("from", from);
			result.Add("to", to);
		}

		if(name != null){
			result.Add("name", name);
		}
		
		// These vectors are always added, so unset ones pass as Vector3.zero.
		result.Add("islocal", isLocal);
		result.Add("amount", amount);
		result.Add("position", position);
		result.Add("scale", scale);
		result.Add("rotation", rotation);
		
		return result;
	}
}
