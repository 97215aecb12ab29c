/*
 * Encrypts and decrypts whole streams with an AesManaged instance, and hands out
 * CryptoStream-based streams to callers that want to stream data themselves. Both directions go
 * through CreateCryptoStream. It wraps the caller's stream so that disposing the crypto stream
 * leaves the caller's stream open. It then wraps the result again so that disposing it also
 * disposes the CryptoStream and its transform. Encrypt writes through the returned stream and
 * Decrypt reads from it.
 */
using System;
using System.IO;
using System.Linq.Expressions;
using System.Security.Cryptography;

namespace Telvimex.LabCore.Security
{
    public class EncryptionManager : IEncryptionManager
    {
        public void Encrypt(Stream unencryptedStream, AesManaged key, Stream encryptedStream)
        {
            Guard.ArgumentIsNotNull(unencryptedStream, () => unencryptedStream);
            Guard.ArgumentIsNotNull(key, () => key);
            Guard.ArgumentIsNotNull(encryptedStream, () => encryptedStream);

            // An empty input writes nothing at all, not even a padding block; Decrypt treats empty
            // input the same way, so empty data round-trips to empty. Reading Length requires a
            // stream that supports it.
            if (unencryptedStream.Length == 0)
            {
                return;
            }

            Stream stream = CreateStreamForEncryption(encryptedStream, key);

            // Disposing the crypto stream writes the final padded block, so the output is complete
            // only after this using block ends.
            using (stream)
            {
                unencryptedStream.CopyTo(stream);
            }
        }

        public void Decrypt(Stream encryptedStream, AesManaged key, Stream unencryptedStream)
        {
            Guard.ArgumentIsNotNull(encryptedStream, () => encryptedStream);
            Guard.ArgumentIsNotNull(key, () => key);
            Guard.ArgumentIsNotNull(unencryptedStream, () => unencryptedStream);

            if (encryptedStream.Length == 0)
            {
                return;
            }

            Stream stream = CreateStreamForDecryption(encryptedStream, key);

            using (stream)
            {
                stream.CopyTo(unencryptedStream);
            }
        }

        /// <summary>
        /// The returned stream must be disposed for the final block to reach stream; stream itself
        /// stays open afterwards.
        /// </summary>
        public Stream CreateStreamForEncryption(Stream stream, AesManaged key)
        {
            return CreateCryptoStream(stream, key, true);
        }

        /// <summary>
        /// Reading from the returned stream yields plaintext; disposing it does not close stream.
        /// </summary>
        public Stream CreateStreamForDecryption(Stream stream, AesManaged key)
        {
            return CreateCryptoStream(stream, key, false);
        }

        private static Stream CreateCryptoStream(Stream stream, AesManaged key, bool forEncryption)
        {
            Guard.ArgumentIsNotNull(stream, () => stream);
            Guard.ArgumentIsNotNull(key, () => key);

            ICryptoTransform cryptoTransform = forEncryption ? key.CreateEncryptor() : key.CreateDecryptor();

            // This inner wrapper has no dispose action, and its Dispose does not touch the wrapped
            // stream. When the CryptoStream disposes its underlying stream, the caller's stream
            // therefore remains open.
            var streamWrapper = new StreamWrapper(stream);

            var encryptionStream = new CryptoStream(streamWrapper, cryptoTransform, forEncryption ? CryptoStreamMode.Write : CryptoStreamMode.Read);

            // The outer wrapper disposes the CryptoStream before the transform, because the
            // CryptoStream still uses the transform to process its last block when it is disposed.
            return new StreamWrapper(encryptionStream, disposing =>
                                                        {
                                                            if (disposing)
                                                            {
                                                                encryptionStream.Dispose();
                                                                cryptoTransform.Dispose();
                                                            }
                                                        });
        }

        /// <summary>
        /// Every Stream member passes straight through to the wrapped stream; disposal only runs
        /// the optional action and does not dispose the wrapped stream itself.
        /// </summary>
        private class StreamWrapper : Stream
        {
            private readonly Stream stream;
            private readonly Action<bool> disposeAction;
            public StreamWrapper(Stream stream, Action<bool> disposeAction = null)
            {
                Guard.ArgumentIsNotNull(stream, () => stream);

                this.stream = stream;
                this.disposeAction = disposeAction;
            }

            public override void Flush()
            {
                stream.Flush();
            }

            public override long Seek(long offset, SeekOrigin origin)
            {
                return stream.Seek(offset, origin);
            }

            public override void SetLength(long value)
            {
                stream.SetLength(value);
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                return stream.Read(buffer, offset, count);
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                stream.Write(buffer, offset, count);
            }

            public override bool CanRead => stream.CanRead;
            public override bool CanSeek => stream.CanSeek;
            public override bool CanWrite => stream.CanWrite;
            public override long Length => stream.Length;

            public override long Position
            {
                get { return stream.Position; }
                set { stream.Position = value; }
            }

            /// <summary>
            /// The action receives the disposing flag; the one given in CreateCryptoStream releases
            /// objects only when it is true.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                base.Dispose(disposing);

                if (disposeAction != null)
                {
                    this.disposeAction(disposing);
                }
            }
        }
    }
}
