/*
 * Carries a CoinsStoreEntry into the coins store on an object that survives scene loads.
 */
using UnityEngine;

public class CoinsStoreMessage : MonoBehaviour 
{
	public static CoinsStoreMessage instance;

	public CoinsStoreEntry entry;
	
	void Awake()
	{
		Singleton();
	}
	
	void Singleton()
	{
		if( instance == null )
		{
			instance = this;
			
			DontDestroyOnLoad( gameObject );
		}
		else
		{
			DestroyImmediate( gameObject );
		}
	}
	
	public static void CreateMessage( CoinsStoreEntry _entry )
	{		
		GameObject _message = new GameObject( "Coins store message" );
		
		_message.AddComponent< CoinsStoreMessage >();

		// AddComponent runs Awake at once, so instance is already set here. If a message already
		// existed, the new object is destroyed and the existing message's entry is overwritten.
		instance.entry = _entry;
	}
}
