/*
 * Checks the coins store scene: pack prices and the billing fallback, swipes between packs with
 * the chicken running to the selected one, the purchase popup, letter codes typed on the A and B
 * buttons, and where Back and Escape lead; the helpers turn strings into taps and read the log and
 * objects back.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CoinsStoreTests : GameTest
{
	const string popup = "PurchasingProcessPopup(Clone)";
	/// <summary>
	/// Pack names under Store, in the order the prices are checked.
	/// </summary>
	static readonly string[] packs = { "Smallest", "Small", "Middle", "Big", "Large" };

	/// <summary>
	/// Each a taps the A button and any other letter taps B.
	/// </summary>
	void Type( string _letters )
	{
		foreach( char _letter in _letters )
		{
			Run( _letter == 'a' ? "tap CoinsStore/A OnButtonA" : "tap CoinsStore/B OnButtonB" );
		}
	}

	/// <summary>
	/// Splitting on the line yields one part more than its occurrences: twice gives 3 parts, so 2.
	/// Matches inside longer lines count too.
	/// </summary>
	int Count( string _line )
	{
		return Log.Split( _line ).Length - 1;
	}

	static string Clip( string _path )
	{
		return Find<Animator>( _path ).GetCurrentAnimatorClipInfo( 0 )[ 0 ].clip.name;
	}

	static float X( string _path )
	{
		return GameObject.Find( _path ).transform.position.x;
	}

	[Fact]
	public void OpeningShowsSavedWealthPricesAndPlaysMusic()
	{
		Run( "set CoinsStorage coinsAmount 1234", "set EggsStorage data.wealth 56", "load CoinsStore", "wait 0.1" );
		Assert.Equal( "1234", Label( "CoinsStore/Coins" ) );
		Assert.Equal( "56", Label( "CoinsStore/Eggs" ) );
		Assert.Equal( new[] { "0.99 USD", "1.99 USD", "4.99 USD", "9.99 USD", "19.99 USD" }, packs.Select( p => Label( "Store/" + p + "/Price" ) ) );
		Assert.Contains( "play tutorialMusic", Log );

		// With billing disconnected every pack's price reads OOPS!.
		Run( "set BillingManager connected false", "load CoinsStore", "wait 0.1" );
		Assert.All( packs, p => Assert.Equal( "OOPS!", Label( "Store/" + p + "/Price" ) ) );
	}

	[Fact]
	public void SwipesSelectAPackAndTheChickenRunsToIt()
	{
		// Next selects Small and moves ChickenTarget to x 4 at once; the chicken chases it,
		// partway at 0.5 s and idle on x 4 by 1 s.
		Run( "load CoinsStore", "wait 0.1", "tap Store Next" );
		Assert.True( IsShown( "Store/Small/Description" ) && IsShown( "Store/Small/Purchase" ) );
		Assert.False( IsShown( "Store/Smallest/Description" ) || IsShown( "Store/Smallest/Purchase" ) );
		Assert.True( Find<Animation>( "Store/Small" ).IsPlaying( "120_grow" ) && Find<Animation>( "Store/Smallest" ).IsPlaying( "120_shrink" ) );
		Assert.Contains( "play coinsStoreSwipe", Log );
		Assert.Equal( 4f, X( "ChickenTarget" ) );

		Run( "wait 0.5" );
		Assert.Equal( "chase", Clip( "CoinsStoreChicken" ) );
		Assert.InRange( X( "CoinsStoreChicken" ), 0.1f, 3.9f );
		Run( "wait 0.5" );
		Assert.Equal( "idle", Clip( "CoinsStoreChicken" ) );
		Assert.Equal( 4f, X( "CoinsStoreChicken" ) );

		Run( "tap Store Previous" );
		Assert.True( IsShown( "Store/Smallest/Description" ) && !IsShown( "Store/Small/Description" ) );
		Assert.Equal( 0f, X( "ChickenTarget" ) );
	}

	[Fact]
	public void BuyingShowsThePopupAndTheStoreAnswersUnpaid()
	{
		Run( "load CoinsStore", "wait 0.1", "tap Store/Smallest/Purchase OnPurchaseButton", "wait 0.5" );
		Assert.NotEqual( 0f, Find<Transform>( popup + "/Spinner" ).localEulerAngles.z );

		// The second Purchase and the Back tap come while the popup is up and do nothing: one
		// refusal and one click are logged in all, and coins stay 0.
		Run( "tap Store/Smallest/Purchase OnPurchaseButton", "tap CoinsStore/Back OnBackButton", "wait 0.1" );
		Assert.Equal( "CoinsStore", Engine.CurrentScene );
		Assert.True( IsShown( popup ) );
		Run( "wait 0.5" );
		Assert.False( IsShown( popup ) );
		Assert.Equal( 1, Count( "refused the payment for coinpack smallest" ) );
		Assert.Equal( 1, Count( "play uiButtonClick" ) );
		Assert.Equal( "0", Label( "CoinsStore/Coins" ) );
	}

	[Fact]
	public void ThePopupsSuccessShowsItsIconClosesAndGoes()
	{
		// secondsToAnswer 5 keeps billing from answering during these waits, so DisplaySuccess is
		// invoked on the popup directly.
		Run( "load CoinsStore", "wait 0.1", "set BillingManager secondsToAnswer 5", "tap Store/Smallest/Purchase OnPurchaseButton", "wait 0.1" );
		Run( "tap " + popup + " DisplaySuccess", "wait 0.6" );
		Assert.True( IsShown( popup + "/Success" ) );
		Assert.Contains( "play cashPurchasingSuccess", Log );
		// The close clip plays by 2.1 s; the popup is still up at 2.6 s and gone by 2.8 s.
		Run( "wait 1.5" );
		Assert.Equal( "close", Clip( popup ) );
		Run( "wait 0.5" );
		Assert.True( IsShown( popup ) );
		Run( "wait 0.2" );
		Assert.False( IsShown( popup ) );
	}

	[Fact]
	public void BackReturnsToTheCharactersStoreItCameFrom()
	{
		Run( "load CharactersStore", "wait 0.5", "tap CharactersStore/Buttons/Coins OnCoinsButton", "wait 0.1" );
		Assert.Equal( "CoinsStore", Engine.CurrentScene );
		Assert.False( IsShown( "Coins store message" ) );

		Run( "tap CoinsStore/Back OnBackButton", "wait 0.1" );
		Assert.Equal( "CharactersStore", Engine.CurrentScene );
		Assert.Contains( "stop tutorialMusic", Log );
	}

	[Fact]
	public void CodesAddCoinsEggsAndNoAds()
	{
		Run( "load CoinsStore", "wait 0.1" );
		// aabbabab gives 5000 coins, also saved as the string value in coinsdata; bbaababa gives
		// 1000 eggs; ababaabb turns ads off.
		Type( "aabbabab" );
		Assert.Equal( "5000", Label( "CoinsStore/Coins" ) );
		Assert.Equal( "5000", CylaLin.Serializer.Deserialize<CoinsSerializableData>( saveFolder + "/coinsdata" ).value );
		Type( "bbaababa" );
		Assert.Equal( "1000", Label( "CoinsStore/Eggs" ) );
		Assert.Equal( 1000, WealthSerializableData.Load().GetWealth() );
		Assert.Equal( 2, Count( "play rewardCoinsEnd" ) );
		Type( "ababaabb" );
		Assert.True( AdsManager.instance.noAds );
		Assert.Contains( "play advertHardmodeSound", Log );
	}

	[Fact]
	public void OnlyTheLastEightLettersCount()
	{
		Run( "load CoinsStore", "wait 0.1" );
		// Fifteen taps whose last eight are aabbabab still give the coins.
		Type( "bbbaabbaabbabab" );
		Assert.Equal( "5000", Label( "CoinsStore/Coins" ) );
		// Each half is a code with one extra letter; coins stay 5000 and eggs 0.
		Type( "aabbaabab" + "bbaabbaba" );
		Assert.Equal( "5000", Label( "CoinsStore/Coins" ) );
		Assert.Equal( "0", Label( "CoinsStore/Eggs" ) );
	}

	[Fact]
	public void EscapeGoesToTheEntryElseTheGameModeElseGameMode()
	{
		string Leave( params string[] _setup )
		{
			Run( _setup );
			Run( "load CoinsStore", "wait 0.1", "key Escape" );
			return Engine.CurrentScene;
		}

		// Each entry leads back to its scene, except PassableLevelsStore, which goes to
		// EasyLevelsStore.
		foreach( var _case in new[] { ( "CharactersStore", "CharactersStore" ), ( "Gamble", "Gamble" ), ( "ArcadeLevelsStore", "ArcadeLevelsStore" ), ( "HardcoreLevelsStore", "HardcoreLevelsStore" ), ( "PassableLevelsStore", "EasyLevelsStore" ) } )
		{
			Assert.Equal( _case.Item2, Leave( "new CoinsStoreMessage", "set CoinsStoreMessage entry " + _case.Item1 ) );
		}
		// Without an entry message Escape goes to GameMode, or to the level store of a
		// GameModeMessage, Passable giving EasyLevelsStore here.
		Assert.Equal( "GameMode", Leave() );
		Assert.Equal( "ArcadeLevelsStore", Leave( "new GameModeMessage", "set GameModeMessage currentGameMode Endless" ) );
		Assert.Equal( "EasyLevelsStore", Leave( "set GameModeMessage currentGameMode Passable" ) );
	}
}
