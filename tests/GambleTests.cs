/*
 * Drives the gamble screen through the host's text commands, then checks labels, shown objects,
 * saved files and the sound lines printed to Log. Open loads the characters store before the
 * gamble scene and sets the coin count first. Play seeds UnityEngine.Random just before the tap,
 * so each draw repeats from run to run. PlayToDuplicate chains two plays with a Back tap between
 * them to reach a duplicate result. Sound checks match "play ..." lines in the collected console
 * text.
 */
using System.Collections.Generic;
using System.Linq;
using Gambling;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GambleTests : GameTest
{
	// The characters store fills CharactersList, as in the game; then the gamble opens.
	void Open( int _coins )
	{
		// Coins are set before "load Gamble", and the Manager test finds that value on the label
		// right after Open.
		Run( "load CharactersStore", "set CoinsStorage coinsAmount " + _coins, "load Gamble", "wait 0.1" );
	}

	// One play, to the gift shown.
	void Play( int _seed )
	{
		// Seeding right before the tap fixes what OnPlayButton draws. The 3 s wait covers the 2 s
		// of processing, the 0.5 s until the present opens and the 0.5 s until Back returns, as
		// timed in Play_SpendsHundredCoins.
		UnityEngine.Random.InitState( _seed );
		Run( "tap Gamble/Play OnPlayButton", "wait 3" );
	}

	// Seed 1 wins ChickenHuman; at the next step seed 12 draws 0.995, a duplicate (ChickenClassic).
	void PlayToDuplicate()
	{
		Play( 1 );
		// When idle, Back removes the gift and shows Play again, which the second play's tap
		// needs.
		Run( "tap Gamble/Back OnBackButton" );
		Play( 12 );
	}

	int SavedCoins()
	{
		// Reads the saved file, not the label; the stored value is a string and is parsed to an
		// int.
		return int.Parse( CylaLin.Serializer.Deserialize<CoinsSerializableData>( saveFolder + "/coinsdata" ).value );
	}

	// Punch sounds since the mark: C a coin dropped, P a punch alone.
	string Punches( int _from )
	{
		// Each log line after the mark becomes C, P or nothing by exact trimmed match, giving a
		// string such as "CPPC" for the regex checks.
		return string.Concat( Log.Substring( _from ).Split( '\n' ).Select( l => l.Trim() == "play gamblingPunchCoin" ? "C" : l.Trim() == "play gamblingPunch" ? "P" : "" ) );
	}

	[Fact]
	public void Opening_FromTheStoresGambleButtonShowsCoinsAndEggsWithWhooshAndMusic()
	{
		Run( "set CoinsStorage coinsAmount 250", "set EggsStorage data.wealth 30", "load CharactersStore", "wait 1", "tap Store/Swipes Next" );
		Run( "tap Store/ChickenPale/Interface(Clone)/Gamble OnGambleButton", "wait 0.1" );
		Assert.Equal( "Gamble", Engine.CurrentScene );
		Assert.Equal( "250", Label( "Gamble/Coins" ) );
		Assert.Equal( "30", Label( "Gamble/Eggs" ) );
		// If "going to gamble" is never logged, IndexOf gives -1, Substring throws and the test
		// fails.
		string _opening = Log.Substring( Log.IndexOf( "going to gamble" ) );
		Assert.Contains( "play transitionWhoosh", _opening );
		Assert.Contains( "play gamblingMusic", _opening );
	}

	[Fact]
	public void Play_SpendsHundredCoinsAndTheMachineEventsLeadToTheGift()
	{
		Open( 250 );
		// Before any wait, both the label and the file already show 250 - 100 = 150.
		UnityEngine.Random.InitState( 1 );
		Run( "tap Gamble/Play OnPlayButton" );
		Assert.Equal( "150", Label( "Gamble/Coins" ) );
		Assert.Equal( 150, SavedCoins() );
		Assert.True( IsShown( "Gamble/Machine/Pivot/Present(Clone)" ) );
		Run( "wait 2" );
		Assert.Contains( "play gamblingMachineProcessing", Log );
		Assert.True( IsShown( "Gamble/Machine/Pivot/Present(Clone)" ) );
		Run( "wait 0.5" );
		Assert.True( IsShown( "Present(Clone)" ) );
		Assert.Contains( "play gamblingPresentOpening", Log );
		// While the present opens, neither button is found.
		Assert.False( IsShown( "Gamble/Play" ) || IsShown( "Gamble/Back" ) );
		Run( "wait 0.5" );
		Assert.True( IsShown( "Gamble/Back" ) );
		Assert.False( IsShown( "Gamble/Play" ) );
	}

	[Fact]
	public void NewCharacter_IsSavedOwnedAndShownAndTheStoreOpensOnIt()
	{
		// 100 coins is exactly the cost of one play.
		Open( 100 );
		Play( 1 );
		Assert.True( CharacterSerializableData.Load( "chr_human" )._isPurchased );
		Assert.True( CharactersList.instance.GetCharacterItemByConcreteType( ConcreteResultType.ChickenHuman ).isOwned );
		Assert.True( IsShown( "Present(Clone)/Pivot/ChickenHuman(Clone)" ) && IsShown( "Present(Clone)/NewCharacter" ) );
		Assert.False( IsShown( "Present(Clone)/Duplicate" ) );
		Assert.Equal( 30, Find<ParticleSystem>( "Gamble/Particles" ).emitted );
		Assert.Contains( "play gamblingCoolPresent", Log );
		Assert.Equal( ConcreteResultType.ChickenHuman, GambleMessage.instance.lastWinnedCharacter );
		// The first Back clears the gift, and the second leaves for the store.
		Run( "tap Gamble/Back OnBackButton", "tap Gamble/Back OnBackButton", "wait 0.1" );
		Assert.Equal( "CharactersStore", Engine.CurrentScene );
		// The store opens on the index of the character just won.
		Assert.Equal( ConcreteResultType.ChickenHuman, CharactersStorage.instance.sortedCharactersList[ SlidingStore.instance.GetCurrentIndex() ].gamblingConcreteResult );
	}

	[Fact]
	public void Duplicate_ShowsEggsFlyingToTheLabelAndLeavesFifteenCoinsToRefund()
	{
		// 200 coins pay for both plays.
		Open( 200 );
		PlayToDuplicate();
		Assert.True( IsShown( "Present(Clone)/Pivot/ChickenClassic(Clone)" ) && IsShown( "Present(Clone)/Duplicate" ) && IsShown( "Gamble/PunchHelper" ) );
		Assert.False( IsShown( "Present(Clone)/NewCharacter" ) );
		// Wealth is saved as 10 at once, but the label shows 0 until the eggs land 0.5 s later,
		// with one impact sound per egg.
		Assert.Equal( 10, WealthSerializableData.Load().GetWealth() );
		Assert.Equal( "0", Label( "Gamble/Eggs" ) );
		Run( "wait 0.5" );
		Assert.Equal( "10", Label( "Gamble/Eggs" ) );
		Assert.Equal( 10, Log.Split( '\n' ).Count( l => l.Trim() == "play travelingEggImpact" ) );
		Assert.Equal( 15, GambleMaster.instance.coinsToRefund );
	}

	[Fact]
	public void Back_RestartsAfterTheGiftLeavesWhenIdleAndWaitsWhilePlaying()
	{
		Open( 100 );
		// Back is tapped 1 s in, during processing. Two seconds later the scene is still Gamble,
		// so the tap did not leave while playing.
		Run( "tap Gamble/Play OnPlayButton", "wait 1", "tap Gamble OnBackButton", "wait 2" );
		Assert.Equal( "Gamble", Engine.CurrentScene );
		Run( "tap Gamble/Back OnBackButton", "wait 0.1" );
		Assert.False( IsShown( "Present(Clone)" ) );
		Assert.True( IsShown( "Gamble/Play" ) && Find<Animation>( "Gamble/Play" ).isPlaying );
		Run( "tap Gamble/Back OnBackButton", "wait 0.1" );
		Assert.Equal( "CharactersStore", Engine.CurrentScene );
	}

	[Fact]
	public void Punch_FirstDropsASavedCoinAndTheNextPresentClearsTheCoins()
	{
		Open( 300 );
		PlayToDuplicate();
		// 300 - 200 leaves 100; the first punch drops a coin, which gives 101 on the label and in
		// the file.
		Run( "tap Gamble/Back OnBackButton", "tap Gamble/Machine OnPunch", "wait 0.1" );
		Assert.True( IsShown( "Coin(Clone)" ) );
		Assert.Equal( "101", Label( "Gamble/Coins" ) );
		Assert.Equal( 101, SavedCoins() );
		// The dropped coin is still shown at 1.8 s into the next play and is gone by 2.1 s.
		Run( "tap Gamble/Play OnPlayButton", "wait 1.8" );
		Assert.True( IsShown( "Coin(Clone)" ) );
		Run( "wait 0.3" );
		Assert.False( IsShown( "Coin(Clone)" ) );
	}

	[Fact]
	public void Punch_RulesQuickPunchesIgnoredOneToThreeBetweenCoinsFifteenAtMost()
	{
		Open( 200 );
		// With nothing to refund, a punch plays only the plain sound.
		Run( "tap Gamble/Machine OnPunch", "wait 0.3" );
		Assert.Equal( "P", Punches( 0 ) );
		PlayToDuplicate();
		// With the duplicate present still shown, a punch plays nothing.
		Run( "tap Gamble/Machine OnPunch" );
		Assert.Equal( "", Punches( Log.IndexOf( "play gamblingPresentDuplicate" ) ) );
		int _mark = Log.Length;
		// The second tap comes at once and the third 0.2 s later; neither counts, so only one C is
		// logged.
		Run( "tap Gamble/Back OnBackButton", "tap Gamble/Machine OnPunch", "tap Gamble/Machine OnPunch", "wait 0.2", "tap Gamble/Machine OnPunch" );
		Assert.Equal( "C", Punches( _mark ) );
		// Sixty punches 0.3 s apart give the remaining coins: 15 in all, 1 to 3 plain punches
		// between coins, then only plain ones. 200 - 200 + 15 = 15.
		for( int i = 0; i < 60; i ++ )
		{
			Run( "wait 0.3", "tap Gamble/Machine OnPunch" );
		}
		Assert.Matches( "^C(P{1,3}C){14}P+$", Punches( _mark ) );
		Assert.Equal( "15", Label( "Gamble/Coins" ) );
		Assert.Equal( 15, GamblingAnimation.instance.refundedCoins.Count );
	}

	[Fact]
	public void TooFewCoins_BlinkTheLabelThreeTimesThenOpenTheCoinsStore()
	{
		// 99 is one coin short of the 100 a play costs.
		Open( 99 );
		Run( "tap Gamble/Play OnPlayButton" );
		// Sampled every 0.1 s, the label is hidden and shown three times; then the coins store
		// opens with the Gamble entry.
		List<bool> _shown = new List<bool>();
		for( int i = 0; i < 6; i ++ )
		{
			_shown.Add( IsShown( "Gamble/Coins" ) );
			Run( "wait 0.1" );
		}
		Assert.Equal( new[] { false, true, false, true, false, true }, _shown );
		Assert.Equal( "CoinsStore", Engine.CurrentScene );
		Assert.Equal( CoinsStoreEntry.Gamble, CoinsStoreMessage.instance.entry );
		Assert.Contains( "stop gamblingMusic", Log );
	}

	[Fact]
	public void Manager_ShowsTheCoinsAndGoesBackToTheCharactersStore()
	{
		Open( 120 );
		Assert.Equal( "120", Label( "Manager/Coins" ) );
		Run( "tap Manager OnBackButton", "wait 0.1" );
		Assert.Equal( "CharactersStore", Engine.CurrentScene );
	}

	[Fact]
	public void Tester_LogsAveragesOfCollectingNineteenCharacters()
	{
		UnityEngine.Random.InitState( 1 );
		Run( "load GamblingTest", "wait 0.1" );
		// Each "average ...: value" line is parsed after its colon. The first average is at least
		// 19, and the other two add up to 19 to three decimals.
		float[] _averages = Log.Split( '\n' ).Where( l => l.StartsWith( "average " ) ).Select( l => float.Parse( l.Substring( l.IndexOf( ':' ) + 1 ) ) ).ToArray();
		Assert.Equal( 3, _averages.Length );
		Assert.True( _averages[ 0 ] >= 19f );
		Assert.Equal( 19f, _averages[ 1 ] + _averages[ 2 ], 3 );
	}
}
