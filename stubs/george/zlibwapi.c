/*
 * Stand-in for zlibwapi.dll / zlibwapi64.dll (zlib's Windows build), which Dorvolor.Server's
 * ZLibCompression calls with a 32-bit int destLen: zlib's own compress2/uncompress take a uLongf,
 * which is 64 bits wide here, so these two entry points hand the work on to Debian's zlib through
 * its stream API.
 */
/* zlib.h declares compress2 and uncompress with uLongf lengths; those names are kept out of it. */
#define compress2 zlib_compress2
#define uncompress zlib_uncompress
#include <zlib.h>
#undef compress2
#undef uncompress

int compress2(Bytef *dest, int *destLen, const Bytef *source, int sourceLen, int level)
{
    z_stream stream = { 0 };
    int result = deflateInit(&stream, level);

    if (result != Z_OK)
        return result;
    stream.next_in = (Bytef *)source;
    stream.avail_in = (uInt)sourceLen;
    stream.next_out = dest;
    stream.avail_out = (uInt)*destLen;
    result = deflate(&stream, Z_FINISH);
    *destLen = (int)stream.total_out;
    deflateEnd(&stream);
    return result == Z_STREAM_END ? Z_OK : result == Z_OK ? Z_BUF_ERROR : result;
}

int uncompress(Bytef *dest, int *destLen, const Bytef *source, int sourceLen)
{
    z_stream stream = { 0 };
    int result = inflateInit(&stream);

    if (result != Z_OK)
        return result;
    stream.next_in = (Bytef *)source;
    stream.avail_in = (uInt)sourceLen;
    stream.next_out = dest;
    stream.avail_out = (uInt)*destLen;
    result = inflate(&stream, Z_FINISH);
    *destLen = (int)stream.total_out;
    inflateEnd(&stream);
    if (result == Z_STREAM_END)
        return Z_OK;
    if (result == Z_NEED_DICT || (result == Z_BUF_ERROR && stream.avail_in == 0))
        return Z_DATA_ERROR;
    return result == Z_OK ? Z_BUF_ERROR : result;
}
