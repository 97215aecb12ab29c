using System;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface;

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation
{
    /// <summary>
    /// Matrix helpers for rectangular arrays, and the solver of the tridiagonal crosstalk system.
    /// </summary>
    public static class MatrixOperations
    {
        public static double[,] Transpose(double[,] matrix)
        {
            int rows = matrix.GetLength(0);
            int columns = matrix.GetLength(1);
            var result = new double[columns, rows];
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    result[j, i] = matrix[i, j];
                }
            }

            return result;
        }

        public static double[,] Multiply(double[,] left, double[,] right)
        {
            int rows = left.GetLength(0);
            int inner = left.GetLength(1);
            int columns = right.GetLength(1);
            if (right.GetLength(0) != inner)
            {
                throw new ArgumentException("Matrix dimensions do not match.");
            }

            var result = new double[rows, columns];
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    double sum = 0.0;
                    for (int k = 0; k < inner; k++)
                    {
                        sum += left[i, k] * right[k, j];
                    }

                    result[i, j] = sum;
                }
            }

            return result;
        }

        public static double[] Multiply(double[,] matrix, double[] vector)
        {
            int rows = matrix.GetLength(0);
            int columns = matrix.GetLength(1);
            if (vector.Length != columns)
            {
                throw new ArgumentException("Matrix and vector dimensions do not match.");
            }

            var result = new double[rows];
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    result[i] += matrix[i, j] * vector[j];
                }
            }

            return result;
        }

        /// <summary>
        /// Copies the source matrix into the target with its upper left corner at (row, column).
        /// </summary>
        public static void InsertMatrix(double[,] target, double[,] source, int row, int column)
        {
            for (int i = 0; i < source.GetLength(0); i++)
            {
                for (int j = 0; j < source.GetLength(1); j++)
                {
                    target[row + i, column + j] = source[i, j];
                }
            }
        }

        /// <summary>
        /// Copies the vector into one column of the target, starting at the given row.
        /// </summary>
        public static void InsertVector(double[,] target, double[] vector, int row, int column)
        {
            for (int i = 0; i < vector.Length; i++)
            {
                target[row + i, column] = vector[i];
            }
        }

        /// <summary>
        /// Removes the crosstalk between neighbouring channels from the Y values of all inputs of a
        /// well, point by point. The measured signal is M·s, where M has 1 minus the leaks to both
        /// neighbours on its diagonal, crosstalkFactors[0][i] above and crosstalkFactors[1][i]
        /// below it, for crosstalkFactors[0].Length + 1 channels (the matrix the inverse
        /// correction multiplies by). Channels without an input count as zero signal.
        /// </summary>
        public static void TridiagonalMatrixSolve(double[][] crosstalkFactors, Input[] inputs)
        {
            int count = crosstalkFactors[0].Length + 1;
            var lower = new double[count];
            var main = new double[count];
            var upper = new double[count];
            for (int i = 0; i < count - 1; i++)
            {
                lower[i + 1] = crosstalkFactors[1][i];
                upper[i] = crosstalkFactors[0][i];
            }

            main[0] = 1.0 - lower[1];
            main[count - 1] = 1.0 - upper[count - 2];
            for (int i = 1; i < count - 1; i++)
            {
                main[i] = 1.0 - lower[i + 1] - upper[i - 1];
            }

            int channels = Math.Min(inputs.Length, count);
            int points = inputs[0].Y.Length;
            var right = new double[count];
            var c = new double[count];
            var d = new double[count];
            for (int p = 0; p < points; p++)
            {
                for (int i = 0; i < count; i++)
                {
                    right[i] = i < channels && p < inputs[i].Y.Length ? inputs[i].Y[p] : 0.0;
                }

                // Thomas algorithm: forward sweep, then back substitution.
                c[0] = upper[0] / main[0];
                d[0] = right[0] / main[0];
                for (int i = 1; i < count; i++)
                {
                    double denominator = main[i] - lower[i] * c[i - 1];
                    c[i] = upper[i] / denominator;
                    d[i] = (right[i] - lower[i] * d[i - 1]) / denominator;
                }

                for (int i = count - 2; i >= 0; i--)
                {
                    d[i] -= c[i] * d[i + 1];
                }

                for (int i = 0; i < channels; i++)
                {
                    if (p < inputs[i].Y.Length)
                    {
                        inputs[i].Y[p] = d[i];
                    }
                }
            }
        }
    }
}
