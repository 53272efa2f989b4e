/*
 * Resolves one gamble. Process reads the saved probability step, rolls against it for a new or a
 * duplicate character, and picks a random character of matching ownership from CharactersList. A
 * new character is saved as purchased, marked owned, and advances the step. Either way, the
 * character goes to GambleMessage.Create and then to delegateGamblingResult. Only the first
 * instance is stored, and it is not kept across scene loads.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gambling
{
	/// <summary>
	/// Draws the gamble's result and reports it through delegateGamblingResult.
	/// </summary>
	public class GamblingModule : MonoBehaviour
	{
		public static GamblingModule instance;

		public DelegateGamblingResult delegateGamblingResult;

		void Awake()
		{
			Singleton();
		}

		void Singleton()
		{
			if (instance == null)
			{
				instance = this;
			}
		}

		public CommonResultType GetBasicResult(int _step)
		{
			// _step must index probabilities. At step 2 the chance is 0.9, so a roll of 0.5 gives
			// NewChicken and a roll of 0.95 gives Duplicate.
			if (Random.value < GamblingProbabilitySequence.probabilities[_step])
			{
				return CommonResultType.NewChicken;
			}
			return CommonResultType.Duplicate;
		}

		/// <summary>
		/// A new character is one not owned yet (none left: a duplicate), a duplicate one already owned.
		/// </summary>
		public void Process()
		{
			CommonResultType _common = GetBasicResult(GamblingSerializableProbability.Load().GetStep());
			CharacterItem _character = null;

			if (_common == CommonResultType.NewChicken)
			{
				_character = GetRandomCharacter(false);
				if (_character == null)
				{
					// When every character is already owned, a won roll falls back to a duplicate.
					_common = CommonResultType.Duplicate;
				}
			}

			if (_common == CommonResultType.Duplicate)
			{
				_character = GetRandomCharacter(true);
			}

			if (_character == null)
			{
				Debug.Log("gambling: no character to give");
				return;
			}

			if (_common == CommonResultType.NewChicken)
			{
				GiveCharacter(_character);
			}

			GambleMessage.Create(_character.concreteResultType);

			if (delegateGamblingResult != null)
			{
				delegateGamblingResult(_common, _character.concreteResultType);
			}
		}

		CharacterItem GetRandomCharacter(bool _isOwned)
		{
			List<CharacterItem> _characters = new List<CharacterItem>();
			foreach (CharacterItem _character in CharactersList.instance.listOfCharacters)
			{
				if (_character.isOwned == _isOwned)
				{
					_characters.Add(_character);
				}
			}

			if (_characters.Count == 0)
			{
				return null;
			}
			return _characters[Random.Range(0, _characters.Count)];
		}

		void GiveCharacter(CharacterItem _character)
		{
			CharacterSerializableData _data = new CharacterSerializableData();
			_data._isPurchased = true;
			CharacterSerializableData.Save(_data, _character.filename);

			_character.isOwned = true;

			// Only a new character advances the step, which lowers the chance on the next roll.
			GamblingSerializableProbability.Evaluate();
		}
	}
}
