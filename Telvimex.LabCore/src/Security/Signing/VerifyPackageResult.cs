/*
 * Pairs a verification outcome with the certificate it concerns, as a plain settable data holder.
 */
using System.Security.Cryptography.X509Certificates;

namespace Telvimex.LabCore.Security.Signing
{
    public class VerifyPackageResult
    {
        public VerifyResult VerifyResult { get; set; }
        public X509Certificate2 Certificate { get; set; }
    }
}
