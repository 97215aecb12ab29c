/*
 * Holds the Tm calling analysis model: the calibrator peak area and the Tm peak areas, with change
 * notification, plus the code that writes melting peak temperatures into each data source row.
 * CalculateCalibratorPeaks runs the peak calculator over each row's sign-flipped calibrator
 * derivative data and stores CTm. CalculateTmPeaks clears Tm1–Tm5, then for every row and every
 * area stores the result in the slot picked by the area's Index. The two Clear methods reset those
 * values row by row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using Telvimex.LC120.Analysis.TmCalling.Services;
using Telvimex.LC120.Infrastructure.Common;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Core;



namespace Telvimex.LC120.Analysis.TmCalling.DataModel
{
    /// <summary>
    /// serialized view data model
    /// </summary>
    public class TmCallingDataModel : AnalysisDataModel<TmCallingDataSource, TmCallingSettings, GeneSettings, SampleSettings>
    {
        #region Fields

        private MarkArea calibratorPeakArea;
        private List<MarkArea> peakAreas;
        private ResetReason resetReason;

        #endregion Fields

        #region Properties

        public MarkArea CalibratorPeakArea
        {
            get
            {
                return this.calibratorPeakArea;
            }
            set
            {
                // The event fires only when != reports a different value, so assigning the same
                // value again raises nothing.
                if (this.calibratorPeakArea != value)
                {
                    this.calibratorPeakArea = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("CalibratorPeakArea"));
                }
            }
        }

        public List<MarkArea> PeakAreas
        {
            get
            {
                return this.peakAreas;
            }
            set
            {
                // Only replacing the list raises the event; adding to or removing from the current
                // list in place does not.
                if (this.peakAreas != value)
                {
                    this.peakAreas = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("PeakAreas"));
                }
            }
        }

        #endregion Properties

        public void CalculateCalibratorPeaks(MarkArea peakArea, IMeltingPeakCalculator peakCalculator)
        {
            // Checked before any row is touched, so a null calculator leaves all values unchanged.
            if (peakCalculator == null)
            {
                throw new ArgumentNullException("peakCalculator", "Argument can not be null.");
            }

            foreach (TmCallingDataSource dataSource in this.DataSource)
            {
                // Every row's CTm is overwritten from the same area.
                dataSource.CTm = peakCalculator.CalculateMeltingPeak(dataSource.MeltingFirstDerivativesCalibratorData.ToArray(), peakArea);
            }
        }

        public void CalculateTmPeaks(IEnumerable<MarkArea> peakAreas, IMeltingPeakCalculator peakCalculator)
        {
            if (peakCalculator == null)
            {
                throw new ArgumentNullException("peakCalculator", "Argument can not be null.");
            }

            // Clearing first means a null peakAreas leaves all Tm values null, and any slot with
            // no matching area stays null.
            ClearTmMeltingPeaks();

            if (peakAreas != null)
            {
                foreach (TmCallingDataSource dataSource in this.DataSource)
                {
                    foreach (MarkArea peakArea in peakAreas)
                    {
                        // Uses the raw derivative data, not the negated calibrator copy.
                        double? result = peakCalculator.CalculateMeltingPeak(dataSource.MeltingFirstDerivativesSeriesPointsData.ToArray(), peakArea);

                        // Index picks the slot; for example, an area with Index 2 writes Tm3. An
                        // index outside 0–4 matches no case and its result is dropped, and if two
                        // areas share an index the later one in enumeration wins.
                        switch (peakArea.Index)
                        {
                            case 0:
                                {
                                    dataSource.Tm1 = result;
                                    break;
                                }

                            case 1:
                                {
                                    dataSource.Tm2 = result;
                                    break;
                                }

                            case 2:
                                {
                                    dataSource.Tm3 = result;
                                    break;
                                }

                            case 3:
                                {
                                    dataSource.Tm4 = result;
                                    break;
                                }

                            case 4:
                                {
                                    dataSource.Tm5 = result;
                                    break;
                                }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each assignment raises CTm's PropertyChanged on its row.
        /// </summary>
        public void ClearCalibratorMeltingPeaks()
        {
            foreach (TmCallingDataSource dataSource in this.DataSource)
            {
                dataSource.CTm = null;
            }
        }

        public void ClearTmMeltingPeaks()
        {
            foreach (TmCallingDataSource dataSource in this.DataSource)
            {
                dataSource.Tm1 = null;
                dataSource.Tm2 = null;
                dataSource.Tm3 = null;
                dataSource.Tm4 = null;
                dataSource.Tm5 = null;
            }
        }
    }
}
