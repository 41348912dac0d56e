/*
 * Validates a 25-symbol product key against a customer number and decodes a client-license count
 * and a module bit mask from it. Every symbol comes from a 34-character alphabet built lazily in
 * ProductKeyBytes, and values are carried as alphabet indices shifted by character codes of the
 * five-symbol random segment. CheckProductKey runs a fixed pipeline: structure check, whole-key
 * rotation, trailing hash check, then the random, license, module and customer segments, where
 * later segments depend on values decoded earlier. Each step returns false at its first mismatch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorvolor.DataTypes.ExtensionMethods;

namespace Dorvolor.Server
{
	public static class EdgeProductKey
	{
		#region -- [ Static Fields ] --------------------------------------------

		private static List<byte> _productKeyBytes;

		private static List<char> _prohibitedCharacters = new List<char>() { '0', 'O' };

		#endregion

		#region -- [ Static Properties ] ----------------------------------------

		private static List<byte> ProductKeyBytes
		{
			get
			{
				if ( _productKeyBytes == null )
					_productKeyBytes = GenerateProductKeyBytes();
				return _productKeyBytes;
			}
		}

		#endregion

		#region -- [ Static Methods ] -------------------------------------------

		/// <summary>
		/// Checks the product key to validate its authenticity and to retrieve the enabled modules and client licenses from it.
		/// </summary>
		/// <param name="customerId">Customer ID being checked for.</param>
		/// <param name="productKey">Product key to check.</param>
		/// <param name="enabledModules">The enabled modules.</param>
		/// <param name="clientLicenses">The client licenses.</param>
		/// <returns>true if the product key is valid; false otherwise.</returns>
		public static bool CheckProductKey( int customerId, string productKey, out int enabledModules, out int clientLicenses )
		{
			// Outputs are zeroed first, but a false result from step 6 or 7 leaves the values
			// decoded so far in them.
			enabledModules = clientLicenses = 0;

			//1. Verify the structure with regards to length and character composition.
			if ( !CheckProductKeyStructure( ref productKey ) ) return false;

			//2. Unshift the leftmost character the rightmost characters up to the number in value.
			UnshiftProductKey( ref productKey );

			//3. Verify if the hash code matches.
			if ( !CheckStringHash( ref productKey ) ) return false;

			//4. Verify if the random key is valid.
			string randomKeyString = productKey.Substring( 5, 5 );
			// After the trailing hash symbol is removed the key has 24 symbols: 0-4 customer, 5-9
			// random, 10-14 licenses and 15-23 the nine-symbol module segment; the random segment
			// feeds the offsets of every other segment.
			if ( !CheckRandomKeyComponent( randomKeyString ) ) return false;

			//5. Verify the number of client licenses.
			string clientLicenseString = productKey.Substring( 10, 5 );
			if ( !CheckNumberOfClientLicenses( randomKeyString, clientLicenseString, out clientLicenses ) ) return false;

			//6. Verify the modules.
			string moduleString = productKey.Substring( 15 );
			if ( !CheckModuleString( moduleString, clientLicenses, randomKeyString, out enabledModules ) ) return false;

			//7. Verify the Customer ID.	
			int custID = 0;

			string customerIdString = productKey.Substring( 0, 5 );
			// Customer decoding needs the module bit count and the license count, so steps 5 and 6
			// must run before it.
			if ( !CheckCustomerId( customerIdString, randomKeyString, enabledModules.CountSetBits(), clientLicenses, out custID ) ) return false;

			if ( customerId != custID )
				return false;

			return true;
		}

		private static bool CheckCustomerId( string customerIdSection, string randomKeySection, int numberOfModules, int numberOfClientLicenses, out int customerId )
		{
			customerId = 0;
			if ( !customerIdSection.HasContent() || customerIdSection.Length != 5 ) return false;

			// The rotation count is the module count mod 5, or count / 5 when that is zero: 7
			// modules give 2 rotations, 10 give 2, and 0 give none.
			int modSum = numberOfModules % 5;
			if ( modSum == 0 )
				modSum = numberOfModules / 5;

			int lastIndex = customerIdSection.Length - 1;
			// Each pass moves the last symbol to the front, so "ABCDE" becomes "EABCD" after one
			// pass.
			for ( int i = 0; i < modSum; i++ )
			{
				char shiftChar = customerIdSection[ lastIndex ];
				customerIdSection = customerIdSection.Remove( lastIndex );
				customerIdSection = customerIdSection.Insert( 0, shiftChar.ToString() );
			}

			char randomChar1 = randomKeySection[ 0 ];
			char randomChar2 = randomKeySection[ 1 ];
			int andVal = randomChar1 & randomChar2;
			bool isChar1GreaterThanChar2 = randomChar1 > randomChar2;

			string results = string.Empty;

			// Symbols are read right to left into the five decimal places, each with its own
			// offset pair; IndexOf cannot return -1 here because the structure check admitted only
			// alphabet symbols.
			int index1 = ProductKeyBytes.IndexOf( (byte)customerIdSection[ 4 ] );
			results += GetHiddenDigit( index1, ( andVal * 5 ), ( isChar1GreaterThanChar2 ? 11 : 1 ) );

			int index2 = ProductKeyBytes.IndexOf( (byte)customerIdSection[ 3 ] );
			results += GetHiddenDigit( index2, ( andVal * 4 ), ( isChar1GreaterThanChar2 ? 7 : 3 ) );

			int index3 = ProductKeyBytes.IndexOf( (byte)customerIdSection[ 2 ] );
			results += GetHiddenDigit( index3, ( andVal * 3 ), 5 );

			int index4 = ProductKeyBytes.IndexOf( (byte)customerIdSection[ 1 ] );
			results += GetHiddenDigit( index4, ( andVal * 2 ), ( isChar1GreaterThanChar2 ? 3 : 7 ) );

			int index5 = ProductKeyBytes.IndexOf( (byte)customerIdSection[ 0 ] );
			results += GetHiddenDigit( index5, ( andVal * 1 ), ( isChar1GreaterThanChar2 ? 1 : 11 ) );

			if ( !int.TryParse( results, out customerId ) )
				return false;

			// The license count is subtracted from the parsed number to give the customer number
			// compared by the caller.
			customerId = customerId - numberOfClientLicenses;
			return true;
		}

		private static bool CheckModuleString( string moduleString, int numberOfClients, string offsetString, out int enabledModules )
		{
			enabledModules = 0;
			// From the nine-symbol segment the hash step strips one symbol and the filler step two
			// more, leaving the six symbols read below.
			if ( !CheckModuleStringHash( ref moduleString ) ) return false;

			if ( !CheckRandomCharacters( ref moduleString, offsetString ) ) return false;

			int index1 = ProductKeyBytes.IndexOf( (byte)moduleString[ 0 ] );
			// Each group decodes to an index from 0 to 33 after a non-negative wrap and is ORed in
			// at a 5-bit stride, so the six groups land at shifts 0 through 25.
			int d = offsetString[ 2 ] + ( numberOfClients / ( offsetString[ 1 ] > offsetString[ 3 ] ? 3 : 2 ) );
			int c = ( index1 - d ) % ProductKeyBytes.Count;
			int r = ( c < 0 ? ProductKeyBytes.Count + c : c );
			enabledModules = enabledModules | r;

			int index2 = ProductKeyBytes.IndexOf( (byte)moduleString[ 1 ] );
			d = ( offsetString[ 0 ] | offsetString[ 4 ] ) + numberOfClients % 2 == 0 ? offsetString[ 1 ] : offsetString[ 3 ];
			c = ( index2 - d ) % ProductKeyBytes.Count;
			r = ( c < 0 ? ProductKeyBytes.Count + c : c );
			enabledModules = enabledModules | ( r << 5 );

			int index3 = ProductKeyBytes.IndexOf( (byte)moduleString[ 2 ] );
			d = ( offsetString[ 2 ] ^ offsetString[ 2 ] ) + numberOfClients % 2 == 0 ? offsetString[ 4 ] : offsetString[ 0 ];
			c = ( index3 - d ) % ProductKeyBytes.Count;
			r = ( c < 0 ? ProductKeyBytes.Count + c : c );
			enabledModules = enabledModules | ( r << 10 );

			int index4 = ProductKeyBytes.IndexOf( (byte)moduleString[ 3 ] );
			d = ( offsetString[ 1 ] | numberOfClients ) ^ offsetString[ 0 ];
			c = ( index4 - d ) % ProductKeyBytes.Count;
			r = ( c < 0 ? ProductKeyBytes.Count + c : c );
			enabledModules = enabledModules | ( r << 15 );

			int index5 = ProductKeyBytes.IndexOf( (byte)moduleString[ 4 ] );
			d = numberOfClients + ( offsetString[ 0 ] ^ offsetString[ 1 ] ^ offsetString[ 2 ] );
			c = ( index5 - d ) % ProductKeyBytes.Count;
			r = ( c < 0 ? ProductKeyBytes.Count + c : c );
			enabledModules = enabledModules | ( r << 20 );

			int index6 = ProductKeyBytes.IndexOf( (byte)moduleString[ 5 ] );
			d = ( numberOfClients - ( numberOfClients & offsetString[ 3 ] ) ) | ( numberOfClients ^ offsetString[ 4 ] );
			c = ( index6 - d ) % ProductKeyBytes.Count;
			r = ( c < 0 ? ProductKeyBytes.Count + c : c );
			enabledModules = enabledModules | ( r << 25 );
			return true;
		}

		private static bool CheckModuleStringHash( ref string moduleString )
		{
			// The leading symbol must equal the alphabet entry at the XOR of the remaining eight
			// codes mod 34; that same XOR mod 8 then gives the number of right rotations applied
			// to those eight.
			char hash = moduleString[ 0 ];
			moduleString = moduleString.Remove( 0, 1 );

			char xor = moduleString.ToCharArray().Aggregate( ( i, j ) => {
				ushort xorVal = (ushort)( i ^ j );
				i = (char)xorVal;
				return (char)xorVal;
			} );

			char hashPlaceholderChar = (char)ProductKeyBytes[ xor % ProductKeyBytes.Count ];

			//If it's not equal then exit.
			if ( hash != hashPlaceholderChar ) return false;

			int shiftCount = xor % moduleString.Length;
			for ( int i = 0; i < shiftCount; i++ )
			{
				char lastChar = moduleString[ moduleString.Length - 1 ];
				moduleString = moduleString.Remove( moduleString.Length - 1 );
				moduleString = moduleString.Insert( 0, lastChar.ToString() );
			}

			return true;
		}

		private static bool CheckNumberOfClientLicenses( string randomKeyString, string clientLicenseString, out int numberOfClientLicenses )
		{
			numberOfClientLicenses = 0;
			// The rotation count is the XOR of the first and last random symbols mod 5, applied as
			// right rotations like the other segments.
			int shiftSum = ( randomKeyString[ 0 ] ^ randomKeyString[ 4 ] ) % 5;
			int lastIndex = clientLicenseString.Length - 1;
			for ( int j = 0; j < shiftSum; j++ )
			{
				char shiftChar = clientLicenseString[ lastIndex ];
				clientLicenseString = clientLicenseString.Remove( lastIndex );
				clientLicenseString = clientLicenseString.Insert( 0, shiftChar.ToString() );
			}

			// Indices lie in 0..33; index1 serves only as a checksum that must equal the XOR of
			// the other four mod 34, and those four carry the values.
			int index1 = ProductKeyBytes.IndexOf( (byte)clientLicenseString[ 0 ] );
			int index2 = ProductKeyBytes.IndexOf( (byte)clientLicenseString[ 1 ] );
			int index3 = ProductKeyBytes.IndexOf( (byte)clientLicenseString[ 2 ] );
			int index4 = ProductKeyBytes.IndexOf( (byte)clientLicenseString[ 3 ] );
			int index5 = ProductKeyBytes.IndexOf( (byte)clientLicenseString[ 4 ] );

			//Check the Checksum
			if ( index1 != ( ( index2 ^ index3 ^ index4 ^ index5 ) % ProductKeyBytes.Count ) ) return false;

			string results = string.Empty;

			char char1 = randomKeyString[ 2 ];
			char char2 = randomKeyString[ 3 ];
			int andVal = char1 & char2;
			bool isChar1GreaterThanChar2 = char1 > char2;

			// Four values, from the last symbol back to the second, are concatenated as decimal
			// text and parsed; a value of 10 or more adds two characters, so the text can be
			// longer than four digits.
			results += GetHiddenDigit( index5, ( andVal * 8 ), ( isChar1GreaterThanChar2 ? 3 : 1 ) );
			results += GetHiddenDigit( index4, ( andVal * 7 ), ( isChar1GreaterThanChar2 ? 2 : 1 ) );
			results += GetHiddenDigit( index3, ( andVal * 6 ), ( isChar1GreaterThanChar2 ? 1 : 2 ) );
			results += GetHiddenDigit( index2, ( andVal * 5 ), ( isChar1GreaterThanChar2 ? 1 : 3 ) );

			if ( !int.TryParse( results, out numberOfClientLicenses ) ) return false;

			return true;
		}

		private static bool CheckProductKeyStructure( ref string productKey )
		{
			//  Check For Entry And Length - Min Length = 25
			if ( !productKey.HasContent() ) return false;
			
			//Strip out the dashes.
			productKey = productKey.Split( '-' ).GetDelimitedString( "", "" );

			// Dashes are stripped before the length check, so any dash grouping passes; lowercase
			// is accepted because uppercasing happens before the alphabet check, which rejects
			// '0', 'O' and anything outside A-Z and 1-9.
			if ( productKey.Length != 25 ) return false;

			productKey = productKey.ToUpper();

			foreach ( char pChar in productKey )
				if ( !ProductKeyBytes.Contains( (byte)pChar ) ) return false;

			return true;
		}

		private static bool CheckRandomCharacters( ref string moduleString, string offsetString )
		{
			// The eight-symbol module string hides two filler symbols: each position is an
			// alphabet index mod the current length minus one, so index 20 gives position 20 % 7 =
			// 6, and each expected symbol is chosen by ORing two random-segment codes.
			int index1 = ProductKeyBytes.IndexOf( (byte)offsetString[ 4 ] ) % ( moduleString.Length - 1 );
			char char1 = (char)ProductKeyBytes[ ( offsetString[ 0 ] | offsetString[ 3 ] ) % ProductKeyBytes.Count ];

			if ( char1 != moduleString[ index1 ] ) return false;
			moduleString = moduleString.Remove( index1, 1 );

			int index2 = ProductKeyBytes.IndexOf( (byte)offsetString[ 2 ] ) % ( moduleString.Length - 1 );
			char char2 = (char)ProductKeyBytes[ ( offsetString[ 0 ] | offsetString[ 1 ] ) % ProductKeyBytes.Count ];

			if ( char2 != moduleString[ index2 ] ) return false;
			moduleString = moduleString.Remove( index2, 1 );

			return true;
		}

		private static bool CheckRandomKeyComponent( string randomKey )
		{
			if ( !randomKey.HasContent() || randomKey.Length != 5 ) return false;

			char char1 = randomKey[ 0 ];
			char char2 = randomKey[ 1 ];
			char char3 = randomKey[ 2 ];
			char char4 = randomKey[ 3 ];
			char char5 = randomKey[ 4 ];

			// The middle symbol must be the alphabet entry at (c1 & c2) ^ (c4 & c5) mod 34; for
			// "AB?CD", 65 & 66 = 64 and 67 & 68 = 64 XOR to 0, so the middle must be 'A'.
			int checkByteIndex = ( char1 & char2 ) ^ ( char4 & char5 );
			checkByteIndex = checkByteIndex >= ProductKeyBytes.Count ? checkByteIndex % ProductKeyBytes.Count : checkByteIndex;
			return ProductKeyBytes[ checkByteIndex ] == (byte)char3;
		}

		private static bool CheckStringHash( ref string productKey )
		{
			// The last symbol is a check symbol: the XOR of the other 24 codes mod 34 picks the
			// expected alphabet entry, and an XOR of uppercase ASCII codes stays below 128.
			char hash = productKey[ productKey.Length - 1 ];

			productKey = productKey.Remove( productKey.Length - 1 );

			char xor = productKey.ToCharArray().Aggregate( ( i, j ) => {
				ushort xorVal = (ushort)( i ^ j );
				i = (char)xorVal;
				return (char)xorVal;
			} );

			char hashPlaceHolderChar = (char)ProductKeyBytes[ xor % ProductKeyBytes.Count ];

			return hash == hashPlaceHolderChar;
		}

		private static List<byte> GenerateProductKeyBytes()
		{
			// Builds A-Z without 'O' (25 letters) and then 1-9 (9 digits), 34 entries in all; this
			// order fixes every index used by the checks, so reordering it changes what each key
			// decodes to.
			List<byte> retval = new List<byte>(35);
			for ( char currentChar = 'A'; currentChar < '['; currentChar++ )
				if ( !_prohibitedCharacters.Contains( currentChar ) )
					retval.Add( (byte)currentChar );

			for ( char currentChar = '0'; currentChar < ':'; currentChar++ )
				if ( !_prohibitedCharacters.Contains( currentChar ) )
					retval.Add( (byte)currentChar );

			return retval;
		}

		private static int GetHiddenDigit( int startIndex, int offsetFromRandom, int offsetFromDigitPlace )
		{
			// Subtracts both offsets and wraps negatives into 0..33: 3 - 10 - 1 = -8 gives 34 - 8
			// = 26, and -34 gives 0; non-negative results are returned unwrapped.
			int retval = startIndex - offsetFromRandom - offsetFromDigitPlace;
			retval = retval > -1
						? retval
						: retval % ProductKeyBytes.Count == 0
						? 0
						: ProductKeyBytes.Count - Math.Abs( retval % ProductKeyBytes.Count );
			return retval;
		}

		private static void UnshiftProductKey( ref string productKeyString )
		{
			// Runs on all 25 symbols, trailing check symbol included, before the hash check; the
			// XOR mod 25 is the number of right rotations applied before the segments are read.
			char modCount = productKeyString.ToCharArray().Aggregate( ( i, j ) => {
				ushort xorVal = (ushort)( i ^ j );
				i = (char)xorVal;
				return (char)xorVal;
			} );
			modCount = (char)( modCount % productKeyString.Length );

			int lastIndex = productKeyString.Length - 1;
			for ( int i = 0; i < modCount; i++ )
			{
				char shiftChar = productKeyString[ lastIndex ];

				productKeyString = productKeyString.Remove( lastIndex );
				productKeyString = productKeyString.Insert( 0, shiftChar.ToString() );
			}
		}
		#endregion 
	}
}
