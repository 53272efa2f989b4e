/*
 * One character's record: which character it is, whether it is owned, its rarity, and the file
 * GamblingModule saves its purchase to.
 */
using System;

namespace Gambling
{
	[Serializable]
	public class CharacterItem
	{
		public ConcreteResultType concreteResultType;
		public bool isOwned;
		public ChickenRarityType rarity;
		public string filename;

		public CharacterItem(ConcreteResultType _concreteResultType, bool _isOwned, ChickenRarityType _rarity, string _filename)
		{
			concreteResultType = _concreteResultType;
			isOwned = _isOwned;
			rarity = _rarity;
			filename = _filename;
		}
	}
}
