using System;

/// <summary>
/// The start: `dotnet run --project example/Host.csproj -- SAVEFOLDER`, then one command a line on standard input.
/// </summary>
public static class Program
{
	public static void Main( string[] _args )
	{
		Host _host = new Host( _args.Length > 0 ? _args[ 0 ] : "save" );
		string _line;

		while( ( _line = Console.ReadLine() ) != null )
		{
			Console.WriteLine( "> " + _line );
			_host.Run( _line );
		}
	}
}
