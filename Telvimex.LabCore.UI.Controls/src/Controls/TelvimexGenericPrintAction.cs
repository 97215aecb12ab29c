/*
 * Supplies an action whose default command opens a print preview of a table. Print gets the table
 * from the inherited GetRequiredTable. It then searches the visual tree under the application's
 * root visual for a TelvimexFilter bound to that same table and, if it finds one, passes along its
 * current criteria and the text of its selected view. The report title comes from
 * ReportDisplayName, which falls back to the parent caption's text. Nothing is printed unless both
 * TableReportHandler and a table are present.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Telvimex.LabCore.Filter;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    public class TelvimexGenericPrintAction : TelvimexGenericDefaultAction
    {
        public static readonly DependencyProperty ReportDisplayNameProperty = DependencyProperty.Register("ReportDisplayName", typeof(string), typeof(TelvimexGenericPrintAction), new PropertyMetadata(ReportDisplayNamePropertyChanged));
        /// <summary>
        /// Defaults to true and is passed unchanged as the last argument of PrintPreview.
        /// </summary>
        public static readonly DependencyProperty CollapsePortletOnWorkflowFinishedProperty = DependencyProperty.Register("CollapsePortletOnWorkflowFinished", typeof(bool), typeof(TelvimexGenericPrintAction), new PropertyMetadata(true));

        private static void ReportDisplayNamePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            
        }

        public bool CollapsePortletOnWorkflowFinished
        {
            get { return (bool)GetValue(CollapsePortletOnWorkflowFinishedProperty); }
            set { SetValue(CollapsePortletOnWorkflowFinishedProperty, value); }
        }

        public string ReportDisplayName
        {
            // The getter adds a fallback that the stored value lacks, so code reading
            // GetValue(ReportDisplayNameProperty) directly sees only the explicitly set name.
            get { return GetReportDisplayName(); }
            set { SetValue(ReportDisplayNameProperty, value); }
        }
        
        protected override ICommand GetDefaultCommand()
        {
            // Each call creates a new command wired to Print.
            return new DelegateCommand(Print);
        }

        protected override string CaptionDefaultResource
        {
            get { return UIResources.TelvimexGenericTablePrintSelectionCaption; }
        }

        protected override string CaptionSelectionDefaultResource
        {
            get { return UIResources.TelvimexGenericTablePrintAllCaption; }
        }

        private void Print()
        {
            if (TableReportHandler != null)
            {
                TelvimexTable table = GetRequiredTable();
                TelvimexFilter filter = GetRequiredFilter();

                // These defaults remain when no matching filter or view model exists, so the
                // preview then gets null criteria and an empty view text instead of the print
                // being skipped.
                FilterCriteria filterCriteria = null;
                string filterViewText = string.Empty;


                if (filter != null && filter.ViewModel != null)
                {
                    filterCriteria = filter.ViewModel.FilterCriteria;
                    
                    if (filter.ViewModel.SelectedFilterView != null)
                    {
                        filterViewText = filter.ViewModel.SelectedFilterView.DisplayText;
                        
                    }
                }

                // Without a table nothing is previewed, even if a filter was found.
                if (table != null)
                {
                    TableReportHandler.PrintPreview(table, LoggedUser, BreadcrumbsInfo, ReportDisplayName, filterViewText, filterCriteria, CollapsePortletOnWorkflowFinished); 
                }  
            }
        }

        private string GetReportDisplayName()
        {
            string reportDisplayName = (string) GetValue(ReportDisplayNameProperty);

            // Both null and empty count as unset, so an empty name also falls back to the parent
            // caption; with no parent caption the stored null or empty value is returned as is.
            if (string.IsNullOrEmpty(reportDisplayName))
            {
                ITelvimexCaption parentCaption = ParentCaption;
                
                if (parentCaption != null)
                    reportDisplayName = parentCaption.CaptionText;
            }

            return reportDisplayName;
        }

        private TelvimexFilter GetRequiredFilter()
        {
            // Walks the whole tree from the root visual on every print, not just this action's
            // surroundings.
            var allFilters = TelvimexVisualTreeWalker.FindAll(UIApplication.Current.RootVisual, element => element is TelvimexFilter).Cast<TelvimexFilter>();

            // Filters with no table are skipped; if several filters match, the first in walk order
            // wins, and with none the result is null.
            TelvimexFilter filter = allFilters.FirstOrDefault(x => x.TelvimexTable != null && x.TelvimexTable.Equals(Table));

            return filter;
        }
    }
}
