/*
 * Builds the two arrays a raw data report reads, from an experiment and a raw data model, once in
 * the constructor, and exposes them through read-only getters. The first has one row for each pair
 * of detection format and real integration time that has a thermal program. Rows are sorted by
 * dye, in the order given by the dye order definition, and then by the program's first step
 * number. The second holds the model's data sources, copied into an array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.RawData
{
    public class RawDataReportContext
    {
        private ProgramDyeIntegrationTime[] integrationTimeDataSource;
        private RawDataSource[] rawDataSource;

        public ProgramDyeIntegrationTime[] IntegrationTimeDataSource
        {
            get { return integrationTimeDataSource; }
        }

        public RawDataSource[] RawDataSource
        {
            get { return rawDataSource; }
        }
        
        public RawDataReportContext(RawDataModel dataModel, DimExperiment experiment, IList<string> dyeOrderDefinition)
        {
            // Both arguments are checked before any query runs. The queries dereference them
            // without further checks.
            if (experiment == null)
            {
                throw new ArgumentNullException("experiment", "Argument can not be null.");
            }
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel", "Argument can not be null.");
            }

            // SelectMany pairs each detection format with each of its real integration times.
            // Pairs without a thermal program are dropped, because the program name and step
            // numbers are read from it.
            var unorderedProgramDyeIntegrationTime = from d in experiment.FactDetectionFormat.SelectMany(detForm => detForm.FactRealIntegrationTime, (detForm, realIntegTime) => new {detForm, realIntegTime})
                                                     where d.realIntegTime.ThermalProgram != null
                                                     select new ProgramDyeIntegrationTime
                                                                {
                                                                    ProgramName = d.realIntegTime.ThermalProgram.Name,
                                                                    DyeName = d.detForm.DimCategory.Name,
                                                                    IntegrationTime = Math.Round(d.realIntegTime.ExposureTime, 0),
                                                                    FirstStepNumber = d.realIntegTime.ThermalProgram.Step.Any(s => s.Number.HasValue)
                                                                                          ? d.realIntegTime.ThermalProgram.Step.Where(s => s.Number.HasValue).OrderBy(s => s.Number.Value).First().Number.Value
                                                                                          : 0
                                                                };

            // The query is deferred until ToArray runs it here, once, with both orderings applied.
            integrationTimeDataSource = unorderedProgramDyeIntegrationTime.OrderBy(p => p.DyeName, new PredefinedStringComparer(dyeOrderDefinition)).ThenBy(p => p.FirstStepNumber).ToArray();

            rawDataSource = dataModel.DataSource.ToArray();
        }
    }
}
