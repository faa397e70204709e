/*
 * Extension methods used across the branch client: lazy sequence helpers, image selection and
 * filtering by type, enum flag arithmetic, and thin forwarders to FrameworkHelpers and XmlFactory.
 * The sequence helpers are iterators. Their bodies, including null checks and callbacks, run only
 * as the result is enumerated, and run again on each fresh enumeration. The enum helpers treat
 * every enum as int-backed flags.
 */
using Syrinex.Direct.Configuration;
using Syrinex.Direct.DepositGateway.Configuration;
using Syrinex.Direct.Utility;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Syrinex.Direct.Common;
using Syrinex.Direct.Imaging;
using System.ServiceModel.Description;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.WCF;
using System.ServiceModel;

namespace Syrinex.Direct.Branch
{
    public static class Extensions
    {
        // Method for converting a CollectionBase to more manageable List<T> 
        public static List<T> ToList<T>(this CollectionBase c)
        {
            return c.OfType<T>().ToList();
        }

        /// <summary>
        /// onStart runs once per enumeration, just before the first item. A null sequence yields
        /// nothing and skips onStart; an empty non-null sequence still calls it.
        /// </summary>
        public static IEnumerable<T> BeforeEnum<T>(this IEnumerable<T> e, Action onStart)
        {
            if (e != null)
            {
                onStart();

                foreach (var item in e)
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// action runs on each item as it is pulled, before the item is yielded; items never pulled
        /// are never passed to action.
        /// </summary>
        public static IEnumerable<T> Pipe<T>(this IEnumerable<T> e, Action<T> action)
        {
            if (e != null)
            {
                foreach (var item in e)
                {
                    action(item);
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Splits source into consecutive lists of groupSize items, the last possibly shorter: 7
        /// items in groups of 3 give batches of 3, 3 and 1. Because this is an iterator, the
        /// argument checks fire on first enumeration, not at the call.
        /// </summary>
        public static IEnumerable<IEnumerable<T>> Batch<T>(this IEnumerable<T> source, int groupSize)
        {
            ThrowHelper.ThrowIfNull(source, "source");
            ThrowHelper.ThrowIfNonPositive(groupSize, "groupSize");

            List<T> cache = new List<T>(groupSize);

            if (source != null)
            {
                foreach (var item in source)
                {
                    cache.Add(item);

                    if (cache.Count == groupSize)
                    {
                        yield return cache;
                        // A fresh list is started after each yield, so batches already handed out
                        // are not changed by later items.
                        cache = new List<T>(groupSize);
                    }
                }

                if (cache.Count > 0)
                {
                    yield return cache;
                }
            }
        }

        /// <summary>
        /// shouldContinue is asked after each item is pulled and before it is yielded; the first
        /// false drops that item and ends the sequence.
        /// </summary>
        public static IEnumerable<T> While<T>(this IEnumerable<T> e, Func<bool> shouldContinue)
        {
            if (e != null)
            {
                foreach (var item in e)
                {
                    if (!shouldContinue()) break;
                    yield return item;
                }
            }
        }

        public static string SurroundWith(this string source, string left, string right)
        {
            return left + source + right;
        }

        /// <summary>
        /// Picks the byte array for one of the four image types and wraps it with the item id; a
        /// null array or any other type value gives null.
        /// </summary>
        public static ImageWrapper GetImageWrapper(this CaptureItemBase source, ImageType type)
        {
            byte[] img = null;

            switch (type)
            {

                case ImageType.BackBitonal:
                    img = source.BackBitonalBytes;
                    break;

                case ImageType.BackGrayscale:
                    img = source.BackGrayscaleBytes;
                    break;

                case ImageType.FrontBitonal:
                    img = source.FrontBitonalBytes;
                    break;

                case ImageType.FrontGrayscale:
                    img = source.FrontGrayscaleBytes;
                    break;

                default:
                    return null;
            }

            return img == null ? null : new ImageWrapper(source.Id, type, img);
        }

        /// <summary>
        /// Bitonal and BackBitonal count as required; every other gateway image type does not.
        /// </summary>
        public static bool IsRequired(this DepositGateway.Configuration.ImageType t)
        {
            return t == DepositGateway.Configuration.ImageType.Bitonal || t == DepositGateway.Configuration.ImageType.BackBitonal;
        }

        #region [FrameworkHelpers.NetCF.Collections.Specialized.NameValueCollection backporting]

        /// <summary>
        /// Forwarders to FrameworkHelpers, where parsing and fallback behaviour are decided.
        /// </summary>
        public static bool TryParse(this System.Collections.Specialized.NameValueCollection col, string name, bool defaultValue)
        {
            return FrameworkHelpers.TryParse(col, name, defaultValue);
        }

        public static int TryParse(this System.Collections.Specialized.NameValueCollection col, string name, int defaultValue)
        {
            return FrameworkHelpers.TryParse(col, name, defaultValue);
        }

        public static T TryParseEnum<T>(this System.Collections.Specialized.NameValueCollection col, string name, T defaultValue)
        {
            return FrameworkHelpers.TryParseEnum<T>(col, name, defaultValue);
        }

        #endregion

        #region Enumeration extensions

        /// <summary>
        /// Flag test that is true when every bit of value is set in type. With type 5 and value 4,
        /// 5 &amp; 4 = 4, so the result is true, and a value of 0 always gives true. An operand
        /// that cannot be unboxed as int, such as an enum backed by another integer type, gives
        /// false.
        /// </summary>
        public static bool Has<T>(this Enum type, T value)
        {
            try
            {
                return (((int)(object)type & (int)(object)value) == (int)(object)value);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Compares the two underlying int values exactly; an unboxing failure gives false.
        /// </summary>
        public static bool Is<T>(this Enum type, T value)
        {
            try
            {
                return (int)(object)type == (int)(object)value;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns type with value's bits set, as T: 1 with 4 added gives 5. Unlike Has and Is, an
        /// unboxing failure is rethrown as ArgumentException.
        /// </summary>
        public static T Add<T>(this Enum type, T value)
        {
            try
            {
                return (T)(object)(((int)(object)type | (int)(object)value));
            }
            catch (Exception ex)
            {
                throw new ArgumentException(
                    string.Format(
                        "Could not append value from enumerated type '{0}'.",
                        typeof(T).Name
                        ), ex);
            }
        }

        /// <summary>
        /// Clears value's bits from type: 5 with 4 removed gives 1. Failures are rethrown as in
        /// Add.
        /// </summary>
        public static T Remove<T>(this Enum type, T value)
        {
            try
            {
                return (T)(object)(((int)(object)type & ~(int)(object)value));
            }
            catch (Exception ex)
            {
                throw new ArgumentException(
                    string.Format(
                        "Could not remove value from enumerated type '{0}'.",
                        typeof(T).Name
                        ), ex);
            }
        }

        #endregion

        /// <summary>
        /// When uploadGrayScale is false, returns a new array holding only FrontBitonal and
        /// BackBitonal images; when true, returns the same array untouched. A null array or null
        /// element raises ArgumentException wrapping the original error.
        /// </summary>
        public static ImageWrapper[] FilterGrayScaleImages(this ImageWrapper[] imageWrappers, bool uploadGrayScale)
        {
            try
            {
                if (!uploadGrayScale)
                    return imageWrappers.Where(i => i.ImageType == ImageType.FrontBitonal || i.ImageType == ImageType.BackBitonal).ToArray();
            }
            catch (Exception ex)
            {
                throw new ArgumentException(
                    string.Format(
                        "Could not filter grayscale images from '{0}' array.",
                        typeof(ImageWrapper).Name
                        ), ex);
            }

            return imageWrappers;
        }

        /// <summary>
        /// The same filter applied to the wrapper's Images. Unlike the array overload, it replaces
        /// Images on the passed object and returns that same object.
        /// </summary>
        public static TransmitImageWrapper FilterGrayScaleImages(this TransmitImageWrapper imageWrapper, bool uploadGrayScale)
        {
            try
            {
                if (!uploadGrayScale)
                {
                    ImageWrapper[] bitonalImages = imageWrapper.Images.Where(i => i.ImageType == ImageType.FrontBitonal || i.ImageType == ImageType.BackBitonal).ToArray();
                    imageWrapper.Images = bitonalImages;
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException(
                    string.Format(
                        "Could not filter grayscale images from '{0}'.",
                        typeof(TransmitImageWrapper).Name
                        ), ex);
            }

            return imageWrapper;
        }

        /// <summary>True when the text contains any of the values.</summary>
        public static bool Contains(this string text, params string[] values)
        {
            // A call with a single string argument binds to string's own Contains, since instance
            // methods win over extensions; an empty values array gives false.
            return values.Any(text.Contains);
        }

        /// <summary>
        /// Lets any array call IsNullOrEmpty as an extension; HasImages in the duplicate form
        /// relies on it.
        /// </summary>
        public static bool IsNullOrEmpty<T>(this T[] array)
        {
            return FrameworkHelpers.Array.IsNullOrEmpty(array);
        }

        /// <summary>
        /// XML conversion forwarders to XmlFactory.
        /// </summary>
        public static List<T> FromXmlNodes<T>(this System.Xml.XmlNode[] xml)
        {
            return XmlFactory.FromXmlNodes<T>(xml);
        }

        public static T FromXmlNode<T>(this System.Xml.XmlNode xml)
        {
            return XmlFactory.FromXmlNode<T>(xml);
        }

        public static void FromXmlNode(this System.Xml.XmlNode xml, out CaptureRun run)
        {
            XmlFactory.FromXmlNode(xml, out run);
        }
    }
}
