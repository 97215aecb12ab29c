/*
 * Three outcomes for a sample: Valid, Invalid or Blank.
 */
namespace Telvimex.DP.CalcPack.Common.Keywords
{
    public enum SampleValidation
    {
       Valid,
       Invalid,
       Blank
    }
}
