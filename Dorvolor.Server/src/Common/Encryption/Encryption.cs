/*
 * Encrypts a byte array through one of three native libraries that share the same init and crypt
 * entry points, choosing the library by process bitness. The first Encrypt call runs a one-time
 * probe that stores the choice in the static Type field, and later calls dispatch on it directly.
 * In a 64-bit process the probe encrypts a test buffer with the first 64-bit library and falls
 * back to the second only if that call throws. MD5Hash derives a 16-byte key from a customer
 * number.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace Dorvolor.Server.Common.Encryption
{
	public class Encryption
	{
		
		private enum EncryptionDllType
		{
			x86_VC2010,
			x64_VC2010,
			x64_VC2012
		}
		
		
		[DllImport( "george.dll", CallingConvention = CallingConvention.Cdecl )]
		public static extern void enc_init( [MarshalAs( UnmanagedType.Struct )]ref enc_state state, [MarshalAs( UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1 )] byte[] key, int keylen );

		[DllImport( "george.dll", CallingConvention = CallingConvention.Cdecl )]
		public static extern void enc_crypt( [MarshalAs( UnmanagedType.Struct )]enc_state state, [MarshalAs( UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1 )] byte[] inbuf, [MarshalAs( UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1 )] byte[] outbuf, int buflen );

		/// <summary>
		/// These bind the same native entry points by EntryPoint to a differently named library, so
		/// that each library can be declared side by side with the others.
		/// </summary>
		[DllImport( "george_x64.dll", EntryPoint = "enc_init", CallingConvention = CallingConvention.Cdecl )]
		public static extern void enc_init_64( [MarshalAs( UnmanagedType.Struct )]ref enc_state state, [MarshalAs( UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1 )] byte[] key, int keylen );

		[DllImport( "george_x64.dll", EntryPoint = "enc_crypt", CallingConvention = CallingConvention.Cdecl )]
		public static extern void enc_crypt_64( [MarshalAs( UnmanagedType.Struct )]enc_state state, [MarshalAs( UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1 )] byte[] inbuf, [MarshalAs( UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1 )] byte[] outbuf, int buflen );

		[DllImport( "george_x64_2012.dll", EntryPoint = "enc_init", CallingConvention = CallingConvention.Cdecl )]
		public static extern void enc_init_64_2012( [MarshalAs( UnmanagedType.Struct )]ref enc_state state, [MarshalAs( UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1 )] byte[] key, int keylen );

		[DllImport( "george_x64_2012.dll", EntryPoint = "enc_crypt", CallingConvention = CallingConvention.Cdecl )]
		public static extern void enc_crypt_64_2012( [MarshalAs( UnmanagedType.Struct )]enc_state state, [MarshalAs( UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1 )] byte[] inbuf, [MarshalAs( UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1 )] byte[] outbuf, int buflen );

		/// <summary>
		/// Null until the first Encrypt call; once set it is never recomputed, so the probe result
		/// holds for the life of the process.
		/// </summary>
		private static EncryptionDllType? Type;

		public static byte[] Encrypt( byte[] key, byte[] bytes )
		{
			if ( !Type.HasValue )
				InitializeEncrpytionDll();

			// The state is filled by reference in init and then passed by value to crypt; the
			// output buffer matches the input length, and the key length passed is 8 whatever the
			// length of the key array.
			enc_state state = new enc_state();
			byte[] retval = new byte[ bytes.Length ];
			try
			{
				switch ( Type.Value )
				{
					case EncryptionDllType.x86_VC2010:
						{
							enc_init( ref state, key, 8 );
							enc_crypt( state, bytes, retval, bytes.Length );
							break;
						}

					case EncryptionDllType.x64_VC2010:
						{
							enc_init_64( ref state, key, 8 );
							enc_crypt_64( state, bytes, retval, bytes.Length );
							break;
						}

					case EncryptionDllType.x64_VC2012:
						{
							enc_init_64_2012( ref state, key, 8 );
							enc_crypt_64_2012( state, bytes, retval, bytes.Length );
							break;
						}

					default:
						throw new NotImplementedException( string.Format( "This encrytion DLL type is not implemented: {0}", Type.Value ) );
				}
				
				return retval;
			}
			catch( Exception )
			{
				throw;
			}			
		}

		private static void InitializeEncrpytionDll ()
		{
			if ( IntPtr.Size == 4 )
			{
				Type = EncryptionDllType.x86_VC2010;
			}
			else
			{
				byte[] test = Encoding.Default.GetBytes( "TestString" );
				byte[] key = MD5Hash( 0 );

				try
				{
					// Type is assigned before the trial Encrypt, so the nested call skips this
					// probe and goes straight to that library; any exception from it, such as a
					// missing library, switches to the other 64-bit library.
					Type = EncryptionDllType.x64_VC2010;
					byte[] encResult = Encrypt( key, test );
				}
				catch
				{
					Type = EncryptionDllType.x64_VC2012;
				}
			}
		}

		public static byte[] MD5Hash( int CustomerID )
		{
			// Zero-pads the number to eight digits, so 42 becomes "00000042", then hashes its
			// ASCII bytes; the 16 MD5 bytes overwrite the whole key array.
			string id = CustomerID.ToString( "00000000" );
			MD5 md5 = new MD5CryptoServiceProvider();
			byte[] md5Hash = md5.ComputeHash( System.Text.Encoding.ASCII.GetBytes( id ) );

			byte[] key = new byte[] {
					0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
					0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

			Array.Copy( md5Hash, key, 16 );

			return key;
		}

	}
}
