/*
 * Converts a pressure in pascals to a temperature by linear interpolation in a 40-row lookup
 * table. Init fills the shared static table and must run before GetT reads it. GetT clamps inputs
 * outside the table to its first or last temperature.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public static class H2O_Pa_T
{
	/// <summary>
	/// Column 0 of each row holds a pressure and column 1 its temperature, with pressures rising
	/// from row 0 to row 39.
	/// </summary>
	private static float[,] fPaT = new float[40, 2];

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void Init()
	{
		fPaT[0, 0] = 1000f;
		fPaT[0, 1] = 6.9696f;
		fPaT[1, 0] = 2000f;
		fPaT[1, 1] = 17.495f;
		fPaT[2, 0] = 3000f;
		fPaT[2, 1] = 24.079f;
		fPaT[3, 0] = 4000f;
		fPaT[3, 1] = 28.96f;
		fPaT[4, 0] = 5000f;
		fPaT[4, 1] = 32.874f;
		fPaT[5, 0] = 6000f;
		fPaT[5, 1] = 36.159f;
		fPaT[6, 0] = 7000f;
		fPaT[6, 1] = 39f;
		fPaT[7, 0] = 8000f;
		fPaT[7, 1] = 41.509f;
		fPaT[8, 0] = 9000f;
		fPaT[8, 1] = 43.761f;
		fPaT[9, 0] = 10000f;
		fPaT[9, 1] = 45.806f;
		fPaT[10, 0] = 20000f;
		fPaT[10, 1] = 60.058f;
		fPaT[11, 0] = 30000f;
		fPaT[11, 1] = 69.095f;
		fPaT[12, 0] = 40000f;
		fPaT[12, 1] = 75.857f;
		fPaT[13, 0] = 50000f;
		fPaT[13, 1] = 81.317f;
		fPaT[14, 0] = 60000f;
		fPaT[14, 1] = 85.926f;
		fPaT[15, 0] = 70000f;
		fPaT[15, 1] = 89.932f;
		fPaT[16, 0] = 80000f;
		fPaT[16, 1] = 93.486f;
		fPaT[17, 0] = 90000f;
		fPaT[17, 1] = 96.687f;
		fPaT[18, 0] = 100000f;
		fPaT[18, 1] = 99.606f;
		fPaT[19, 0] = 101325f;
		fPaT[19, 1] = 100f;
		fPaT[20, 0] = 202650f;
		fPaT[20, 1] = 119.6f;
		fPaT[21, 0] = 303975f;
		fPaT[21, 1] = 132.9f;
		fPaT[22, 0] = 405300f;
		fPaT[22, 1] = 142.9f;
		fPaT[23, 0] = 506625f;
		fPaT[23, 1] = 151.1f;
		fPaT[24, 0] = 607950f;
		fPaT[24, 1] = 158.1f;
		fPaT[25, 0] = 709275f;
		fPaT[25, 1] = 164.2f;
		fPaT[26, 0] = 810600f;
		fPaT[26, 1] = 169.6f;
		fPaT[27, 0] = 911925f;
		fPaT[27, 1] = 174.5f;
		fPaT[28, 0] = 1013250f;
		fPaT[28, 1] = 179f;
		fPaT[29, 0] = 1114575f;
		fPaT[29, 1] = 183.2f;
		fPaT[30, 0] = 1215900f;
		fPaT[30, 1] = 187.1f;
		fPaT[31, 0] = 1317225f;
		fPaT[31, 1] = 190.7f;
		fPaT[32, 0] = 1418550f;
		fPaT[32, 1] = 194.1f;
		fPaT[33, 0] = 1519875f;
		fPaT[33, 1] = 197.4f;
		fPaT[34, 0] = 1621100f;
		fPaT[34, 1] = 200.4f;
		fPaT[35, 0] = 1722525f;
		fPaT[35, 1] = 203.4f;
		fPaT[36, 0] = 1823850f;
		fPaT[36, 1] = 206.1f;
		fPaT[37, 0] = 1925175f;
		fPaT[37, 1] = 208.8f;
		fPaT[38, 0] = 2026500f;
		fPaT[38, 1] = 211.4f;
		fPaT[39, 0] = 2735775f;
		fPaT[39, 1] = 227f;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static float GetT(float fPa)
	{
		// In the scene whose name matches the string this call returns, every pressure gives 100.
		if (Lab3D.currentSceneName == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70902))
		{
			return 100f;
		}
		if (fPa == 101325f)
		{
			return 100f;
		}
		// Pressures below the row-19 entry are looked up in rows 0 to 19. For example, 1500 Pa
		// falls between rows 0 and 1, giving 6.9696 + (17.495 - 6.9696) * 0.5 = 12.2323.
		if (fPa < 101325f)
		{
			for (int i = 19; i > 0; i--)
			{
				if (fPa < fPaT[i, 0] && fPa >= fPaT[i - 1, 0])
				{
					return fPaT[i - 1, 1] + (fPaT[i, 1] - fPaT[i - 1, 1]) * ((fPa - fPaT[i - 1, 0]) / (fPaT[i, 0] - fPaT[i - 1, 0]));
				}
			}
			// Below 1000 Pa no pair of rows brackets the input, so the lowest temperature is
			// returned.
			return fPaT[0, 1];
		}
		// Pressures above 101325 are looked up the same way in rows 19 to 39.
		for (int i = 20; i < 40; i++)
		{
			if (fPa < fPaT[i, 0] && fPa >= fPaT[i - 1, 0])
			{
				return fPaT[i - 1, 1] + (fPaT[i, 1] - fPaT[i - 1, 1]) * ((fPa - fPaT[i - 1, 0]) / (fPaT[i, 0] - fPaT[i - 1, 0]));
			}
		}
		// Pressures of 2735775 or more, and NaN (which fails every comparison), get the top
		// temperature.
		return fPaT[39, 1];
	}
}
