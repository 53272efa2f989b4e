/// <summary>
/// Five coin pack sizes, named from smallest to largest.
/// </summary>
public enum CoinPack
{
	Smallest,
	Small,
	Middle,
	Big,
	Large
}
