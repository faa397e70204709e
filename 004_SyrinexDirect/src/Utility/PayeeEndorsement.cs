using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.IO;
using Syrinex.Capture;
using Syrinex.Imaging;

namespace Syrinex.Direct.Utility
{
    /// <summary>
    /// Settings are held in static fields, so they are shared by every caller in the process. The
    /// overloads that take explicit parameters avoid depending on them.
    /// </summary>
    public class PayeeEndorsement
    {
        private static string _endorsementLine1 = string.Empty;
        private static string _endorsementLine2 = string.Empty;
        private static string _endorsementLine3 = string.Empty;
        private static string _endorsementLine4 = string.Empty;
        private static string _endorsementFontName = string.Empty;
        private static string _endorsementFontSize = string.Empty;
        private static string _horizontalLocation = "0";



        public static string HorizontalLocation 
        {
            set 
            {
                // Defaulting to "0" keeps int.Parse in CreateEndorsementImage from failing on a
                // null or empty value. Any other text that is not an integer still throws there.
                if (string.IsNullOrEmpty(value))
                {
                    _horizontalLocation = "0";
                }
                else 
                { 
                    _horizontalLocation = value;
                }
            }
        }

        public static string EndorsementLine1
        {
            set
            {
                _endorsementLine1 = value;
            }
        }

        public static string EndorsementLine2
        {
            set
            {
                _endorsementLine2 = value;
            }

        }

        public static string EndorsementLine3
        {
            set
            {
                _endorsementLine3 = value;
            }

        }
        public static string EndorsementLine4
        {
            set
            {
                _endorsementLine4 = value;
            }
        }

        public static string EndorsementFontName
        {
            set
            {
                // Null is turned into "" because CreateEndorsementImage calls Equals on this value
                // and would throw on null.
                _endorsementFontName = (value == null ? "" : value);
            }
        }

        public static string EndorsementFontSize
        {
            set
            {
                _endorsementFontSize = (value == null ? "" : value);
            }
        }

        /// <summary>
        /// Method to endorse
        /// </summary>
        /// <param name="xi">item</param>
        /// <returns>Endorsed image</returns>
        public static Bitmap Endorse(string dataDirectory, XCaptureItem xi)
        {
            //Apply endorsement only to the backImage

            string backMergeFileName = xi.DocId + "bp.bmp";
            string mergeFile = dataDirectory + backMergeFileName;
            string backImage2 = string.Empty;

            if (xi.BackImage2.FileName != string.Empty)
            {

                backImage2 = dataDirectory + xi.BackImage2.FileName;
            }
            
            string backImage1 = dataDirectory + xi.BackImage1.FileName;

            // Both back images must exist. If BackImage2 has no file name, backImage2 stays empty,
            // File.Exists returns false, and nothing is endorsed.
            if ((System.IO.File.Exists(backImage2)) && (System.IO.File.Exists(backImage1)))
            {
                // The blank bitmap is used only to give the endorsement image its size, taken from
                // BackImage1's recorded width and height.
                using (Bitmap oldImage = new Bitmap(xi.BackImage1.Width, xi.BackImage1.Height))
                {

                    using (Bitmap endorsementImage = CreateEndorsementImage(oldImage))
                    {
                        endorsementImage.Save(mergeFile);
                    }
                }
                ImageUtility.ImageOverlay(backImage1, backImage2, mergeFile);
                // The merge file is temporary. It is named from DocId plus "bp.bmp" and deleted
                // once the overlay is done.
                File.Delete(mergeFile);
            }

            // The result goes to disk through ImageOverlay, and this method always returns null.
            return null;

        }

        /// <summary>
        /// Method to endorse
        /// </summary>
        /// <param name="dataDirectory">image directory</param>
        /// <param name="xi">XCaptureItem</param>
        /// <returns>Endorsed image</returns>
        public static Bitmap Endorse(string dataDirectory, XCaptureItem xi, string endorsementLine1, string endorsementLine2, string endorsementLine3, string endorsementLine4, string endorsementFontName, string endorsementFontSize, string horizontalLocation)
        {
            //Apply endorsement only to the backImage
            string backMergeFileName = xi.DocId + "bp.bmp";
            string mergeFile = dataDirectory + backMergeFileName;
            string backImage2 = string.Empty;
            if (xi.BackImage2.FileName != string.Empty)
            {
                backImage2 = dataDirectory + xi.BackImage2.FileName;
            }
            string backImage1 = dataDirectory + xi.BackImage1.FileName;

            // Unlike the overload that uses the static settings, this one does not check that the
            // files exist, so a missing back image is passed straight to ImageOverlay.
            using (Bitmap oldImage = new Bitmap(xi.BackImage1.Width, xi.BackImage1.Height))
            {
                using (Bitmap endorsementImage = CreateEndorsementImage(oldImage, endorsementLine1, endorsementLine2, endorsementLine3, endorsementLine4, endorsementFontName, endorsementFontSize, horizontalLocation))
                {
                    endorsementImage.Save(mergeFile);
                }
            }
            ImageUtility.ImageOverlay(backImage1, backImage2, mergeFile);
            File.Delete(mergeFile);
            return null;
        }

        public static Bitmap Endorse(string dataDirectory, XCaptureItem xi, string endorsementLine1, string endorsementLine2, string endorsementLine3, string endorsementLine4, string endorsementFontName, string endorsementFontSize)
        {
            return Endorse(dataDirectory, xi, endorsementLine1, endorsementLine2, endorsementLine3, endorsementLine4, endorsementFontName, endorsementFontSize, "");
        }

        public static Bitmap EndorseAndRotate90AntiClockwise(System.Drawing.Image sourceImage)
        {
            Bitmap reImage = ApplyEndorsement(sourceImage);
            // Rotate270 rotates the image 90 degrees anticlockwise, as the method name says.
            reImage.RotateFlip(RotateFlipType.Rotate270FlipNone);
            return reImage;
        }
        /// <summary>
        /// Method to endorse
        /// </summary>
        /// <param name="sourceImage">image to be endorsed</param>
        /// <returns>Endorsed image</returns>
        public static Image Endorse(Image sourceImage, string strEndorsementLine1, string strEndorsementLine2, string strEndorsementLine3, string strEndorsementLine4, string strEndorsementLineFontName, string strEndorsementFontSize)
        {
            // This overload overwrites the shared static settings, so they stay in force for later
            // calls to Endorse(Image) and EndorseAndRotate90AntiClockwise.
            _endorsementFontName = (strEndorsementLineFontName == null ? "" : strEndorsementLineFontName);
            _endorsementFontSize = (strEndorsementFontSize == null ? "" : strEndorsementFontSize);
            _endorsementLine1 = strEndorsementLine1;
            _endorsementLine2 = strEndorsementLine2;
            _endorsementLine3 = strEndorsementLine3;
            _endorsementLine4 = strEndorsementLine4;
            Bitmap reImage = ApplyEndorsement(sourceImage);

            return reImage;
        }

        public static Image Endorse(Image sourceImage)
        {
            Bitmap reImage = ApplyEndorsement(sourceImage);
            return reImage;
        }
        private static Bitmap ApplyEndorsement(System.Drawing.Image sourceImage)
        {
            // The source is first copied into a new bitmap of the same size, and the endorsement
            // is then drawn over it. The endorsement's white background is made transparent, so
            // only its text covers the copy.
            Bitmap merged = new Bitmap(sourceImage.Width, sourceImage.Height);
            using (Graphics g = Graphics.FromImage(merged))
            {
                using (Bitmap clone = new Bitmap(sourceImage, sourceImage.Width, sourceImage.Height))
                {
                    g.DrawImage(clone, 0, 0);
                }

                // The cast throws if sourceImage is an Image that is not a Bitmap.
                using (Bitmap endorse = CreateEndorsementImage((Bitmap)sourceImage))
                {
                    endorse.MakeTransparent(Color.White);
                    g.DrawImage
                    (
                        endorse,
                        new Rectangle(0, 0, sourceImage.Width, sourceImage.Height)
                    );
                }
            }

            return merged;
        }

        private static Bitmap CreateEndorsementImage(Bitmap refImage)
        {
            // The bitmap is rotated 90 degrees so the text can be laid out along the long edge,
            // then rotated a further 90 degrees at the end. That makes 180 degrees in total, so
            // the final image has the same width and height as refImage.
            // ARGB: libgdiplus (Mono) crashes rotating an RGB bitmap that has been drawn on.
            Bitmap endorsement = new Bitmap(refImage.Width, refImage.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            endorsement.RotateFlip(RotateFlipType.Rotate90FlipNone);

            using (Graphics gh = Graphics.FromImage(endorsement))
            {
                //We want a white background
                gh.Clear(Color.White);

                using (SolidBrush black = new SolidBrush(Color.Black))
                {
                    Font endorseFont;
                    //If the font and size have not been set, use default values
                    //Correct the size
                    if (_endorsementFontName.Equals(string.Empty) == true)
                    {
                        _endorsementFontName = "Microsoft Sans Serif";
                    }
                    if (_endorsementFontSize.Equals(string.Empty))
                    {
                        _endorsementFontSize = "8";
                    }
                    //If we cannot locate the installed font, use MS Sans Serif
                    try
                    {
                        // Convert.ToInt32 throws on a size that is not numeric. The catch then
                        // retries with the same bad size, so that error escapes.
                        endorseFont = new Font(_endorsementFontName, Convert.ToInt32(_endorsementFontSize));
                    }
                    catch
                    {
                        endorseFont = new Font("Microsoft Sans Serif", Convert.ToInt32(_endorsementFontSize));
                    }
                    using (endorseFont)
                    {
                        using (StringFormat sf = new StringFormat())
                        {
                            //The payee endorse content must align in the center of the line
                            sf.Alignment = StringAlignment.Center;

                            //The payee endorse content anchor at the top of the rectangle 
                            sf.LineAlignment = StringAlignment.Near;

                            //Make sure we only have one line
                            sf.FormatFlags = StringFormatFlags.NoWrap;

                            //Create a rectangle for our first line of text
                            //to be drawn
                            Rectangle layoutRectangle = new Rectangle(0, int.Parse(_horizontalLocation), refImage.Height, refImage.Width);

                            //Draw the first endorsement line
                            gh.DrawString(_endorsementLine1, endorseFont, black, layoutRectangle, sf);

                            //Move the rectangle down to accommodate the second line
                            layoutRectangle.Offset(0, endorseFont.Height);


                            //Draw the second endorsement line
                            gh.DrawString(_endorsementLine2, endorseFont, black, layoutRectangle, sf);

                            //Move the rectangle down to accommodate the third line
                            layoutRectangle.Offset(0, endorseFont.Height);

                            //Draw the third endorsement line
                            gh.DrawString(_endorsementLine3, endorseFont, black, layoutRectangle, sf);

                            //Move the rectangle down to accommodate the fourth line
                            layoutRectangle.Offset(0, endorseFont.Height);

                            //Draw the fourth endorsement line
                            gh.DrawString(_endorsementLine4, endorseFont, black, layoutRectangle, sf);
                        }
                    }
                }
            }
            endorsement.RotateFlip(RotateFlipType.Rotate90FlipNone);
            return endorsement;
        }

        private static Bitmap CreateEndorsementImage(Bitmap refImage, string endorsementLine1, string endorsementLine2, string endorsementLine3, string endorsementLine4, string endorsementFontName, string endorsementFontSize, string endorsementHorizontalLocation )
        {
            // This overload uses the default 32bpp ARGB format, where the other uses 24bpp RGB.
            // Clear(White) makes both opaque.
            Bitmap endorsement = new Bitmap(refImage.Width, refImage.Height);
            endorsement.RotateFlip(RotateFlipType.Rotate90FlipNone);

            using (Graphics gh = Graphics.FromImage(endorsement))
            {
                //We want a white background
                gh.Clear(Color.White);

                using (SolidBrush black = new SolidBrush(Color.Black))
                {
                    Font endorseFont;
                    //If the font and size have not been set, use default values
                    //Correct the size
                    if (endorsementFontName.Equals(string.Empty) == true)
                    {
                        // Only the local copy is changed here, so no shared state is affected. A
                        // null name or size throws on Equals.
                        endorsementFontName = "Microsoft Sans Serif";
                    }
                    if (endorsementFontSize.Equals(string.Empty))
                    {
                        endorsementFontSize = "8";
                    }
                    //If we cannot locate the installed font, use MS Sans Serif
                    try
                    {
                        endorseFont = new Font(endorsementFontName, Convert.ToInt32(endorsementFontSize));
                    }
                    catch
                    {
                        endorseFont = new Font("Microsoft Sans Serif", Convert.ToInt32(endorsementFontSize));
                    }
                    using (endorseFont)
                    {
                        using (StringFormat sf = new StringFormat())
                        {
                            //The payee endorse content must align in the center of the line
                            sf.Alignment = StringAlignment.Center;

                            //The payee endorse content anchor at the top of the rectangle 
                            sf.LineAlignment = StringAlignment.Near;

                            //Make sure we only have one line
                            sf.FormatFlags = StringFormatFlags.NoWrap;

                            //Create a rectangle for our first line of text
                            //to be drawn
                            Rectangle layoutRectangle = new Rectangle(0, int.Parse(string.IsNullOrEmpty(endorsementHorizontalLocation) ? "0" : endorsementHorizontalLocation), refImage.Height, refImage.Width);

                            //Draw the first endorsement line
                            gh.DrawString(endorsementLine1, endorseFont, black, layoutRectangle, sf);

                            //Move the rectangle down to accommodate the second line
                            layoutRectangle.Offset(0, endorseFont.Height);


                            //Draw the second endorsement line
                            gh.DrawString(endorsementLine2, endorseFont, black, layoutRectangle, sf);

                            //Move the rectangle down to accommodate the third line
                            layoutRectangle.Offset(0, endorseFont.Height);

                            //Draw the third endorsement line
                            gh.DrawString(endorsementLine3, endorseFont, black, layoutRectangle, sf);

                            //Move the rectangle down to accommodate the fourth line
                            layoutRectangle.Offset(0, endorseFont.Height);

                            //Draw the fourth endorsement line
                            gh.DrawString(endorsementLine4, endorseFont, black, layoutRectangle, sf);
                        }
                    }
                }
            }
            endorsement.RotateFlip(RotateFlipType.Rotate90FlipNone);
            return endorsement;
        }

        private static Bitmap CreateEndorsementImage(Bitmap refImage, string endorsementLine1, string endorsementLine2, string endorsementLine3, string endorsementLine4, string endorsementFontName, string endorsementFontSize)
        {
            return CreateEndorsementImage(refImage, endorsementLine1, endorsementLine2, endorsementLine3, endorsementLine4, endorsementFontName, endorsementFontSize, "0");
        }
    }
}
