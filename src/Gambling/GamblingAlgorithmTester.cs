/*
 * Simulates collecting every chicken many times and logs the average number of games played,
 * chickens won and chickens bought with eggs.
 */
using UnityEngine;

namespace Gambling
{
	public class GamblingAlgorithmTester : MonoBehaviour 
	{
		public GamblingModule module;

		void Start() 
		{
			// Runs 100 simulated collections with 19 chickens, 10 eggs per duplicate and 150 eggs
			// per bought chicken.
			Test(100, 19, 10, 150);
		}

		void Test(int iterations, int chickensAmount, int eggsForDuplicate, int averageChickenPrice)
		{
			int _iterations = iterations;
			float _result = 0;
			float _successfulIterations = 0;
			float _chickensPurchased = 0;
			while(_iterations > 0)
			{
				_iterations--;
				// Index into GamblingProbabilitySequence.probabilities. It advances with each
				// chicken gained, whether won or bought, and is clamped to the last index.
				int _iProbability = 0;
				int _currentChickensAmount = chickensAmount;
				int _iGamesPlayed = 0;
				int _eggsScored = 0;

				int _iSuccessfulIteration = 0;
				int _iChickensPurchased = 0;

				while(_currentChickensAmount > 0)
				{
					_iGamesPlayed++;

					bool _win = GetSingleGame(_iProbability);
					if (_win)
					{
						_iProbability++;
						if (_iProbability > GamblingProbabilitySequence.probabilities.Length - 1)
						{
							_iProbability = GamblingProbabilitySequence.probabilities.Length - 1;
						}
						_currentChickensAmount--;
						_iSuccessfulIteration++;
					}
					else 
					{
						_eggsScored += eggsForDuplicate;
						// With 10 eggs per duplicate and a price of 150, every 15th duplicate buys
						// a chicken, and the 150 eggs are deducted.
						if (_eggsScored >= averageChickenPrice)
						{
							_iChickensPurchased++;
							_eggsScored -= averageChickenPrice;
							_currentChickensAmount--;
							_iProbability++;
							if (_iProbability > GamblingProbabilitySequence.probabilities.Length - 1)
							{
								_iProbability = GamblingProbabilitySequence.probabilities.Length - 1;
							}
						}
					}
				}
				_result += _iGamesPlayed;
				_successfulIterations += _iSuccessfulIteration;
				_chickensPurchased += _iChickensPurchased;
			}
			Debug.Log("average total games played: " + (_result/iterations).ToString());
			Debug.Log("average chickens winned: " + (_successfulIterations/iterations).ToString());
			Debug.Log("average chickens purchased: " + (_chickensPurchased/iterations).ToString());
		}

		/// <summary>
		/// Any result from the module other than Duplicate counts as a win.
		/// </summary>
		bool GetSingleGame(int _probability)
		{
			CommonResultType _resultType = module.GetBasicResult(_probability);
			if (_resultType == CommonResultType.Duplicate)
			{
				return false;
			}
			return true;
		}
	}
}
