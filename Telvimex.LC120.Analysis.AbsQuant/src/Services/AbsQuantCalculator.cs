using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.Analysis.AbsQuant.DataModel;
using Telvimex.LC120.Infrastructure.Common.Analysis.Quant;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Analysis.AbsQuant.Services
{
    /// <summary>
    /// The Absolute Quantification Analysis calculator: the standard curve and the Cq statistic of
    /// the quantification calculator, and the concentrations read off the standard curve.
    /// </summary>
    public class AbsQuantCalculator : QuantCalculator<AbsQuantStatisticalRow, AbsQuantDataSource, AbsQuantGeneSettings, AbsQuantSampleSettings>, IAbsQuantCalculator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AbsQuantCalculator"/> class.
        /// </summary>
        /// <param name="mathService">A service that provides basic mathematical and statistics functionality.</param>
        public AbsQuantCalculator([ServiceDependency] IMathService mathService)
            : base(mathService)
        {
        }

        /// <summary>
        /// Calculates the concentration of each sample of the replicate group that is not a standard
        /// from its Cq and the standard curve of its gene (Cq = slope * log10(concentration) + y
        /// intercept), and the mean and error (sample standard deviation; none for a single value)
        /// of the concentrations of the included samples. The group's Cq and concentration
        /// statistics are handed on to the samples that have a Cq, as they are when a saved
        /// analysis is read.
        /// </summary>
        /// <param name="statisticalRow">The statistical row.</param>
        public void CalculateConcentration(AbsQuantStatisticalRow statisticalRow)
        {
            if (statisticalRow == null)
            {
                throw new ArgumentNullException("statisticalRow");
            }

            var concentrations = new List<double>();
            foreach (AbsQuantDataSource dataSource in statisticalRow.DataSources)
            {
                dataSource.Concentration = this.GetConcentration(dataSource);
                if (dataSource.Concentration.HasValue && !dataSource.Excluded && !dataSource.RemovedBySettings)
                {
                    concentrations.Add(dataSource.Concentration.Value);
                }
            }

            if (concentrations.Count > 0)
            {
                statisticalRow.ConcentrationMean = MathService.ArithmeticMean(concentrations.ToArray());
                statisticalRow.ConcentrationError = concentrations.Count > 1 ? MathService.StandardDeviationForSample(concentrations) : (double?)null;
            }
            else
            {
                statisticalRow.ConcentrationMean = null;
                statisticalRow.ConcentrationError = null;
            }

            foreach (AbsQuantDataSource dataSource in statisticalRow.DataSources.Where(d => d.Cq.HasValue))
            {
                dataSource.CqMean = statisticalRow.CqMean;
                dataSource.CqError = statisticalRow.CqError;
                dataSource.ConcentrationMean = statisticalRow.ConcentrationMean;
                dataSource.ConcentrationError = statisticalRow.ConcentrationError;
            }
        }

        /// <summary>
        /// The concentration of a sample, or null for a standard, a sample without a Cq or a gene
        /// without a standard curve.
        /// </summary>
        private double? GetConcentration(AbsQuantDataSource dataSource)
        {
            AbsQuantGeneSettings geneSettings = dataSource.GeneSettings;
            if (dataSource.SampleType == SampleType.Standard.GetDescription() || !dataSource.Cq.HasValue || geneSettings == null
                || double.IsNaN(geneSettings.Slope) || double.IsNaN(geneSettings.YIntercept) || geneSettings.Slope == 0)
            {
                return null;
            }

            return Math.Pow(10, MathService.XPredicted(dataSource.Cq.Value, geneSettings.YIntercept, geneSettings.Slope));
        }
    }
}
