/*
 * Builds the gamble screen in code: the master object with its module, a coins label and an eggs
 * label, the gambling machine whose animation events call the master's handlers, the gambling
 * animation parts, an eggs spawner, the present prefab and a separate manager. BuildTest makes
 * only the algorithm tester with its own module. Event and Present are helpers for Build.
 */
using UnityEngine;
using UnityEngine.UI;
using Gambling;

/// <summary>
/// The Gamble scene, and GamblingTest, the scene of the gambling algorithm's tester.
/// </summary>
public static class GambleScene
{
	public static void Build( Host _host )
	{
		GambleMaster _master = _host.Add<GambleMaster>( "Gamble", null );
		GameObject _root = _master.gameObject;
		_root.AddComponent<GamblingModule>();

		_master.labelOfCoins = _host.CanvasLabel( "Coins", _root );
		_master.eggsAlignment = _master.labelOfCoins.gameObject.AddComponent<AlignWithTextCanvasTwoPoint>();
		_master.eggsAlignment.text = _master.labelOfCoins;
		// The icons are children of the label itself; with font size 40 and offset 0, a
		// two-character text places them at anchored x −40 and x 40.
		_master.eggsAlignment.leftObject = _host.Create( "Left", _master.labelOfCoins.gameObject ).AddComponent<RectTransform>();
		_master.eggsAlignment.rightObject = _host.Create( "Right", _master.labelOfCoins.gameObject ).AddComponent<RectTransform>();

		EggsUILabel _eggs = _host.CanvasLabel( "Eggs", _root ).gameObject.AddComponent<EggsUILabel>();
		_eggs.label = _eggs.GetComponent<Text>();

		GamblingMachine _machine = _host.Add<GamblingMachine>( "Machine", _root );
		_machine.pivotOfPresent = _host.Create( "Pivot", _machine.gameObject ).transform;
		// Clip adds each end event first and Event then adds a mid-clip one. So action calls
		// OnTriggerPull at 0.1 s and OnPresentDroped at 1 s, and opening calls OnPresentOpen at
		// 0.1 s and OnGiftShowed at 0.5 s.
		_machine.animatorComponent = _host.AddAnimator( _machine.gameObject,
			Event( _host.Clip( "action", 1f, "OnPresentDroped" ), 0.1f, "OnTriggerPull" ),
			_host.Clip( "present", 0.5f, "OnPresentFlied" ),
			Event( _host.Clip( "opening", 0.5f, "OnGiftShowed" ), 0.1f, "OnPresentOpen" ),
			_host.Clip( "idle", 1f, null ), _host.Clip( "punch", 0.2f, null ) );
		_machine.onPresentDroped.AddListener( _master.OnPresentDroped );
		_machine.onPresentFlied.AddListener( _master.OnPresentReachedCamera );
		_machine.onGiftShowed.AddListener( _master.OnGiftShowed );

		GamblingAnimation _animation = _root.AddComponent<GamblingAnimation>();
		_animation.buttonPlayAnimation = _host.AddAnimation( _host.Create( "Play", _root ), "popdown", "popup_long" );
		_animation.buttonBack = _host.Create( "Back", _root );
		_animation.punchHelper = _host.Create( "PunchHelper", _root );
		// The punch helper starts inactive.
		_animation.punchHelper.SetActive( false );
		_animation.presentParticles = _host.Add<ParticleSystem>( "Particles", _root );
		_animation.coinRespawnPoint = _host.Create( "CoinPoint", _root ).transform;
		_animation.uiAnimator = _host.AddAnimator( _host.Create( "Fade", _root ), _host.Clip( "fadein", 0.5f, null ), _host.Clip( "fadeout", 0.5f, null ) );

		RefundCoinLauncher _coin = _host.Prefab( "Coin" ).AddComponent<RefundCoinLauncher>();
		_coin.rigidbodyComponent = _coin.gameObject.AddComponent<Rigidbody>();
		_coin.multiplier = 5f;
		_animation.refundedCoinPrefab = _coin.gameObject;

		// The spawner is a root object of its own; the eggs it spawns end at the eggs label.
		_master.eggsSpawner = _host.Add<CanvasTravelingObjectSpawner>( "EggsSpawner", null );
		_master.eggsSpawner.prefab = _host.Prefab( "Egg" );
		_master.eggsSpawner.endPoint = _eggs.transform;
		_master.eggsSpawner.flightTime = 0.5f;
		_master.prefabOfPresent = Present( _host );

		GamblingManager _manager = _host.Add<GamblingManager>( "Manager", null );
		// This is a second object named Coins, at path Manager/Coins, separate from Gamble/Coins.
		_manager.coinsLabel = _host.CanvasLabel( "Coins", _manager.gameObject );
	}

	public static void BuildTest( Host _host )
	{
		GamblingAlgorithmTester _tester = _host.Add<GamblingAlgorithmTester>( "GamblingTest", null );
		_tester.module = _tester.gameObject.AddComponent<GamblingModule>();
	}

	/// <summary>
	/// Adds the event to the clip and returns that same clip, so calls can nest inside
	/// AddAnimator's argument list.
	/// </summary>
	static AnimationClip Event( AnimationClip _clip, float _time, string _function )
	{
		AnimationEvent _event = new AnimationEvent();
		_event.time = _time;
		_event.functionName = _function;
		_clip.AddEvent( _event );
		return _clip;
	}

	static GameObject Present( Host _host )
	{
		GamblePresent _present = _host.Prefab( "Present" ).AddComponent<GamblePresent>();
		GameObject _root = _present.gameObject;

		for( int i = 0; i < 20; i ++ )
		{
			string _name = ( (ConcreteResultType)i ).ToString();
			// The first seven characters of each enum name are dropped to form the field name:
			// ChickenClassic gives characterClassic, which is set to the prefab named
			// ChickenClassic. A shorter name makes Substring throw, and a name with no matching
			// public field makes GetField return null and the call throw.
			typeof( GamblePresent ).GetField( "character" + _name.Substring( 7 ) ).SetValue( _present, _host.Prefab( _name ) );
		}
		_present.graphicsNewCharacter = _host.Create( "NewCharacter", _root );
		_present.graphicsDuplicate = _host.Create( "Duplicate", _root );
		_present.animatorComponent = _host.AddAnimator( _root, _host.Clip( "turning", 1f, null ) );
		_present.pivotForPresent = _host.Create( "Pivot", _root ).transform;
		_present.eggSpawningPoint = _host.Create( "EggPoint", _root ).transform;
		return _root;
	}
}
