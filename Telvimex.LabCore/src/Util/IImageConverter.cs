namespace Telvimex.LabCore.Util {
    using System;
    using System.IO;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// Interface used by the ImageConverter
    /// </summary>
    public interface IImageConverter {
        /// <summary>
        /// Convert file stream contents to a byte array.
        /// </summary>
        /// <param name="stream">The image file.</param>
        /// <returns>The image as a byte array.</returns>
        /// <exception cref="ArgumentNullException">Thrown when stream argument is null.</exception>
        /// <exception cref="ArgumentException">Thrown when stream argument cannot be read.</exception>
        /// <exception cref="IOException">Thrown when there is a problem accessing the stream.</exception>
        /// <exception cref="InvalidOperationException">Thrown when the stream is closed.</exception>
        byte[] FileStreamToByteArray(Stream stream);

        /// <summary>
        /// Convert image byte array to an image.
        /// </summary>
        /// <param name="imageData">The byte array.</param>
        /// <returns>The BitmapImage.</returns>
        /// <exception cref="ArgumentNullException">Thrown when imageData argument is null.</exception>
        BitmapImage ByteArrayToImage(byte[] imageData);

        /// <summary>
        /// Convert image stream to an image.
        /// </summary>
        /// <param name="imageStream">The image stream.</param>
        /// <returns>The BitmapImage.</returns>
        /// <exception cref="InvalidOperationException">Thrown when stream is closed.</exception>
        /// <exception cref="System.IO.FileFormatException">
        /// Thrown when the stream does not contain image data (this exception is
        /// thrown lazily). If a <see cref="BitmapImage"/> object returned by this method
        /// is used in a context that triggers the loading of the image (for example, creating a
        /// <see cref="BitmapFrame"/>), and the stream does not contain image data that is supported
        /// by the operating system, a FileFormatException is thrown.
        /// </exception>
        BitmapImage StreamToImage(Stream imageStream);
    }
}
