using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Infrastructure.Library.Services
{
    /// <summary>
    /// Temperatures of a gradient step across the plate columns: the first column holds the
    /// upper temperature, the last the lower one, the columns between change in equal steps.
    /// </summary>
    public class GradientCalculator : IGradientCalculator
    {
        private readonly IGlobalConfigurationService globalConfigurationService;

        public GradientCalculator([ServiceDependency] IGlobalConfigurationService globalConfigurationService)
        {
            this.globalConfigurationService = globalConfigurationService;
        }

        /// <summary>One point (column number, temperature) per column, from tMax down to tMin.</summary>
        public IEnumerable<DoublePoint> CalculateGradient(double tMin, double tMax)
        {
            double tMean = (tMin + tMax) / 2.0;
            double tGrad = tMax - tMin;
            List<DoublePoint> points = new List<DoublePoint>();
            for (int column = 1; column <= this.Columns; column++)
            {
                points.Add(new DoublePoint { X = column, Y = this.CalculateGradientColumn(column, tMean, tGrad) });
            }
            return points;
        }

        /// <summary>NaN for a column outside the plate.</summary>
        public double CalculateGradientColumn(int column, double tMean, double tGrad)
        {
            int columns = this.Columns;
            if (column < 1 || column > columns || columns < 2)
            {
                return double.NaN;
            }
            return tMean + tGrad / 2.0 - (column - 1) * tGrad / (columns - 1);
        }

        private int Columns
        {
            get { return this.globalConfigurationService.GetGlobalConfiguration().PlateSize.Width; }
        }
    }
}
