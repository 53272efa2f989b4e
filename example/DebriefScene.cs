/*
 * Builds the two end-of-round screens. BuildEndless makes the endless debrief: a score ribbon with
 * aligned tapes, a coins label with its icons, seven popup buttons plus a hidden replay button, a
 * spawner that flies coins to the coins label, and the inactive prefabs the screen spawns later.
 * BuildLite makes the lite screen: an offer object with gamble and video offers and three line
 * positions, plus a separate gamble ribbon. Aligned, CupSprites and the prefab helpers build parts
 * for BuildEndless; Offer builds parts for BuildLite.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The end-of-round screens: DebriefEndless and DebriefLite.
/// </summary>
public static class DebriefScene
{
	/// <summary>
	/// Each name becomes a child of Buttons with a popup animation, and is added to the debrief's
	/// buttons in this order.
	/// </summary>
	static readonly string[] buttonNames = { "Replay", "Characters", "Leaders", "Navigation", "MainMenu", "CoinsStore", "Levels" };

	public static void BuildEndless( Host _host )
	{
		DebriefEndlessFullscreen _debrief = _host.Add<DebriefEndlessFullscreen>( "DebriefEndless", null );
		GameObject _root = _debrief.gameObject;

		_debrief.scoreRibbonObject = _host.Create( "ScoreRibbon", _root );
		_debrief.highscoreText = _host.Label( "Score", _debrief.scoreRibbonObject );
		// The tapes are made under the score ribbon, which is the label's parent.
		_debrief.scoreAlignComponent = Aligned( _host, _debrief.highscoreText, "TapeLeft", "TapeRight" );
		_debrief.spriteOfRedTape = _host.Add<SpriteRenderer>( "RedTape", _debrief.scoreRibbonObject );
		TextMesh _record = _host.Label( "NewRecord", _root );
		_record.text = "NEW RECORD";
		_debrief.newRecordLabel = _record.gameObject;
		_debrief.highscoreAnimation = _host.AddAnimation( _host.Create( "Highscore", _root ), "highscore" );

		_debrief.coinsAnimation = _host.Create( "Coins", _root );
		_debrief.coinsAnimation.transform.localPosition = new Vector3( 3f, 4f, 0f );
		TextMesh _label = _host.Label( "CoinsLabel", _debrief.coinsAnimation );
		DebriefingCoinsLabel _coins = _label.gameObject.AddComponent<DebriefingCoinsLabel>();
		_coins.coinsLabel = _label;
		_coins.plusIconAlign = Aligned( _host, _coins.coinsLabel, "Coin", "Plus" );
		// One alignment component serves as both the coins label's plus-icon alignment and the
		// debrief's eggs alignment.
		_debrief.eggsAlignmentComponent = _coins.plusIconAlign;

		_debrief.buttonsManager = _host.Create( "Buttons", _root );
		foreach( string _name in buttonNames )
		{
			_debrief.buttons.Add( _host.AddAnimation( _host.Create( _name, _debrief.buttonsManager ), "popup" ) );
		}
		_debrief.everyplayReplayButton = _host.Create( "EveryplayReplay", _debrief.buttonsManager );
		// Because it is inactive, show leaves it out and Find cannot reach it by path; it is also
		// not in the buttons list.
		_debrief.everyplayReplayButton.SetActive( false );

		_debrief.travelingCoinsSpawner = _host.Add<CanvasTravelingObjectSpawner>( "TravelingCoins", _root );
		_debrief.travelingCoinsSpawner.prefab = _host.Prefab( "Coin" );
		_debrief.travelingCoinsSpawner.startPoint = _host.Create( "Start", _debrief.travelingCoinsSpawner.gameObject ).transform;
		// Coins fly from Start, a child of the spawner, to the coins label's own object, over half
		// a second.
		_debrief.travelingCoinsSpawner.endPoint = _coins.transform;
		_debrief.travelingCoinsSpawner.flightTime = 0.5f;

		_debrief.cupProgressBarPrefab = ProgressbarPrefab( _host );
		_debrief.rewardingCupPopupPrefab = RewardingCupPrefab( _host );
		_debrief.navigationPopupPrefab = Popup<NavigationPopup>( _host, "NavigationPopup" );
		_debrief.prefabOfRateUsPopup = Popup<RateUsPopup>( _host, "RateUsPopup" );
		_debrief.transitionWithLogo = _host.Prefab( "TransitionWithLogo" );
		// This audio controller copy sits under the inactive prefab holder, so it is built like
		// the kept one but does not run itself.
		_debrief.audioControllerPrefab = _host.AddAudioController( _host.Prefab( "AudioController" ) ).gameObject;
	}

	/// <summary>
	/// With the labels' character size of 0.1 and this offset of 0.3, a three-character text puts
	/// the left icon at x −0.45 and the right one at x 0.45, from 3 × 0.1 / 2 + 0.3.
	/// </summary>
	static AlignWithTextMeshTwoPoint Aligned( Host _host, TextMesh _label, string _left, string _right )
	{
		AlignWithTextMeshTwoPoint _align = _label.gameObject.AddComponent<AlignWithTextMeshTwoPoint>();
		_align.textMesh = _label;
		_align.leftObject = _host.Create( _left, _label.transform.parent.gameObject ).transform;
		_align.rightObject = _host.Create( _right, _label.transform.parent.gameObject ).transform;
		_align.offset = 0.3f;
		return _align;
	}

	static Sprite[] CupSprites( Host _host )
	{
		// Makes one sprite per cup score in ArcadeCupSequence, named cup0 upward; each call makes
		// fresh sprites, so the progress bar and the cup popup hold separate arrays.
		Sprite[] _sprites = new Sprite[ ArcadeCupSequence.cups.Length ];

		for( int i = 0; i < _sprites.Length; i ++ )
		{
			_sprites[ i ] = _host.Sprite( "cup" + i );
		}
		return _sprites;
	}

	static GameObject ProgressbarPrefab( Host _host )
	{
		DebriefingArcadeCupProgressbar _bar = _host.Prefab( "CupProgressbar" ).AddComponent<DebriefingArcadeCupProgressbar>();
		GameObject _root = _bar.gameObject;

		// Entry fires OnFadedIn at its end, half a second in; achievement fires no event.
		_bar.animatorComponent = _host.AddAnimator( _root, _host.Clip( "Entry", 0.5f, "OnFadedIn" ), _host.Clip( "achievement", 0.5f, null ) );
		_bar.currentCupLabel = _host.Label( "CurrentCupLabel", _root );
		_bar.nextCupLabel = _host.Label( "NextCupLabel", _root );
		_bar.progressTransform = _host.Create( "Progress", _root ).transform;
		_bar.endPointTransform = _host.Create( "EndPoint", _root ).transform;
		// The end point sits four units to the right of the bar's origin.
		_bar.endPointTransform.localPosition = new Vector3( 4f, 0f, 0f );
		_bar.particles = _host.Add<ParticleSystem>( "Particles", _root );
		_bar.cupSprites = CupSprites( _host );
		_bar.currentCup = _host.Add<SpriteRenderer>( "CurrentCup", _root );
		_bar.nextCup = _host.Add<SpriteRenderer>( "NextCup", _root );
		return _root;
	}

	static GameObject RewardingCupPrefab( Host _host )
	{
		RewardingCupPopup _popup = _host.Prefab( "RewardingCupPopup" ).AddComponent<RewardingCupPopup>();
		GameObject _root = _popup.gameObject;

		_popup.cupSprite = _host.Add<Image>( "Cup", _root );
		_popup.cupSprites = CupSprites( _host );
		_popup.cupAnimationComponent = _root.AddComponent<Animation>();
		// A legacy Animation, not an Animator, holds the fadeout clip, which calls OnFadedOut at
		// 0.5 seconds.
		_popup.cupAnimationComponent.AddClip( _host.Clip( "RewardingCupFadeout", 0.5f, "OnFadedOut" ), "RewardingCupFadeout" );
		_popup.animatedIconObject = _host.Create( "Icon", _root );
		_popup.messageLabelObject = _host.Label( "Message", _root ).gameObject;
		_popup.closeButtonObject = _host.Create( "Close", _root );
		return _root;
	}

	/// <summary>
	/// Each simple popup is an inactive prefab carrying component T and one Close child.
	/// </summary>
	static GameObject Popup<T>( Host _host, string _name ) where T : Component
	{
		GameObject _popup = _host.Prefab( _name );
		_popup.AddComponent<T>();
		_host.Create( "Close", _popup );
		return _popup;
	}

	public static void BuildLite( Host _host )
	{
		DebriefLiteOffer _offer = _host.Add<DebriefLiteOffer>( "DebriefLiteOffer", null );
		_offer.gamblingOfferObject = Offer( _host, "GambleOffer", "Gamble", _offer.gameObject );
		_offer.videoOfferObject = Offer( _host, "VideoOffer", "Video", _offer.gameObject );
		// The three line positions are 150 units apart, with the middle one at the origin.
		_offer.lineTopPosition = new Vector3( 0f, 150f, 0f );
		_offer.lineMiddlePosition = Vector3.zero;
		_offer.lineBottomPosition = new Vector3( 0f, -150f, 0f );

		GambleRibbon _ribbon = _host.Add<GambleRibbon>( "GambleRibbon", null );
		_ribbon.buttonsManagerObject = _host.Create( "Buttons", _ribbon.gameObject );
		_ribbon.gambleButtonObject = _host.Create( "Gamble", _ribbon.buttonsManagerObject );
	}

	static GameObject Offer( Host _host, string _name, string _button, GameObject _parent )
	{
		GameObject _offer = _host.Create( _name, _parent );
		// Only the offer gets a RectTransform; its button child keeps a plain Transform.
		_offer.AddComponent<RectTransform>();
		_host.Create( _button, _offer );
		return _offer;
	}
}
