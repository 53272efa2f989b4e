/*
 * Builds each screen and runs the game from text commands. The constructor resets the engine,
 * points the save path at the given folder, registers a builder for each scene name and creates
 * the objects kept across loads. The scene classes call its building blocks to make objects,
 * labels, clips, animators and placeholders, and prefabs go under one inactive holder made on
 * first use. Run turns one text line into engine calls, frames, reflection calls on components or
 * a printed tree, and prints every error instead of throwing it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for the game scripts: builds each screen's objects the way a Unity scene would,
/// runs the frame loop and takes a player's taps and keys as typed commands.
/// </summary>
public class Host
{
	/// <summary>
	/// The inactive holder for every prefab, made by the first call to Prefab.
	/// </summary>
	GameObject prefabs;

	public Host( string _saveFolder )
	{
		Engine.Reset();
		Directory.CreateDirectory( _saveFolder );
		Application.persistentDataPath = _saveFolder;

		// Each lambda only wraps its Build, so no part of any scene is built here.
		RegisterScenes();
		CreateKeptObjects();
	}

	void RegisterScenes()
	{
		Engine.RegisterScene( "CharactersStore", () => CharactersStoreScene.Build( this ) );
		Engine.RegisterScene( "CoinsStore", () => CoinsStoreScene.Build( this ) );
		Engine.RegisterScene( "Gamble", () => GambleScene.Build( this ) );
		Engine.RegisterScene( "GamblingTest", () => GambleScene.BuildTest( this ) );
		Engine.RegisterScene( "DebriefEndless", () => DebriefScene.BuildEndless( this ) );
		Engine.RegisterScene( "DebriefLite", () => DebriefScene.BuildLite( this ) );

		// Screens that are not in this code load as empty scenes.
		foreach( string _name in new string[] { "GameMode", "ArcadeLevelsStore", "EasyLevelsStore", "HardcoreLevelsStore", "Gameplay", "Tutorial" } )
		{
			Engine.RegisterScene( _name, () => { } );
		}
	}

	/// <summary>
	/// The objects a first scene of the game would hold and keep through every load.
	/// </summary>
	void CreateKeptObjects()
	{
		Add<TransitionController>( "TransitionController", null );
		AddAudioController( Create( "AudioController", null ) );
		Add<CoinsStorage>( "CoinsStorage", null );
		Add<EggsStorage>( "EggsStorage", null );
		Add<CharactersList>( "CharactersList", null );

		CylaLin.BillingManager _billing = Add<CylaLin.BillingManager>( "BillingManager", null );
		// The prices are strings, one per coin pack size, with the currency code set beside them.
		_billing.priceOfCoinpackSmallest = "0.99";
		_billing.priceOfCoinpackSmall = "1.99";
		_billing.priceOfCoinpackMiddle = "4.99";
		_billing.priceOfCoinpackBig = "9.99";
		_billing.priceOfCoinpackLarge = "19.99";
		_billing.currencyCode = "USD";

		Add<AdsManager>( "AdsManager", null );
		Add<ServicesManager>( "ServicesManager", null );
	}

	#region building blocks for the scenes

	public GameObject Create( string _name, GameObject _parent )
	{
		GameObject _object = new GameObject( _name );

		if( _parent != null )
		{
			// With worldPositionStays false, the child keeps its local position, rotation and
			// scale instead of compensating for the parent, so positions set later are relative to
			// the parent.
			_object.transform.SetParent( _parent.transform, false );
		}
		return _object;
	}

	public T Add<T>( string _name, GameObject _parent ) where T : Component
	{
		return Create( _name, _parent ).AddComponent<T>();
	}

	/// <summary>
	/// An object under the scene's inactive holder: like a prefab asset it never runs itself, only its copies do.
	/// </summary>
	public GameObject Prefab( string _name )
	{
		if( prefabs == null )
		{
			prefabs = new GameObject( "Prefabs" );
			// The holder is deactivated when it is made, so every object created under it is
			// inactive in the hierarchy.
			prefabs.SetActive( false );
		}
		return Create( _name, prefabs );
	}

	public TextMesh Label( string _name, GameObject _parent )
	{
		TextMesh _label = Add<TextMesh>( _name, _parent );
		// Every TextMesh label gets character size 0.1, the value the alignment components
		// multiply by the text length.
		_label.characterSize = 0.1f;
		return _label;
	}

	public Text CanvasLabel( string _name, GameObject _parent )
	{
		GameObject _object = Create( _name, _parent );
		// The RectTransform is added before the Text.
		_object.AddComponent<RectTransform>();
		Text _label = _object.AddComponent<Text>();
		// Canvas labels use size 40, which the canvas alignment multiplies by the text length.
		_label.fontSize = 40;
		return _label;
	}

	public AnimationClip Clip( string _name, float _length, string _eventAtEnd )
	{
		AnimationClip _clip = new AnimationClip();
		_clip.name = _name;
		_clip.length = _length;

		if( _eventAtEnd != null )
		{
			AnimationEvent _event = new AnimationEvent();
			// The event sits at the clip's full length, so it fires as the clip ends.
			_event.time = _length;
			_event.functionName = _eventAtEnd;
			_clip.AddEvent( _event );
		}
		return _clip;
	}

	public Animation AddAnimation( GameObject _object, params string[] _clips )
	{
		Animation _animation = _object.AddComponent<Animation>();

		foreach( string _name in _clips )
		{
			// Every clip added this way is half a second long, has no events and is registered
			// under its own name.
			_animation.AddClip( Clip( _name, 0.5f, null ), _name );
		}
		return _animation;
	}

	public Animator AddAnimator( GameObject _object, params AnimationClip[] _clips )
	{
		Animator _animator = _object.AddComponent<Animator>();
		RuntimeAnimatorController _controller = new RuntimeAnimatorController();
		_controller.animationClips = _clips;
		_animator.runtimeAnimatorController = _controller;
		return _animator;
	}

	/// <summary>
	/// Missing art is a blank placeholder.
	/// </summary>
	public Material Material( string _name )
	{
		Material _material = new Material();
		_material.name = _name;
		return _material;
	}

	public Sprite Sprite( string _name )
	{
		Sprite _sprite = new Sprite();
		_sprite.name = _name;
		return _sprite;
	}

	/// <summary>
	/// Two audio sources and a blank clip, named after its field, for each of the controller's sounds.
	/// </summary>
	public AudioController AddAudioController( GameObject _object )
	{
		AudioController _controller = _object.AddComponent<AudioController>();

		// GetFields with no flags returns public fields only. Each AudioSource field gets its own
		// new source and each AudioClip field gets a blank clip; other field types, such as the
		// static instance, are skipped.
		foreach( FieldInfo _field in typeof( AudioController ).GetFields() )
		{
			if( _field.FieldType == typeof( AudioSource ) )
			{
				_field.SetValue( _controller, _object.AddComponent<AudioSource>() );
			}
			else if( _field.FieldType == typeof( AudioClip ) )
			{
				AudioClip _clip = new AudioClip();
				_clip.name = _field.Name;
				_field.SetValue( _controller, _clip );
			}
		}
		return _controller;
	}

	#endregion

	#region commands

	/// <summary>
	/// Runs one typed command; what it finds wrong is printed, not thrown.
	/// </summary>
	public void Run( string _line )
	{
		// Words are split on spaces with empty ones dropped; a blank line, or one whose first word
		// starts with #, does nothing.
		string[] _words = _line.Split( new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries );

		if( _words.Length == 0 || _words[ 0 ].StartsWith( "#" ) )
		{
			return;
		}

		try
		{
			switch( _words[ 0 ] )
			{
				// A missing word throws an index error, which the catch prints like any other
				// error.
				case "load": Engine.LoadScene( _words[ 1 ] ); break;
				case "tap": Tap( _words[ 1 ], _words[ 2 ], _words.Skip( 3 ).ToArray() ); break;
				// Each key press is followed by exactly one frame.
				case "key": Engine.PressKey( (KeyCode)Enum.Parse( typeof( KeyCode ), _words[ 1 ] ) ); Engine.Frame(); break;
				case "wait": Wait( float.Parse( _words[ 1 ], CultureInfo.InvariantCulture ) ); break;
				case "new": New( _words[ 1 ] ); break;
				// Everything after the field path is joined back with single spaces, so a value
				// may contain spaces.
				case "set": Set( _words[ 1 ], _words[ 2 ], string.Join( " ", _words.Skip( 3 ) ) ); break;
				case "show": Show( _words.Length > 1 ? _words[ 1 ] : null ); break;
				default: Console.WriteLine( "unknown command: " + _words[ 0 ] ); break;
			}
		}
		catch( Exception _exception )
		{
			// A handler invoked through reflection has its exception wrapped in an outer one, so
			// the inner message is printed when there is one.
			Console.WriteLine( "error: " + ( _exception.InnerException ?? _exception ).Message );
		}
	}

	public void Wait( float _seconds )
	{
		// The frame count is the seconds divided by the frame time, rounded: with a frame time of
		// 0.02, wait 0.5 runs 25 frames, and zero or negative seconds run none.
		int _frames = (int)Math.Round( _seconds / Time.deltaTime );

		for( int i = 0; i < _frames; i ++ )
		{
			Engine.Frame();
		}
	}

	GameObject Find( string _path )
	{
		// GameObject.Find only returns active objects, and paths use slashes, as in Gamble/Coins.
		GameObject _object = GameObject.Find( _path );

		if( _object == null )
		{
			throw new ArgumentException( "no active object at " + _path );
		}
		return _object;
	}

	/// <summary>
	/// The handler is looked for on the tapped object, then on its parents, as a button's click is wired to the screen's script.
	/// </summary>
	void Tap( string _path, string _method, string[] _args )
	{
		for( Transform _object = Find( _path ).transform; _object != null; _object = _object.parent )
		{
			foreach( Component _component in _object.GetComponents<Component>() )
			{
				// Takes the first public method with that name and argument count. Components are
				// tried in order on one object before moving on to its parent, so the nearest
				// match wins.
				MethodInfo _handler = _component.GetType().GetMethods().FirstOrDefault( m => m.Name == _method && m.GetParameters().Length == _args.Length );

				if( _handler != null )
				{
					// Each word is converted to the type of its parameter.
					object[] _values = _handler.GetParameters().Select( ( p, i ) => Convert( _args[ i ], p.ParameterType ) ).ToArray();
					_handler.Invoke( _component, _values );
					return;
				}
			}
		}
		throw new ArgumentException( "no handler " + _method + " on " + _path );
	}

	void New( string _typeName )
	{
		// The name is looked up in the assembly that holds the game's scripts, so it must be the
		// full name, including any namespace.
		Type _type = typeof( CoinsStorage ).Assembly.GetType( _typeName );

		if( _type == null )
		{
			throw new ArgumentException( "no game component " + _typeName );
		}
		// The component goes on a new root object named after the type.
		new GameObject( _typeName ).AddComponent( _type );
	}

	void Set( string _path, string _fieldPath, string _value )
	{
		string[] _names = _fieldPath.Split( '.' );

		foreach( Component _component in Find( _path ).GetComponents<Component>() )
		{
			// The first component that has the first name in the path is the one written; later
			// components are not tried.
			if( FieldOf( _component, _names[ 0 ] ) == null )
			{
				continue;
			}

			object _target = _component;

			for( int i = 0; i < _names.Length - 1; i ++ )
			{
				// Each name except the last selects the object that holds the next field, public
				// or not.
				_target = FieldOf( _target, _names[ i ] ).GetValue( _target );
			}
			FieldInfo _field = FieldOf( _target, _names[ _names.Length - 1 ] );
			_field.SetValue( _target, Convert( _value, _field.FieldType ) );
			return;
		}
		throw new ArgumentException( "no field " + _fieldPath + " on " + _path );
	}

	static FieldInfo FieldOf( object _target, string _name )
	{
		return _target.GetType().GetField( _name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
	}

	static object Convert( string _value, Type _type )
	{
		if( _type.IsEnum )
		{
			// Enums are parsed by name; other types go through ChangeType with the invariant
			// culture, so decimals use a point.
			return Enum.Parse( _type, _value );
		}
		return System.Convert.ChangeType( _value, _type, CultureInfo.InvariantCulture );
	}

	void Show( string _path )
	{
		if( _path != null )
		{
			Show( Find( _path ).transform, 0 );
			return;
		}

		// Without a path, every active root is printed as its own tree.
		foreach( GameObject _root in Engine.RootObjects() )
		{
			if( _root.activeSelf )
			{
				Show( _root.transform, 0 );
			}
		}
	}

	/// <summary>
	/// The text of the object's label, a TextMesh or a UI Text; null where it has none.
	/// </summary>
	public static string LabelText( GameObject _object )
	{
		TextMesh _textMesh = _object.GetComponent<TextMesh>();
		Text _uiText = _object.GetComponent<Text>();

		// When an object has both kinds of label, the TextMesh wins.
		if( _textMesh != null )
		{
			return _textMesh.text;
		}
		return _uiText != null ? _uiText.text : null;
	}

	void Show( Transform _transform, int _depth )
	{
		string _text = LabelText( _transform.gameObject );
		// Each depth adds two spaces of indent, and any label text follows the name in quotes.
		Console.WriteLine( new string( ' ', _depth * 2 ) + _transform.name + ( _text != null ? " \"" + _text + "\"" : "" ) );

		for( int i = 0; i < _transform.childCount; i ++ )
		{
			// Inactive children and everything under them are left out.
			if( _transform.GetChild( i ).gameObject.activeSelf )
			{
				Show( _transform.GetChild( i ), _depth + 1 );
			}
		}
	}

	#endregion
}
