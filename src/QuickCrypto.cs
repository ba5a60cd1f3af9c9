/*
 * Holds an int, float, long or bool in memory only in masked form, with a one-byte checksum. Set
 * combines the mask key tick with a new value (the current time ticks, or a caller's code), lets
 * the subclass mask the value into mValue, and stores the checksum of mValue in LRC. Get
 * recomputes the checksum; on a mismatch it resets to the default and throws, and otherwise the
 * subclass unmasks mValue with the same tick.
 */
using System;
using UnityEngine;


//**************************************
// Generic crypto base class

public class QuickCrypto<T>
{
	protected	long	mValue;
	private 	byte 	LRC;
	protected	long	tick;



	protected virtual T		Crypto_Get( long n )		{ return default(T); }
	protected virtual long	Crypto_Set( T t )			{ return 0; }
		
	protected virtual byte[] GetBytes( T n ) { return null; }




	/// <summary>
	/// Adds all eight bytes of n modulo 256 and returns the two's complement of that sum, so the
	/// sum plus the checksum is 0 modulo 256. For n 1 the sum is 1 and the checksum is 0xff; for n
	/// 0 both are 0.
	/// </summary>
	byte GetChecksum(long n) {
		byte	val = 0;
		byte[]	vals = BitConverter.GetBytes(n);
		for( int i=0,cnt=vals.Length; i<cnt; ++i ) {
			val += (byte) (vals[i] & 0xff);
		}
		
		val = (byte)((val ^ 0xff) + 1 & 0xff);
		
		return val;
	}	

	public	T	Get() {
		byte    val = GetChecksum(mValue);
		
		// The value is reset before throwing, so a later Get returns the default.
		if( val != LRC ) {
			Set(default(T));
			throw new Exception("Failed checksum data!!");
		}
		
		
		return Crypto_Get(mValue);
	}

	public	void	Set(T t) {
		// Because tick changes before masking, the same value stored twice usually gives a
		// different mValue; Get must unmask with the tick from the latest Set.
		tick ^= System.DateTime.Now.Ticks;
		mValue = Crypto_Set(t);
		LRC    = GetChecksum(mValue);
	}

	public	void	Set(T t, long code) {
		tick ^= code;
		mValue = Crypto_Set(t);
		LRC    = GetChecksum(mValue);
	}
	

	
	public	void	DebugPrint() {
		Debug.Log( mValue + " : " + LRC);
	}
}



//**************************************
// Interge type crypto class
public class IntCrypto : QuickCrypto<int>
{
	public IntCrypto()          { Set(0); }
	public IntCrypto(int n)     { Set(n); } 

	protected override int Crypto_Get( long n ) {
		// Only the low 32 bits matter: the low 32 bits of tick used in Crypto_Set cancel here and
		// restore t.
		return (int) ((n ^ 0x12345678L ^ tick) & 0xffffffff);
	}
	
	protected override long Crypto_Set( int t ) {
		return t ^ 0x12345678 ^ (int) (tick & 0xffffffff);
	}
	
	protected sealed override byte[] GetBytes( int n ) {
		return BitConverter.GetBytes(n);
	}

}


//**************************************
// Float type crypto class
public class FloatCrypto : QuickCrypto<float>
{
	public FloatCrypto()          { Set(0); }
	public FloatCrypto(float n)    { Set(n); }
	
	protected sealed override byte[] GetBytes( float n ) {
		return BitConverter.GetBytes(n);
	}
	
	protected sealed override float Crypto_Get( long n ) {
		byte[]	bytes1 = BitConverter.GetBytes(n);
		byte[]  bytes2 = BitConverter.GetBytes(tick);
		
		for( int i = 0; i < bytes1.Length; i++ ) {
			bytes1[i] = (byte) (bytes1[i] ^ 0x12 ^ bytes2[i]);
		}
		
		
		return BitConverter.ToSingle(bytes1, 0);
	}
	
	/// <summary>
	/// Only the four float bytes are masked and stored, sign-extended into a long; Crypto_Get
	/// applies the same per-byte XOR and reads the float from the first four bytes.
	/// </summary>
	protected sealed override long Crypto_Set( float n ) {
		byte[]	bytes1 = BitConverter.GetBytes(n);
		byte[]  bytes2 = BitConverter.GetBytes(tick);
		
		for( int i = 0; i < bytes1.Length; i++ ) {
			bytes1[i] = (byte) (bytes1[i] ^ 0x12 ^ bytes2[i]);
		}

		long    ret = BitConverter.ToInt32(bytes1, 0);
		return  ret;
	}
}

//**************************************
// Long type crypto class
public class LongCrypto : QuickCrypto<Int64>
{
	public LongCrypto()          { Set(0); }
	public LongCrypto(Int64 n)    { Set(n); }
	
	protected sealed override byte[] GetBytes( long n ) {
		return BitConverter.GetBytes(n);
	}
	
	protected override long Crypto_Get( long n ) {
		return n ^ 0x12345678L ^ tick;
	}
	
	protected override long Crypto_Set( long t ) {
		return t ^ 0x12345678L ^ tick;
	}
}


//**************************************
// Bool type crypto class
public class BoolCrypto : QuickCrypto<bool>
{
	public BoolCrypto()          { Set(false); }
	public BoolCrypto(bool b)    { Set(b); }
	
	protected sealed override byte[] GetBytes( bool n ) {
		return BitConverter.GetBytes(n);
	}
	
	protected sealed override bool Crypto_Get(long n) {
		// Any unmasked value other than 1 reads as false.
		return (n ^ 0x12345678L ^ tick) == 1;
	}
	
	protected sealed override long Crypto_Set(bool n) {
		return (n ? (long) 1 : (long) 0) ^ 0x12345678L ^ tick;
	}
	
}
