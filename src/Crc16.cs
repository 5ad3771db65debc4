/*
 * Computes a 16-bit CRC bit by bit without a lookup table, over the first length bytes of the
 * array. The only start value offered is 0x1D0F.
 */
namespace CO2Sig_Service_Tool
{
	// Startwerte der CRC-Berechnung
	public enum InitialCrcValue : ushort
	{
		NonZero2 = 0x1D0F
	}

	// CRC-16/CCITT: Polynom 0x1021, höchstwertiges Bit zuerst, keine Spiegelung, kein Schluss-XOR
	public class Crc16
	{
		private const ushort Polynom = 0x1021;
		private readonly ushort _startwert;

		// ===========================================================================================================
		public Crc16(InitialCrcValue startwert)
		{
			_startwert = (ushort)startwert;
		}

		// ===========================================================================================================
		public ushort ComputeChecksum(byte[] bytes, int length)
		{
			ushort crc = _startwert;
			for (int i = 0; i < length; i++)
			{
				// Each byte is XORed into the high byte and then shifted out in eight steps. The
				// polynomial is XORed in whenever a 1 leaves bit 15.
				crc ^= (ushort)(bytes[i] << 8);
				for (int bit = 0; bit < 8; bit++)
				{
					if ((crc & 0x8000) != 0)
						crc = (ushort)((crc << 1) ^ Polynom);
					else
						crc = (ushort)(crc << 1);
				}
			}

			return (crc);
		}
	}
}
