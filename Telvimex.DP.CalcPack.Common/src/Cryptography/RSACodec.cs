namespace Telvimex.DP.CalcPack.Common.Cryptography
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Security.Cryptography;
    using System.Security.Cryptography.Xml;
    using System.Xml;

    /// <summary>
    /// Checks the enveloped XML signature that an algorithm definition file carries against the
    /// public key shipped in this assembly.
    /// </summary>
    public static class RSACodec
    {
        /// <summary>
        /// Manifest name of the public key (an RSAKeyValue XML) that ADF signatures are checked
        /// against.
        /// </summary>
        private const string PublicKeyResource = "Telvimex.DP.CalcPack.Common.Cryptography.AdfPublicKey.xml";

        /// <summary>
        /// Returns true only when the document carries exactly one signature, that signature
        /// covers the whole document, and it verifies with the shipped public key. Whitespace
        /// between elements is not part of what is signed.
        /// </summary>
        public static bool VerifyXmlDocumentSignature(string xml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                return false;
            }

            try
            {
                var document = new XmlDocument { PreserveWhitespace = false, XmlResolver = null };
                document.LoadXml(xml);

                var signatures = document.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl);
                if (signatures.Count != 1)
                {
                    return false;
                }

                var signedXml = new SignedXml(document);
                signedXml.LoadXml((XmlElement)signatures[0]);

                // The single reference must be the whole document, so no part of it can be left
                // out of the signed content.
                if (signedXml.SignedInfo.References.Count != 1
                    || ((Reference)signedXml.SignedInfo.References[0]).Uri != string.Empty)
                {
                    return false;
                }

                using (var rsa = new RSACryptoServiceProvider())
                {
                    rsa.FromXmlString(ReadPublicKey());
                    return signedXml.CheckSignature(rsa);
                }
            }
            catch (XmlException)
            {
                return false;
            }
            catch (CryptographicException)
            {
                return false;
            }
        }

        private static string ReadPublicKey()
        {
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(PublicKeyResource))
            {
                if (stream == null)
                {
                    throw new CryptographicException("The public key for algorithm definition files is missing.");
                }

                using (var reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
