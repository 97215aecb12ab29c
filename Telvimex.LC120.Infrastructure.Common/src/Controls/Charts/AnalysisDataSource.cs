/*
 * Builds chart series for analysis curves. BasicAnalysisSeriesDataCreator turns a DataSourceBase
 * into an AnalysisSeriesData: it copies the source's metadata, picks one point sequence according
 * to its AnalysisChartLinesType, and stores that sequence twice. One copy is passed through
 * DataModelHelpers.FilterDataPoints with leftOutPointsCount and becomes the displayed points; the
 * other is kept unfiltered as the raw points. Both point arrays start empty and are replaced with
 * empty arrays rather than null, so the getters never return null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using ChartFX.WinForms;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Common.DataModel;

using Telvimex.LC120.Infrastructure.Common.Utils;

namespace Telvimex.LC120.Infrastructure.Common.Controls.Charts
{
    public class AnalysisSeriesData : ISerieData
    {
        #region public methods
        public AnalysisSeriesData()
        {
            // A fresh Guid gives each default-built series its own identity. Color, Name, Tooltip
            // and the other metadata keep their type defaults until set.
            Id = System.Guid.NewGuid();
            Excluded = false;
            MarkerShape = ChartFX.WinForms.MarkerShape.None;
            GalleryType = Gallery.Lines;
            points = new DoublePoint[] { };
            rawPoints = new DoublePoint[] { };
        }

        public AnalysisSeriesData(DataSourceBase dataSource)
        {
            if (dataSource == null)
                throw new ArgumentNullException("dataSource");

            #region update generated serie data
            // The Id is taken from the source's GraphId rather than a new Guid, so a series built
            // from the same source gets the same Id.
            this.Id = dataSource.GraphId;
            this.DyeName = dataSource.DyeName;
            this.Color = dataSource.Color;
            this.Name = dataSource.SeriesName;
            this.Tooltip = dataSource.ToolTip;
            this.Excluded = dataSource.RemovedBySettings;
            this.MarkerShape = ChartFX.WinForms.MarkerShape.None;
            this.GalleryType = Gallery.Lines;
            points = new DoublePoint[] { };
            rawPoints = new DoublePoint[] { };

            // Joins position and dye with a single space, so Position "A1" and DyeName "FAM" give
            // "A1 FAM".
            Description = dataSource.Position + " " + dataSource.DyeName;
            #endregion
        }
        #endregion
        
        #region ISerieData Members

        public void SetDataPoints(IEnumerable<DoublePoint> dataPoints)
        {
            if (dataPoints != null)
            {
                // ToArray enumerates the sequence once and stores the result in a new array, so
                // later changes to a list passed in are not reflected in the series.
                points = dataPoints.ToArray();
            }
            else
            {
                points = new DoublePoint[] { };
            }
        }

        public void SetRawDataPoints(IEnumerable<DoublePoint> rawDataPoints)
        {
            if (rawDataPoints != null)
            {
                rawPoints = rawDataPoints.ToArray();
            }
            else
            {
                rawPoints = new DoublePoint[] { };
            }
        }

        public Color Color
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        public string DyeName
        {
            get;
            set;
        }

        public bool Excluded
        {
            get;
            set;
        }

        public Gallery GalleryType
        {
            get;
            set;
        }

        public Guid Id
        {
            get;
            set;
        }

        public ChartFX.WinForms.MarkerShape MarkerShape
        {
            get;
            set;
        }

        /// <summary>
        /// Neither constructor sets this, so it stays 0 unless a caller assigns it.
        /// </summary>
        public short MarkerSize
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public Object Tag
        {
            get;
            set;
        }

        public string Tooltip
        {
            get;
            set;
        }

        #endregion

        #region privat fields

        private Telvimex.LC120.Core.DoublePoint[] points;
        private Telvimex.LC120.Core.DoublePoint[] rawPoints;

        #endregion

        #region ISerieData Members


        /// <summary>
        /// Returns the stored array itself rather than a copy, so writing into it changes the
        /// series' points.
        /// </summary>
        public Telvimex.LC120.Core.DoublePoint[] GetDataPoints()
        {
            return points;
        }

        public Telvimex.LC120.Core.DoublePoint[] GetRawDataPoints()
        {
            return rawPoints;
        }

        #endregion
    }

    public class BasicAnalysisSeriesDataCreator<T> : ISeriesDataCreator<T> where T : DataSourceBase
    {
        #region private fields
        private AnalysisChartLinesType dataType;
        /// <summary>
        /// Stays 0 unless the three-argument constructor is used; it is handed unchanged to
        /// FilterDataPoints for every series created.
        /// </summary>
        private int leftOutPointsCount;
        #endregion

        #region public types
        public AnalysisChartLinesType DataType
        {
            get { return dataType; }
        }
        #endregion

        #region Konstruktoren
        /// <summary>
        /// Creates the amplification curves.
        /// </summary>
        public BasicAnalysisSeriesDataCreator()
            : this(AnalysisChartLinesType.Amplification)
        {
        }

        public BasicAnalysisSeriesDataCreator(AnalysisChartLinesType type)
        {
            dataType = type;
        }

        public BasicAnalysisSeriesDataCreator(AnalysisChartLinesType type, int leftOutPointsCount)
            : this(type)
        {
            this.leftOutPointsCount = leftOutPointsCount;
        }
        #endregion
        #region ISeriesDataCreator<T> Members

        /// <summary>
        /// Erstellt eine neue Instanz des ISerieData Objektes.
        /// </summary>
        /// <param name="dataSource">die Daten für die neue Instanz</param>
        /// <returns><see cref="Telvimex.LC120.ControlKit.ISerieData">Telvimex.LC120.ControlKit.ISerieData</see></returns>
        public ISerieData CreateSeriesData(T dataSource)
        {
            // Stays null and is returned as null when no data source is given.
            AnalysisSeriesData serieData = null;

            if (dataSource != null)
            {
                serieData = new AnalysisSeriesData(dataSource);

                // Remains null when the selected curve's data is null, or when dataType matches
                // none of the three cases. In that case the raw points become an empty array.
                IEnumerable<DoublePoint> realPoints = null;

                switch (this.dataType)
                {
                    case AnalysisChartLinesType.Amplification:
                        if (dataSource.AmplificationSeriesPointsData != null)
                        {
                            realPoints = dataSource.AmplificationSeriesPointsData;                            
                        }
                        break;

                    case AnalysisChartLinesType.Melting:
                        if (dataSource.MeltingSeriesPointsData != null)
                        {
                            realPoints = dataSource.MeltingSeriesPointsData;
                        }
                        break;

                    case AnalysisChartLinesType.MeltingPeaks:
                        if (dataSource.MeltingFirstDerivativesSeriesPointsData != null)
                        {
                            realPoints = dataSource.MeltingFirstDerivativesSeriesPointsData;
                            // Only the first-derivative data is drawn as a Curve, and only when
                            // that data is present; all other series keep the Lines gallery set by
                            // the constructor.
                            serieData.GalleryType = Gallery.Curve;
                        }
                        break;
                }

                // The result of the filter goes through SetDataPoints, so a null return is stored
                // as an empty array.
                serieData.SetDataPoints(DataModelHelpers.FilterDataPoints(realPoints, leftOutPointsCount));
                // The unfiltered sequence is stored as the raw points, so callers can reach every
                // point even when leftOutPointsCount has thinned the displayed ones.
                serieData.SetRawDataPoints(realPoints);

            }

            return serieData;
        }
        #endregion
    }
}
