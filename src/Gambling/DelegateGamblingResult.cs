/*
 * Receives a gamble's outcome kind and the character it landed on.
 */
namespace Gambling
{
	public delegate void DelegateGamblingResult(CommonResultType _common, ConcreteResultType _concrete);
}
