/*
 * Turns XML raw-data nodes into an RdfInputSet of curves. Parse checks the nodes against the
 * RawDataFormat schema, deserializes each node into a RawData through GetObjects, and hands the
 * list to MapData on the shared Instance. For each well, MapData goes through the programs in
 * ascending Id order and groups their measurements by excitation/emission filter pair and then by
 * measurement type, giving the measurements running sequence numbers. CreateCurve then turns each
 * group into one curve. It picks x values according to the measurement type and attaches
 * parameters built from the ParameterTemplate fields, which are created once per mapper instance.
 */
namespace Telvimex.DP.CalcPack.Tools.RawDataLib
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Xml;
    using System.Xml.Serialization;

    using Telvimex.DP.CalcPack.Common.Extension;
    using Telvimex.DP.CalcPack.Common.Exception;
    using Telvimex.DP.CalcPack.Common.IO;
    using Telvimex.DP.CalcPack.Tools.Data;

    /// <summary>
    /// Maps a <see cref="RawData"/> to a <see cref="RdfInputSet"/>.
    /// </summary>
    public class RawDataMapper
    {
        /// <summary>
        /// Color compensation mode type.
        /// </summary>
        private const string ColorCompensationMode = "ColorCompensation";

        /// <summary>
        /// Quantificaiton mode type.
        /// </summary>
        private const string QuantificationMode = "Quantification";

        /// <summary>
        /// Melting mode type.
        /// </summary>
        private const string MeltingMode = "Melting";

        /// <summary>
        /// Time series mode type.
        /// </summary>
        private const string TimeSeries = "TimeSeries";

        /// <summary>
        /// Value of kelvin.
        /// </summary>
        private const double KelvinToCelsius = 273.15;

        /// <summary>
        /// The parameter for analysis mode. This should be 
        /// taken automatically from the raw data.
        /// </summary>
        private readonly ParameterTemplate rawDataAnalysisMode
            = GetCurveTemplate("AnalysisMode", typeof(string));

        /// <summary>
        /// The parameter for emisson filter name.
        /// </summary>
        private readonly ParameterTemplate rawDataEmissionFilterName
            = GetCurveTemplate("EmissionFilterName", typeof(string));

        /// <summary>
        /// The parameter for emission filter position.
        /// </summary>
        private readonly ParameterTemplate rawDataEmissionFilterPosition
            = GetCurveTemplate("EmissionFilterPosition", typeof(int));

        /// <summary>
        /// The parameter for emission filter wavelenth.
        /// </summary>
        private readonly ParameterTemplate rawDataEmissionFilterWaveLenth
            = GetCurveTemplate("EmissionFilterWaveLength", typeof(double));

        /// <summary>
        /// The paramter for excitation filter name.
        /// </summary>
        private readonly ParameterTemplate rawDataExcitationFilterName
            = GetCurveTemplate("ExcitationFilterName", typeof(string));

        /// <summary>
        /// The parameter for excitation filter position.
        /// </summary>
        private readonly ParameterTemplate rawDataExcitationFilterPosition
            = GetCurveTemplate("ExcitationFilterPosition", typeof(int));

        /// <summary>
        /// The parameter for excitiation filter wavelenth.
        /// </summary>
        private readonly ParameterTemplate rawDataExcitationFilterWaveLenth
            = GetCurveTemplate("ExcitationFilterWaveLength", typeof(double));

        /// <summary>
        /// The parameter for filter id.
        /// </summary>
        private readonly ParameterTemplate rawDataFilter
            = GetCurveTemplate("Filter", typeof(int));

        /// <summary>
        /// The parameter for program id.
        /// </summary>
        private readonly ParameterTemplate rawDataProgramId
            = GetCurveTemplate("ProgramId", typeof(int));

        /// <summary>
        /// The parameter for program name.
        /// </summary>
        private readonly ParameterTemplate rawDataProgramName
            = GetCurveTemplate("ProgramName", typeof(string));

        /// <summary>
        /// The parameter for well position.
        /// </summary>
        private readonly ParameterTemplate rawDataWellPosition
            = GetCurveTemplate("Pos", typeof(int));

        /// <summary>
        /// The parameter for well position name.
        /// </summary>
        private readonly ParameterTemplate rawDataWellPositionName
            = GetCurveTemplate("Amplification Position", typeof(string));

        /// <summary>
        /// raw data mapper object.
        /// </summary>
        private static RawDataMapper instance;

        /// <summary>
        /// Gets the raw data mapper instance.
        /// </summary>
        public static RawDataMapper Instance
        {
            // The mapper is created the first time this getter is read and the same object is
            // returned on every later read, so its parameter templates are built only once.
            get
            {
                if (instance == null)
                {
                    instance = new RawDataMapper();
                }

                return instance;
            }
        }

        /// <summary>
        /// Returns the list of objects from xmlnodes.
        /// </summary>
        /// <param name="nodes">The XML nodes.</param>
        /// <returns>The collection of objects.</returns>
        public IEnumerable<RawData> GetObjects(
            IEnumerable<XmlNode> nodes)
        {
            // A single serializer is built for RawData and reused for every node, rather than one
            // per node.
            XmlSerializer ser = new XmlSerializer(typeof(RawData));

            // ToList makes every node deserialize right here, inside the try in Parse, so a bad
            // node fails the whole parse. A node whose result is not a RawData becomes null
            // through the "as" cast, and MapData skips it.
            return
                (from XmlNode xmlNode in nodes
                 select ser.Deserialize(new XmlNodeReader(xmlNode)) as RawData)
                .ToList();
        }

        /// <summary>
        /// Parses the specified XML nodes.
        /// </summary>
        /// <param name="xmlNodes">The XML nodes.</param>
        /// <returns>The input set.</returns>
        public RdfInputSet Parse(IEnumerable<XmlNode> xmlNodes)
        {
            // Validation runs outside the try, so anything it throws reaches the caller unwrapped
            // and the nodes are never deserialized.
            XmlSchemaValidator.ValidateFile(xmlNodes, Resources.RawDataFormat);
            try
            {
                // Mapping always runs on the shared Instance and not on this object, so the curve
                // parameters are built from the shared instance's templates.
                return Instance.MapData(GetObjects(xmlNodes));
            }
            catch (Exception exp)
            {
                // Every failure in deserializing or mapping, including a missing filter or
                // FilterTypes, reaches the caller as one ParsingException that keeps the original
                // exception as its inner exception.
                throw new ParsingException(
                    "Could not parse file.",
                    exp,
                    string.Empty);
            }
        }

        /// <summary>
        /// Maps the data.
        /// </summary>
        /// <param name="rawDataObject">The raw data objects.</param>
        /// <returns>The input set.</returns>
        public RdfInputSet MapData(IEnumerable<RawData> rawDataObject)
        {
            // A single input set collects the curves of every RawData and every well.
            RdfInputSet resultInputSet = new RdfInputSet();
            foreach (RawData rawData in rawDataObject)
            {
                // Null entries come from nodes that did not deserialize to a RawData, and they are
                // skipped.
                if (rawData != null)
                {
                    // Wells returns a new array copied from the position-keyed dictionary. With no
                    // wells it is empty and nothing is mapped for this RawData.
                    var wells = rawData.Wells;

                    // The channel grouping is rebuilt for each well, so a curve never mixes
                    // measurements from two wells.
                    foreach (var well in wells)
                    {
                        // Key: pair of excitation filter id and emission filter id
                        Dictionary<Tuple<int, int>,
                            Dictionary<PcrMeasurementType, CurveInfo>>
                            channels =
                                new Dictionary
                                    <Tuple<int, int>,
                                    Dictionary<PcrMeasurementType, CurveInfo>>
                                    ();

                        // Sort by id.
                        well.Programs.OrderBy(p => p.Id).ForEach(
                            program =>
                            program.Channels.ForEach(
                                channel => channel.MeasurementTypes.ForEach(
                                    measurement =>
                                        {
                                            // Channels that use the same filter pair share one
                                            // key, even when they belong to different programs.
                                            // Their measurements of the same type therefore merge
                                            // into a single curve.
                                            var excitationEmissionIndex
                                                = Tuple.Create(channel.ExcitationFilterId,
                                                channel.EmissionFilterId);
                                            // The inner dictionary for a filter pair is created
                                            // only when that pair is first seen.
                                            if (!channels.ContainsKey(
                                                excitationEmissionIndex))
                                            {
                                                channels.Add(
                                                    excitationEmissionIndex,
                                                    new Dictionary
                                                        <PcrMeasurementType,
                                                        CurveInfo>
                                                        ());
                                            }

                                            // Holds one CurveInfo per measurement type for the
                                            // current filter pair.
                                            var typeValues =
                                                channels
                                                [excitationEmissionIndex];
                                            // Only the first program to supply a given pair and
                                            // type sets the curve's program, filters and well
                                            // data; later programs only add measurements to it.
                                            // Because programs are sorted by Id, that first
                                            // program is the one with the lowest Id.
                                            if (
                                                !typeValues.ContainsKey(
                                                    measurement.Type))
                                            {
                                                // Filters are looked up by id in this RawData's
                                                // FilterTypes. An id that is not found gives a null
                                                // filter, and a missing FilterTypes throws here.
                                                typeValues[measurement.Type] =
                                                    new CurveInfo
                                                    {
                                                        ProgramName =
                                                            program.Name,
                                                        ProgramId = program.Id,
                                                        EmissionFilter =
                                                            rawData.FilterTypes.
                                                            GetEmissionFilterById
                                                            (
                                                                channel.
                                                                    EmissionFilterId),
                                                        ExcitatinoFilter =
                                                            rawData.FilterTypes.
                                                            GetExcitationFilterById
                                                            (
                                                                channel.
                                                                    ExcitationFilterId),
                                                        WellPosition =
                                                            well.Position,
                                                        WellPositionName =
                                                            well.PositionName
                                                    };
                                            }

                                            // Gets the curve that was just created or already
                                            // existed for this pair and type.
                                            var curve =
                                                typeValues[measurement.Type];
                                            // Numbering continues after what the curve already
                                            // holds. For example, if program 1 added 40 readings
                                            // as keys 1 to 40, program 2 starts at 41. Each key is
                                            // therefore new and Add cannot collide.
                                            int seq =
                                                curve.Measurements.Count + 1;
                                            // The measurement's own Sequence attribute is not
                                            // used. Each reading is keyed by its running position
                                            // in the merged curve.
                                            measurement.Measurements.ForEach(
                                                mes =>
                                                    {
                                                        // seq++ uses the current number as the key and then
                                                        // moves on to the next one.
                                                        curve.Measurements.Add(
                                                            seq++,
                                                            mes);
                                                    });
                                        })));

                        // Each pair-and-type group in this well becomes one curve. CreateCurve's
                        // return value is not kept here; the input set is instead passed to the
                        // curve's constructor.
                        channels.ForEach(
                            ch =>
                            ch.Value.ForEach(mes =>
                            CreateCurve(mes.Value, mes.Key, resultInputSet)));
                    }
                }
            }

            // Callers get null, not an empty set, when no curves were produced, for example when
            // every RawData was null or had no wells.
            if (resultInputSet.Count > 0)
            {
                return resultInputSet;
            }

            return null;
        }

        /// <summary>
        /// Gets the curve template.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="type">The type.</param>
        /// <returns>The parameter template.</returns>
        private static ParameterTemplate GetCurveTemplate(
            string name, Type type)
        {
            // Every template path starts with "Curve", followed by the parameter name, and the
            // path is paired with the .NET type of the value.
            return new ParameterTemplate(
                new[] { "Curve", name }, type);
        }

        /// <summary>
        /// Creates the curve.
        /// </summary>
        /// <param name="curve">The curve.</param>
        /// <param name="mode">The mode.</param>
        /// <param name="resultInputSet">The result input set.</param>
        /// <returns>The generated curve.</returns>
        private RdfOriginalCurve CreateCurve(
            CurveInfo curve,
            PcrMeasurementType mode,
            RdfInputSet resultInputSet)
        {
            // The x and y arrays are the same size and are filled at the same index i, so each x
            // value stays paired with its y value.
            double[] xValues = new double[curve.Measurements.Count];
            double[] yValues = new double[curve.Measurements.Count];
            // i is captured by the lambda below and counts the readings as they are visited.
            int i = 0;
            curve.Measurements.ForEach(
                mes =>
                    {
                        // The x axis depends on the measurement type: temperature for melting,
                        // elapsed time for time series, and the running sequence number for every
                        // other type.
                        if (mode == PcrMeasurementType.Melting)
                        {
                            // The temperature is converted by subtracting 273.15, so a reading of
                            // 368.15 becomes 95.
                            xValues[i] = mes.Value.Temperature - KelvinToCelsius;
                        }
                        else if (mode == PcrMeasurementType.TimeSeries)
                        {
                            // RawTime holds the text that was assigned to the Time attribute
                            // during deserialization, and ParseToDouble turns that text into the x
                            // value.
                            xValues[i] = mes.Value.RawTime.ParseToDouble();
                        }
                        else
                        {
                            // The key is the running sequence from MapData, 1 to n across all
                            // merged programs.
                            xValues[i] = mes.Key;
                        }

                        // The y value is always the reading's Value, whatever the measurement
                        // type.
                        yValues[i] = mes.Value.Value;

                        // Moves to the next slot in both arrays for the next reading.
                        i++;
                    });

            // The curve receives the finished x and y arrays together with the input set the
            // results are collected in.
            RdfOriginalCurve newCurve =
                new RdfOriginalCurve(xValues, yValues, resultInputSet);

            // Add attributes.
            newCurve.Parameters.Add(
                new Parameter(
                    this.rawDataProgramId,
                    curve.ProgramId));
            // Program data comes from the lowest-Id program that supplied this curve.
            newCurve.Parameters.Add(
                new Parameter(
                    this.rawDataProgramName,
                    curve.ProgramName));
            // The well's numeric position is the key under which the well was stored in RawData.
            newCurve.Parameters.Add(
                new Parameter(
                    this.rawDataWellPosition,
                    curve.WellPosition));
            // The well's position name is attached as its own parameter, next to the numeric
            // position.
            newCurve.Parameters.Add(
                new Parameter(
                    this.rawDataWellPositionName,
                    curve.WellPositionName));
            // This is null when the channel's emission filter id is not among the emission
            // filters, and the next line then throws.
            var emissionFilter = curve.EmissionFilter;
            // Each emission filter value below goes into its own parameter, starting with the
            // filter name.
            newCurve.Parameters.Add(
                new Parameter(
                    this.rawDataEmissionFilterName,
                    emissionFilter.Name));
            // The generic Filter parameter is filled with the emission filter's position, the same
            // value as the parameter added next.
            newCurve.Parameters.Add(
                new Parameter(
                    this.rawDataFilter,
                    emissionFilter.Position));
            // The emission position is also recorded under its own, specific parameter name.
            newCurve.Parameters.Add(
                new Parameter(
                    this.rawDataEmissionFilterPosition,
                    emissionFilter.Position));
            // The wavelength is multiplied by 1e9, so a stored value of 5.3e-7 becomes 530.
            newCurve.Parameters.Add(
                new Parameter(
                    this.rawDataEmissionFilterWaveLenth,
                    emissionFilter.WaveLength * 1e9));

            // As with the emission filter, this is null when the excitation id has no match, and
            // the next line then throws.
            var excitationFilter = curve.ExcitatinoFilter;
            // The excitation filter values follow the same pattern as the emission values.
            newCurve.Parameters.Add(
                new Parameter(
                    this.rawDataExcitationFilterName,
                    excitationFilter.Name));
            // Only the specific excitation position parameter is added; the generic Filter
            // parameter holds the emission position.
            newCurve.Parameters.Add(
                new Parameter(
                    this.rawDataExcitationFilterPosition,
                    excitationFilter.Position));
            // The excitation wavelength is scaled by 1e9 in the same way as the emission
            // wavelength.
            newCurve.Parameters.Add(
                new Parameter(
                    this.rawDataExcitationFilterWaveLenth,
                    excitationFilter.WaveLength * 1e9));

            // The type is compared by its enum name. Melting is recorded as "MeltingCurves", and
            // any type not matched below gets no AnalysisMode parameter.
            if (Convert.ToString(mode, CultureInfo.InvariantCulture)
                == MeltingMode)
            {
                // Only this mode gets a label that differs from its enum name.
                newCurve.Parameters.Add(
                    new Parameter(this.rawDataAnalysisMode, "MeltingCurves"));
            }
            else if (Convert.ToString(mode, CultureInfo.InvariantCulture)
                == QuantificationMode)
            {
                // Quantification is recorded under its enum name unchanged.
                newCurve.Parameters.Add(
                    new Parameter(this.rawDataAnalysisMode, QuantificationMode));
            }
            else if (Convert.ToString(mode, CultureInfo.InvariantCulture)
                == ColorCompensationMode)
            {
                // Color compensation is recorded under its enum name unchanged.
                newCurve.Parameters.Add(
                    new Parameter(
                        this.rawDataAnalysisMode,
                        ColorCompensationMode));
            }
            else if (Convert.ToString(mode, CultureInfo.InvariantCulture)
                == TimeSeries)
            {
                // Time series is recorded under its enum name unchanged.
                newCurve.Parameters.Add(
                    new Parameter(
                        this.rawDataAnalysisMode,
                        TimeSeries));
            }

            // The curve is returned even when no analysis mode was added.
            return newCurve;
        }

        /// <summary>
        /// Class to hold temp curve.
        /// </summary>
        public class CurveInfo
        {
            /// <summary>
            /// Initializes a new instance 
            /// of <see cref="RawDataMapper.CurveInfo"/> class.
            /// Create new instance.
            /// </summary>
            public CurveInfo()
            {
                // The dictionary is created here and its setter is private, so MapData adds
                // readings through this same instance.
                Measurements = new Dictionary<int, Measurement>();
            }

            /// <summary>
            /// Gets or sets emission filter.
            /// </summary>
            public Filter EmissionFilter { get; set; }

            /// <summary>
            /// Gets or sets excitation filter.
            /// </summary>
            public Filter ExcitatinoFilter { get; set; }

            /// <summary>
            /// Measurements.
            /// </summary>
            public IDictionary<int, Measurement> Measurements { get; private set; }

            /// <summary>
            /// Gets or sets program id.
            /// </summary>
            public int ProgramId { get; set; }

            /// <summary>
            /// Gets or sets program name.
            /// </summary>
            public string ProgramName { get; set; }

            /// <summary>
            /// Gets or sets well positon.
            /// </summary>
            public int WellPosition { get; set; }

            /// <summary>
            /// Gets or sets well position name.
            /// </summary>
            public string WellPositionName { get; set; }
        }
    }
}
