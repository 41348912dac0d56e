/*
 * Lays out a fixed 256-byte array named perm followed by two byte fields, index1 and index2, so
 * the struct can be passed by value to unmanaged code.
 */
using System.Runtime.InteropServices;

namespace Dorvolor.Server.Common.Encryption
{
	public struct enc_state
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 256, ArraySubType = UnmanagedType.U1)]
		public byte[] perm;
		public byte index1;
		public byte index2;
	}
}
