namespace Telvimex.DP.CalcPack.Algorithms.LibMath
{
    public partial class Complex
    {
        /// <summary>
        /// Takes the real part first, then the imaginary part; neither value is checked.
        /// </summary>
        public Complex(double re, double im)
        {
            this.re = re;
            this.im = im;
        }
    }
}
