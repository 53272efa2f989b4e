using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// Each test starts the host on a new save folder and plays through its commands, reading what it prints.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string saveFolder = Path.Combine( Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString( "N" ) );
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	protected readonly Host host;

	protected GameTest()
	{
		Console.SetOut( output );
		host = new Host( saveFolder );
	}

	/// <summary>
	/// Runs the commands; none may report an error, nor any script an exception.
	/// </summary>
	protected void Run( params string[] _lines )
	{
		foreach( string _line in _lines )
		{
			host.Run( _line );
			Assert.DoesNotContain( "error:", Log );
			Assert.DoesNotContain( "Exception:", Log );
		}
	}

	protected string Log
	{
		get { return output.ToString(); }
	}

	protected static T Find<T>( string _path ) where T : Component
	{
		return GameObject.Find( _path ).GetComponent<T>();
	}

	/// <summary>
	/// The text of the label at that path, a TextMesh or a UI Text.
	/// </summary>
	protected static string Label( string _path )
	{
		return Host.LabelText( GameObject.Find( _path ) );
	}

	protected static bool IsShown( string _path )
	{
		return GameObject.Find( _path ) != null;
	}

	public void Dispose()
	{
		Console.SetOut( console );
		Engine.Reset();
		Directory.Delete( saveFolder, true );
	}
}
