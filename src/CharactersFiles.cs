/*
 * Maps each chicken result type to a fixed file name with the "chr_" prefix. CharactersStorage
 * passes this name into each CharacterItem it builds for the gambling list. The class keeps no
 * state and is used only through its static method.
 */
using UnityEngine;

public class CharactersFiles : MonoBehaviour {

	public static string GetFilenameByConcreteResultType (Gambling.ConcreteResultType _concreteResultType) {
		// Logs the enum name on every call, so each lookup writes a console line.
		Debug.Log (_concreteResultType.ToString ());
		switch (_concreteResultType) {
		case Gambling.ConcreteResultType.ChickenClassic:

			return "chr_classic";

		case Gambling.ConcreteResultType.ChickenPale:

			return "chr_pale";

		case Gambling.ConcreteResultType.ChickenZelda:
			
			return "chr_zelda";

		case Gambling.ConcreteResultType.ChickenHuman:

			return "chr_human";

		case Gambling.ConcreteResultType.ChickenSuperman:

			return "chr_superman";

		case Gambling.ConcreteResultType.ChickenCop:

			return "chr_cop";

		case Gambling.ConcreteResultType.ChickenBlondy:

			return "chr_blondy";

		case Gambling.ConcreteResultType.ChickenDumb:

			return "chr_dumb";

		case Gambling.ConcreteResultType.ChickenHypno:

			return "chr_hypno";

		case Gambling.ConcreteResultType.ChickenBatman:

			return "chr_batman";

		case Gambling.ConcreteResultType.ChickenGreenish:

			return "chr_greenish";

		case Gambling.ConcreteResultType.ChickenKid:

			return "chr_kid";

		case Gambling.ConcreteResultType.ChickenPinky:

			return "chr_pinky";

		case Gambling.ConcreteResultType.ChickenRambo:

			return "chr_rambo";

		case Gambling.ConcreteResultType.ChickenUfo:

			return "chr_ufo";

		case Gambling.ConcreteResultType.ChickenDevil:

			return "chr_devil";

		case Gambling.ConcreteResultType.ChickenDrakula:

			return "chr_drakula";

		case Gambling.ConcreteResultType.ChickenPinhead:

			return "chr_pinhead";

		case Gambling.ConcreteResultType.ChickenPumpkin:

			return "chr_pumpkin";

		case Gambling.ConcreteResultType.ChickenRotten:

			return "chr_rotten";

		// Any result type not listed above gets "error", so all such types share that one name.
		default:

			return "error";
		}
	}
}
