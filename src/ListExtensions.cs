using System.Collections.Generic;

public static class ListExtensions
{
	/// <summary>
	/// Shuffles the list in place (Fisher-Yates), drawing from the game's random source so that the
	/// same seed gives the same order.
	/// </summary>
	public static void Shuffle<T>(this IList<T> list, SPMRandom spmRandom)
	{
		for (int i = list.Count - 1; i > 0; i--)
		{
			int j = spmRandom.RandomNext(0, i + 1);
			T value = list[j];
			list[j] = list[i];
			list[i] = value;
		}
	}
}
