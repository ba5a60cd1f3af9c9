using UnityEngine;

/// <summary>
/// Custom random.
/// 
/// WELLRNG512a 
/// 
/// The Well Equidistributed Long-Period Linear (WELL) pseudo-random number generator family was introduced in the paper "Improved Long-Period Generators Based on Linear Recurrences Modulo 2."
/// </summary>
public class CustomRandom
{

	#region static parameters
	/// <summary>
	/// Sixteen 32-bit state words. The &amp;15 index masks depend on R being exactly 16.
	/// </summary>
	static readonly int R = 16;
	/// <summary>
	/// Limits float results to 32767 steps between the bounds.
	/// </summary>
	static readonly int RAND_MAX = 32767; 
	#endregion

	#region parameters
	
	/// <summary>
	/// One shared generator, seeded when the class is first used.
	/// </summary>
	static CustomRandom mInst = new CustomRandom();
		
	uint index;
	uint[] STATE = new uint[R];
	#endregion



	// private constructor to avoid instance
	private CustomRandom()
	{
		InitWELLRNG512a();
	}
	
	void InitWELLRNG512a()
	{
		int k;
		index = 0;
		// Seeded from clock ticks truncated to int. r.Next() returns values below int.MaxValue, so
		// every state word starts with its top bit clear.
		System.Random r = new System.Random( (int)System.DateTime.Now.Ticks );
		for( k = 0; k < R ; k++) 	
		{
			STATE[k] = (uint)r.Next();
		}
	}
	
	uint WELLRNG512a()
	{
		uint a,b,c,d;
		a = STATE[index];
		c = STATE[(index + 13)&15];
		b = a ^ c ^ (a<<16) ^ (c<<15);
		c = STATE[(index + 9)&15];
		c ^= (c>>11);
		a = STATE[index] = b ^ c;
		d = a ^ ((a<<5)&0xDA442D24U);
		// Steps the index back by one, wrapping around: 0 becomes 15, and 15 becomes 14.
		index = (index + 15)&15;
		a = STATE[index];
		STATE[index] = a^b^d^(a<<2)^(b<<18)^(c<<28);
		return STATE[index];
	}

	
	
	/// <summary>
	/// Returns a random int within a specified range.
	/// </summary>
	/// <param name="minValue">The inclusive lower bound of the random number returned.</param>
	/// <param name="maxValue">The exclusive upper bound of the random number returned. maxValue must be greater than or equal to minValue.</param>
	/// <returns>A 32-bit signed integer greater than or equal to minValue and less than maxValue; that is, the range of return values includes minValue but not maxValue. If minValue equals maxValue, minValue is returned.</returns>
	internal static int Range( int minValue, int maxValue )
	{
		// Returns values in [minValue, maxValue). For example, Range(0, 3) gives 0, 1 or 2, and
		// equal bounds return minValue.
		if ( maxValue == minValue )
		{
			return minValue;
		}

		// uint % int is computed as long, so the remainder lies in [0, maxValue - minValue) before
		// the cast.
		return (int)(mInst.WELLRNG512a() % (maxValue - minValue) + minValue);
	}

	/// <summary>
	/// Returns a random float number within a specified range.
	/// </summary>
	/// <param name="minValue">The inclusive lower bound of the random number returned.</param>
	/// <param name="maxValue">The exclusive upper bound of the random number returned. maxValue must be greater than or equal to minValue.</param>
	/// <returns>A single-precision floating point number greater than or equal to minValue and less than maxValue.</returns>
	internal static float Range( float minValue, float maxValue )
	{
		// raw % 32767 lies in 0..32766, so maxValue is never reached. For example, Range(0f, 10f)
		// with a remainder of 16383 gives about 5.0.
		return (((float)(mInst.WELLRNG512a() % RAND_MAX)) / RAND_MAX ) * (maxValue - minValue) + minValue;
	}
}
