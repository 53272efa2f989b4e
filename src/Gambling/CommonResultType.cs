/*
 * The kind of gamble outcome: a character not owned yet, or one already owned.
 */
namespace Gambling
{
	public enum CommonResultType
	{
		NewChicken,
		Duplicate
	}
}
