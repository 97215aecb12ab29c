using Microsoft.Practices.CompositeUI.SmartParts;
using DevExpress.XtraEditors;

namespace Telvimex.LC120.Analysis.Hrm.Constants
{
}
