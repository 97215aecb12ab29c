using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Telvimex.DMCore.CUI.TouchScreen
{
    [ToolboxItem(false)]
    public partial class SingleLineHeader : XtraUserControl, IKeyboardHeader
    {
        #region Constants

        // Field
        private const char PasswordChar = '*';
        /// <summary>
        /// A PasswordChar of '\0' turns masking off and shows the text as typed.
        /// </summary>
        private const char DefaultChar = '\0';

        
        #endregion

        #region C + D

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public SingleLineHeader()
        {
            // The designer code also assigns the CUI colour schemes and the "TabHeader" font here.
            InitializeComponent();
        }

        #endregion

        #region IKeyboardHeader Members

        /// <summary>
        /// Gets or sets the name of the keybox as displayed to the user.
        /// </summary>
        public string Label
        {
            get { return lblFieldName.Text; }
            set { lblFieldName.Text = value; }
        }

        /// <summary>
        /// Gets or sets the current contents of the keybox.
        /// </summary>
        public string Text
        {
            get { return txtInput.Text; }
            set {
                txtInput.Text = value;
                // SendKeys sends End to whichever control has focus, so the caret reaches the end
                // of the new text only while txtInput is focused.
                SendKeys.Send("{END}");
            }
        }

        /// <summary>
        /// Gets or sets whether the keybox shows '*' for each character of its contents.
        /// </summary>
        public bool PasswordMode
        {
            get
            {
                // True only for '*'. Any other mask character set directly on txtInput reads as
                // false.
                return txtInput.Properties.PasswordChar == PasswordChar;
            }
            set
            {
                if (value)
                {
                    txtInput.Properties.PasswordChar = PasswordChar;
                }
                else
                {
                    txtInput.Properties.PasswordChar = DefaultChar;
                }
            }
        }


        #endregion
    }
}
