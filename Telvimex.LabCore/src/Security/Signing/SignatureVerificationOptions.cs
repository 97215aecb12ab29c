/*
 * Holds flags for skipping certificate verification and accepting unsigned packages.
 */
namespace Telvimex.LabCore.Security.Signing
{
    public class SignatureVerificationOptions
    {
        public bool SkipCertificateVerification { get; set; }
        public bool AllowUnsigned { get; set; }
    }
}
