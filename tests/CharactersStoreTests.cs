/*
 * Drives the characters store scene through GameTest: each test seeds saved data or message
 * singletons, runs a script of load, wait, tap, key, new and set steps, then checks what is shown,
 * labels, saved data, the log and Engine.CurrentScene. State set early in a test stays for its
 * later Run calls.
 */
using Gambling;
using UnityEngine;
using Xunit;

public class CharactersStoreTests : GameTest
{
	/// <summary>
	/// Gets the kit of the store item named after a character, as Store/ChickenPale.
	/// </summary>
	static CharactersStoreKit Kit( string _name )
	{
		return Find<CharactersStoreKit>( "Store/" + _name );
	}

	[Fact]
	public void OpeningShowsOwnedCharactersFirstWithPricesByRarity()
	{
		// Saved before loading, so the store opens with ChickenZelda owned and 120 coins.
		CharacterSerializableData _zelda = new CharacterSerializableData();
		_zelda._isPurchased = true;
		CharacterSerializableData.Save( _zelda, "chr_zelda" );
		CoinsStorage.instance.AddCoins( 120 );
		CoinsStorage.instance.Save();

		// Buttons come in stages: Coins shows between 0.1 s and 0.3 s, Home between 0.3 s and 0.6
		// s.
		Run( "load CharactersStore", "wait 0.1" );
		Assert.False( IsShown( "CharactersStore/Buttons/Coins" ) );
		Run( "wait 0.2" );
		Assert.True( IsShown( "CharactersStore/Buttons/Coins" ) );
		Assert.False( IsShown( "CharactersStore/Buttons/Home" ) );
		Run( "wait 0.3" );
		Assert.True( IsShown( "CharactersStore/Buttons/Home" ) );

		// Owned characters sort first, so the owned ChickenZelda comes at index 1, ahead of the
		// unowned ChickenPale.
		Assert.Equal( "ChickenZelda", CharactersStorage.instance.sortedCharactersList[ 1 ].name );
		Assert.Equal( "ChickenPale", CharactersStorage.instance.sortedCharactersList[ 2 ].name );
		// The material marks ownership: default when owned but not selected, locked when not
		// owned.
		Assert.Equal( "default", Kit( "ChickenZelda" ).itemMesh.material.name );
		Assert.Equal( "locked", Kit( "ChickenPale" ).itemMesh.material.name );
		Assert.Equal( "100", Kit( "ChickenHuman" ).itemInterfaceComponent.coinsPriceLabel.text );
		Assert.Equal( "150", Kit( "ChickenPale" ).itemInterfaceComponent.coinsPriceLabel.text );
		Assert.Equal( "200", Kit( "ChickenCop" ).itemInterfaceComponent.coinsPriceLabel.text );
		Assert.Equal( "120", Label( "CharactersStore/Buttons/Coins/CoinsLabel" ) );
		Assert.Contains( "play characterStoreMusic", Log );
	}

	[Fact]
	public void SwipesSelectAnotherCharacter()
	{
		Run( "load CharactersStore", "wait 0.6" );
		Assert.True( IsShown( "Store/ChickenClassic/Interface(Clone)/Play" ) );

		// Next selects the unowned ChickenPale: the old item shrinks and stops turning, and the
		// new one offers Purchase and Gamble instead of Play.
		Run( "tap Store/Swipes Next" );
		Assert.False( IsShown( "Store/ChickenClassic/Interface(Clone)/Play" ) );
		Assert.True( Kit( "ChickenClassic" ).shrinkGrowAnimation.isPlaying );
		Assert.False( Kit( "ChickenClassic" ).characterTurnAnimation.isPlaying );
		Assert.True( IsShown( "Store/ChickenPale/Interface(Clone)/Purchase" ) );
		Assert.True( IsShown( "Store/ChickenPale/Interface(Clone)/Gamble" ) );
		Assert.True( Kit( "ChickenPale" ).characterTurnAnimation.isPlaying );
		Assert.Contains( "play swipe", Log );

		Run( "tap Store/Swipes Previous" );
		Assert.Equal( 0, SlidingStore.instance.GetCurrentIndex() );
		Assert.True( IsShown( "Store/ChickenClassic/Interface(Clone)/Play" ) );
	}

	[Fact]
	public void BuyingWithEggsOwnsTheCharacterOnlyWhenTheyAreEnough()
	{
		// 170 eggs less the 150 that ChickenPale costs leave the 20 checked below.
		EggsStorage.instance.AddEggs( 170 );
		EggsStorage.instance.Save();
		Run( "load CharactersStore", "wait 0.6", "tap Store/Swipes Next", "tap Store/ChickenPale/Interface(Clone)/Purchase OnPurchaseForEggsButton" );

		Assert.True( CharacterSerializableData.Load( "chr_pale" )._isPurchased );
		Assert.True( CharactersList.instance.GetCharacterItemByConcreteType( ConcreteResultType.ChickenPale ).isOwned );
		Assert.Equal( 20, EggsStorage.instance.GetEggs() );
		Assert.Equal( "20", Label( "CharactersStore/Eggs" ) );
		// highlight, as the bought character is also the selected one.
		Assert.Equal( "highlight", Kit( "ChickenPale" ).itemMesh.material.name );
		Assert.True( IsShown( "Store/ChickenPale/Interface(Clone)/Play" ) );

		// With 20 eggs the ChickenZelda purchase fails: nothing is saved, the eggs label goes off
		// until about 1 s later, and the wealth stays 20.
		Run( "tap Store/Swipes Next", "tap Store/ChickenZelda/Interface(Clone)/Purchase OnPurchaseForEggsButton" );
		Assert.False( Kit( "ChickenZelda" ).isPurchased );
		Assert.Null( CharacterSerializableData.Load( "chr_zelda" ) );
		Assert.False( IsShown( "CharactersStore/Eggs" ) );
		Run( "wait 1" );
		Assert.True( IsShown( "CharactersStore/Eggs" ) );
		Assert.Equal( 20, WealthSerializableData.Load().GetWealth() );
	}

	[Fact]
	public void PlayingKeepsTheCharacterAndLoadsGameplayOnlyWithALevel()
	{
		// Without a LevelSummaryMessage, Play only records the choice in AvatarMessage and the
		// scene stays; once one exists, the same tap loads Gameplay.
		Run( "load CharactersStore", "wait 0.6", "tap Store/ChickenClassic/Interface(Clone)/Play OnPlayButton", "wait 0.1" );
		Assert.Equal( "CharactersStore", Engine.CurrentScene );
		Assert.Equal( ConcreteResultType.ChickenClassic, AvatarMessage.instance.character );
		Assert.Equal( 0, AvatarMessage.instance.index );

		Run( "new LevelSummaryMessage", "tap Store/ChickenClassic/Interface(Clone)/Play OnPlayButton", "wait 0.1" );
		Assert.Equal( "Gameplay", Engine.CurrentScene );
	}

	[Fact]
	public void LeavingGoesToGambleOrCoinsStoreWithItsEntry()
	{
		// The Coins button sets CoinsStoreMessage.entry at once; the scene changes only during the
		// following wait.
		Run( "load CharactersStore", "wait 0.6", "tap Store/Swipes Next", "tap Store/ChickenPale/Interface(Clone)/Gamble OnGambleButton", "wait 0.1" );
		Assert.Equal( "Gamble", Engine.CurrentScene );

		Run( "load CharactersStore", "wait 0.6", "tap CharactersStore/Buttons/Coins OnCoinsButton" );
		Assert.Equal( CoinsStoreEntry.CharactersStore, CoinsStoreMessage.instance.entry );
		Run( "wait 0.1" );
		Assert.Equal( "CoinsStore", Engine.CurrentScene );
	}

	[Fact]
	public void HomeLoadsTheLevelsStoreOfTheGameMode()
	{
		// With no GameModeMessage home leads to GameMode; Endless leads to ArcadeLevelsStore;
		// Passable leads to GameMode until a PassableStoreBookmark exists, then to EasyLevelsStore
		// or, in hard mode, HardcoreLevelsStore.
		Run( "load CharactersStore", "wait 0.6", "key Escape" );
		Assert.Equal( "GameMode", Engine.CurrentScene );

		Run( "new GameModeMessage", "set GameModeMessage currentGameMode Endless", "load CharactersStore", "wait 0.6", "tap CharactersStore/Buttons/Home OnHomeButton", "wait 0.1" );
		Assert.Equal( "ArcadeLevelsStore", Engine.CurrentScene );

		Run( "set GameModeMessage currentGameMode Passable", "load CharactersStore", "wait 0.6", "key Escape" );
		Assert.Equal( "GameMode", Engine.CurrentScene );

		Run( "new PassableStoreBookmark", "load CharactersStore", "wait 0.6", "key Escape" );
		Assert.Equal( "EasyLevelsStore", Engine.CurrentScene );

		Run( "set PassableStoreBookmark isHardMode true", "load CharactersStore", "wait 0.6", "key Escape" );
		Assert.Equal( "HardcoreLevelsStore", Engine.CurrentScene );
	}

	[Fact]
	public void AMessageFromAnotherScreenBringsTheStoreToItsCharacter()
	{
		// A GambleMessage for ChickenKid opens the store at index 11 on that character and is used
		// up; an AvatarMessage with index 4 does the same below.
		GambleMessage.Create( ConcreteResultType.ChickenKid );
		Run( "load CharactersStore", "wait 0.1" );
		Assert.Equal( 11, SlidingStore.instance.GetCurrentIndex() );
		Assert.True( GambleMessage.instance == null );
		Assert.True( IsShown( "Store/ChickenKid/Interface(Clone)/Purchase" ) );

		AvatarMessage.CreateMessage( null, 4, ConcreteResultType.ChickenSuperman );
		Run( "load CharactersStore", "wait 0.1" );
		Assert.Equal( 4, SlidingStore.instance.GetCurrentIndex() );
		Assert.True( AvatarMessage.instance == null );
	}
}
