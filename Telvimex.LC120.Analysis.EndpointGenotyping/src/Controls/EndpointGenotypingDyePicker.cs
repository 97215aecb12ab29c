/*
 * Dialog for choosing two different dyes from one list, one per radio group, with OK and Cancel
 * closing it with the matching dialog result. SynchronizeSelection runs after construction and on
 * each selection change to keep the choices distinct and to grey out, in the second group, the
 * first group's dye.
 */
using System;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Telvimex.LC120.Analysis.EndpointGenotyping.Controls
{
    public partial class EndpointGenotypingDyePicker : XtraForm
    {
        public EndpointGenotypingDyePicker(string[] dyes)
        {
            InitializeComponent();

            rdgrpFirstDye.Properties.Items.AddRange(dyes.Select(x => new RadioGroupItem{Value = x, Description = x}).ToArray());
            rdgrpSecondDye.Properties.Items.AddRange(dyes.Select(x => new RadioGroupItem { Value = x, Description = x }).ToArray());

            SynchronizeSelection();
        }

        /// <summary>
        /// Returns the first dye, then the second; it relies on the constructor's synchronization
        /// having set both indexes.
        /// </summary>
        public string[] SelectedDyes {
            get { return new[]{rdgrpFirstDye.Properties.Items[rdgrpFirstDye.SelectedIndex].Description, rdgrpSecondDye.Properties.Items[rdgrpSecondDye.SelectedIndex].Description}; }
        }

        private void Rdgrp_SelectedIndexChanged(object sender, EventArgs e)
        {
            SynchronizeSelection();
        }

        private void SynchronizeSelection()
        {
            //There must always be chosen different dyes
            if (rdgrpFirstDye.SelectedIndex < 0)
            {
                rdgrpFirstDye.SelectedIndex = 0;
            }
            // These defaults assume the list holds at least two dyes.
            if (rdgrpSecondDye.SelectedIndex < 0)
            {
                rdgrpSecondDye.SelectedIndex = 1;
            }
            if (rdgrpFirstDye.SelectedIndex == rdgrpSecondDye.SelectedIndex)
            {
                // On a clash the second choice moves up one, or down one when it is already last:
                // with three dyes and both on index 2, the second becomes 1.
                if (rdgrpSecondDye.SelectedIndex + 1 == rdgrpSecondDye.Properties.Items.Count)
                {
                    rdgrpSecondDye.SelectedIndex -= 1;
                }
                else
                {
                    rdgrpSecondDye.SelectedIndex += 1;
                }
            }

            // disable the current rdgrpFirstDye.SelectedIndex in the second rdgrpSecondDye
            foreach (RadioGroupItem item in rdgrpSecondDye.Properties.Items)
            {
                // Matches by description, so every item sharing the first dye's name is disabled.
                if (item.Description == rdgrpFirstDye.Properties.Items[rdgrpFirstDye.SelectedIndex].Description)
                {
                    item.Enabled = false;
                }
                else
                {
                    item.Enabled = true;
                }
            }
           
        }
    }
}
