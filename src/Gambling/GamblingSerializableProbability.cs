using System;
using UnityEngine;

namespace Gambling
{
	/// <summary>
	/// The saved step into GamblingProbabilitySequence.probabilities.
	/// </summary>
	[Serializable]
	public class GamblingSerializableProbability
	{
		public static string filename = "/gamblingprobability";

		int step;

		public int GetStep()
		{
			return step;
		}

		/// <summary>
		/// Moves the saved step on by one, capped at the last probability.
		/// </summary>
		public static void Evaluate()
		{
			GamblingSerializableProbability _data = Load();
			_data.step++;
			if (_data.step > GamblingProbabilitySequence.probabilities.Length - 1)
			{
				_data.step = GamblingProbabilitySequence.probabilities.Length - 1;
			}
			Save(_data);
		}

		/// <summary>
		/// With nothing saved the step is 0.
		/// </summary>
		public static GamblingSerializableProbability Load()
		{
			GamblingSerializableProbability _data = CylaLin.Serializer.Deserialize<GamblingSerializableProbability>(Application.persistentDataPath + filename);
			if (_data == null)
			{
				_data = new GamblingSerializableProbability();
			}
			return _data;
		}

		public static void Save(GamblingSerializableProbability _dataToSave)
		{
			CylaLin.Serializer.Serialize(_dataToSave, Application.persistentDataPath + filename);
		}
	}
}
