// Stands in for DamienG's Crc32 class: the standard CRC-32, computed by System.IO.Hashing.
namespace DamienG.Security.Cryptography
{
	public class Crc32
	{
		public static uint Compute(byte[] buffer)
		{
			return System.IO.Hashing.Crc32.HashToUInt32(buffer);
		}
	}
}
