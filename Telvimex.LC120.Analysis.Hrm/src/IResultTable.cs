/*
 * Table view bound to the model's data sources, groups and dye order; it exposes the current
 * selection, a group-editing switch, a focus-loss hook and SelectUnselectedRow, which
 * ResultTablePresenter calls before flagging rows removed.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids;

namespace Telvimex.LC120.Analysis.Hrm
{
    public interface IResultTable
    {
        HrmWorkItemController HrmWorkItemController { get; set; }

        bool GroupEditingEnabled { get; set; }

        void HandleLosingFocus();

        void SetDataSource(BindingList<HrmDataSource> data, BindingList<HrmGroup> groups, IEnumerable<string> dyeOrderDefinition);

        void SelectUnselectedRow();

        IEnumerable<HrmDataSource> SelectedDataSources { get; }
    }
}
