/*
 * Stand-in for the maker's native "george" library (george.dll, george_x64.dll,
 * george_x64_2012.dll), written from its C# callers: DataTypes' Compression (LZ4) and
 * Dorvolor.Server's Encryption (enc_init/enc_crypt over enc_state). The LZ4 work is handed on to
 * Debian's liblz4.
 */
#include <stdlib.h>
#include <string.h>

/* liblz4's own functions; lz4.h is not included because it declares LZ4_compress and
   LZ4_uncompress with the older signatures that this library's callers don't use. */
int LZ4_compressBound(int inputSize);
int LZ4_compress_default(const char *src, char *dst, int srcSize, int dstCapacity);
int LZ4_decompress_fast(const char *src, char *dst, int originalSize);
int LZ4_decompress_safe(const char *src, char *dst, int compressedSize, int dstCapacity);

/* Compresses inputSize bytes into dest. The C# caller gives dest inputSize plus a tenth and
   grows it to the returned length when that is larger, so nothing is written past that size. */
int LZ4_compress(const char *source, char *dest, int inputSize)
{
    int bound = LZ4_compressBound(inputSize);
    char *buffer = malloc(bound > 0 ? bound : 16);
    int length;

    if (buffer == NULL)
        return 0;
    length = LZ4_compress_default(source, buffer, inputSize, bound);
    if (length <= inputSize + (inputSize + 9) / 10)
        memcpy(dest, buffer, length);
    free(buffer);
    return length;
}

/* Decompresses exactly outputSize bytes from the block at source + sourceIndex and returns the
   number of source bytes read (negative on malformed data). */
int LZ4_uncompress(const char *source, int sourceIndex, char *dest, int outputSize)
{
    return LZ4_decompress_fast(source + sourceIndex, dest, outputSize);
}

/* Decompresses a block of inputSize bytes and returns the number of bytes written. */
int LZ4_uncompress_unknownOutputSize(const char *source, char *dest, int inputSize, int maxOutputSize)
{
    return LZ4_decompress_safe(source, dest, inputSize, maxOutputSize);
}

/* The key schedule of a byte-permutation stream cipher: the C# side passes this layout. */
struct enc_state {
    unsigned char perm[256];
    unsigned char index1;
    unsigned char index2;
};

void enc_init(struct enc_state *state, const unsigned char *key, int keylen)
{
    unsigned char j = 0, swap;
    int i;

    for (i = 0; i < 256; i++)
        state->perm[i] = (unsigned char)i;
    for (i = 0; i < 256; i++) {
        j += state->perm[i] + key[i % keylen];
        swap = state->perm[i];
        state->perm[i] = state->perm[j];
        state->perm[j] = swap;
    }
    state->index1 = 0;
    state->index2 = 0;
}

/* The state comes by value, so every call starts from the initialised schedule: crypting the
   output again with the same key gives the input back. */
void enc_crypt(struct enc_state state, const unsigned char *inbuf, unsigned char *outbuf, int buflen)
{
    unsigned char swap;
    int i;

    for (i = 0; i < buflen; i++) {
        state.index1++;
        state.index2 += state.perm[state.index1];
        swap = state.perm[state.index1];
        state.perm[state.index1] = state.perm[state.index2];
        state.perm[state.index2] = swap;
        outbuf[i] = inbuf[i] ^ state.perm[(unsigned char)(state.perm[state.index1] + state.perm[state.index2])];
    }
}
