/*
 * Checks that coin and egg counts survive a restart and that the gambling module records its
 * draws. The first test saves, then builds a new Host on the same folder and reads the stores
 * back. The second test calls GamblingModule.Process directly and captures each result through the
 * delegate.
 */
using Gambling;
using UnityEngine;
using Xunit;

public class SavedDataTests : GameTest
{
	[Fact]
	public void CoinsAndEggsAreReadBackFromTheirFilesByTheNextStart()
	{
		CoinsStorage.instance.AddCoins( 250 );
		CoinsStorage.instance.Save();
		EggsStorage.instance.AddEggs( 30 );
		EggsStorage.instance.Save();

		// A new Host on the same save folder stands for the next start, so the stores must come
		// from the files.
		new Host( saveFolder );
		Assert.Equal( 250, CoinsStorage.instance.GetCoins() );
		Assert.Equal( 30, EggsStorage.instance.GetEggs() );
		Assert.Equal( 30, WealthSerializableData.Load().GetWealth() );
	}

	/// <summary>
	/// The characters store fills CharactersList; the gamble screen's module draws from it.
	/// </summary>
	[Fact]
	public void GamblingGivesANewCharacterThenDuplicatesThenNothingWithoutCharacters()
	{
		Run( "load CharactersStore", "load Gamble" );
		CommonResultType _common = CommonResultType.NewChicken;
		ConcreteResultType _concrete = ConcreteResultType.ChickenClassic;
		// Counts the delegate's calls, to show when Process reports nothing.
		int _reports = 0;
		GamblingModule.instance.delegateGamblingResult = ( c, t ) => { _common = c; _concrete = t; _reports ++; };

		GamblingModule.instance.Process();
		CharacterItem _item = CharactersList.instance.GetCharacterItemByConcreteType( _concrete );
		Assert.Equal( CommonResultType.NewChicken, _common );
		Assert.NotEqual( ConcreteResultType.ChickenClassic, _concrete );
		Assert.True( _item.isOwned );
		Assert.True( CharacterSerializableData.Load( _item.filename )._isPurchased );
		// One new character moves the saved step to 1.
		Assert.Equal( 1, GamblingSerializableProbability.Load().GetStep() );
		Assert.Equal( _concrete, GambleMessage.instance.lastWinnedCharacter );

		// With every character owned, the next draw can only be a duplicate, and the step stays 1.
		CharactersList.instance.listOfCharacters.ForEach( c => c.isOwned = true );
		GamblingModule.instance.Process();
		Assert.Equal( CommonResultType.Duplicate, _common );
		Assert.Equal( 1, GamblingSerializableProbability.Load().GetStep() );

		CharactersList.instance.ClearListOfCharacters();
		// With the list empty, Process makes no report, so the count stays at 2.
		GamblingModule.instance.Process();
		Assert.Equal( 2, _reports );
	}
}
