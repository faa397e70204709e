/*
 * Draws a six-line block of black Arial text onto a transparent bitmap and overlays it on the
 * bottom-right corner of a copy of a source image. The lines are the paid amount, the institution
 * name, the city and state, the institution TR value, the payment date and the drawer number. The
 * text values live in static fields that every call shares. The eight-argument ApplyStamp sets all
 * of them under a lock and then renders, while the one-argument ApplyStamp renders whatever the
 * fields hold at that moment. The stamp's pixel size is derived from the source's DPI, so it
 * covers the same physical area at any resolution.
 */
using System;
using System.Drawing;
using System.Drawing.Text;

namespace Syrinex.Direct.Utility
{
    public class VirtualTellerStamp
    {
        public VirtualTellerStamp()
        { }

        private const string FontName = "Arial";
        private const int FontSize = 10;

        /// <summary>
        /// Static because the values it guards are static, so one lock serves every caller.
        /// </summary>
        private static readonly object StampLock = new object();
    
        /// <summary>
        /// Stamp size in inches; CreateStampedImage multiplies these by the source image's DPI to
        /// get pixels.
        /// </summary>
        private const float HorizontalSetPoint = 2.5f;
        private const float VerticalSetPoint = 2.375f;

        /// <summary>
        /// Each value has only a setter and is read only by CreateStampedImage; a value that was
        /// never set draws as a blank line.
        /// </summary>
        private static string _paidAmount = string.Empty;
        public static string PaidAmount { set { _paidAmount = value; } }

        private static string _institutionName = string.Empty;
        public static string InstitutionName { set { _institutionName = value; } }

        private static string _institutionCity = string.Empty;
        public static string InstitutionCity { set { _institutionCity = value; } }

        private static string _institutionState = string.Empty;
        public static string InstitutionState { set { _institutionState = value; } }

        private static string _institutionTR = string.Empty;
        public static string InstitutionTR { set { _institutionTR = value; } }

        private static string _dateOfPayment = string.Empty;
        public static string DateOfPayment { set { _dateOfPayment = value; } }

        private static string _cashDrawerNumber = string.Empty;
        public static string CashDrawerNumber { set { _cashDrawerNumber = value; } }

        public static Bitmap ApplyStamp(Image sourceImage, string paidAmount, string institutionName, string institutionCity, string institutionState, string institutionTR, string dateofPayment, string cashDrawerNumber)
        {
            // The lock covers both the field assignments and the rendering, so another thread's
            // values cannot mix into this stamp between the two steps.
            lock (StampLock)
            {
                PaidAmount = paidAmount;
                InstitutionName = institutionName;
                InstitutionCity = institutionCity;
                InstitutionState = institutionState;
                InstitutionTR = institutionTR;
                DateOfPayment = dateofPayment;
                CashDrawerNumber = cashDrawerNumber;

                return ApplyStamp(sourceImage);
            }
        }

        /// <summary>
        /// Returns a new bitmap and only reads sourceImage; the caller owns the result and must
        /// dispose it.
        /// </summary>
        public static Bitmap ApplyStamp(Image sourceImage)
        {
            Bitmap bitmap = new Bitmap(sourceImage);
            // new Bitmap(Image) does not carry the source's DPI over, so it is copied back here;
            // the stamp is built at the same DPI, so drawing it needs no scaling.
            bitmap.SetResolution(sourceImage.HorizontalResolution, sourceImage.VerticalResolution);

            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
            {
                using (Bitmap stampedImage = CreateStampedImage(sourceImage))
                {
                    // The destination rectangle is anchored to the bottom-right corner. At 200 DPI
                    // the stamp is 500 by 475 pixels, so on a 1700 by 800 image it lands at (1200,
                    // 325). On an image smaller than the stamp the origin goes negative and the
                    // overflow is clipped.
                    graphics.DrawImage(
                        stampedImage,
                        new Rectangle(sourceImage.Width - stampedImage.Width
                            , sourceImage.Height - stampedImage.Height
                            , stampedImage.Width
                            , stampedImage.Height)
                            );
                }
            }

            return bitmap;
        }

        /// <summary>
        /// The caller disposes the returned bitmap; ApplyStamp does this with its using block.
        /// </summary>
        private static Bitmap CreateStampedImage(Image sourceImage)
        {
            // Ceiling rounds partial pixels up: 2.375 inches at 300 DPI is 712.5, giving 713 rows,
            // and the width at 300 DPI is exactly 750.
            int height = (int)Math.Ceiling((double)(sourceImage.VerticalResolution * VerticalSetPoint));
            int width = (int)Math.Ceiling((double)(sourceImage.HorizontalResolution * HorizontalSetPoint));

            Bitmap rectangle = new Bitmap(width, height);
            rectangle.SetResolution(sourceImage.HorizontalResolution, sourceImage.VerticalResolution);

            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(rectangle))
            {
                // Clearing to transparent means only the text covers the document when the stamp
                // is drawn over it.
                graphics.Clear(Color.Transparent);

                using (SolidBrush brush = new SolidBrush(Color.Black))
                {
                    Font font = new Font(FontName, FontSize, FontStyle.Regular);

                    // Line spacing of the 10-point font, converted to pixels at the source's
                    // vertical DPI and rounded up; each later line moves down by this amount.
                    int fontHeight = (int)Math.Ceiling((double)font.GetHeight(sourceImage.VerticalResolution));

                    using (font)
                    {
                        // NoWrap keeps each value on one line, so text wider than the stamp is cut
                        // off at the right edge instead of pushing the later lines down.
                        StringFormat format = new StringFormat
                        {
                            Alignment = StringAlignment.Near,
                            LineAlignment = StringAlignment.Near,
                            FormatFlags = StringFormatFlags.NoWrap
                        };

                        using (format)
                        {
                            graphics.TextRenderingHint = TextRenderingHint.AntiAlias;

                            // The layout box starts at the stamp's top-left corner and keeps the
                            // full stamp size; only its Y position changes between lines.
                            Rectangle fontRectangle = new Rectangle(0, 0, rectangle.Width, rectangle.Height);

                            graphics.DrawString(
                                string.Format("Paid {0}", _paidAmount)
                                , font
                                , brush
                                , fontRectangle
                                , format);

                            fontRectangle.Offset(0, fontHeight);

                            graphics.DrawString(
                                _institutionName
                                , font
                                , brush
                                , fontRectangle
                                , format);

                            fontRectangle.Offset(0, fontHeight);

                            // City and state share one line joined by a comma, so when both are
                            // empty a lone comma is still drawn.
                            graphics.DrawString(
                                string.Format("{0}, {1}", _institutionCity, _institutionState)
                                , font
                                , brush
                                , fontRectangle
                                , format);

                            fontRectangle.Offset(0, fontHeight);

                            graphics.DrawString(
                                _institutionTR
                                , font
                                , brush
                                , fontRectangle
                                , format);

                            fontRectangle.Offset(0, fontHeight);

                            graphics.DrawString(
                                _dateOfPayment
                                , font
                                , brush
                                , fontRectangle
                                , format);

                            fontRectangle.Offset(0, fontHeight);

                            graphics.DrawString(
                                _cashDrawerNumber
                                , font
                                , brush
                                , fontRectangle
                                , format);
                        }
                    }
                }
            }

            return rectangle;
        }
    }
}
