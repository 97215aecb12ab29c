namespace Telvimex.LabCore.Util {
    using System;
    using System.IO;

    /// <summary>
    /// Interface for image encoders.
    /// </summary>
    public interface IImageEncoder {
        /// <summary>
        /// Gets the file extension.
        /// </summary>
        string FileExtension { get; }

        /// <summary>
        /// Encodes the raw image.
        /// </summary>
        /// <param name="rawImage">The raw image.</param>
        /// <param name="pixelWidth">Width in pixels.</param>
        /// <param name="pixelHeight">Height in pixels.</param>
        /// <returns>The encoded image.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="rawImage"/> is <see langword="null" /></exception>
        MemoryStream Encode(MemoryStream rawImage, int pixelWidth, int pixelHeight);
    }
}
