/*
 * The three rarity grades a CharacterItem can carry.
 */
namespace Gambling
{
	public enum ChickenRarityType
	{
		Regular,
		Rare,
		Epic
	}
}
