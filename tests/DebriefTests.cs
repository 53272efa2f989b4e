/*
 * Tests the endless and lite debriefing scenes: the cup progress bar and its coin rewards, when a
 * round counts and its high score is saved and posted, the order of buttons and popups, where each
 * button leads, the rate-us conditions and the lite offers. Round seeds GameplayData before a
 * load; Cups and Progress read the bar back.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class DebriefTests : GameTest
{
	const string Bar = "CupProgressbar(Clone)";

	/// <summary>
	/// Taps are stored negated, so Round( 5, 35, 35 ) sets -35; fewer taps than the score leave the
	/// round uncounted.
	/// </summary>
	void Round( int _highScore, int _score, int _taps )
	{
		Run( "new GameplayData", "set GameplayData highScore " + _highScore, "set GameplayData score " + _score, "set GameplayData negativeAmountOfTaps -" + _taps );
	}

	/// <summary>
	/// Current and next cup thresholds, as "10 30".
	/// </summary>
	static string Cups()
	{
		return Label( Bar + "/CurrentCupLabel" ) + " " + Label( Bar + "/NextCupLabel" );
	}

	/// <summary>
	/// Runs from 0 for an empty cup to 4 for a full one: scores 12 to 20 give (20 - 10) / (30 - 10)
	/// * 4 = 2.
	/// </summary>
	static float Progress()
	{
		return Find<Transform>( Bar + "/Progress" ).localPosition.x;
	}

	/// <summary>
	/// Starts the ambience so that its stop on leaving for the gamble shows in the log.
	/// </summary>
	static void PlayAmbience()
	{
		AudioController.instance.musicSource.clip = AudioController.instance.gameplayAmbient;
		AudioController.instance.musicSource.Play();
	}

	[Fact]
	public void WithoutGameplayDataTheDebugScoresRun()
	{
		Run( "load DebriefEndless", "set DebriefEndless debugCurrentScore 12", "set DebriefEndless debugNewScore 20", "wait 2.2" );
		Assert.Equal( "26", Label( "DebriefEndless/ScoreRibbon/Score" ) );
		Assert.Equal( "10 30", Cups() );
		Assert.Equal( 2f, Progress(), 3 );
	}

	[Fact]
	public void EachCrossedCupPlaysItsBarAndPopupAndPaysCoins()
	{
		// Score 35 from high score 5 crosses the cups at 10 and 30: the bar is empty at 0.9 s,
		// full by 2.1 s, and the first cup's popup shows by 3.5 s.
		Round( 5, 35, 35 );
		Run( "load DebriefEndless", "wait 0.9" );
		Assert.Equal( "0 10", Cups() );
		Assert.Equal( 0f, Progress() );
		Run( "wait 1.2" );
		Assert.Equal( 4f, Progress(), 3 );
		Run( "wait 1.4" );
		Assert.Equal( "cup1", Find<UnityEngine.UI.Image>( "RewardingCupPopup(Clone)/Cup" ).sprite.name );
		// The 100 coins are saved when the popup shows, but the label counts up only after it
		// closes, with 20 coinCollecting sounds.
		Assert.Contains( "<value>100</value>", File.ReadAllText( Path.Combine( saveFolder, "coinsdata" ) ) );
		Assert.Equal( "0", Label( "CoinsLabel" ) );
		Run( "tap RewardingCupPopup(Clone)/Close OnCloseButton", "wait 0.6" );
		Assert.Equal( "100", Label( "CoinsLabel" ) );
		Assert.Equal( 20, Log.Split( "play coinCollecting" ).Length - 1 );
		Assert.Equal( "10 30", Cups() );
		Run( "wait 2.4" );
		Assert.Equal( "cup2", Find<UnityEngine.UI.Image>( "RewardingCupPopup(Clone)/Cup" ).sprite.name );
		// Escape closes the second popup like its button; the bar then sits in the 30 to 60 cup at
		// (35 - 30) / (60 - 30) * 4 = 4/6.
		Run( "key Escape", "wait 2.1" );
		Assert.Equal( "200", Label( "CoinsLabel" ) );
		Assert.Equal( "30 60", Cups() );
		Assert.Equal( 4f / 6f, Progress(), 3 );
		Assert.False( IsShown( "RewardingCupPopup(Clone)" ) || IsShown( "DebriefEndless/Buttons/Replay" ) );
		Run( "wait 0.3" );
		Assert.True( IsShown( "DebriefEndless/Buttons/Replay" ) );
	}

	[Fact]
	public void CountedRoundSavesAndPostsTheHighScore()
	{
		// 130 taps cover the score 125, so the round counts, is saved as the high score of
		// endless1 and posted.
		Round( 12, 125, 130 );
		Run( "new LevelSummaryMessage", "set LevelSummaryMessage summary.filename endless1", "load DebriefEndless", "wait 0.1" );
		Assert.Equal( "125", Label( "DebriefEndless/ScoreRibbon/Score" ) );
		Assert.Equal( 8.21f, Find<SpriteRenderer>( "DebriefEndless/ScoreRibbon/RedTape" ).size.x );
		Assert.Equal( 0.45f, Find<Transform>( "DebriefEndless/ScoreRibbon/TapeRight" ).localPosition.x, 3 );
		Assert.Equal( "125", EndlessLevelSerializableData.Load( "endless1" ).highscore );
		Assert.Contains( "the highscore 125 would be posted", Log );
	}

	[Fact]
	public void RoundWithFewerTapsThanItsScoreIsNotCounted()
	{
		// 34 taps are short of 35: the old high score shows, with no bar, save or post, and the
		// buttons still come.
		Round( 5, 35, 34 );
		Run( "new LevelSummaryMessage", "set LevelSummaryMessage summary.filename endless1", "load DebriefEndless", "wait 3" );
		Assert.Equal( "5", Label( "DebriefEndless/ScoreRibbon/Score" ) );
		Assert.False( IsShown( Bar ) || File.Exists( Path.Combine( saveFolder, "endless1" ) ) );
		Assert.DoesNotContain( "would be posted", Log );
		Assert.True( IsShown( "DebriefEndless/Buttons/Levels" ) );
	}

	[Fact]
	public void ButtonsAppearOneAfterAnother()
	{
		// Characters shows by 0.4 s, before Leaders; Levels by 1 s.
		Run( "load DebriefEndless", "wait 0.4" );
		Assert.True( IsShown( "DebriefEndless/Buttons/Characters" ) );
		Assert.False( IsShown( "DebriefEndless/Buttons/Leaders" ) );
		Run( "wait 0.6" );
		Assert.True( IsShown( "DebriefEndless/Buttons/Levels" ) );
		Assert.Contains( "play debriefingPassableLitePopup", Log );
	}

	[Fact]
	public void RateUsPopupComesBeforeTheButtons()
	{
		Run( "load DebriefEndless", "set DebriefEndless debugRateUs true", "wait 1" );
		Assert.False( IsShown( "DebriefEndless/Buttons" ) );
		Run( "tap RateUsPopup(Clone)/Close OnCloseButton", "wait 1" );
		Assert.True( IsShown( "DebriefEndless/Buttons/Levels" ) );
	}

	[Fact]
	public void ButtonsLeadToTheirScreens()
	{
		// Button name and the scene it loads; its handler is On plus the name.
		string[][] _buttons = { new[] { "Characters", "CharactersStore" }, new[] { "MainMenu", "GameMode" }, new[] { "CoinsStore", "CoinsStore" }, new[] { "Levels", "ArcadeLevelsStore" } };

		foreach( string[] _button in _buttons )
		{
			Run( "load DebriefEndless", "wait 1", "tap DebriefEndless/Buttons/" + _button[ 0 ] + " On" + _button[ 0 ], "wait 0.04" );
			Assert.Equal( _button[ 1 ], Engine.CurrentScene );
		}
		// After the first Replay tap, made without GameplayData, Replay is hidden; once Round
		// makes one, Replay loads Gameplay.
		Run( "load DebriefEndless", "wait 1", "tap DebriefEndless/Buttons/Leaders OnLeaders", "tap DebriefEndless/Buttons/Replay OnReplay", "wait 0.04" );
		Assert.Contains( "the leaderboards would be shown", Log );
		Assert.False( IsShown( "DebriefEndless/Buttons/Replay" ) );
		Round( 0, 0, 0 );
		Run( "wait 1", "tap DebriefEndless/Buttons/Replay OnReplay", "wait 0.04" );
		Assert.Equal( "Gameplay", Engine.CurrentScene );
	}

	[Fact]
	public void NavigationPopupTurnsTheControlsOffUntilItCloses()
	{
		// While the navigation popup is open the buttons are hidden and Escape does nothing.
		Run( "load DebriefEndless", "wait 1", "tap DebriefEndless/Buttons/Navigation OnNavigation", "key Escape" );
		Assert.False( IsShown( "DebriefEndless/Buttons" ) );
		Run( "tap NavigationPopup(Clone)/Close OnCloseButton", "wait 0.1" );
		Assert.True( IsShown( "DebriefEndless/Buttons/Levels" ) && Engine.CurrentScene == "DebriefEndless" );
	}

	[Fact]
	public void EscapeLoadsTheLevelsOnceTheButtonsShow()
	{
		// Escape is ignored before the buttons show and while a SettingsRibbon exists; afterward
		// it loads ArcadeLevelsStore.
		Run( "load DebriefEndless", "wait 0.1", "key Escape", "wait 1", "new SettingsRibbon", "key Escape" );
		Assert.Equal( "DebriefEndless", Engine.CurrentScene );
		Object.DestroyImmediate( SettingsRibbon.instance.gameObject );
		Run( "key Escape" );
		Assert.Equal( "ArcadeLevelsStore", Engine.CurrentScene );
	}

	[Fact]
	public void PrefabMakesAnAudioControllerWhereNoneExists()
	{
		// With the AudioController gone the scene makes one from its prefab, which plays the
		// click.
		Object.DestroyImmediate( AudioController.instance.gameObject );
		Run( "load DebriefEndless", "wait 1", "tap DebriefEndless/Buttons/Leaders OnLeaders" );
		Assert.True( IsShown( "AudioController(Clone)" ) );
		Assert.Contains( "play uiButtonClick", Log );
	}

	[Fact]
	public void ProgressionTasksRunFromTheOldToTheNewScore()
	{
		Run( "load DebriefEndless" );
		// The method is private, so it is called by reflection with old and new scores.
		MethodInfo _compile = typeof( DebriefEndlessFullscreen ).GetMethod( "CompileProgressionTasks", BindingFlags.Instance | BindingFlags.NonPublic );
		// Tasks read start-end:score, score being the new score capped at the cup's end less the
		// cup's start: 5 to 65 ends with 60-100 at 65 - 60 = 5. They begin at the old score's cup
		// and none goes past 220; a drop gives only the new score's cup, equal scores none.
		Dictionary<int[], string> _cases = new Dictionary<int[], string>
		{
			{ new[] { 5, 20 }, "0-10:10 10-30:10" },
			{ new[] { 12, 25 }, "10-30:15" },
			{ new[] { 5, 65 }, "0-10:10 10-30:20 30-60:30 60-100:5" },
			{ new[] { 100, 250 }, "100-150:50 150-220:70" },
			{ new[] { 50, 20 }, "10-30:10" },
			{ new[] { 10, 10 }, "" },
			{ new[] { 0, 0 }, "" }
		};

		foreach( KeyValuePair<int[], string> _case in _cases )
		{
			List<CupProgressBarTask> _tasks = (List<CupProgressBarTask>)_compile.Invoke( DebriefEndlessFullscreen.instance, new object[] { _case.Key[ 0 ], _case.Key[ 1 ] } );
			Assert.Equal( _case.Value, string.Join( " ", _tasks.Select( t => t.start + "-" + t.end + ":" + t.score ) ) );
		}
	}

	[Fact]
	public void RateUsAsksAfterAHighScoreWhenNotRatedAndLaunchesPassed()
	{
		// high score, rated, launches, shown at launch, and whether the popup comes
		object[][] _cases =
		{
			new object[] { 220, false, 3, 1, true }, new object[] { 220, false, 2, 1, false }, new object[] { 220, true, 9, 1, false },
			new object[] { 10, false, 9, 1, false }
		};
		// 999 taps keep every round counted.
		Round( 0, 0, 999 );

		foreach( object[] _case in _cases )
		{
			// The popup needs a high score such as 220 and no rating; 3 launches with
			// RateAppShownAt 1 bring it, 2 do not.
			StatisticsSerializableData _data = new StatisticsSerializableData { IsAppRated = (bool)_case[ 1 ], amountOfLaunches = (int)_case[ 2 ], RateAppShownAt = (int)_case[ 3 ] };
			CylaLin.Serializer.Serialize( _data, saveFolder + PlayerStatistics.filename );
			Run( "set GameplayData highScore " + _case[ 0 ], "set GameplayData score " + _case[ 0 ], "load DebriefEndless", "wait 1" );
			Assert.Equal( (bool)_case[ 4 ], IsShown( "RateUsPopup(Clone)" ) );
		}
		// Without the statistics file no popup comes.
		File.Delete( saveFolder + PlayerStatistics.filename );
		Run( "load DebriefEndless", "wait 1" );
		Assert.False( IsShown( "RateUsPopup(Clone)" ) );
	}

	[Fact]
	public void LiteOffersTakeTheirLines()
	{
		// ShowOffers takes the gamble flag then the video flag: one offer sits at y 0, two split
		// to 150 and -150, and dropping the video centers the gamble offer.
		Run( "load DebriefLite", "wait 0.1" );
		Assert.False( IsShown( "DebriefLiteOffer/GambleOffer" ) || IsShown( "DebriefLiteOffer/VideoOffer" ) );
		Run( "tap DebriefLiteOffer ShowOffers false true" );
		Assert.Equal( 0f, Find<RectTransform>( "DebriefLiteOffer/VideoOffer" ).anchoredPosition.y );
		Run( "tap DebriefLiteOffer ShowOffers true true" );
		Assert.Equal( 150f, Find<RectTransform>( "DebriefLiteOffer/GambleOffer" ).anchoredPosition.y );
		Assert.Equal( -150f, Find<RectTransform>( "DebriefLiteOffer/VideoOffer" ).anchoredPosition.y );
		Run( "tap DebriefLiteOffer DestroyVideoOffer" );
		Assert.False( IsShown( "DebriefLiteOffer/VideoOffer" ) );
		Assert.Equal( 0f, Find<RectTransform>( "DebriefLiteOffer/GambleOffer" ).anchoredPosition.y );
	}

	[Fact]
	public void LiteVideoButtonAsksForOneVideo()
	{
		// A tap under a NavigationPopup asks nothing; after it closes, two quick taps ask once.
		Run( "load DebriefLite", "tap DebriefLiteOffer ShowOffers true true", "new NavigationPopup", "tap DebriefLiteOffer/VideoOffer/Video OnVideoButton" );
		Assert.DoesNotContain( "ads:", Log );
		Run( "tap NavigationPopup OnCloseButton", "wait 0.1", "tap DebriefLiteOffer/VideoOffer/Video OnVideoButton", "tap DebriefLiteOffer/VideoOffer/Video OnVideoButton" );
		Assert.Single( Log.Split( '\n' ), l => l.StartsWith( "ads: no rewarded video" ) );
	}

	[Fact]
	public void LiteGambleButtonLoadsTheGambleOnce()
	{
		PlayAmbience();
		// Likewise, two taps after the popup closes stop the ambience once and load Gamble.
		Run( "load DebriefLite", "tap DebriefLiteOffer ShowOffers true false", "new NavigationPopup", "tap DebriefLiteOffer/GambleOffer/Gamble OnGamblingButton", "wait 0.04" );
		Assert.Equal( "DebriefLite", Engine.CurrentScene );
		Run( "tap NavigationPopup OnCloseButton", "wait 0.1", "tap DebriefLiteOffer/GambleOffer/Gamble OnGamblingButton", "tap DebriefLiteOffer/GambleOffer/Gamble OnGamblingButton" );
		Assert.Single( Log.Split( '\n' ), l => l.StartsWith( "stop gameplayAmbient" ) );
		Run( "wait 0.04" );
		Assert.Equal( "Gamble", Engine.CurrentScene );
	}

	[Fact]
	public void GambleRibbonButtonAppearsAndLoadsTheGamble()
	{
		PlayAmbience();
		// The ribbon's button shows between 0.1 s and 0.3 s; a tap under the navigation popup
		// leaves it up, and one after closing hides the buttons and loads Gamble.
		Run( "load DebriefLite", "wait 0.1" );
		Assert.False( IsShown( "GambleRibbon/Buttons/Gamble" ) );
		Run( "wait 0.2", "new NavigationPopup", "tap GambleRibbon/Buttons/Gamble OnGambleButton", "wait 0.04" );
		Assert.True( IsShown( "GambleRibbon/Buttons/Gamble" ) );
		Run( "tap NavigationPopup OnCloseButton", "wait 0.1", "tap GambleRibbon/Buttons/Gamble OnGambleButton" );
		Assert.False( IsShown( "GambleRibbon/Buttons" ) );
		Assert.Contains( "stop gameplayAmbient", Log );
		Run( "wait 0.04" );
		Assert.Equal( "Gamble", Engine.CurrentScene );
	}
}
