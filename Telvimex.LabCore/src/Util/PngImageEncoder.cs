using System;
using System.IO;
using System.Linq.Expressions;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Telvimex.LabCore.Util
{
    /// <summary>
    /// Provides means to encode an image as PNG.
    /// </summary>
    public class PngImageEncoder : IImageEncoder
    {
        /// <summary>
        /// Returns the file extension this image encoder is handling.
        /// </summary>
        public string FileExtension
        {
            get { return "png"; }
        }

        /// <summary>
        /// Encodes the specified raw image data to a byte array.
        /// </summary>
        /// <param name="rawImage">The raw image data.</param>
        /// <param name="pixelWidth">Width of the pixel.</param>
        /// <param name="pixelHeight">Height of the pixel.</param>
        /// <returns>The encoded image data.</returns>
        /// <exception cref="NotSupportedException">The format is not supported.</exception>
        public MemoryStream Encode(MemoryStream rawImage, int pixelWidth, int pixelHeight)
        {
            Guard.ArgumentIsNotNull(rawImage, () => rawImage);

            var resultStream = new MemoryStream();

            // Stride for Bgra32, four bytes per pixel; e.g. a width of 100 gives 400 bytes per
            // row.
            int widthInBytes = pixelWidth * (PixelFormats.Bgra32.BitsPerPixel / 8);

            var encoder = new PngBitmapEncoder { Interlace = PngInterlaceOption.On };
            // ToArray returns a copy of the stream contents; it must hold at least stride times
            // height bytes.
            byte[] rawData = rawImage.ToArray();
            // The palette has no effect for Bgra32; 96 DPI keeps device-independent size equal to
            // pixel size.
            BitmapSource bitmapSource = BitmapSource.Create(pixelWidth, pixelHeight, 96d, 96d, PixelFormats.Bgra32, BitmapPalettes.Halftone256, rawData, widthInBytes);
            var imageFrame = BitmapFrame.Create(bitmapSource);
            encoder.Frames.Add(imageFrame);

            // The stream is left positioned at its end; callers must rewind it before reading.
            encoder.Save(resultStream);

            return resultStream;
        }
    }
}
