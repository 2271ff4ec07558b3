/*
 * Describes one rectangular region of the output image, with bounds from an ExpressionEvalRegion
 * and a list of Blits drawn into it. Each evaluation and drawing entry point first stores the
 * region's tag in UserParameterSet.CurrentRegionTag, so the blits and expressions that run next
 * see which region they belong to. Drawing renders every blit into a temporary bitmap of the
 * region's size. It then copies that bitmap onto the output graphics, clipped against the
 * destination image size. When wrapping is enabled for an axis, the parts that hang over an edge
 * are also drawn at the opposite edge.
 */
using System.Drawing;
using System.Collections.Generic;

namespace TilePatternsFromData
{
    public class DestinationRegion
    {
        /// <summary>
        /// Supplies Left, Top, Width and Height. The parameterless constructor leaves it null, and
        /// every member that reads it then throws.
        /// </summary>
        ExpressionEvalRegion mRegion;
        /// <summary>
        /// Blits are drawn into the region bitmap in the order they were added.
        /// </summary>
        List<Blit> mBlitRegions;

        /// <summary>
        /// Writes the four bounds as labelled lines. The writer is neither flushed nor closed here.
        /// </summary>
        public void Output(System.IO.StreamWriter sw)
        {
            sw.WriteLine("Left: " + mRegion.Left.ToString());
            sw.WriteLine("Top: " + mRegion.Top.ToString());
            sw.WriteLine("Width: " + mRegion.Width.ToString());
            sw.WriteLine("Height: " + mRegion.Height.ToString());
        }

        public DestinationRegion()
        {
            Initialise();
       }

         public DestinationRegion(ExpressionEvalRegion regionParameters)
        {
            Initialise();
            mRegion = regionParameters;
        }

        public DestinationRegion(ExpressionEvalRegion regionParameters , string szTag)
        {
            Initialise();
            m_szTag = szTag;
            mRegion = regionParameters;
        }

        string m_szTag;
        public string Tag
        { 
            get { return m_szTag; }
        }

        /// <summary>
        /// Half-open test: with Left 10 and Width 5, x from 10 to 14 is inside and 15 is not. The
        /// same rule applies vertically.
        /// </summary>
        public bool IsPointContained(int x, int y)
        {
            return x>=mRegion.Left && x < (mRegion.Left + mRegion.Width) &&
                   y>=mRegion.Top && y < (mRegion.Top + mRegion.Height);
        }

        /// <summary>
        /// Every constructor calls this, so the blit list is never null. The constructors that take
        /// a region assign it after this call.
        /// </summary>
        void Initialise()
        {
            mBlitRegions = new List<Blit>();
            mRegion = null;
        }

        public int Width
        {
            get { return mRegion.Width; }
        }

        public int Height
        {
            get { return mRegion.Height; }
        }

        public int X
        {
            get { return mRegion.Left; }
        }

        public int Y
        {
            get { return mRegion.Top; }
        }

        /// <summary>
        /// Null blits are ignored, so the list never holds null and the loops below need no check.
        /// </summary>
        public void AddBlit(Blit blit)
        {
            if (blit == null)
            {
                return;
            }

            mBlitRegions.Add(blit);
        }

        /// <summary>
        /// Clears all destination-region parameters in the set, not only the ones this region
        /// added.
        /// </summary>
        public void ClearVariableExpressions(UserParameterSet userParameterSet)
        {
            userParameterSet.ClearDestinationRegionParameters();
        }

        /// <summary>
        /// Exposes the region size to expressions as decimal strings. A 64 by 32 region, for
        /// example, adds "64" and "32".
        /// </summary>
        public void AddVariableExpressions(UserParameterSet userParameterSet)
        {
            userParameterSet.AddDestinationRegionParameter("DestinationRegionWidth", mRegion.Width.ToString());
            userParameterSet.AddDestinationRegionParameter("DestinationRegionHeight", mRegion.Height.ToString());

        }

        /// <summary>
        /// The tag is set first, so both the bounds and each blit are evaluated with this region
        /// current. The bounds are evaluated before the blits.
        /// </summary>
        public void EvaluateExpressionIsDirty(UserParameterSet userParameterSet)
        {
            userParameterSet.CurrentRegionTag = m_szTag;
            mRegion.EvaluateExpressionIsDirty(userParameterSet);
            
            foreach (Blit blit in mBlitRegions)
            {
                blit.EvaluateExpressionIsDirty(userParameterSet);
            }
        }

        /// <summary>
        /// Unlike the dirty pass, this evaluates only the blits, not the region bounds.
        /// </summary>
        public void EvaluateExpressions(UserParameterSet userParameterSet)
        {
            userParameterSet.CurrentRegionTag = m_szTag;
  
            foreach (Blit blit in mBlitRegions)
            {
                blit.EvaluateExpressions(userParameterSet);
            }
        }

        /// <summary>
        /// Drawing happens in two stages. First the blits render into a region-sized bitmap in
        /// local coordinates. Then that bitmap is placed on the output at (Left, Top), clipped to
        /// m_nDestinationImagePixelsSizeX by m_nDestinationImagePixelsSizeY, and wrapped to the
        /// opposite edge per axis.
        /// </summary>
        public void BlitOntoDestinationRegion(Graphics graphics, UserParameterSet userParameters,
                                              bool WrapDestinationRegionX, bool WrapDestinationRegionY )
        {
            userParameters.CurrentRegionTag = m_szTag;
            // The using block disposes the temporary bitmap on every exit path, including the
            // early returns for regions that lie off the image.
            using (Bitmap blitRegion = userParameters.CreateTemporaryBitmap(mRegion.Width, mRegion.Height))
            {

                //create a new bitmap the size of this region, copy from the image to set area and then blit
                if (blitRegion == null)
                {
                    return;
                }

                using (Graphics regionGraphics = Graphics.FromImage(blitRegion))
                {
                    foreach (Blit blit in mBlitRegions)
                    {
                        // Each blit draws into the region bitmap, so its coordinates are relative
                        // to the region's top-left and bounded by the region size passed in.
                        blit.DoBlit(regionGraphics, userParameters, mRegion.Width, mRegion.Height);
                    }

                    int x = mRegion.Left;
                    int y = mRegion.Top;
                    int width = mRegion.Width;
                    int height = mRegion.Height;

                    int localLeft = x;
                    int localRight = x + width;
                    int localTop = y;
                    int localBottom = y + height;

                    // The Right rectangles describe the main, unwrapped copy. The LeftOfWrap
                    // rectangles describe the strip moved to the opposite edge. Both start as the
                    // whole bitmap at the region's position.
                    Rectangle SourceRectRight = new Rectangle(0, 0, blitRegion.Width, blitRegion.Height);
                    Rectangle DestRectRight = new Rectangle(x, y, width, height);

                    Rectangle SourceRectLeftOfWrap = new Rectangle(0, 0, blitRegion.Width, blitRegion.Height);
                    Rectangle DestRectLeftOfWrap = new Rectangle(x, y, width, height);

                    bool drawLeftOfWrap = false;

                    // The region starts on the image but overruns the right edge. Example: image
                    // width 100, Left 90 and Width 30 give dif 20. The main copy shrinks to source
                    // columns 0 to 9 at x 90, and with wrapping, source columns 10 to 29 go to x 0
                    // to 19.
                    if (localLeft >= 0 && localLeft <= userParameters.m_nDestinationImagePixelsSizeX && localRight > userParameters.m_nDestinationImagePixelsSizeX)
                    {
                        int dif = localRight - userParameters.m_nDestinationImagePixelsSizeX;
                        SourceRectRight.Width -= dif;
                        DestRectRight.Width -= dif;

                        if (WrapDestinationRegionX)
                        {
                            drawLeftOfWrap = true;
                            SourceRectLeftOfWrap.X = this.mRegion.Width - dif;
                            SourceRectLeftOfWrap.Width = dif;

                            DestRectLeftOfWrap.X = 0;
                            DestRectLeftOfWrap.Width = dif;
                        }
                    }
                    else if (localLeft < 0 && localRight > 0 && localRight < userParameters.m_nDestinationImagePixelsSizeX)
                    {
                        // The region hangs off the left edge. Example: Left -10, Width 30. Without
                        // wrapping, the main copy skips the first 10 source columns and starts at
                        // x 0 with width 20. With wrapping, the main copy stays whole with its
                        // hidden part off the image, and source columns 0 to 9 are drawn at x 90
                        // on a 100-pixel image.
                        if (!WrapDestinationRegionX)
                        {
                            SourceRectRight.X = -localLeft;
                            SourceRectRight.Width += localLeft;
                            DestRectRight.X = 0;
                            DestRectRight.Width += localLeft;
                        }
                        else
                        {
                            drawLeftOfWrap = true;
                            SourceRectLeftOfWrap.Width = -localLeft;

                            DestRectLeftOfWrap.X = userParameters.m_nDestinationImagePixelsSizeX + localLeft;
                            DestRectLeftOfWrap.Width = -localLeft;
                        }
 
                    }
                    else if (localLeft < 0 && localRight < 0)
                    {
                        //totally off screen region so don't blit
                        return;
                    }
                    else if (localLeft > userParameters.m_nDestinationImagePixelsSizeX && localLeft > userParameters.m_nDestinationImagePixelsSizeX)
                    {
                        // The region starts beyond the right edge, so Left is reduced modulo the
                        // image width; 130 on a 100-pixel image becomes 30. With wrapping, the
                        // whole region is drawn at that column.
                        localLeft %= userParameters.m_nDestinationImagePixelsSizeX;
                        if (WrapDestinationRegionX)
                        {
                            drawLeftOfWrap = true;
                            SourceRectLeftOfWrap.X = 0;
                            SourceRectLeftOfWrap.Width = this.mRegion.Width;

                            DestRectLeftOfWrap.X = localLeft;
                            DestRectLeftOfWrap.Width = this.mRegion.Width;
                        }
                    }

                    // The horizontal strip is drawn first. The vertical checks below are then
                    // applied to the same strip, so a region crossing both a side edge and the top
                    // or bottom edge also gets its corner piece.
                    if (drawLeftOfWrap)
                    {
                        //draw parts of image left of the wrap
                        graphics.DrawImage(blitRegion, DestRectLeftOfWrap, SourceRectLeftOfWrap, GraphicsUnit.Pixel);

                        //draw the bottom half
                        if (localTop >= 0 && localTop <= userParameters.m_nDestinationImagePixelsSizeY && localBottom > userParameters.m_nDestinationImagePixelsSizeY)
                        {
                            // This is the same bottom-overrun rule as the main pass below. Here it
                            // moves the strip's source rows to the overhang and its destination to
                            // y 0, forming the corner.
                            int dif = localBottom - userParameters.m_nDestinationImagePixelsSizeY;
                            SourceRectRight.Height -= dif;
                            DestRectRight.Height -= dif;

                            if (WrapDestinationRegionY)
                            {
                                drawLeftOfWrap = true;
                                SourceRectLeftOfWrap.Y = this.mRegion.Height - dif;
                                SourceRectLeftOfWrap.Height = dif;

                                DestRectLeftOfWrap.Y = 0;
                                DestRectLeftOfWrap.Height = dif;
                            }
                        }
                        else if (localTop < 0 && localBottom > 0 && localBottom < userParameters.m_nDestinationImagePixelsSizeY)
                        {
                            SourceRectRight.Y = -localTop;
                            SourceRectRight.Height += localTop;
                            DestRectRight.Height += localTop;

                            DestRectRight.Y = 0;
                        }
                        else if (localTop < 0 && localBottom < 0)
                        {
                            //totally off screen region so don't blit
                            return;
                        }
                        else if (localTop > userParameters.m_nDestinationImagePixelsSizeY && localTop > userParameters.m_nDestinationImagePixelsSizeY)
                        {
                            localTop %= userParameters.m_nDestinationImagePixelsSizeY;
                            if (WrapDestinationRegionY)
                            {
                                drawLeftOfWrap = true;
                                SourceRectLeftOfWrap.Y = 0;
                                SourceRectLeftOfWrap.Height = this.mRegion.Height;

                                DestRectLeftOfWrap.Y = localTop;
                                DestRectLeftOfWrap.Height = this.mRegion.Height;
                            }
                        }
                        // Draws the strip again with any vertical adjustment. If no vertical case
                        // matched, the rectangles are unchanged and the same strip is drawn a
                        // second time.
                        if (drawLeftOfWrap)
                        {
                            //draw parts of image left of the wrap and above that left wrap 
                            graphics.DrawImage(blitRegion, DestRectLeftOfWrap, SourceRectLeftOfWrap, GraphicsUnit.Pixel);
                        }


                        //reset back out of wrap
                        SourceRectRight = new Rectangle(0, 0, blitRegion.Width, blitRegion.Height);
                        // Resetting undoes every change made by the horizontal and corner passes,
                        // including the horizontal clipping of the main copy. The vertical pass
                        // below and the final draw therefore start from the full region at (Left,
                        // Top).
                        DestRectRight = new Rectangle(x, y, width, height);

                        SourceRectLeftOfWrap = new Rectangle(0, 0, blitRegion.Width, blitRegion.Height);
                        DestRectLeftOfWrap = new Rectangle(x, y, width, height);
                    }

                    //draw the bottom half
                    if (localTop >= 0 && localTop <= userParameters.m_nDestinationImagePixelsSizeY && localBottom > userParameters.m_nDestinationImagePixelsSizeY)
                    {
                        // Bottom overrun. Example: image height 80, Top 70 and Height 20 give dif
                        // 10. The main copy keeps source rows 0 to 9 at y 70, and with wrapping,
                        // rows 10 to 19 are drawn at y 0 to 9.
                        int dif = localBottom - userParameters.m_nDestinationImagePixelsSizeY;
                        SourceRectRight.Height -= dif;
                        DestRectRight.Height -= dif;

                        if (WrapDestinationRegionY)
                        {
                            drawLeftOfWrap = true;
                            SourceRectLeftOfWrap.Y = this.mRegion.Height - dif;
                            SourceRectLeftOfWrap.Height = dif;

                            DestRectLeftOfWrap.Y = 0;
                            DestRectLeftOfWrap.Height = dif;
                        }
                    }
                    else if (localTop < 0 && localBottom > 0 && localBottom < userParameters.m_nDestinationImagePixelsSizeY)
                    {
                        // The region hangs above the top edge. Without wrapping, the main copy is
                        // clipped to start at y 0. With wrapping, the hidden top rows go to the
                        // bottom; Top -5 on an 80-pixel image puts source rows 0 to 4 at y 75.
                        if (!WrapDestinationRegionY)
                        {
                            SourceRectRight.Y = -localTop;
                            SourceRectRight.Height += localTop;
                            DestRectRight.Height += localTop;

                            DestRectRight.Y = 0;
                        }
                        else
                        {
                            drawLeftOfWrap = true;
                            SourceRectLeftOfWrap.Height = -localTop;

                            DestRectLeftOfWrap.Y = userParameters.m_nDestinationImagePixelsSizeY + localTop;
                            DestRectLeftOfWrap.Height = -localTop;
                        }
                    }
                    else if (localTop < 0 && localBottom < 0)
                    {
                        //totally off screen region so don't blit
                        return;
                    }
                    else if (localTop > userParameters.m_nDestinationImagePixelsSizeY && localTop > userParameters.m_nDestinationImagePixelsSizeY)
                    {
                        // The region starts below the bottom edge, so Top is reduced modulo the
                        // image height. With wrapping, the whole region is drawn at that row.
                        localTop %= userParameters.m_nDestinationImagePixelsSizeY;
                        if (WrapDestinationRegionY)
                        {
                            drawLeftOfWrap = true;
                            SourceRectLeftOfWrap.Y = 0;
                            SourceRectLeftOfWrap.Height = this.mRegion.Height;

                            DestRectLeftOfWrap.Y = localTop;
                            DestRectLeftOfWrap.Height = this.mRegion.Height;
                        }
                    }
                    // drawLeftOfWrap is not cleared after the horizontal pass, so this draw also
                    // runs when only the horizontal case set it. The main copy in DestRectRight is
                    // drawn after this one.
                    if (drawLeftOfWrap)
                    {
                        //draw parts of image above the wrap
                        graphics.DrawImage(blitRegion, DestRectLeftOfWrap, SourceRectLeftOfWrap, GraphicsUnit.Pixel);
                    }



                    //draw the "middle" of the region


                    graphics.DrawImage(blitRegion, DestRectRight, SourceRectRight, GraphicsUnit.Pixel);


                }
            }
        }
    }
}
