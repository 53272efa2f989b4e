namespace Gambling
{
	/// <summary>
	/// The characters; each has its save file name in CharactersFiles.
	/// </summary>
	public enum ConcreteResultType
	{
		ChickenClassic,
		ChickenPale,
		ChickenZelda,
		ChickenHuman,
		ChickenSuperman,
		ChickenCop,
		ChickenBlondy,
		ChickenDumb,
		ChickenHypno,
		ChickenBatman,
		ChickenGreenish,
		ChickenKid,
		ChickenPinky,
		ChickenRambo,
		ChickenUfo,
		ChickenDevil,
		ChickenDrakula,
		ChickenPinhead,
		ChickenPumpkin,
		ChickenRotten
	}
}
