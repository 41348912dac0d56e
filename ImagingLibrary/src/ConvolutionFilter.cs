/*
 * Applies an integer convolution kernel to a WPF WriteableBitmap. Each method copies the pixels
 * into byte arrays and, for every position, sums the kernel-weighted neighbour bytes, divides by
 * the sum of the weights used, adds Offset and clamps to 0–255 before writing the bitmap back in
 * place. Callers create the filter with a size, fill Matrix (indexed [x, y]), optionally set
 * Offset and IsAbsolute, then call ApplyFilter or ApplyFilter2. Sums always read from an
 * unmodified copy, so pixels already filtered never feed later sums. ApplyFilter2 centres the
 * kernel on every pixel and skips neighbours outside the image; ApplyFilter visits only the
 * positions where the whole kernel fits.
 */
using System;
using System.Windows.Media.Imaging;
using System.Windows;

namespace ImagingLibrary {
    public class ConvolutionFilter {
        #region Constructor

        /// <summary>Default Constructor
        /// Apply Convolution Filter of dimension 3x3
        /// </summary>
        public ConvolutionFilter() {
            try {
                // Starts as a 3x3 kernel of zeros; with all weights zero the weight sum is
                // replaced by 1, so the output is just Offset clamped.
                Matrix = new int[3, 3];
                Width  = 3;
                Height = 3;
                Offset = 0;
                IsAbsolute = false;
            }
            catch {
                throw;
            }
        }

        /// <summary>Apply Convolution Filter of dimension widthxheight
        /// width- size of filter kernel i.e width of matrix
        /// height- size of filter kernel i.e height of matrix
        /// </summary>
        public ConvolutionFilter(int width, int height) {
            try {
                // Matrix is indexed [x, y] by both filter methods, so width is its first
                // dimension; Width and Height drive the loops and must stay equal to the Matrix
                // dimensions if either is changed later.
                Matrix = new int[width, height];
                Width  = width;
                Height = height;
                Offset = 0;
                IsAbsolute = false;
            }
            catch {
                throw;
            }
        }

        #endregion

        #region Properties
        /// <summary> Filter Kernel i.e. Matrix for the Convolution Filter </summary>
        public int[,] Matrix { get; set; }
        
        /// <summary>Width of Filter- Width of Matrix </summary>
        public int Width     { get; set; }

        /// <summary>Height of Filter- Height of Matrix </summary>
        public int Height    { get; set; }

        /// <summary> Value added to each pixel after multiplying with matrix
        /// Used in order to lighten the image
        /// </summary>
        public int Offset    { get; set; }

        /// <summary> use absolute value for matrix elements, 
        /// Set this value as true for custom convolution filters
        /// </summary>
        public bool IsAbsolute    { get; set; }
        #endregion
        #region Methods
        /// <summary>
        /// Centred variant: every pixel gets a result, and near the border only the kernel cells
        /// that land inside the image are summed. The bitmap is overwritten with the filtered
        /// bytes.
        /// </summary>
        public void ApplyFilter2(WriteableBitmap bitmap) {
            Int32Rect rect = new Int32Rect ( 0, 0, bitmap.PixelWidth, bitmap.PixelHeight );
            // Integer division, so a 32-bit format gives 4 and an 8-bit format gives 1.
            int bytesPerPixel = bitmap.Format.BitsPerPixel / 8;
            // Capping the channel offsets at the last byte of a pixel keeps reads inside the
            // pixel: with 4 bytes the offsets are 1 and 2, with 1 byte both are 0 and all three
            // sums read the same byte.
            int greenOffset = Math.Min(1, bytesPerPixel - 1);
            int blueOffset = Math.Min(2, bytesPerPixel - 1);
            // Rows are treated as tightly packed, so the stride is width times bytes per pixel,
            // and the arrays below have no row padding.
            int stride = rect.Width * bytesPerPixel;

            // Extract image pixel and store it in temporary array
            byte[] pixels = new byte[ rect.Width * rect.Height * bytesPerPixel ];
            byte[] tempPixels = new byte[ rect.Width * rect.Height * bytesPerPixel ];
            bitmap.CopyPixels(rect, pixels, stride, 0);
            // tempPixels stays unchanged and is the only source of the sums, while results go into
            // pixels; reading from pixels instead would mix filtered values into later neighbours.
            bitmap.CopyPixels(rect, tempPixels, stride, 0);

            // Analyze images pixel by pixel
            for (int y = 0 ; y < rect.Height ; ++y) {
                for (int x = 0 ; x < rect.Width ; ++x) {
                    int greenValue = 0;
                    int blueValue = 0;
                    int redValue = 0;

                    int matrixValue = 0;

                    // The kernel's left edge relative to the pixel: Width 3 gives -1, so columns
                    // x-1..x+1; an even Width such as 4 gives -2, so columns x-2..x+1.
                    int matrixXStart = -Width / 2;

                    for (int matrixX = 0 ; matrixX < Width ; ++matrixX) {
                        // Kernel columns that fall outside the image are skipped entirely, but
                        // matrixXStart still advances below so the next column keeps the right
                        // offset.
                        if (matrixXStart + x < rect.Width && matrixXStart + x >= 0){

                            // Reset for each kernel column, so the row offsets run from -Height/2
                            // upward again.
                            int matrixYStart = -Height / 2;
                            for (int matrixY = 0 ; matrixY < Height ; ++matrixY) {
                                if (matrixYStart + y < rect.Height && matrixYStart + y >= 0) {
                                    int index = ((matrixXStart + x) + ((matrixYStart + y) * rect.Width)) * bytesPerPixel;

                                    redValue += Matrix[matrixX, matrixY] * tempPixels[index];
                                    greenValue += Matrix[matrixX, matrixY] * tempPixels[index + greenOffset];
                                    blueValue += Matrix[matrixX, matrixY] * tempPixels[index + blueOffset];

                                    // The weight sum counts only in-range cells. For a 3x3 kernel
                                    // of ones at the top-left corner only 4 cells are inside, so
                                    // the sum is divided by 4 rather than 9.
                                    matrixValue += Matrix[matrixX, matrixY];
                                }
                                matrixYStart++;
                            }
                        }
                        matrixXStart++;
                    }

                    // Apply additional calculation based on other information
                    if (matrixValue == 0) {
                        // Kernels whose weights cancel, such as edge kernels, would divide by
                        // zero; dividing by 1 leaves the raw weighted sum.
                        matrixValue = 1;
                    }

                    if (matrixValue > 0) {
                        // The absolute value is taken before division, so negative responses count
                        // as strong as positive ones instead of clamping to 0.
                        if (IsAbsolute) {
                            blueValue = Math.Abs(blueValue);
                            greenValue = Math.Abs(greenValue);
                            redValue = Math.Abs(redValue);
                        }

                        // Integer division truncates toward zero: a sum of 100 with weight sum 9
                        // gives 11, plus Offset.
                        blueValue = blueValue / matrixValue + Offset;
                        blueValue = MathHelper.Clamp(blueValue, 255, 0);

                        greenValue = greenValue / matrixValue + Offset;
                        greenValue = MathHelper.Clamp(greenValue, 255, 0);

                        redValue = redValue / matrixValue + Offset;
                        redValue = MathHelper.Clamp(redValue, 255, 0);
                    }

                    // Set new color on the temporary array
                    int matrixIndex = (x + (y * rect.Width)) * bytesPerPixel;
                    pixels[matrixIndex] = (byte)redValue;
                    pixels[matrixIndex + greenOffset] = (byte)greenValue;
                    pixels[matrixIndex + blueOffset] = (byte)blueValue;
                }
            }

            // The whole rectangle is written back in one call, replacing every pixel of the
            // bitmap.
            bitmap.WritePixels(rect, pixels, stride, 0);
        }

        /// <summary>
        /// Apply filter to a bitmap
        /// </summary>
        /// <param name="bitmap"> Source Image</param>
        public void ApplyFilter(WriteableBitmap bitmap) {
            // Anchored variant: the kernel's top-left cell sits at (x, y) and the result goes to
            // the kernel's centre, so only pixels the whole kernel covers are changed. Every byte
            // of each pixel, including any fourth byte, is filtered.
            Int32Rect rect = new Int32Rect(0, 0, bitmap.PixelWidth, bitmap.PixelHeight);
            int bytesPerPixel = bitmap.Format.BitsPerPixel / 8;
            int stride = rect.Width * bytesPerPixel;

            byte[] pixels = new byte[rect.Width * rect.Height * bytesPerPixel];
            byte[] tempPixels = new byte[rect.Width * rect.Height * bytesPerPixel];
            bitmap.CopyPixels(rect, pixels, stride, 0);
            // Sums are read from tempPixels only, so results written into pixels never affect
            // neighbouring sums.
            bitmap.CopyPixels(rect, tempPixels, stride, 0);

            // The last valid top-left positions: for a 10-pixel-wide image and a 3-wide kernel, x
            // runs 0..7 (inclusive loops below), covering columns 0..9.
            Int32Rect mapRect = new Int32Rect(0, 0, rect.Width - Width, rect.Height - Height);

            int matrixIndex;
            int[] colorChannel = new int[bytesPerPixel];
            int matrixValue;

            for (int y = 0; y <= mapRect.Height; ++y) {
                for (int x = 0; x <= mapRect.Width; ++x) {
                    // The per-channel accumulators are reused across pixels and must be cleared
                    // for each new position.
                    for (int index = 0; index < bytesPerPixel; ++index) {
                        colorChannel[index] = 0;
                    }

                    // Filter Program
                    matrixValue = 0;

                    for (int matrixX = 0 ; matrixX < Width ; ++matrixX) {
                        for (int matrixY = 0 ; matrixY < Height ; ++matrixY) {
                            // Cell (matrixX, matrixY) reads the pixel at (x + matrixX, y +
                            // matrixY), which always lies inside the image because of the mapRect
                            // bounds.
                            matrixIndex = ((x + matrixX) + ((y + matrixY) * rect.Width)) * bytesPerPixel;
                            for (int colorIndex = 0 ; colorIndex < bytesPerPixel ; ++colorIndex) {
                                colorChannel[colorIndex] += Matrix[matrixX, matrixY] * tempPixels[matrixIndex + colorIndex];
                            }

                            matrixValue += Matrix[matrixX, matrixY];
                        }
                    }

                    // A zero weight sum (as in the Laplacian and Sobel kernels) is replaced by 1,
                    // so the raw sum plus Offset is clamped.
                    if (matrixValue == 0) {
                        matrixValue = 1;
                    }

                    if (matrixValue > 0) {
                        for (int index = 0 ; index < bytesPerPixel ; ++index) {
                            if (IsAbsolute) {
                                colorChannel[index] = Math.Abs(colorChannel[index]);
                            }

                            colorChannel[index] = colorChannel[index] / matrixValue + Offset;
                            colorChannel[index] = MathHelper.Clamp(colorChannel[index], 255, 0);
                        }
                    }

                    // The output goes to the kernel's centre: for a 3x3 kernel at (x, y) that is
                    // (x + 1, y + 1), so with a 10-pixel width results fill columns 1..8 and the
                    // border columns keep their original bytes.
                    matrixIndex = ((x + (Width - 1) / 2) + ((y + (Height - 1) / 2) * rect.Width)) * bytesPerPixel;

                    for (int index = 0 ; index < bytesPerPixel ; ++index) {
                        pixels[matrixIndex + index] = (byte) colorChannel[index];
                    }
                }
            }

            // Border pixels not reached above are written back unchanged, since pixels began as a
            // copy of the bitmap.
            bitmap.WritePixels(rect, pixels, stride, 0);
        }
        #endregion
    }
}
