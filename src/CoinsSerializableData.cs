/*
 * Serializable data record holding a single string field named value.
 */
using UnityEngine;

[System.Serializable]
public class CoinsSerializableData 
{	
	public string value;
}
