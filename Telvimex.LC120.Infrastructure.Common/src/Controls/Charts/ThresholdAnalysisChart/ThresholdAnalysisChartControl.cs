namespace Telvimex.LC120.Infrastructure.Common.Controls.Charts.ThresholdAnalysisChart
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

    using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
    using Telvimex.LC120.Infrastructure.Common.DataModel;
    using Telvimex.LC120.Infrastructure.Common.Properties;

    /// <summary>
    /// Analysis charts with Threshold slider
    /// </summary>
    /// <typeparam name="T">Plot item class</typeparam>
    /// <typeparam name="TU">CT threshold class</typeparam>
    public class ThresholdAnalysisChartControl<T, TU> : BasicAnalysisChartControl<T, ThresholdChart>
        where T : DataSourceBase
        where TU : ThresholdGeneSettings
    {
        /// <summary>
        /// Threshold analysis chart event arguments
        /// </summary>
        public class ThresholdEventArgs : EventArgs
        {
            /// <summary>
            /// gene name
            /// </summary>
            private string geneName;

            /// <summary>
            /// CT value of threshold
            /// </summary>
            private double threshold;

            /// <summary>
            /// Initializes a new instance of the <see cref="ThresholdEventArgs"/> class.
            /// </summary>
            /// <param name="geneName">
            /// Gene Name
            /// </param>
            /// <param name="threshold">
            /// CT threshold
            /// </param>
            public ThresholdEventArgs(string geneName, double threshold)
            {
                this.geneName = geneName;
                this.threshold = threshold;
            }

            /// <summary>
            /// Gets the gene name.
            /// </summary>
            /// <value>The gene name.</value>
            public string GeneName
            {
                get
                {
                    return this.geneName;
                }
            }

            /// <summary>
            /// Gets the threshold.
            /// </summary>
            /// <value>the value of the threshold.</value>
            public double Threshold
            {
                get { return this.threshold; }
            }
        }

        /// <summary>
        /// The allgenes menu item.
        /// </summary>
        private MenuItem allgenesMenuItem;

        /// <summary>
        /// Chart Context menu
        /// </summary>
        private ContextMenu contextMenu;

        /// <summary>
        /// Threshold dictionary
        /// </summary>
        private Dictionary<string, double> dyeThresholds;

        /// <summary>
        /// EPFMin data
        /// </summary>
        private BindingList<TU> geneSettings;

        /// <summary>
        /// Threshold silder object
        /// </summary>
        private IThresholdSlider thresholdSlider;

        /// <summary>
        ///  Occurs when [threshold set].
        /// </summary>
        public event EventHandler<ThresholdEventArgs> ThresholdSet;

        /// <summary>
        /// Initializes a new instance of the <see cref="ThresholdAnalysisChartControl&lt;T, TU&gt;"/> class.
        /// </summary>
        /// <param name="chart">
        /// The chart object.
        /// </param>
        public ThresholdAnalysisChartControl(ThresholdChart chart)
            : base(chart)
        {
        }

        /// <summary>
        /// Initializes the specified threshold value.
        /// </summary>
        /// <param name="thresholdValue">
        /// The threshold value.
        /// </param>
        /// <param name="dyeThresholds">
        /// The dye thresholds.
        /// </param>
        public void Initialize(double thresholdValue, Dictionary<string, double> dyeThresholds)
        {
            if (dyeThresholds == null)
            {
                throw new ArgumentNullException("dyeThresholds");
            }

            // The dictionary is kept by reference; later changes made by the caller show up in the
            // menu and the tooltip.
            this.dyeThresholds = dyeThresholds;
            // The slider starts at the given threshold; dyes whose minimum is not below it keep
            // their menu items disabled until it is dragged up.
            this.thresholdSlider = this.Chart.AddNewThresholdSlider(thresholdValue, Orientation.Horizontal);
            this.Chart.UseCustomTooltips = true;
            this.thresholdSlider.ThresholdSliderRightClicked += this.SliderRightClicked;
            // The number is passed through to the chart as given.
            this.Chart.AddBackgroundContextMenuCommand("Set Slider Here", 15);

            // create an empty context menu
            this.contextMenu = new ContextMenu();
        }

        /// <summary>
        /// Sets the data.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        /// <param name="dataProvider">
        /// The data Provider.
        /// </param>
        /// <param name="geneSettingsList">
        /// List of threshold settings.
        /// </param>
        public void SetData(BindingList<T> data, ISeriesDataCreator<T> dataProvider, BindingList<TU> geneSettingsList)
        {
            this.SetData(data, dataProvider);
            // Subscribes after the base SetData has assigned Data; calling this again adds a
            // second subscription unless the first has already removed itself.
            this.Data.ListChanged += this.DataOnListChanged;
            // Gene settings may be null; FillInfo then falls back to plain gene names.
            this.geneSettings = geneSettingsList;
        }

        /// <summary>
        /// Context menu item click event
        /// </summary>
        /// <param name="sender">the menu item</param>
        /// <param name="e">Empty event argument because the associated event has no payload in this
        /// case</param>
        private void ContextMenuItem_Click(object sender, EventArgs e)
        {
            var item = sender as MenuItem;
            if (item == null)
            {
                return;
            }

            string geneName = null;
            // Only gene items carry a Tag; the all-genes item has none, so it is told apart by
            // reference.
            if (item != this.allgenesMenuItem)
            {
                geneName = item.Tag as string;
            }

            if (this.ThresholdSet != null)
            {
                // A null gene name means the threshold applies to all genes; the value is read
                // from the slider at click time, not when the menu was built.
                this.ThresholdSet(this, new ThresholdEventArgs(geneName, this.thresholdSlider.ThresholdValue));
            }
        }

        /// <summary>
        /// Create the Context menu items
        /// </summary>
        /// <param name="dyeNameThreshold">
        /// All the dye threshold settings
        /// </param>
        private void CreateContextMenuItems(Dictionary<string, double> dyeNameThreshold)
        {
            this.allgenesMenuItem = new MenuItem(
                Resources.ThresholdMenuAllGenesLabel, this.ContextMenuItem_Click);

            // enabled only if all the channels are less than threshold
            this.allgenesMenuItem.Enabled = dyeNameThreshold.Values.All(
                    channelThreshold => channelThreshold < this.thresholdSlider.ThresholdValue);

            this.contextMenu.MenuItems.Add(this.allgenesMenuItem);

            // for each dye create a menu
            this.contextMenu.MenuItems.AddRange(
                dyeNameThreshold.Keys.Select(
                    dyeName =>
                    new MenuItem(
                        dyeName,
                        (from geneName in
                             (from item in this.Data where item.DyeName == dyeName select item.GeneName).Distinct()
                         // add gene menus
                         select new MenuItem(this.FillInfo(geneName), this.ContextMenuItem_Click) { Tag = geneName })
                            .ToArray()) { Enabled = dyeNameThreshold[dyeName] < this.thresholdSlider.ThresholdValue })
                    .ToArray());
        }

        /// <summary>
        /// Builds the tooltip text.
        /// </summary>
        /// <returns>tooltip text</returns>
        private string BuildTooltipText()
        {
            var sb = new StringBuilder();
            sb.AppendLine("Minimal value for pos/neg threshold slider setting:");

            // Select what if any of the existing data points exist in the dictionary of
            // dye : threshold
            IEnumerable<KeyValuePair<string, double>> existingGenes =
                this.dyeThresholds.Where(x => this.Data.Any(dataSource => dataSource.DyeName == x.Key));

            // group them on the threshold value
            IEnumerable<IGrouping<double, KeyValuePair<string, double>>> dyeGroups =
                existingGenes.GroupBy(x => x.Value);

            // compose the string from each group taking advantage of the Key property of IGrouping
            foreach (var dyeGroup in dyeGroups)
            {
                IEnumerable<string> dyeNames = dyeGroup.Select(x => x.Key);
                sb.AppendFormat("{0}: {1}{2}", string.Join("/", dyeNames), dyeGroup.Key, Environment.NewLine);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Fills in additional gene info
        /// </summary>
        /// <param name="geneName">
        /// Name of the gene
        /// </param>
        /// <returns>
        /// Gene Name with additional data
        /// </returns>
        private string FillInfo(string geneName)
        {
            TU epfmin;
            if (this.geneSettings != null && this.geneSettings.Count > 0)
            {
                // Takes the first setting matching the gene name; a later duplicate is ignored. A
                // missing setting or a null EPFMin leaves the label as the bare gene name.
                epfmin = this.geneSettings.FirstOrDefault(x => x.GeneName == geneName);
                if (epfmin != null && epfmin.EPFMin.HasValue)
                {
                    // Appends the minimum with up to three decimals, e.g. gene "A" with 0.12345
                    // becomes "A (0.123)".
                    geneName = string.Format("{0} ({1:0.###})", geneName, epfmin.EPFMin.Value);
                }
            }

            return geneName;
        }

        /// <summary>
        /// Event handler when slider is right clicked
        /// </summary>
        /// <param name="sender">
        /// Slider object.
        /// </param>
        /// <param name="e">
        /// The event arguments.
        /// </param>
        private void SliderRightClicked(object sender, MouseEventArgs e)
        {
            // Limits the menu to dyes present in the current data; dyes in the dictionary with no
            // data points get no submenu.
            var dyeNames = this.Data.Select(x => x.DyeName).Distinct();
            var filtered = this.dyeThresholds.Where(x => dyeNames.Contains(x.Key));
            this.CreateContextMenuItems(filtered.ToDictionary(x => x.Key, x => x.Value));
            // Show blocks until the menu closes and the click handler has run, so clearing the
            // items right after it is safe; the next right-click rebuilds them from the current
            // data and slider value.
            this.contextMenu.Show(this, e.Location);
            this.contextMenu.MenuItems.Clear();
        }

        /// <summary>
        /// The data on list changed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="listChangedEventArgs">
        /// The list changed event args.
        /// </param>
        private void DataOnListChanged(object sender, ListChangedEventArgs listChangedEventArgs)
        {
            // Rebuilds the slider tooltip only on a Reset with data and only after Initialize has
            // created the slider; the handler then unsubscribes itself, so later resets leave the
            // tooltip as first built.
            if (listChangedEventArgs.ListChangedType == ListChangedType.Reset && this.Data.Count > 0
                && this.thresholdSlider != null)
            {
                this.thresholdSlider.Tooltip = this.BuildTooltipText();

                // data changed event is fired multiple times, we need only once
                this.Data.ListChanged -= this.DataOnListChanged;
            }
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release
        /// only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Unsubscribes in case no Reset with data ever arrived; removing a handler that is not
            // attached does nothing.
            if (disposing && this.Data != null)
            {
                this.Data.ListChanged -= this.DataOnListChanged;
            }

            base.Dispose(disposing);
        }
    }
}
