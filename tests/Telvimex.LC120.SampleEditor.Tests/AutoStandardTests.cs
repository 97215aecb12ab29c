/*
 * Checks the sample editor's automatic standard series on selected wells. In each test, the dialog
 * handler is registered before the click that opens the dialog; the handler fills the dialog and
 * presses OK. The first test selects a row of six wells and asks for paired replicates. The second
 * test switches the thread culture to German while the dilution factor is read.
 */
using System.Globalization;
using System.Linq;
using System.Threading;
using DevExpress.XtraEditors;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.SampleEditor.Controls;
using Telvimex.LC120.SampleEditor.Model;
using Xunit;
using SampleType = Telvimex.LC120.SampleEditor.Constants.SampleType;

namespace Telvimex.LC120.SampleEditor.Tests
{
    public class AutoStandardTests
    {
        [Fact]
        public void SetStandardsFillsADilutionSeriesOverTheSelectedWells()
        {
            TestShell.Run(shell =>
            {
                SampleView view = shell.NewExperiment();
                SampleViewPresenter presenter = view.MyPresenter;
                // Row index 1, columns 0 to 5, sorted by column so that the assertions compare the
                // wells in plate order.
                ISample[] row = presenter.Samples.Where(s => s.RowIndex == 1 && s.ColumnIndex < 6).OrderBy(s => s.ColumnIndex).ToArray();
                view.SelectSamples(row);

                bool replicatesOffered = false;
                Ui.WhenShown<AutoStandardSettingsDialog>(dialog =>
                {
                    // A row of six wells can take one or two replicates per dilution.
                    replicatesOffered = Ui.Find<LcGroupPanel>(dialog, "groupReplicates").Visible;
                    Ui.Find<TextEdit>(dialog, "tbHighestConcentration").Text = "1.0E+6";
                    Ui.Find<ComboBoxEdit>(dialog, "cmbReplicates").SelectedIndex = 1;
                    Ui.Click(dialog, "btnOk");
                });
                Ui.Click(view, "btnAutoStandard");

                Assert.True(replicatesOffered);
                Assert.All(row, s => Assert.Equal((int)SampleType.Standard, s.Type));
                // Starting at 1e6, each dilution divides by ten and fills two wells: 1e6, 1e6,
                // 1e5, 1e5, 1e4, 1e4.
                Assert.Equal(new double?[] { 1e6, 1e6, 1e5, 1e5, 1e4, 1e4 }, row.Select(s => s.GetAllReactions().Single().Concentration).ToArray());
                // Each dilution takes the name of its first well.
                Assert.Equal(new[] { "Sample 13", "Sample 13", "Sample 15", "Sample 15", "Sample 17", "Sample 17" }, row.Select(s => s.Name).ToArray());
            });
        }

        [Fact]
        public void TheDilutionFactorIsReadAsShownInTheUsersCulture()
        {
            TestShell.Run(shell =>
            {
                SampleView view = shell.NewExperiment();
                ISample[] row = view.MyPresenter.Samples.Where(s => s.RowIndex == 2 && s.ColumnIndex < 3).OrderBy(s => s.ColumnIndex).ToArray();
                view.SelectSamples(row);

                // The culture is restored in the finally block, so later tests on this thread keep
                // their own culture.
                CultureInfo culture = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                try
                {
                    Ui.WhenShown<AutoStandardSettingsDialog>(dialog =>
                    {
                        Ui.Find<TextEdit>(dialog, "tbHighestConcentration").Text = "1.0E+6";
                        // Shown as "2,0" in German.
                        Ui.Find<SpinEdit>(dialog, "spinDilutionFactor").Value = 2m;
                        Ui.Click(dialog, "btnOk");
                    });
                    Ui.Click(view, "btnAutoStandard");
                }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = culture;
                }

                // A factor of 2 gives 1e6, 1e6 / 2 = 5e5 and 5e5 / 2 = 2.5e5. Reading "2,0"
                // without the culture could give 20, and then 1e6, 5e4, 2.5e3.
                Assert.Equal(new double?[] { 1e6, 5e5, 2.5e5 }, row.Select(s => s.GetAllReactions().Single().Concentration).ToArray());
            });
        }
    }
}
