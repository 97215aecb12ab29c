/*
 * A modal dialog that lists the available analyses as radio buttons and lets the user name a new
 * tab. The buttons are sorted by display name, and the first enabled one is checked. Checking a
 * button copies its display name into the tab-name box and its dictionary key into that box's Tag.
 * After the dialog closes, callers read SelectedModuleId from the Tag and TabName from the box,
 * which the user may have edited.
 */
namespace Telvimex.LC120.Analysis
{
  using System;
  using System.Collections.Generic;
  using System.Diagnostics.CodeAnalysis;
  using System.Drawing;
  using System.Linq;
  using System.Windows.Forms;
  using DevExpress.XtraEditors;
  using Properties;
  using Telvimex.LC120.Infrastructure.Interface;

  /// <summary>
  /// Container to hold values of available analyses
  /// </summary>
  public partial class ChooseAnalysis : XtraForm
  {
    #region Constants   
    /// <summary>
    /// This is the vertical step, in pixels, between stacked radio buttons. For example, the third
    /// button is placed at top 10 + 2 × 25 = 60.
    /// </summary>
    private const int RadioButtonSpacing = 25;
    #endregion Constants

    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Reference assigned to another object.")]
    internal ChooseAnalysis(Dictionary<string, AnalysisItem> availableAnalysisDisplayNames)
    {
      InitializeComponent();

      if (availableAnalysisDisplayNames != null)
      {
        int top = 10;
        // Sorting by display name makes the on-screen order independent of the dictionary's
        // enumeration order.
        var kvps = from kvp in availableAnalysisDisplayNames.AsEnumerable() orderby kvp.Value.DisplayName select kvp;
        bool isFirstSet = false;
        foreach (var kvp in kvps)
        {
          RadioButton rb = new RadioButton();
          rb.Text = kvp.Value.DisplayName;
          rb.Tag = kvp.Key;
          rb.Location = new Point(10, top);
          rb.AutoSize = true;
          rb.Enabled = kvp.Value.Enabled;
          rb.CheckedChanged += new EventHandler(RadioButton_CheckedChanged);
          this.pnAvailableAnalysis.Controls.Add(rb);

          // The handler is attached before Checked is set, so checking the first enabled item
          // fills the tab-name box at once. If no item is enabled, nothing is checked.
          if (rb.Enabled && !isFirstSet)
          {
            rb.Checked = true;
            isFirstSet = true;
          }

          top += ChooseAnalysis.RadioButtonSpacing;
        }
      }
    }

    private void RadioButton_CheckedChanged(object sender, EventArgs e)
    {
      RadioButton rb = sender as RadioButton;
      if (rb != null)
      {
        // CheckedChanged also fires on the button being unchecked, so only the newly checked one
        // updates the box.
        if (rb.Checked)
        {
          this.tbTabName.Text = rb.Text;
          this.tbTabName.Tag = rb.Tag;
          this.tbTabName.SelectAll();
        }
      }
    }

    public string SelectedModuleId
    {
      get
      {
        // Tag stays null until some button is checked, for example when every item is disabled.
        if (this.tbTabName.Tag != null)
        {
          return tbTabName.Tag as string;
        }
        else
        {
          return string.Empty;
        }
      }
    }

    public string TabName
    {
      get
      {
        return this.tbTabName.Text;
      }
    }

    /// <summary>
    /// Small container for analysis item.
    /// </summary>
    internal class AnalysisItem
    {
      public string DisplayName { get; set; }

      public bool Enabled { get; set; }

      public override string ToString()
      {
        return DisplayName;
      }
    }
  }
}
