/*
 * One strip entry: a name and the prefab that SlidingStore selects and positions.
 */
using System;
using UnityEngine;

[Serializable]
public class SlidingStoreItem
{
	public string name;
	public GameObject prefab;
}
