/*
 * Immutable wrapper around a code string, which may be null or empty.
 */
namespace Telvimex.LabCore.Localization
{    
    public class LookupCode
    {
        public string Code { get; private set; }
        public LookupCode(string code)
        {
            this.Code = code;
        }
    }
}
