using System.Xml;

/// <summary>
/// The game's seeded random source. Every draw advances the state by one step and is counted, so
/// the seed and the number of draws are enough to restore the exact sequence of a saved game.
/// </summary>
public class SPMRandom
{
	private const ulong StateIncrement = 0x9E3779B97F4A7C15UL;

	private int _randomSeed;
	private long _numDraws;
	private ulong _state;

	public SPMRandom(int seed)
	{
		Reset(seed, 0);
	}

	public int RandomSeed
	{
		get { return _randomSeed; }
	}

	/// <summary>
	/// A value in [0, 1).
	/// </summary>
	public float RandomNext()
	{
		return (float)System.Math.Floor(NextUnit() * 16777216.0) / 16777216.0f;
	}

	/// <summary>
	/// A value in [0, maxValue).
	/// </summary>
	public int RandomNext(int maxValue)
	{
		return RandomNext(0, maxValue);
	}

	/// <summary>
	/// A value in [minValue, maxValue), as System.Random.Next; minValue when both are equal.
	/// </summary>
	public int RandomNext(int minValue, int maxValue)
	{
		return (int)(minValue + (long)(NextUnit() * ((long)maxValue - minValue)));
	}

	/// <summary>
	/// A value from 0 to maxValue.
	/// </summary>
	public float RandomNext(float maxValue)
	{
		return (float)(NextUnit() * maxValue);
	}

	/// <summary>
	/// A value from minValue to maxValue.
	/// </summary>
	public float RandomNext(float minValue, float maxValue)
	{
		return (float)(minValue + NextUnit() * ((double)maxValue - minValue));
	}

	public XmlElement SaveData(XmlDocument doc)
	{
		XmlElement spmRandomElement = doc.CreateElement("SPMRandom");
		spmRandomElement.SetAttribute("Seed", _randomSeed.ToString());
		spmRandomElement.SetAttribute("NumDraws", _numDraws.ToString());
		return spmRandomElement;
	}

	public void LoadData(XmlNode xmlNode)
	{
		Reset(int.Parse(xmlNode.Attributes["Seed"].InnerText), long.Parse(xmlNode.Attributes["NumDraws"].InnerText));
	}

	/// <summary>
	/// The state after n draws is the seed plus n increments, so restoring needs no replay.
	/// </summary>
	private void Reset(int seed, long numDraws)
	{
		_randomSeed = seed;
		_numDraws = numDraws;
		_state = (ulong)seed + (ulong)numDraws * StateIncrement;
	}

	/// <summary>
	/// One SplitMix64 step, giving a double in [0, 1).
	/// </summary>
	private double NextUnit()
	{
		_numDraws++;
		_state += StateIncrement;
		ulong z = _state;
		z = (z ^ (z >> 30)) * 0xBF58476D1CE4E5B9UL;
		z = (z ^ (z >> 27)) * 0x94D049BB133111EBUL;
		z = z ^ (z >> 31);
		return (z >> 11) * (1.0 / 9007199254740992.0);
	}
}
