// Stands in for the CLZF script: LZF compression in the standard LZF format. A control byte below
// 32 starts a run of (control + 1) literal bytes; any other control byte is a back reference:
// its top 3 bits are the length - 2 (7 means a further length byte follows), its low 5 bits and
// the next byte the distance - 1 back into the output.
public static class CLZF
{
	private const int HashLog = 14;
	private const int MaxLiteral = 32;
	private const int MaxOffset = 1 << 13;
	private const int MaxReference = 7 + 255 + 2;

	public static byte[] Compress(byte[] inputBytes)
	{
		int length = inputBytes.Length;
		byte[] output = new byte[length + length / MaxLiteral + 2];
		int[] table = new int[1 << HashLog];
		for (int i = 0; i < table.Length; i++)
		{
			table[i] = -1;
		}

		int ip = 0;
		int literals = 0;
		int literalControl = 0;
		int op = 1;

		while (ip < length)
		{
			int matchLength = 0;
			int offset = 0;
			if (ip + 2 < length)
			{
				uint triple = (uint)((inputBytes[ip] << 16) | (inputBytes[ip + 1] << 8) | inputBytes[ip + 2]);
				int hash = (int)(triple * 2654435761u >> (32 - HashLog));
				int reference = table[hash];
				table[hash] = ip;
				offset = ip - reference - 1;
				if (reference >= 0 && offset < MaxOffset
					&& inputBytes[reference] == inputBytes[ip]
					&& inputBytes[reference + 1] == inputBytes[ip + 1]
					&& inputBytes[reference + 2] == inputBytes[ip + 2])
				{
					int maxLength = System.Math.Min(length - ip, MaxReference);
					matchLength = 3;
					while (matchLength < maxLength && inputBytes[reference + matchLength] == inputBytes[ip + matchLength])
					{
						matchLength++;
					}
				}
			}

			if (matchLength == 0)
			{
				output[op++] = inputBytes[ip++];
				literals++;
				if (literals == MaxLiteral)
				{
					output[literalControl] = MaxLiteral - 1;
					literals = 0;
					literalControl = op++;
				}
				continue;
			}

			// Close the literal run (or take back its unused control byte), then write the reference.
			if (literals > 0)
			{
				output[literalControl] = (byte)(literals - 1);
			}
			else
			{
				op--;
			}
			int storedLength = matchLength - 2;
			if (storedLength < 7)
			{
				output[op++] = (byte)((storedLength << 5) | (offset >> 8));
			}
			else
			{
				output[op++] = (byte)((7 << 5) | (offset >> 8));
				output[op++] = (byte)(storedLength - 7);
			}
			output[op++] = (byte)offset;
			ip += matchLength;
			literals = 0;
			literalControl = op++;
		}

		if (literals > 0)
		{
			output[literalControl] = (byte)(literals - 1);
		}
		else
		{
			op--;
		}
		System.Array.Resize(ref output, op);
		return output;
	}

	public static byte[] Decompress(byte[] inputBytes)
	{
		byte[] output = new byte[System.Math.Max(inputBytes.Length * 2, 64)];
		int ip = 0;
		int op = 0;

		while (ip < inputBytes.Length)
		{
			int control = inputBytes[ip++];
			int count;
			int reference = -1;
			if (control < 32)
			{
				count = control + 1;
			}
			else
			{
				count = control >> 5;
				if (count == 7)
				{
					count += inputBytes[ip++];
				}
				count += 2;
				reference = op - ((control & 0x1f) << 8) - inputBytes[ip++] - 1;
			}

			if (op + count > output.Length)
			{
				System.Array.Resize(ref output, System.Math.Max(output.Length * 2, op + count));
			}
			for (int i = 0; i < count; i++)
			{
				output[op++] = reference < 0 ? inputBytes[ip++] : output[reference + i];
			}
		}

		System.Array.Resize(ref output, op);
		return output;
	}
}
