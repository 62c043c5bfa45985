/*
 * Picks one item at random, weighted by its probability. `Select` first requires the probabilities
 * to sum to 1 after rounding to two decimals. It then walks cumulative ranges against one Unity
 * random value, and falls back to a uniformly random item if no range matches.
 */
using System;
using System.Linq;
using UnityEngine;

namespace Nordedor.Framework.Utils.Helpers
{
	public class ProbabilityItem<T>
	{
		public ProbabilityItem() {}
		public T Value { get; set; }
		public double Probability { get; set;}
	}

	public static class ProbabilityItemSelector
	{
		public static ProbabilityItem<T> Select<T>(params ProbabilityItem<T>[] items)
		{
			// Rounding lets near-sums pass: three items of 0.333 total 0.999, which rounds to 1.
			double sum = Math.Round(items.Sum(x => x.Probability), 2);
			if (sum != 1)
			{
				throw new ArgumentException("Sum of Probabilities isn`t 1");
			}

			//          		   0..1
			float randomProbability = UnityEngine.Random.value;
			
			double cummProbability = 0;

			foreach (var item in items)
			{
				// Example with 0.2, 0.5, 0.3 and random 0.6: 0.6 > 0.2, so the sum becomes 0.2;
				// 0.4 <= 0.5, so the second item wins.
				if (randomProbability - cummProbability <= item.Probability)
				{
					return item;
				}
				cummProbability = cummProbability + item.Probability;
			}
			
			// Reached when rounding leaves the random value above the true total; ordering by
			// random keys picks one item uniformly.
			return items.OrderBy(x => UnityEngine.Random.value).First();

		}


	}
}
