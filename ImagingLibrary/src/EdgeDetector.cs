/*
 * Edge detectors that work in place on a WPF WriteableBitmap laid out as tightly packed 4-byte
 * pixels, with blue, green and red at byte offsets 0, 1 and 2. EdgeDetection marks pixels whose
 * colour differs from a neighbour by more than a threshold. LaplaceEdgeDetection,
 * SobelEdgeDetection and CannyEdgeDetection first reduce the image through ImageHelper and then
 * run ConvolutionFilter kernels. The gradient filters are applied to clones, because
 * ConvolutionFilter.ApplyFilter overwrites the bitmap it is given. Canny then builds double and
 * int grids indexed [x, y], thins them, sorts pixels into strong and weak, and follows weak pixels
 * from strong ones with the recursive Travers before writing a black-and-white result.
 */
using System;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows;

namespace ImagingLibrary {
    public class EdgeDetector {
        /// <summary>
        /// Detect Edges in the image based on information provided
        /// </summary>
        /// <param name="bitmap">Source Image</param>
        /// <param name="threshold">difference between edge pixel and non-edge pixel</param>
        /// <param name="edgeColor">Color of Edge</param>
        public static void EdgeDetection(WriteableBitmap bitmap, double threshold, Color edgeColor) {
            // The loop below writes byte offset 3 of each pixel, so the format must have at least
            // 4 bytes per pixel.
            Int32Rect rect = new Int32Rect(0, 0, bitmap.PixelWidth, bitmap.PixelHeight);
            int bytesPerPixel = bitmap.Format.BitsPerPixel / 8;
            int stride = rect.Width * bytesPerPixel;

            byte[] pixels = new byte[rect.Width * rect.Height * bytesPerPixel];
            bitmap.CopyPixels(rect, pixels, stride, 0);

            for (int y = 0; y < rect.Height; ++y) {
                for (int x = 0; x < rect.Width; ++x) {
                    // Rows are traversed top to bottom and left to right, so the neighbour
                    // compared (right, below or diagonal) has not been recoloured yet and still
                    // holds its original colour.
                    int index = (x + (y * rect.Width)) * bytesPerPixel;

                    // Compare Pixel with bottom - right pixel
                    if (y < bitmap.PixelHeight - 1 && x < bitmap.PixelWidth - 1) {
                        // Every pixel not in the last row or column is compared only with its
                        // diagonal neighbour (x+1, y+1).
                        int index2 = ((x + 1) + ((y + 1) * rect.Width)) * bytesPerPixel;

                        // Color Difference greater than threshold, then save it as an edge pixel
                        if (GetColorDistance(pixels[index], pixels[index2], pixels[index + 1], pixels[index2 + 1], pixels[index + 2], pixels[index2 + 2]) > threshold) {
                            // An edge pixel is painted edgeColor with full alpha; the comparison
                            // uses the colour read before this write.
                            pixels[index] = edgeColor.B;
                            pixels[index + 1] = edgeColor.G;
                            pixels[index + 2] = edgeColor.R;
                            pixels[index + 3] = 255;
                        }
                    }

                    // Compare pixel with bottom pixel
                    else if (y < bitmap.PixelHeight - 1) {
                        // This branch is reached only in the last column, where there is no pixel
                        // to the right.
                        int index2 = (x + ((y + 1) * rect.Width)) * bytesPerPixel;
                        if (GetColorDistance(pixels[index], pixels[index2], pixels[index + 1], pixels[index2 + 1], pixels[index + 2], pixels[index2 + 2]) > threshold) {
                            pixels[index] = edgeColor.B;
                            pixels[index + 1] = edgeColor.G;
                            pixels[index + 2] = edgeColor.R;
                            pixels[index + 3] = 255;
                        }
                    }

                    // Compare Pixel with right pixel
                    else if (x < bitmap.PixelWidth - 1) {
                        // Only the last row reaches here; the bottom-right pixel matches no branch
                        // and is never changed.
                        int index2 = ((x + 1) + (y * rect.Width)) * bytesPerPixel;
                        if (GetColorDistance(pixels[index], pixels[index2], pixels[index + 1], pixels[index2 + 1], pixels[index + 2], pixels[index2 + 2]) > threshold) {
                            pixels[index] = edgeColor.B;
                            pixels[index + 1] = edgeColor.G;
                            pixels[index + 2] = edgeColor.R;
                            pixels[index + 3] = 255;
                        }
                    }
                }
            }

            // The recoloured array replaces the whole bitmap.
            bitmap.WritePixels(rect, pixels, stride, 0);
        }

        /// <summary> Get Color Distance </summary>
        /// <param name="red1">Red component of first color</param>
        /// <param name="red2">Red component of second color</param>
        /// <param name="green1">Green component of first color</param>
        /// <param name="green2">Green component of second color</param>
        /// <param name="blue1">Blue component of first color</param>
        /// <param name="blue2">Blue component of second color</param>
        /// <returns> Color Distance </returns>
        private static double GetColorDistance(int red1, int red2, int green1, int green2, int blue1, int blue2) {
            // Euclidean distance in RGB space; the argument pairs are two pixels' matching bytes.
            // Example: (0,0,0) against (3,4,0) gives sqrt(9+16+0) = 5, and the largest possible
            // distance is about 441.7.
            int red = (red1 - red2) * (red1 - red2);
            int green = (green1 - green2) * (green1 - green2);
            int blue = (blue1 - blue2) * (blue1 - blue2);

            return Math.Sqrt(red + green + blue);
        }

        /// <summary>Laplacian Edge Detection using 5x5 kernel </summary>
        public static void LaplaceEdgeDetection(WriteableBitmap bitmap) {
            // Grayscale then blur, both in place, before the kernel; the kernel below responds
            // strongly to small changes, so noise would otherwise show as edges.
            ImageHelper.ConvertToGrayscale(bitmap);
            ImageHelper.GaussianBlur(bitmap);

            // A 5x5 kernel with 24 at the centre and -1 elsewhere; the weights sum to 0, so
            // ApplyFilter divides by 1 and, with IsAbsolute left false, negative responses clamp
            // to 0. Flat areas give 0 and only brighter-than-surroundings pixels survive.
            ConvolutionFilter filter = new ConvolutionFilter(5, 5);
            filter.Matrix[0, 0] = -1;
            filter.Matrix[0, 1] = -1;
            filter.Matrix[0, 2] = -1;
            filter.Matrix[0, 3] = -1;
            filter.Matrix[0, 4] = -1;

            filter.Matrix[1, 0] = -1;
            filter.Matrix[1, 1] = -1;
            filter.Matrix[1, 2] = -1;
            filter.Matrix[1, 3] = -1;
            filter.Matrix[1, 4] = -1;

            filter.Matrix[2, 0] = -1;
            filter.Matrix[2, 1] = -1;
            filter.Matrix[2, 2] = 24;
            filter.Matrix[2, 3] = -1;
            filter.Matrix[2, 4] = -1;

            filter.Matrix[3, 0] = -1;
            filter.Matrix[3, 1] = -1;
            filter.Matrix[3, 2] = -1;
            filter.Matrix[3, 3] = -1;
            filter.Matrix[3, 4] = -1;

            filter.Matrix[4, 0] = -1;
            filter.Matrix[4, 1] = -1;
            filter.Matrix[4, 2] = -1;
            filter.Matrix[4, 3] = -1;
            filter.Matrix[4, 4] = -1;

            // Uses the anchored ApplyFilter, so a 2-pixel border keeps its blurred grayscale
            // values.
            filter.ApplyFilter(bitmap);

            // Invert Grayscale values
            ImageHelper.ImageNegative(bitmap);
        }

        /// <summary>Sobel Edge Detection </summary>
        public static void SobelEdgeDetection(WriteableBitmap bitmap) {
            // Grayscale + Noise Reduction
            ImageHelper.ConvertToGrayscale(bitmap);
            // Blurred grayscale is the shared input for both gradient kernels.
            ImageHelper.GaussianBlur(bitmap);

            // Horizontal Gradient - GradX - 3x3
            ConvolutionFilter filter1 = new ConvolutionFilter(3, 3);

            // Kernel weights change along the second index (-1, 0, 1 and -2, 0, 2), so this filter
            // measures change in the y direction as Matrix[x, y] is applied.
            filter1.Matrix[0, 0] = -1;
            filter1.Matrix[0, 1] = 0;
            filter1.Matrix[0, 2] = 1;

            filter1.Matrix[1, 0] = -2;
            filter1.Matrix[1, 1] = 0;
            filter1.Matrix[1, 2] = 2;

            filter1.Matrix[2, 0] = -1;
            filter1.Matrix[2, 1] = 0;
            filter1.Matrix[2, 2] = 1;

            // With IsAbsolute the response magnitude is kept instead of clamping negative slopes
            // to 0; the weight sum is 0, so no division takes place.
            filter1.IsAbsolute = true;
            // Filtering a clone keeps bitmap unfiltered for the second kernel, since ApplyFilter
            // overwrites its argument.
            WriteableBitmap horizontalEdge = bitmap.Clone();
            filter1.ApplyFilter(horizontalEdge);

            // Vertical Gradient - GradY - 3x3
            ConvolutionFilter filter2 = new ConvolutionFilter(3, 3);

            // Weights change along the first index (1, 2, 1 then -1, -2, -1), measuring change in
            // the x direction.
            filter2.Matrix[0, 0] = 1;
            filter2.Matrix[0, 1] = 2;
            filter2.Matrix[0, 2] = 1;

            filter2.Matrix[1, 0] = 0;
            filter2.Matrix[1, 1] = 0;
            filter2.Matrix[1, 2] = 0;

            filter2.Matrix[2, 0] = -1;
            filter2.Matrix[2, 1] = -2;
            filter2.Matrix[2, 2] = -1;

            filter2.IsAbsolute = true;
            // Cloned from the same blurred grayscale source, independent of the first gradient.
            WriteableBitmap verticalEdge = bitmap.Clone();
            filter2.ApplyFilter(verticalEdge);

            // Calculate Magnitude
            Int32Rect rect = new Int32Rect ( 0, 0, bitmap.PixelWidth, bitmap.PixelHeight );
            int bytesPerPixel = bitmap.Format.BitsPerPixel / 8;
            int stride = rect.Width * bytesPerPixel;

            // Temporary image variable storage
            byte[] pixels = new byte[rect.Width * rect.Height * bytesPerPixel];
            // Byte copies of both gradient images, combined pixel by pixel below.
            byte[] horizontalEdgePixels = new byte[rect.Width * rect.Height * bytesPerPixel];
            byte[] verticalEdgePixels = new byte[rect.Width * rect.Height * bytesPerPixel];

            bitmap.CopyPixels(rect, pixels, stride, 0);
            horizontalEdge.CopyPixels(rect, horizontalEdgePixels, stride, 0);
            verticalEdge.CopyPixels(rect, verticalEdgePixels, stride, 0);

            for (int y = 0 ; y < rect.Height ; ++y) {
                for (int x = 0 ; x < rect.Width ; ++x) {
                    // Only the first three bytes are combined; the fourth byte keeps the value
                    // from bitmap.
                    int index = (x + (y * rect.Width)) * bytesPerPixel;

                    // Magnitude approximated as the sum of the two absolute gradients, capped at
                    // 255: 200 + 100 gives 255, 30 + 40 gives 70.
                    pixels[index] = (byte)MathHelper.Clamp(horizontalEdgePixels[index] + verticalEdgePixels[index], 255, 0);
                    pixels[index + 1] = (byte)MathHelper.Clamp(horizontalEdgePixels[index + 1] + verticalEdgePixels[index + 1], 255, 0);
                    pixels[index + 2] = (byte)MathHelper.Clamp(horizontalEdgePixels[index + 2] + verticalEdgePixels[index + 2], 255, 0);
                }
            }

            // Edges are now bright on a dark background before the inversion below.
            bitmap.WritePixels(rect, pixels, stride, 0);

            // Invert Grayscale Values
            ImageHelper.ImageNegative(bitmap);
        }

        /// <summary> Canny Edge Detection </summary>
        public static void CannyEdgeDetection(WriteableBitmap bitmap, int kernelSize = 5, double minHysteresisThresh = 10,
                                              double maxHysteresisThresh = 20) {
            // Grayscale Image to reduce noise and unnecessary information
            ImageHelper.ConvertToGrayscale(bitmap);

            // Gaussian Noise Reduction
            ImageHelper.NoiseReduction(bitmap);

            // Gradient Calculation
            // Horizontal Gradient - GradX - 3x3
            ConvolutionFilter filter1 = new ConvolutionFilter(3, 3);

            // Same two 3x3 gradient kernels and clone steps as in SobelEdgeDetection; they run on
            // the grayscale image after NoiseReduction.
            filter1.Matrix[0, 0] = -1;
            filter1.Matrix[0, 1] = 0;
            filter1.Matrix[0, 2] = 1;

            filter1.Matrix[1, 0] = -2;
            filter1.Matrix[1, 1] = 0;
            filter1.Matrix[1, 2] = 2;

            filter1.Matrix[2, 0] = -1;
            filter1.Matrix[2, 1] = 0;
            filter1.Matrix[2, 2] = 1;

            // Absolute values make both gradient grids non-negative.
            filter1.IsAbsolute = true;
            WriteableBitmap horizontalEdge = bitmap.Clone();
            filter1.ApplyFilter(horizontalEdge);

            // Vertical Gradient - GradY - 3x3
            ConvolutionFilter filter2 = new ConvolutionFilter(3, 3);

            filter2.Matrix[0, 0] = 1;
            filter2.Matrix[0, 1] = 2;
            filter2.Matrix[0, 2] = 1;

            filter2.Matrix[1, 0] = 0;
            filter2.Matrix[1, 1] = 0;
            filter2.Matrix[1, 2] = 0;

            filter2.Matrix[2, 0] = -1;
            filter2.Matrix[2, 1] = -2;
            filter2.Matrix[2, 2] = -1;

            filter2.IsAbsolute = true;
            WriteableBitmap verticalEdge = bitmap.Clone();
            // Each gradient image is computed from the same source image because each filter runs
            // on its own clone.
            filter2.ApplyFilter(verticalEdge);

            /*
             * Sobel Edge Detection
             */

            // Calculate Magnitude
            Int32Rect rect = new Int32Rect ( 0, 0, bitmap.PixelWidth, bitmap.PixelHeight );
            // The output array starts as the reduced grayscale image, so pixels outside the region
            // written at the end keep those values.
            int bytesPerPixel = bitmap.Format.BitsPerPixel / 8;
            int stride = rect.Width * bytesPerPixel;

            // Temporary image variable storage
            byte[] pixels = new byte[rect.Width * rect.Height * bytesPerPixel];
            // Byte copies of the two gradient images, turned into per-pixel doubles below.
            byte[] horizontalEdgePixels = new byte[rect.Width * rect.Height * bytesPerPixel];
            byte[] verticalEdgePixels = new byte[rect.Width * rect.Height * bytesPerPixel];

            bitmap.CopyPixels(rect, pixels, stride, 0);
            horizontalEdge.CopyPixels(rect, horizontalEdgePixels, stride, 0);
            verticalEdge.CopyPixels(rect, verticalEdgePixels, stride, 0);

            // All grids are indexed [x, y] over the full image and start at zero.
            double[,] horizontalGradient = new double[rect.Width, rect.Height];
            double[,] verticalGradient = new double[rect.Width, rect.Height];
            double[,] magnitudeGradient = new double[rect.Width, rect.Height];

            for (int y = 0; y < rect.Height; ++y) {
                for (int x = 0; x < rect.Width; ++x) {
                    // Pixel byte offset for (x, y) in the tightly packed arrays.
                    int index = (x + (y * rect.Width)) * bytesPerPixel;

                    // The three channel bytes are averaged with integer division before storing as
                    // double: 10, 11, 12 gives 11 and 10, 10, 11 gives 10.
                    horizontalGradient[x, y] = (horizontalEdgePixels[index] + horizontalEdgePixels[index + 1] + horizontalEdgePixels[index + 2]) / 3;
                    verticalGradient[x, y] = (verticalEdgePixels[index] + verticalEdgePixels[index + 1] + verticalEdgePixels[index + 2]) / 3;

                    // True Euclidean magnitude: gradients 30 and 40 give 50, without the 255 cap
                    // used by Sobel.
                    magnitudeGradient[x, y] = Math.Sqrt(horizontalGradient[x, y] * horizontalGradient[x, y] + verticalGradient[x, y] * verticalGradient[x, y]);
                }
            }

            /*
             * Non-Maxima Suppression
             */
            var kernelRadius = kernelSize / 2;
            // Thinning result; cells within kernelRadius of the border stay 0. The default
            // kernelSize 5 gives a radius of 2.
            var res = new double[rect.Width, rect.Height];
            for (int i = kernelRadius; i < rect.Width - kernelRadius; ++i) {
                for (int j = kernelRadius; j < rect.Height - kernelRadius; ++j) {
                    // Each pixel keeps its magnitude unless a neighbour along its gradient
                    // direction is strictly larger; equal neighbours do not suppress it.
                    res[i, j] = magnitudeGradient[i, j];

                    var angle = 0.0;
                    // A zero horizontal value is treated as 90 degrees, which also avoids dividing
                    // by zero.
                    if (horizontalGradient[i, j] == 0) {
                        angle = 90;
                    }
                    else {
                        // Both gradients are non-negative here, so Atan returns an angle between 0
                        // and 90 degrees. Example: vertical 10, horizontal 10 gives 45.
                        angle = Math.Atan(verticalGradient[i, j] / horizontalGradient[i, j]) * 180.0 / Math.PI;
                    }
                    
                    // horizontal edge
                    if ((-22.5 < angle && angle <= 22.5) || (157.5 < angle && angle <= -157.5)) {
                        // Angles up to 22.5 degrees compare with the pixels above and below in the
                        // grid (j - 1 and j + 1).
                        if ((magnitudeGradient[i, j] < magnitudeGradient[i, j + 1]) || (magnitudeGradient[i, j] < magnitudeGradient[i, j - 1])) {
                            res[i, j] = 0;
                        }
                    } // vertical edge
                    // Angles above 67.5 up to 112.5 compare with the left and right neighbours (i
                    // - 1 and i + 1).
                    if ((-112.5 < angle && angle <= -67.5) || (67.5 < angle && angle <= 112.5)) {
                        if ((magnitudeGradient[i, j] < magnitudeGradient[i + 1, j]) || (magnitudeGradient[i, j] < magnitudeGradient[i - 1, j])) {
                            res[i, j] = 0;
                        }
                    } // top right (diagnol-1) edge
                    // This diagonal pair is (i + 1, j - 1) and (i - 1, j + 1).
                    if ((-67.5 < angle && angle <= -22.5) || (112.5 < angle && angle <= 157.5)) {
                        if ((magnitudeGradient[i, j] < magnitudeGradient[i + 1, j - 1]) || (magnitudeGradient[i, j] < magnitudeGradient[i - 1, j + 1])) {
                            res[i, j] = 0;
                        }
                    } // top left (diagnol-2) edge
                    // Angles above 22.5 up to 67.5 compare along the other diagonal, (i + 1, j +
                    // 1) and (i - 1, j - 1). The four tests are separate ifs, but the angle ranges
                    // do not overlap, so at most one applies.
                    if ((-157.5 < angle && angle <= -112.5) || (22.5 < angle && angle <= 67.5)) {
                        if ((magnitudeGradient[i, j] < magnitudeGradient[i + 1, j + 1]) || (magnitudeGradient[i, j] < magnitudeGradient[i - 1, j - 1])) {
                            res[i, j] = 0;
                        }
                    }
                }
            }

            /*
             * Hysteresis Threshold
             */
            
            // Thresholds
            double lowThreshold = 100;
            // The loop below raises this to the largest thinned value and lowers lowThreshold to
            // the smallest positive value under 100; the classification itself uses
            // minHysteresisThresh and maxHysteresisThresh.
            double high = 0;

            // Copy of the thinned values over the inner region; the border stays 0.
            double[,] thresholdedEdges = new double[rect.Width, rect.Height];

            // find min, max of thresholded edge map
            for (int i = kernelRadius; i < rect.Width - kernelRadius; ++i) {
                for (int j = kernelRadius; j < rect.Height - kernelRadius; ++j) {
                    // Copies the thinned value before the running maximum and minimum are updated.
                    thresholdedEdges[i, j] = res[i, j];

                    if (thresholdedEdges[i, j] > high) {
                        high = thresholdedEdges[i, j];
                    }
                    
                    if (thresholdedEdges[i, j] < lowThreshold && thresholdedEdges[i, j] > 0) {
                        lowThreshold = thresholdedEdges[i, j];
                    }
                }
            }

            // Apply Hysteresis Threshold on the edge image
            double[,] strongEdges = new double[rect.Width, rect.Height];
            double[,] weakEdges = new double[rect.Width, rect.Height];
            // status drives the tracing: with the defaults 10 and 20, a value of 25 becomes 1, 15
            // becomes 2, and 5 stays 0.
            int[,] status = new int[rect.Width, rect.Height]; // 1:strong, 2:weak, 0:suppressed

            for (int i = kernelRadius; i < rect.Width - kernelRadius; ++i) {
                for (int j = kernelRadius; j < rect.Height - kernelRadius; ++j) {
                    // The lower bound is inclusive, so a value equal to maxHysteresisThresh is
                    // strong.
                    if (thresholdedEdges[i, j] >= maxHysteresisThresh) {
                        status[i, j] = 1;
                        strongEdges[i, j] = 255;
                    }

                    // The range is half-open: from minHysteresisThresh inclusive up to but
                    // excluding maxHysteresisThresh.
                    if (thresholdedEdges[i, j] < maxHysteresisThresh && thresholdedEdges[i, j] >= minHysteresisThresh) {
                        status[i, j] = 2;
                        weakEdges[i, j] = 255;
                    }
                }
            }

            /*
             * Edge Tracking By Hysteresis
             */
            int[,] edgeMap = new int[rect.Width, rect.Height];

            // Every strong pixel is an edge; the column range stops at Width - 2 rather than at
            // the kernel border.
            for (int i = kernelRadius; i < rect.Width - 1; ++i) {
                for (int j = kernelRadius; j < rect.Height - kernelRadius; ++j) {
                    if (status[i, j] == 1) // strong Edge
                        edgeMap[i, j] = 1;
                }
            }

            // Marks weak pixels already added by tracing so that Travers does not follow them
            // again.
            bool[,] visitedMap = new bool[rect.Width, rect.Height];

            // Travel path of strong edges and get neighbouring weak pixels
            // Therefore take advantage of weak edge due to interruptions in strong edges
            // Not continuous enough to be a strong edge
            for (int i = kernelRadius; i < rect.Width - 1; ++i) {
                for (int j = kernelRadius; j < rect.Height - kernelRadius; ++j) {
                    // Each strong pixel starts a trace that turns connected weak pixels into
                    // edges.
                    if (status[i, j] == 1) {
                        edgeMap[i, j] = 1;
                        Travers(i, j, status, edgeMap, visitedMap);
                        // Set after tracing returns, so Travers itself never treats a strong start
                        // pixel as visited; it only follows weak pixels.
                        visitedMap[i, j] = true;
                    }
                }
            }
            for (int i = kernelRadius; i < rect.Width - 1; ++i) {
                for (int j = kernelRadius; j < rect.Height - kernelRadius; ++j) {
                    // Edge cells become 255 and all others 0, giving white edges on black inside
                    // the scanned region.
                    edgeMap[i, j] = edgeMap[i, j] * 255;
                    int index = (i + (j * rect.Width)) * bytesPerPixel;

                    // Only the first three bytes are set; the fourth byte keeps its earlier value.
                    pixels[index] = (byte) edgeMap[i, j];
                    pixels[index + 1] = (byte) edgeMap[i, j];
                    pixels[index + 2] = (byte) edgeMap[i, j];
                }
            }

            // The bitmap is overwritten with the edge image; rows and columns outside the scanned
            // ranges keep the noise-reduced grayscale bytes.
            bitmap.WritePixels(rect, pixels, stride, 0);
        }

        /// <summary> Travel all the weak edge pixels connected to strong edges
        /// Travel the neighbouring pixels and strong edge pixels until weak edge pixels are exhausted
        /// </summary>
        private static void Travers(int x, int y, int[,] edgePoints, int[,] edgeMap, bool[,] visitedMap) {
            // right
            if (edgePoints[x + 1, y] == 2 && !visitedMap[x + 1, y])
            { // weak edge
                // Neighbours are checked in a fixed order (right, then (x+1, y-1), then (x, y-1)
                // and around), and each match returns after its recursive call, so from each pixel
                // only the first unvisited weak neighbour is followed, tracing a single chain. The
                // recursion depth grows with the chain's length.
                edgeMap[x + 1, y] = 1;
                visitedMap[x + 1, y] = true;
                Travers(x + 1, y, edgePoints, edgeMap, visitedMap);
                return;
            }

            // right bottom
            if (edgePoints[x + 1, y - 1] == 2 && !visitedMap[x + 1, y - 1])
            { // weak edge
                // Same step for the neighbour at (x + 1, y - 1): mark it as an edge, mark it
                // visited before recursing so the chain cannot loop back to it, then stop checking
                // the remaining neighbours.
                edgeMap[x + 1, y - 1] = 1;
                visitedMap[x + 1, y - 1] = true;
                Travers(x + 1, y - 1, edgePoints, edgeMap, visitedMap);
                return;
            }

            // Bottom
            if (edgePoints[x, y - 1] == 2 && !visitedMap[x, y - 1])
            { // weak edge
                // Neighbour (x, y - 1), checked only when the two before it did not match.
                edgeMap[x, y - 1] = 1;
                visitedMap[x, y - 1] = true;
                Travers(x, y - 1, edgePoints, edgeMap, visitedMap);
                return;
            }

            // Left bottom
            if (edgePoints[x - 1, y - 1] == 2 && !visitedMap[x - 1, y - 1])
            { // weak edge
                // Neighbour (x - 1, y - 1).
                edgeMap[x - 1, y - 1] = 1;
                visitedMap[x - 1, y - 1] = true;
                Travers(x - 1, y - 1, edgePoints, edgeMap, visitedMap);
                return;
            }

            // Left
            if (edgePoints[x - 1, y] == 2 && !visitedMap[x - 1, y])
            { // weak edge
                // Neighbour (x - 1, y).
                edgeMap[x - 1, y] = 1;
                visitedMap[x - 1, y] = true;
                Travers(x - 1, y, edgePoints, edgeMap, visitedMap);
                return;
            }

            // Left top
            if (edgePoints[x - 1, y + 1] == 2 && !visitedMap[x - 1, y + 1])
            { // weak edge
                // Neighbour (x - 1, y + 1).
                edgeMap[x - 1, y + 1] = 1;
                visitedMap[x - 1, y + 1] = true;
                Travers(x - 1, y + 1, edgePoints, edgeMap, visitedMap);
                return;
            }

            // Top
            if (edgePoints[x, y + 1] == 2 && !visitedMap[x, y + 1])
            { // weak edge
                // Neighbour (x, y + 1).
                edgeMap[x, y + 1] = 1;
                visitedMap[x, y + 1] = true;
                Travers(x, y + 1, edgePoints, edgeMap, visitedMap);
                return;
            }

            // Right top
            if (edgePoints[x + 1, y + 1] == 2 && !visitedMap[x + 1, y + 1])
            { // weak edge
                // Last neighbour checked, (x + 1, y + 1); if none of the eight matched, the trace
                // ends at this pixel.
                edgeMap[x + 1, y + 1] = 1;
                visitedMap[x + 1, y + 1] = true;
                Travers(x + 1, y + 1, edgePoints, edgeMap, visitedMap);
                return;
            }
        }
    }
}
