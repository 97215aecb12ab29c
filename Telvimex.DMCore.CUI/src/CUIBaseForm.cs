using DevExpress.XtraEditors;

namespace Telvimex.DMCore.CUI
{
     // <summary>
     // The <see cref="CUIBaseForm"/> class is used to build all of the forms on the Pathway Instrument application.  All of 
     // the needed look and feel properties are implemented in this class so all of the forms are consistent.
     // </summary>
    public partial class CUIBaseForm : XtraForm
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CUIBaseForm"/> class.
        /// </summary>
        public CUIBaseForm()
        {
            // Derived forms inherit the designer settings: no control box, a fixed single border
            // and the "Control.ActiveTab" colour scheme.
            InitializeComponent();
        }
        #endregion         
    }
}
