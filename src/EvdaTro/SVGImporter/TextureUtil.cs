/*
 * Turns a line-art texture into a paint-region texture. Grey (29,29,29) pixels become black
 * outline, and transparent gaps one pixel wide are closed with black along both axes. Each
 * fillable area then gets its own colour from a running counter through a scanline flood fill.
 * Finally, pixels with zero red take the colour of the nearest non-black pixel. Textures move into
 * [x, y] arrays through GetColor2DimArray and back through Update1DimArrayFrom2Dim around this
 * work. The colour counter, the distance scratch value and the result texture are static and
 * shared by all calls, which is why CreatePaintRegions resets the counter first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EvdaTro.SVGImporter
{
    public class TextureUtil
    {
        /// <summary>
        /// Each array holds the values 0 to 255 once, in an order shuffled by GetShuffledByteArray
        /// when the class is first used.
        /// </summary>
        private static byte[] randomR = GetShuffledByteArray();
        private static byte[] randomG = GetShuffledByteArray();
        private static byte[] randomB = GetShuffledByteArray();
        /// <summary>
        /// ResetColorCache sets the counter to these bases, and a channel rolls over only after
        /// passing maxChannelValue. So counter green and blue stay in 10..251 and red in 31..251,
        /// and no region colour ever has a zero channel.
        /// </summary>
        private static byte baseChannelValue = 10;
        private static byte baseRedValue = 31;
        private static byte maxChannelValue = 250;
        /// <summary>
        /// These hold the last colour handed out by GetNewColor; blue changes fastest, then green,
        /// then red.
        /// </summary>
        private static byte currentR;
        private static byte currentG;
        private static byte currentB;
        private static int colorId = 0;
        /// <summary>
        /// Opaque black is used both for removed or closed areas and as the answer when no
        /// non-black pixel is found.
        /// </summary>
        static Color32 black = new Color32(0, 0, 0, 255);
        private static int _regionMaxAlpha = 240;
        /// <summary>
        /// Scratch distance written by CheckIfPixelDiffers; being static, it is shared by every
        /// caller.
        /// </summary>
        private static float distToPixel;

        /// <summary>
        /// A horizontal run [xLeft, xRight] on row y waiting to be filled. Direction is +1 or -1
        /// and names the row to continue into, while the opposite row is scanned only over parts
        /// the run gained when widened.
        /// </summary>
        private class PointsRegion
        {
            public int direction;
            public int xLeft;
            public int xRight;
            public int y;

            public override string ToString()
            {
                return "(direction=" + this.direction + ",x[" + this.xLeft +
                       "->" + this.xRight + "] y=" + this.y + ")";
            }
        }

        /// <summary>
        /// Restarts the sequence, so the first GetNewColor call afterwards returns (31, 10, 11).
        /// </summary>
        private static void ResetColorCache()
        {
            colorId = 0;
            currentR = baseRedValue;
            currentG = baseChannelValue;
            currentB = baseChannelValue;
        }

        /// <summary>
        /// Fills 0..255 in order and then swaps each position with a random one from the whole
        /// array; swaps only reorder the values, so each byte still appears exactly once.
        /// </summary>
        private static byte[] GetShuffledByteArray()
        {
            byte[] shuffled = new byte[256];
            for (int index = 0; index < 256; ++index)
                shuffled[index] = (byte) index;
            for (int index = 0; index < 256; ++index)
            {
                int swapIndex = UnityEngine.Random.Range(0, shuffled.Length);
                byte swapped = shuffled[swapIndex];
                shuffled[swapIndex] = shuffled[index];
                shuffled[index] = swapped;
            }

            return shuffled;
        }

        /// <summary>
        /// Counts like an odometer. From (31,10,250), blue goes to 251. The next call sees 251 &gt;
        /// 250, resets blue to 10 and bumps green, giving (31,11,10). Once red is past 250, a green
        /// rollover only logs, and the colours with red 251 come round again.
        /// </summary>
        private static Color32 GetNewColor()
        {
            colorId++;
            Color32 c = new Color32();
            if (currentB > maxChannelValue)
            {
                currentB = baseChannelValue;
                if (currentG > maxChannelValue)
                {
                    currentG = baseChannelValue;
                    if (currentR > maxChannelValue)
                    {
                        Debug.Log("Too many areas!");
                    }
                    else
                    {
                        currentR++;
                    }
                }
                else
                {
                    currentG++;
                }
            }
            else
            {
                currentB++;
            }

            c.r = currentR;
            c.g = currentG;
            c.b = currentB;
            c.a = 255;

            return c;
        }

        /// <summary>
        /// True only when all four channels match, alpha included.
        /// </summary>
        private static bool Color32Eq(ref Color32 comparer, ref Color32 example)
        {
            if (comparer.a == example.a
                && comparer.r == example.r
                && comparer.g == example.g
                && comparer.b == example.b)
                return true;

            return false;
        }

        /// <summary>
        /// Reading outside the array throws an IndexOutOfRangeException that is caught, so ring
        /// positions off the image are skipped. A pixel counts when any channel is nonzero. Only a
        /// strictly smaller distance replaces the best, so on a tie the first pixel visited wins.
        /// </summary>
        private static void CheckIfPixelDiffers(int x, int y, int inputX, int inputY, ref Color32[,] input, int lineNum,
            ref float currDistToClosestDiffColor, ref Color32 result)
        {
            try
            {
                distToPixel = Mathf.Sqrt((x - inputX) * (x - inputX) + (y - inputY) * (y - inputY));
                if (input[x, y].r != 0 || input[x, y].g != 0 || input[x, y].b != 0)
                {
                    if (distToPixel < currDistToClosestDiffColor)
                    {
                        currDistToClosestDiffColor = distToPixel;

                        result = input[x, y];
                    }
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Walks square rings around the input pixel. Ring n starts at the corner (inputX-n,
        /// inputY-n) and takes 2n steps along +y, +x, -y and -x in turn, ending back at the corner.
        /// This visits each of its 8n border pixels once; ring 1 is the eight neighbours.
        /// </summary>
        private static Color32 GetNearestDifferentColor(int inputX, int inputY, ref Color32[,] input)
        {
            Color32 result = black;
            float currDistToClosestDiffColor = float.MaxValue;
            int x = 0;
            int y = 0;

            // Each ring lineNum only holds pixels at distance lineNum or more, so the search stops
            // once a ring can't beat the best distance found. With a best of 4.24 from ring 3, ring
            // 4 still runs, since its (4, 0) lies at 4.
            for (int lineNum = 1; lineNum < currDistToClosestDiffColor; lineNum++)
            {
                x = inputX - lineNum;
                y = inputY - lineNum;
                //лево
                for (int j = 0; j < lineNum * 2; j++)
                {
                    CheckIfPixelDiffers(x, y, inputX, inputY, ref input, lineNum, ref currDistToClosestDiffColor,
                        ref result);
                    y++;
                }
                //верх
                for (int j = 0; j < lineNum * 2; j++)
                {
                    CheckIfPixelDiffers(x, y, inputX, inputY, ref input, lineNum, ref currDistToClosestDiffColor,
                        ref result);
                    x++;
                }
                //право
                for (int j = 0; j < lineNum * 2; j++)
                {
                    CheckIfPixelDiffers(x, y, inputX, inputY, ref input, lineNum, ref currDistToClosestDiffColor,
                        ref result);
                    y--;
                }
                //низ
                for (int j = 0; j < lineNum * 2; j++)
                {
                    CheckIfPixelDiffers(x, y, inputX, inputY, ref input, lineNum, ref currDistToClosestDiffColor,
                        ref result);
                    x--;
                }
            }

            return result;
        }

        /// <summary>
        /// Writes into a new array and reads only the input, so distances are always measured
        /// against the original colours and never against outline pixels already replaced. A pixel
        /// is replaced when its red is zero, and the whole found Color32, alpha included, is
        /// copied. Region colours never have zero red, so filled pixels stay as they are.
        /// </summary>
        private static Color32[,] RemoveOutlines(Color32[,] input)
        {
            var otherColors = new Color32[input.GetLength(0), input.GetLength(1)];
            for (int i = 0; i < input.GetLength(0); i++)
            {
                for (int j = 0; j < input.GetLength(1); j++)
                {
                    if (input[i, j].r == 0)
                    {
                        otherColors[i, j] = GetNearestDifferentColor(i, j, ref input);
                    }
                    else
                    {
                        otherColors[i, j] = input[i, j];
                    }
                }
            }

            return otherColors;
        }

        /// <summary>
        /// Blackens each pixel that has no exact match among its eight neighbours. It works in
        /// place, so a pixel blackened earlier can give a later one a black neighbour to match. At
        /// the border, the first out-of-range read throws and the pixel is blackened unless an
        /// earlier check in the order already matched.
        /// </summary>
        private static void RemoveSingleDotAreas(ref Color32[,] input)
        {
            var result = new Color32[input.GetLength(0), input.GetLength(1)];
            for (int i = 0; i < input.GetLength(0); i++)
            {
                for (int j = 0; j < input.GetLength(1); j++)
                {
                    try
                    {
                        if (Color32Eq(ref input[i, j], ref input[i + 1, j + 1]))
                            continue;
                        if (Color32Eq(ref input[i, j], ref input[i + 1, j]))
                            continue;
                        if (Color32Eq(ref input[i, j], ref input[i + 1, j - 1]))
                            continue;
                        if (Color32Eq(ref input[i, j], ref input[i, j - 1]))
                            continue;
                        if (Color32Eq(ref input[i, j], ref input[i - 1, j - 1]))
                            continue;
                        if (Color32Eq(ref input[i, j], ref input[i - 1, j]))
                            continue;
                        if (Color32Eq(ref input[i, j], ref input[i - 1, j + 1]))
                            continue;
                        if (Color32Eq(ref input[i, j], ref input[i, j + 1]))
                            continue;
                    }
                    catch (Exception e)
                    {
                    }

                    input[i, j] = black;
                }
            }
        }


        /// <summary>
        /// A square array is cloned and swapped across the diagonal. Any other shape is copied into
        /// a new [cols, rows] array. For example, a 2x3 input gives a 3x2 result with ret[2,1] =
        /// arr[1,2].
        /// </summary>
        public static T[,] TransposeRowsAndColumns<T>(T[,] arr)
        {
            int rows = arr.GetLength(0);
            int cols = arr.GetLength(1);

            T[,] ret = new T[cols, rows];


            if (rows == cols)
            {
                ret = (T[,]) arr.Clone();
                for (int i = 1; i < rows; i++)
                {
                    for (int j = 0; j < i; j++)
                    {
                        T tmp = ret[i, j];
                        ret[i, j] = ret[j, i];
                        ret[j, i] = tmp;
                    }
                }
            }
            else
            {
                for (int i = 0; i < cols; i++)
                {
                    for (int j = 0; j < rows; j++)
                    {
                        ret[i, j] = arr[j, i];
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Blackens input[i, start] through input[i, end-1]; writes outside the array are skipped.
        /// </summary>
        private static void FillByBlack(ref Color32[,] input, int i, int start, int end)
        {
            for (int j = start; j < end; j++)
            {
                try
                {
                    input[i, j] = black;
                }
                catch (Exception e)
                {
                }
            }
        }

        /// <summary>
        /// A neighbour counts as outline here when its alpha is zero. The test looks across the
        /// first index, at i-1 and i+1, for each j in [start, end).
        /// </summary>
        private static bool HaveOutlineNeighbours(ref Color32[,] input, int i, int start, int end)
        {
            bool result = false;
            for (int j = start; j < end; j++)
            {
                try
                {
                    // The right neighbour is read only inside the array, and a left one outside
                    // it throws and is skipped, so at the image edge only the other side is tested.
                    if (i + 1 < input.GetLength(0) && input[i + 1, j].a == 0)
                    {
                        result = true;
                        break;
                    }
                    else if (input[i - 1, j].a == 0)
                    {
                        result = true;
                        break;
                    }
                }
                catch (Exception e)
                {
                }
            }

            return result;
        }

        /// <summary>
        /// Along each column i, a run of zero-alpha pixels that is closed by a pixel with alpha
        /// above zero is filled black when no pixel in it has a zero-alpha neighbour at i-1 or i+1.
        /// This closes gaps one pixel wide. For example, j 3..5 transparent, with opaque pixels at
        /// j 2, j 6 and across columns i±1, turns j 3..5 black. A run that reaches the end of a
        /// column is left alone.
        /// </summary>
        private static void RemoveElongatedOneDotAreas(ref Color32[,] input)
        {
            // This flag lives outside the column loop, so it can stay set into the next column.
            // Start resets to 0 for each column, which is exactly where such a carried run begins.
            bool haveControlPoint = false;
            for (int i = 0; i < input.GetLength(0); i++)
            {
                for (int j = 0, start = 0; j < input.GetLength(1); j++)
                {
                    if (input[i, j].a > 0)
                    {
                        if (haveControlPoint &&
                            !HaveOutlineNeighbours(ref input, i, start, j))
                        {
                            FillByBlack(ref input, i, start, j);
                        }

                        haveControlPoint = false;
                    }
                    else if (!haveControlPoint)
                    {
                        haveControlPoint = true;
                        start = j;
                    }
                }
            }
        }

        /// <summary>
        /// Turns opaque black each pixel whose four orthogonal neighbours all have alpha above
        /// zero, which closes single-pixel holes. Border pixels throw before the assignment and are
        /// never changed. A pixel blackened here counts as opaque for neighbours checked after it,
        /// but a hole two pixels wide still stays, because each of its pixels sees the other as
        /// transparent.
        /// </summary>
        private static void RemoveSingleDotAreasOnOutlines(ref Color32[,] input, ref Color32[,] region)
        {
            var result = new Color32[input.GetLength(0), input.GetLength(1)];
            for (int i = 0; i < input.GetLength(0); i++)
            {
                for (int j = 0; j < input.GetLength(1); j++)
                {
                    try
                    {
                        if (input[i + 1, j].a > 0
                            && input[i, j - 1].a > 0
                            && input[i - 1, j].a > 0
                            && input[i, j + 1].a > 0)
                        {
                            input[i, j] = black;
                        }
                    }
                    catch (Exception e)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Copies alpha index by index, so alphaSource must be at least as long as srcArray.
        /// Returns the same array it changed.
        /// </summary>
        private static Color32[] AddAlpha(ref Color32[] srcArray, ref Color32[] alphaSource)
        {
            for (int i = 0; i < srcArray.Length; i++)
            {
                srcArray[i].a = alphaSource[i].a;
            }

            return srcArray;
        }

        /// <summary>
        /// Holds the texture from the latest CreatePaintRegions or CreateOutlines call; each call
        /// replaces it.
        /// </summary>
        public static Texture2D result;

        public static Texture2D CreatePaintRegions(Texture2D sourceTexture, int regionMaxAlpha)
        {
            _regionMaxAlpha = regionMaxAlpha;
            ResetColorCache();

            var pixels = sourceTexture.GetPixels32();
            for (int i = 0; i < pixels.Length; i++)
            {
                // Grey becomes black while keeping its alpha, so RemoveOutlines later sees red
                // zero and recolours it.
                if (pixels[i].r == 29 && pixels[i].g == 29 && pixels[i].b == 29)
                {
                    pixels[i].r = 0;
                    pixels[i].g = 0;
                    pixels[i].b = 0;
                }
            }

            var twoDimCol = GetColor2DimArray(pixels, sourceTexture.width, sourceTexture.height);
            RemoveElongatedOneDotAreas(ref twoDimCol);
            // Transposing lets the same column pass close gaps along the other axis; the second
            // transpose restores [x, y] order.
            twoDimCol = TransposeRowsAndColumns(twoDimCol);
            RemoveElongatedOneDotAreas(ref twoDimCol);
            twoDimCol = TransposeRowsAndColumns(twoDimCol);

            for (int i = 0; i < sourceTexture.width; i++)
            {
                for (int j = 0; j < sourceTexture.height; j++)
                {
                    // The same test as IsPixelSeed. A zero-alpha pixel painted by an earlier fill
                    // gets alpha 255, so it fails this test and is not seeded again.
                    if (twoDimCol[i, j].a != 255
                        && twoDimCol[i, j].r != 29
                        && twoDimCol[i, j].g != 29
                        && twoDimCol[i, j].b != 29)
                    {
                        Color32 c = GetNewColor();
                        FloodFillLineGetRegion(i, j, twoDimCol,
                            sourceTexture.width, sourceTexture.height, ref c);
                    }
                }
            }

            // Pixels gets the outline-recoloured colours that go into the result texture.
            Update1DimArrayFrom2Dim(RemoveOutlines(twoDimCol), pixels);
            result = new Texture2D(sourceTexture.width, sourceTexture.height, TextureFormat.RGBA32, false);
            Color32[] pixels2 = sourceTexture.GetPixels32();
            Update1DimArrayFrom2Dim(twoDimCol, pixels2);
            result.SetPixels32(pixels);
            result.Apply();
            return result;
        }

        /// <summary>
        /// regionTexture is read at sourceTexture's width and height, so it must hold at least that
        /// many pixels.
        /// </summary>
        public static Texture2D CreateOutlines(Texture2D sourceTexture, Texture2D regionTexture)
        {
            var pixels = sourceTexture.GetPixels32();
            var outlinesArray = GetColor2DimArray(pixels, sourceTexture.width, sourceTexture.height);
            var pixels2 = regionTexture.GetPixels32();
            var regionArray = GetColor2DimArray(pixels2, sourceTexture.width, sourceTexture.height);
            RemoveSingleDotAreasOnOutlines(ref outlinesArray, ref regionArray);
            Update1DimArrayFrom2Dim(outlinesArray, pixels);
            result = new Texture2D(sourceTexture.width, sourceTexture.height, TextureFormat.RGBA32, false);
            result.SetPixels32(pixels);
            result.Apply();
            return result;
        }

        /// flood filling
        private static void FloodFillLineGetRegion(int pointX, int pointY, Color32[,] sourceColors,
            int textureWidth, int textureHeight, ref Color32 useColor)
        {
            // A scanline fill from (pointX, pointY). The seed run is widened and row y-1 is
            // scanned before the loop. The queued region is the same object, already widened, with
            // direction +1, so the row above follows when it is dequeued.
            PointsRegion pointsRegion = new PointsRegion();
            pointsRegion.xLeft = pointsRegion.xRight = pointX;
            pointsRegion.y = pointY;
            pointsRegion.direction = 1;

            Queue queue = new Queue();
            queue.Enqueue(pointsRegion);

            ScanLeftPixelsForBound(sourceColors, ref pointsRegion);
            ScanRightPixelsForBound(textureWidth, sourceColors, ref pointsRegion);
            ScanUpBelowPixelsRegion(pointsRegion.xLeft, pointsRegion.xRight, pointsRegion.y,
                textureHeight, -pointsRegion.direction, ref sourceColors, ref queue);

            while (queue.Count > 0)
            {
                PointsRegion autoPointsRegion = (PointsRegion) queue.Dequeue();

                // Spans can be queued again after other spans paint over them; this test on the
                // left pixel drops those already coloured.
                if (IsPointsRegionVisited(autoPointsRegion, ref sourceColors))
                {
                    continue;
                }

                // This keeps the old left bound minus one. If widening moves xLeft beyond it, only
                // the new part needs scanning in the opposite row, because the row the span came
                // from already covers the rest.
                int xLeft = autoPointsRegion.xLeft - 1;
                ScanLeftPixelsForBound(sourceColors, ref autoPointsRegion);

                if (xLeft > autoPointsRegion.xLeft)
                {
                    ScanUpBelowPixelsRegion(autoPointsRegion.xLeft, xLeft, autoPointsRegion.y, textureHeight,
                        -autoPointsRegion.direction, ref sourceColors, ref queue);
                }

                int xRight = autoPointsRegion.xRight + 1;
                ScanRightPixelsForBound(textureWidth, sourceColors, ref autoPointsRegion);
                if (xRight < autoPointsRegion.xRight)
                {
                    ScanUpBelowPixelsRegion(xRight, autoPointsRegion.xRight, autoPointsRegion.y, textureHeight,
                        -autoPointsRegion.direction, ref sourceColors, ref queue);
                }

                // Pixels with alpha above zero keep their alpha and take only the new RGB.
                // Zero-alpha pixels get the full colour with alpha 255, which stops them being
                // seeds.
                for (int i = autoPointsRegion.xLeft; i <= autoPointsRegion.xRight; ++i)
                {
                    if (sourceColors[i, autoPointsRegion.y].a != 0)
                    {
                        sourceColors[i, autoPointsRegion.y] =
                            new Color32(useColor.r, useColor.g, useColor.b, sourceColors[i, autoPointsRegion.y].a);
                    }
                    else
                    {
                        sourceColors[i, autoPointsRegion.y] = useColor;
                    }
                }

                // Continues into the next row in the span's own direction over the whole painted
                // span.
                ScanUpBelowPixelsRegion(autoPointsRegion.xLeft, autoPointsRegion.xRight, autoPointsRegion.y,
                    textureHeight, autoPointsRegion.direction, ref sourceColors, ref queue);
            }
        }

        /// <summary>
        /// Moves xLeft left while pixels are seeds, stopping at the first non-seed or at column 0.
        /// If the starting pixel is not a seed, xLeft stays unchanged.
        /// </summary>
        private static void ScanLeftPixelsForBound(Color32[,] sourceColors,
            ref PointsRegion pointsRegion)
        {
            for (int x = pointsRegion.xLeft; x >= 0; x--)
            {
                if (IsPixelSeed(x, pointsRegion.y, ref sourceColors))
                {
                    pointsRegion.xLeft = x;
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Mirror of the left scan: moves xRight up to workspaceWidth - 1 while pixels are seeds.
        /// </summary>
        private static void ScanRightPixelsForBound(int workspaceWidth, Color32[,] sourceColors,
            ref PointsRegion pointsRegion)
        {
            for (int x = pointsRegion.xRight; x < workspaceWidth; x++)
            {
                if (IsPixelSeed(x, pointsRegion.y, ref sourceColors))
                {
                    pointsRegion.xRight = x;
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// A span counts as done when its left pixel has every channel in 1..254 and none equal to
        /// 29. Every GetNewColor colour passes this unless one of its channels is 29.
        /// </summary>
        private static bool IsPointsRegionVisited(PointsRegion pointsRegion, ref Color32[,] colors)
        {
            bool wasFilled = colors[pointsRegion.xLeft, pointsRegion.y].r > 0
                             && colors[pointsRegion.xLeft, pointsRegion.y].g > 0
                             && colors[pointsRegion.xLeft, pointsRegion.y].b > 0
                             && colors[pointsRegion.xLeft, pointsRegion.y].r < byte.MaxValue
                             && colors[pointsRegion.xLeft, pointsRegion.y].g < byte.MaxValue
                             && colors[pointsRegion.xLeft, pointsRegion.y].b < byte.MaxValue
                             && colors[pointsRegion.xLeft, pointsRegion.y].r != 29
                             && colors[pointsRegion.xLeft, pointsRegion.y].g != 29
                             && colors[pointsRegion.xLeft, pointsRegion.y].b != 29;

            return wasFilled;
        }

        /// <summary>
        /// Splits row baseY+direction, between xLeft and xRight, into maximal seed runs and queues
        /// each one with the given direction. For example, with seeds at x 2, 3, 6 and 7 in a 2..7
        /// span, it queues [2,3] and [6,7]. A row outside 0..maxY-1 queues nothing.
        /// </summary>
        private static void ScanUpBelowPixelsRegion(int xLeft, int xRight, int baseY, int maxY,
            int direction, ref Color32[,] colors, ref Queue queue)
        {
            PointsRegion tmpRegion = new PointsRegion();
            int nextY = baseY + direction;

            if (nextY < 0 || nextY >= maxY)
            {
                return;
            }

            bool isPrevFillable = false;
            for (int i = xLeft; i <= xRight; ++i)
            {
                if (IsPixelSeed(i, nextY, ref colors))
                {
                    if (!isPrevFillable)
                    {
                        tmpRegion = new PointsRegion();
                        tmpRegion.direction = direction;
                        tmpRegion.y = nextY;
                        tmpRegion.xLeft = i;
                        isPrevFillable = true;
                    }
                }
                else if (isPrevFillable)
                {
                    tmpRegion.xRight = i - 1;
                    isPrevFillable = false;
                    queue.Enqueue(tmpRegion);
                }
            }

            if (isPrevFillable)
            {
                tmpRegion.xRight = xRight;
                queue.Enqueue(tmpRegion);
            }

            return;
        }

        /// <summary>
        /// A seed is any pixel that is not fully opaque and has no channel equal to 29; a single 29
        /// channel is enough to exclude it.
        /// </summary>
        private static bool IsPixelSeed(int x, int y, ref Color32[,] colors)
        {
            bool ret = colors[x, y].a != 255 &&
                       colors[x, y].r != 29 &&
                       colors[x, y].g != 29 &&
                       colors[x, y].b != 29;

            return ret;
        }

        /// <summary>
        /// Reads the flat array row by row, with index = y * width + x. So with width 4, element 6
        /// lands at [2,1]. The input needs at least width * height elements.
        /// </summary>
        public static T[,] GetColor2DimArray<T>(T[] oneDimArray, int width, int height)
        {
            T[,] twoDimArray = new T[width, height];
            int index = 0;
            for (int i = 0; i < height; i++)
            {
                for (int j = 0; j < width; j++)
                {
                    twoDimArray[j, i] = oneDimArray[index];
                    index++;
                }
            }

            return twoDimArray;
        }

        /// <summary>
        /// The inverse of GetColor2DimArray, writing [x, y] back to index y * width + x.
        /// oneDimArray must hold at least width * height elements.
        /// </summary>
        private static void Update1DimArrayFrom2Dim<T>(T[,] twoDimArray, T[] oneDimArray)
        {
            int width = twoDimArray.GetLength(0);
            int height = twoDimArray.GetLength(1);
            int index = 0;

            for (int i = 0; i < height; i++)
            {
                for (int j = 0; j < width; j++)
                {
                    oneDimArray[index] = twoDimArray[j, i];
                    index++;
                }
            }
        }


        private const float checkingAreaCoeff = 2;
    }
}
