namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.ErrorHandling
{
    /// <summary>
    /// Future use, but never declare ErrorCode.Fatal
    /// </summary>
    public enum ErrorCode
    {
        /// <summary>
        /// An exception was thrown. 
        /// </summary>
        ExceptionThrown = 200,
        /// <summary>
        /// An input parameter is out of range
        /// </summary>
        InputParameterOutOfRange,
        /// <summary>
        /// An input parameter is invalid
        /// </summary>
        InputParameterInvalid,
        /// <summary>
        /// Division by zero is not defined
        /// </summary>
        DivisionByZero,
        /// <summary>
        /// Exponential function overflow
        /// </summary>
        ExponentialFunctionOverflow,
        /// <summary>
        /// The determinant of a matrix is zero.
        /// </summary>
        ZeroMatrixDeterminant,
        /// <summary>
        /// Generated Weight value is either +/- infinity or NaN (Not a Number).
        /// </summary>
        InvalidGeneratedWeightValue = 207,
        /// <summary>
        /// An output value is out of range
        /// </summary>
        OutputResultOutOfRange = 209,
        /// <summary>
        /// Not enough Points for the regression
        /// </summary>
        NotEnoughDatapoints,
        /// <summary>
        /// Vectors are not same length. Can not be interpreted as coordinates.
        /// </summary>
        InputVectorsXYnotSameLength,
        /// <summary>
        /// Calculation skipped, because values on y-axis have very small coefficient of variation (are almost constant).
        /// </summary>
        FlatCurveSkippedRegression,
        /// <summary>
        /// Regression results are not valid.
        /// </summary>
        InvalidRegressionResult = 220,
        /// <summary>
        /// General failure
        /// </summary>
        General = 299
    }
}
