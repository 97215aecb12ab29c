/*
 * Supplies a fixed pair of skin description strings through a read-only property.
 */
namespace DevExpress.UserSkins {
    public class CUISkins {
        public CUISkins() {
        }
        public string[] SkinInfo1 {
            get {
                // Each read builds a new array, so one caller's edits never reach another.
                string[] info = new string[2];
                info[0] = "CUI 30";
                info[1] = "cui 30.";
                return info;
            }
        }
    }
}
